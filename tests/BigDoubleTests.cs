using System.Globalization;
using System.Threading;
using VellaDor.Big;
using Xunit;

public class BigDoubleTests
{
	[Fact]
	public void ArithmeticKeepsMagnitudesFarBeyondADouble()
	{
		var huge = BigDouble.create(3, 300) * BigDouble.create(2, 300);
		Assert.Equal(6, huge.numerator, 9);
		Assert.Equal(600, huge.exponent);
		var back = huge / BigDouble.create(2, 300);
		Assert.Equal(3, back.numerator, 9);
		Assert.Equal(300, back.exponent);
		Assert.Equal(1.5, BigDouble.create(9, 400).Pow(0.5).numerator / 2, 9);
	}

	[Fact]
	public void AddingOrTakingAwayAFarSmallerNumberLeavesTheLargerOne()
	{
		var large = BigDouble.create(1, 40);
		Assert.True(large + 1 == large);
		Assert.True(large - 1 == large);
		Assert.True((large - large) == 0);
		Assert.Equal(42, (BigDouble.create(4, 1) + 2).numerator * 10, 9);
	}

	[Fact]
	public void ComparisonsFollowSignThenExponent()
	{
		Assert.True(BigDouble.create(1, 400) > BigDouble.create(9, 399));
		Assert.True(BigDouble.create(-1, 400) < 1);
		Assert.True(BigDouble.create(-1, 400) < BigDouble.create(-9, 399));
		Assert.True(0 < BigDouble.create(1, -300));
		Assert.True(BigDouble.create(5, 2) >= 500);
	}

	[Fact]
	public void TextReadsBackWithDoubleParseInACommaCulture()
	{
		var culture = Thread.CurrentThread.CurrentCulture;
		Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Assert.Equal(1.5e20, double.Parse(BigDouble.create(1.5, 20).ToString()), 6);
			Assert.Equal(0.25, double.Parse(new BigDouble(0.25).ToString()), 9);
			Assert.Equal(123, double.Parse(new BigDouble(123).ToString()));
		}
		finally
		{
			Thread.CurrentThread.CurrentCulture = culture;
		}
	}
}
