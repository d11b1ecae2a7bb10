using System;
using System.Globalization;
using VellaDor.Zombie;

namespace VellaDor.Big
{
	/// <summary>
	/// Writes a BigDouble for the screen: below a thousand as it is, above with the suffix of its
	/// power of a thousand (K, M, B, T, AA ... ZZ).
	/// </summary>
	public static class BigString
	{
		public static string ToString(BigDouble value, int precision)
		{
			string format = "F" + Math.Max(precision, 0);
			if (value.exponent < 3)
				return BigDouble.ToDouble(value).ToString("0." + new string('#', Math.Max(precision, 0)), CultureInfo.InvariantCulture);
			long group = value.exponent / 3;
			if (group > (long)PostFixShortcut.ZZ)
				return value.numerator.ToString(format, CultureInfo.InvariantCulture) + "E+" + value.exponent;
			double shown = value.numerator * Math.Pow(10, value.exponent % 3);
			return shown.ToString(format, CultureInfo.InvariantCulture) + ((PostFixShortcut)group).ToString();
		}
	}
}
