using UnityEngine;

namespace VellaDor.Utilities
{
	/// <summary>
	/// Plane geometry for the battle weapons, in the xy plane.
	/// </summary>
	public static class MathLib
	{
		/// <summary>
		/// Squared distance in xy, for comparing ranges without a square root.
		/// </summary>
		public static float DistanceXYWithoutSQRT(Vector3 a, Vector3 b)
		{
			float dx = a.x - b.x;
			float dy = a.y - b.y;
			return dx * dx + dy * dy;
		}

		/// <summary>
		/// The angle in degrees (0 to 90) between the line from a to b and the horizontal.
		/// </summary>
		public static float SmallAngleInSquareTriangle(Vector3 a, Vector3 b)
		{
			return Mathf.Atan2(Mathf.Abs(b.y - a.y), Mathf.Abs(b.x - a.x)) * Mathf.Rad2Deg;
		}
	}
}
