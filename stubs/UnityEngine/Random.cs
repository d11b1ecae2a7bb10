// Stand-in for the Unity engine: the global random number generator (seedable).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		// Integer range: the maximum is exclusive; an empty range answers the minimum.
		public static int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			return generator.Next(min, max);
		}

		// Float range: both ends inclusive, in either order.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static float value
		{
			get { return (float)(generator.Next(0, 16777217) / 16777216.0); }
		}
	}
}
