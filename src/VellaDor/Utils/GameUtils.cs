using UnityEngine;

namespace VellaDor.Utils {

	/// <summary>
	/// Screen and transform helpers.
	/// </summary>
	public static class GameUtils {

		/// <summary>
		/// Width over height of the screen; portrait screens give less than 1.
		/// </summary>
		public static float ScreenRatio ()
		{
			return (float)Screen.width / Screen.height;
		}

		/// <summary>
		/// Puts a pooled object back at its parent's origin, unrotated and at scale 1.
		/// </summary>
		public static void ResetToDefaultValue (this Transform transform)
		{
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			transform.localScale = Vector3.one;
		}

		/// <summary>
		/// Moves every renderer under the transform by depth in the drawing order.
		/// </summary>
		public static void AdjustDepth (this Transform transform, int depth)
		{
			foreach (var renderer in transform.GetComponentsInChildren<Renderer> (true))
				renderer.sortingOrder += depth;
		}
	}
}
