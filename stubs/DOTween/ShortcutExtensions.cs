// Stand-in for DOTween: the DO* shortcuts on Transform and the DOKill / DORestart of any component's tweens.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static float LerpFloat(float a, float b, float p)
		{
			return a + (b - a) * p;
		}

		static Vector3 LerpVector(Vector3 a, Vector3 b, float p)
		{
			return a + (b - a) * p;
		}

		static Vector3 Snap(Vector3 v, bool snapping)
		{
			if (!snapping)
			{
				return v;
			}
			return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
		}

		static float Snap(float f, bool snapping)
		{
			return snapping ? (float)Math.Round(f) : f;
		}

		// Moving -------------------------------------------------------------------------------

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.Make(() => target.position, v => target.position = Snap(v, snapping), endValue, duration, target, LerpVector);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Make(() => target.position.x, x =>
			{
				Vector3 p = target.position;
				p.x = Snap(x, snapping);
				target.position = p;
			}, endValue, duration, target, LerpFloat);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Make(() => target.position.y, y =>
			{
				Vector3 p = target.position;
				p.y = Snap(y, snapping);
				target.position = p;
			}, endValue, duration, target, LerpFloat);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.Make(() => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue, duration, target, LerpVector);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Make(() => target.localPosition.x, x =>
			{
				Vector3 p = target.localPosition;
				p.x = Snap(x, snapping);
				target.localPosition = p;
			}, endValue, duration, target, LerpFloat);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Make(() => target.localPosition.y, y =>
			{
				Vector3 p = target.localPosition;
				p.y = Snap(y, snapping);
				target.localPosition = p;
			}, endValue, duration, target, LerpFloat);
		}

		// Rotating -----------------------------------------------------------------------------

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, () => target.rotation, q => target.rotation = q, endValue, duration, mode);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, () => target.localRotation, q => target.localRotation = q, endValue, duration, mode);
		}

		// Fast turns each Euler angle the short way to endValue; WorldAxisAdd turns by endValue about the
		// world axes, past 360 degrees if asked.
		static Tweener Rotate(Transform target, Func<Quaternion> getter, Action<Quaternion> setter, Vector3 endValue, float duration, RotateMode mode)
		{
			Quaternion startRotation = Quaternion.identity;
			Vector3 startEuler = Vector3.zero;
			Vector3 change = Vector3.zero;
			Tweener t = new Tweener(() =>
			{
				startRotation = getter();
				startEuler = startRotation.eulerAngles;
				if (mode == RotateMode.WorldAxisAdd)
				{
					change = endValue;
				}
				else
				{
					change = new Vector3(ShortAngle(startEuler.x, endValue.x), ShortAngle(startEuler.y, endValue.y), ShortAngle(startEuler.z, endValue.z));
				}
			}, p =>
			{
				if (mode == RotateMode.WorldAxisAdd)
				{
					setter(Quaternion.Euler(change * p) * startRotation);
				}
				else
				{
					setter(Quaternion.Euler(startEuler + change * p));
				}
			}, duration);
			t.target = target;
			TweenManager.Add(t);
			return t;
		}

		static float ShortAngle(float from, float to)
		{
			float d = (to - from) % 360f;
			if (d > 180f)
			{
				d -= 360f;
			}
			else if (d < -180f)
			{
				d += 360f;
			}
			return d;
		}

		// Scaling ------------------------------------------------------------------------------

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Make(() => target.localScale, v => target.localScale = v, endValue, duration, target, LerpVector);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		// Punches and shakes: the value swings about where it was and comes back to it ---------

		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return DOTween.MakeOffset(() => target.localScale, v => target.localScale = v, duration, target, p => PunchOffset(punch, vibrato, elasticity, p));
		}

		public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return DOTween.MakeOffset(() => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), duration, target, p => PunchOffset(punch, vibrato, elasticity, p));
		}

		// vibrato half-swings that die away linearly; a swing back against the punch is scaled by
		// elasticity (0 to 1).
		static Vector3 PunchOffset(Vector3 punch, int vibrato, float elasticity, float p)
		{
			if (p <= 0f || p >= 1f)
			{
				return Vector3.zero;
			}
			float wave = (float)Math.Sin(Math.PI * Math.Max(1, vibrato) * p);
			if (wave < 0f)
			{
				wave *= Mathf.Clamp01(elasticity);
			}
			return punch * (wave * (1f - p));
		}

		// Random turns of up to strength degrees on each axis, vibrato of them a second, back to the
		// start at the end; with fadeOut they shrink as the shake goes on. randomness (degrees) limits
		// how far each new direction may turn from the last.
		public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			int steps = Math.Max(2, (int)(vibrato * duration));
			Vector3[] points = new Vector3[steps + 1];
			float angle = UnityEngine.Random.Range(0f, 360f);
			for (int i = 1; i < steps; i++)
			{
				float size = fadeOut ? strength * (steps - i) / steps : strength;
				angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
				float rad = angle * Mathf.Deg2Rad;
				Vector3 dir = new Vector3((float)Math.Cos(rad), (float)Math.Sin(rad), (float)Math.Sin(rad * 0.5f));
				points[i] = dir * size;
			}
			points[0] = Vector3.zero;
			points[steps] = Vector3.zero;
			return DOTween.MakeOffset(() => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), duration, target, p =>
			{
				float at = Mathf.Clamp01(p) * steps;
				int i = Math.Min(steps - 1, (int)Math.Floor(at));
				return LerpVector(points[i], points[i + 1], at - i);
			});
		}

		// Controlling the tweens of a target ---------------------------------------------------

		// Kills the running tweens that move this component (for a Transform, the DO* shortcuts above;
		// for a sprite or text mesh, its fades and colours). Returns how many.
		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.KillTarget(target, complete);
		}

		public static int DORestart(this Component target, bool includeDelay = true)
		{
			int restarted = 0;
			foreach (Tween t in TweenManager.WithTarget(target))
			{
				t.Restart(includeDelay);
				restarted++;
			}
			return restarted;
		}
	}
}
