// Stand-in for DOTween: the static entry points (Sequence, To, Kill) and the generic tweener factory.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		internal const float DefaultOvershoot = 1.70158f;

		public static Sequence Sequence()
		{
			Sequence s = new Sequence();
			TweenManager.Add(s);
			return s;
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Make(getter, setter, endValue, duration, null, (a, b, p) => a + (b - a) * p);
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return Make(getter, setter, endValue, duration, null, Color.LerpUnclamped);
		}

		// Kills the running tweens of this target; returns how many.
		public static int Kill(object targetOrId, bool complete = false)
		{
			return KillTarget(targetOrId, complete);
		}

		internal static int KillTarget(object target, bool complete)
		{
			int killed = 0;
			foreach (Tween t in TweenManager.WithTarget(target))
			{
				if (complete)
				{
					t.Complete();
				}
				if (t.active)
				{
					t.Kill();
				}
				killed++;
			}
			return killed;
		}

		// A tweener that reads the start value when it starts and sets lerp(start, end, share) each frame.
		internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, object target, Func<T, T, float, T> lerp)
		{
			T start = default(T);
			Tweener t = new Tweener(() => { start = getter(); }, p => setter(lerp(start, endValue, p)), duration);
			t.target = target;
			TweenManager.Add(t);
			return t;
		}

		// A tweener that sets start + offset(share) each frame, for punches and shakes that come back.
		internal static Tweener MakeOffset(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, object target, Func<float, Vector3> offset)
		{
			Vector3 start = Vector3.zero;
			Tweener t = new Tweener(() => { start = getter(); }, p => setter(start + offset(p)), duration);
			t.target = target;
			TweenManager.Add(t);
			return t;
		}
	}
}
