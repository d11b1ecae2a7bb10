// Stand-in for the Unity engine: the clock, advanced by the engine loop in fixed 1/30 s frames.
namespace UnityEngine
{
	public static class Time
	{
		internal static double scaledTime;
		internal static double unscaledClock;
		internal static float lastDelta;
		internal static float lastUnscaledDelta;
		internal static int frames;

		public static float time
		{
			get { return (float)scaledTime; }
		}

		public static float deltaTime
		{
			get { return lastDelta; }
		}

		public static float unscaledDeltaTime
		{
			get { return lastUnscaledDelta; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)unscaledClock; }
		}

		internal static int frameCount
		{
			get { return frames; }
		}

		internal static void Advance(float frameTime)
		{
			frames++;
			lastUnscaledDelta = frameTime;
			// Unlike Unity, no time scale applies and realtimeSinceStartup counts frame steps, not
			// the real clock.
			lastDelta = frameTime;
			unscaledClock += frameTime;
			scaledTime += lastDelta;
		}

		internal static void Reset()
		{
			scaledTime = 0;
			unscaledClock = 0;
			lastDelta = 0f;
			lastUnscaledDelta = 0f;
			frames = 0;
		}
	}
}
