// Stand-in for DOTween: the chained settings, callbacks and controls of a tween (SetEase, OnComplete, Play...).
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.easeType = ease;
			t.easeOvershootOrAmplitude = DOTween.DefaultOvershoot;
			t.easePeriod = 0f;
			return t;
		}

		// The amplitude and period (in seconds) of the Elastic eases; Back eases take the first as overshoot.
		public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
		{
			t.easeType = ease;
			t.easeOvershootOrAmplitude = amplitude;
			t.easePeriod = period;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		// -1 loops for ever.
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		// A tween that is not auto-killed stays, complete, until it is restarted or killed.
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
		{
			t.autoKill = autoKillOnCompletion;
			return t;
		}

		// Tweens here are never pooled, so there is nothing to recycle.
		public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween
		{
			return t;
		}

		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			t.target = target;
			return t;
		}

		// Fired when the tween first starts moving, after its delay.
		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onStart = action;
			return t;
		}

		// Fired each time a loop ends.
		public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onStepComplete = action;
			return t;
		}

		// Fired when the last loop ends (never for endless loops, nor when killed).
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween
		{
			if (t.active)
			{
				t.isPlaying = true;
			}
			return t;
		}

		public static T Pause<T>(this T t) where T : Tween
		{
			t.isPlaying = false;
			return t;
		}

		// A tween that was never made (null) is let be, as DOTween does.
		public static void Kill(this Tween t)
		{
			if (t != null)
			{
				t.Kill();
			}
		}
	}
}
