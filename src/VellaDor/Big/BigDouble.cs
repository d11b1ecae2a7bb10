using System;
using System.Globalization;

namespace VellaDor.Big
{
	/// <summary>
	/// A number of any size for idle income: numerator * 10^exponent, with the numerator kept
	/// between 1 and 10 (or 0). A struct, so a field that was never set reads as 0.
	/// </summary>
	[Serializable]
	public struct BigDouble
	{
		/// <summary>
		/// Below this many powers of ten the smaller operand of a sum still shows in a double.
		/// </summary>
		const int MaxDigits = 17;

		public double numerator;
		public long exponent;

		public static readonly BigDouble Zero = new BigDouble(0);

		public BigDouble(int value) : this((double)value) { }

		public BigDouble(float value) : this((double)value) { }

		public BigDouble(double value) : this(value, 0) { }

		public BigDouble(double numerator, long exponent)
		{
			this.numerator = numerator;
			this.exponent = exponent;
			Normalize();
		}

		void Normalize()
		{
			if (numerator == 0 || double.IsNaN(numerator) || double.IsInfinity(numerator))
			{
				if (numerator == 0 || double.IsNaN(numerator)) { numerator = 0; exponent = 0; }
				return;
			}
			int shift = (int)Math.Floor(Math.Log10(Math.Abs(numerator)));
			numerator = shift < 0 ? numerator * Math.Pow(10, -shift) : numerator / Math.Pow(10, shift);
			exponent += shift;
			// The last digits of a double are the rounding of the operations before: 18 - 15 is 3.
			numerator = Math.Round(numerator, 14);
			// Division can leave 9.999... or 10 through rounding.
			if (Math.Abs(numerator) >= 10) { numerator /= 10; exponent++; }
			else if (Math.Abs(numerator) < 1) { numerator *= 10; exponent--; }
		}

		public static BigDouble create(double numerator, long exponent)
		{
			return new BigDouble(numerator, exponent);
		}

		public static BigDouble Pow(double value, int power)
		{
			return new BigDouble(value).Pow(power);
		}

		/// <summary>
		/// Raises the number to any power through its logarithm; a negative number gives 0.
		/// </summary>
		public BigDouble Pow(double power)
		{
			if (numerator <= 0) return numerator == 0 && power == 0 ? new BigDouble(1) : Zero;
			double log = (Math.Log10(numerator) + exponent) * power;
			double whole = Math.Floor(log);
			return new BigDouble(Math.Pow(10, log - whole), (long)whole);
		}

		/// <summary>
		/// Rounds to a whole number while the value is below 10^maxExponent; larger values keep
		/// no fraction a double could show anyway.
		/// </summary>
		public BigDouble RoundSmall(int maxExponent = 15)
		{
			if (exponent >= Math.Min(maxExponent, 15)) return this;
			return new BigDouble(Math.Round(ToDouble(this), MidpointRounding.AwayFromZero));
		}

		public static double ToDouble(BigDouble value)
		{
			return value.numerator * Math.Pow(10, value.exponent);
		}

		public static implicit operator BigDouble(int value) { return new BigDouble(value); }
		public static implicit operator BigDouble(long value) { return new BigDouble((double)value); }
		public static implicit operator BigDouble(float value) { return new BigDouble(value); }
		public static implicit operator BigDouble(double value) { return new BigDouble(value); }

		public static BigDouble operator +(BigDouble a, BigDouble b)
		{
			if (a.numerator == 0) return b;
			if (b.numerator == 0) return a;
			if (a.exponent < b.exponent) { var t = a; a = b; b = t; }
			long gap = a.exponent - b.exponent;
			if (gap > MaxDigits) return a;
			return new BigDouble(a.numerator + b.numerator / Math.Pow(10, gap), a.exponent);
		}

		public static BigDouble operator -(BigDouble a)
		{
			return new BigDouble(-a.numerator, a.exponent);
		}

		public static BigDouble operator -(BigDouble a, BigDouble b)
		{
			return a + (-b);
		}

		public static BigDouble operator *(BigDouble a, BigDouble b)
		{
			return new BigDouble(a.numerator * b.numerator, a.exponent + b.exponent);
		}

		public static BigDouble operator /(BigDouble a, BigDouble b)
		{
			if (b.numerator == 0) throw new DivideByZeroException();
			return new BigDouble(a.numerator / b.numerator, a.exponent - b.exponent);
		}

		static int Compare(BigDouble a, BigDouble b)
		{
			int sa = Math.Sign(a.numerator), sb = Math.Sign(b.numerator);
			if (sa != sb) return sa.CompareTo(sb);
			if (sa == 0 || a.exponent == b.exponent) return a.numerator.CompareTo(b.numerator);
			// Same sign: the larger exponent is the larger size.
			return a.exponent.CompareTo(b.exponent) * sa;
		}

		public static bool operator <(BigDouble a, BigDouble b) { return Compare(a, b) < 0; }
		public static bool operator >(BigDouble a, BigDouble b) { return Compare(a, b) > 0; }
		public static bool operator <=(BigDouble a, BigDouble b) { return Compare(a, b) <= 0; }
		public static bool operator >=(BigDouble a, BigDouble b) { return Compare(a, b) >= 0; }
		public static bool operator ==(BigDouble a, BigDouble b) { return Compare(a, b) == 0; }
		public static bool operator !=(BigDouble a, BigDouble b) { return Compare(a, b) != 0; }

		public override bool Equals(object obj)
		{
			return obj is BigDouble && this == (BigDouble)obj;
		}

		public override int GetHashCode()
		{
			return numerator.GetHashCode() ^ exponent.GetHashCode();
		}

		/// <summary>
		/// Whole numbers below 10^15 print as plain digits; anything else as mantissa digits and a
		/// power of ten ("15E+19"), with no decimal separator, so double.Parse and ToBigDouble
		/// read it back in any culture.
		/// </summary>
		public override string ToString()
		{
			if (numerator == 0) return "0";
			double value = ToDouble(this);
			if (exponent >= 0 && exponent < 15 && value == Math.Floor(value))
				return value.ToString("0", CultureInfo.InvariantCulture);
			long digits = (long)Math.Round(Math.Abs(numerator) * 1e14);
			long power = exponent - 14;
			while (digits != 0 && digits % 10 == 0) { digits /= 10; power++; }
			return (numerator < 0 ? "-" : "") + digits.ToString(CultureInfo.InvariantCulture)
				+ "E" + (power < 0 ? "-" : "+") + Math.Abs(power).ToString(CultureInfo.InvariantCulture);
		}
	}
}
