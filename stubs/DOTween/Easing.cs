// Stand-in for DOTween: the easing curves, mapping the elapsed share of a loop to the share of the change.
using System;

namespace DG.Tweening
{
	internal static class Easing
	{
		const float HalfPi = (float)(Math.PI / 2);

		// t runs from 0 to 1; duration is in seconds, because an elastic period is given in seconds.
		internal static float Evaluate(Ease ease, float t, float duration, float overshootOrAmplitude, float period)
		{
			switch (ease)
			{
				case Ease.InSine:
					return 1f - (float)Math.Cos(t * HalfPi);
				case Ease.OutSine:
					return (float)Math.Sin(t * HalfPi);
				case Ease.InOutSine:
					return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
				case Ease.OutQuad:
					return -t * (t - 2f);
				case Ease.InOutQuad:
					if (t < 0.5f)
					{
						return 2f * t * t;
					}
					return 1f - 2f * (1f - t) * (1f - t);
				case Ease.InOutQuart:
					if (t < 0.5f)
					{
						return 8f * t * t * t * t;
					}
					float q = 1f - t;
					return 1f - 8f * q * q * q * q;
				case Ease.OutExpo:
					if (t >= 1f)
					{
						return 1f;
					}
					return 1f - (float)Math.Pow(2, -10 * t);
				case Ease.OutElastic:
					return OutElastic(t, duration, overshootOrAmplitude, period);
				case Ease.InBack:
					return t * t * ((overshootOrAmplitude + 1f) * t - overshootOrAmplitude);
				case Ease.OutBack:
					float b = t - 1f;
					return b * b * ((overshootOrAmplitude + 1f) * b + overshootOrAmplitude) + 1f;
				case Ease.InOutBack:
					float s = overshootOrAmplitude * 1.525f;
					float u = t * 2f;
					if (u < 1f)
					{
						return 0.5f * (u * u * ((s + 1f) * u - s));
					}
					u -= 2f;
					return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
				case Ease.Flash:
					return Flash(t, overshootOrAmplitude, false);
				case Ease.OutFlash:
					return Flash(t, overshootOrAmplitude, true);
				default:
					return t;
			}
		}

		// A decaying sine that settles on the end value. The period is in seconds (0 picks 0.3 of the
		// duration); an amplitude below 1 counts as 1.
		static float OutElastic(float t, float duration, float amplitude, float period)
		{
			if (t <= 0f)
			{
				return 0f;
			}
			if (t >= 1f)
			{
				return 1f;
			}
			float p = period > 0f && duration > 0f ? period / duration : 0.3f;
			float a = amplitude;
			float shift;
			if (a < 1f)
			{
				a = 1f;
				shift = p / 4f;
			}
			else
			{
				shift = p / (2f * (float)Math.PI) * (float)Math.Asin(1f / a);
			}
			return a * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - shift) * (2 * Math.PI) / p) + 1f;
		}

		// The value goes back and forth between start and end: overshoot is the number of one-way
		// flashes (rounded up), so an even count ends on the start value and an odd one on the end.
		static float Flash(float t, float overshoot, bool easeOut)
		{
			int flashes = Math.Max(1, (int)Math.Ceiling(overshoot));
			float scaled = t * flashes;
			int step = Math.Min(flashes - 1, (int)Math.Floor(scaled));
			float u = scaled - step;
			if (easeOut)
			{
				u = 1f - (1f - u) * (1f - u);
			}
			return step % 2 == 0 ? u : 1f - u;
		}
	}
}
