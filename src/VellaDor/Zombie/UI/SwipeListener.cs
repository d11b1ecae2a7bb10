using UnityEngine;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Horizontal swipes across the screen.
	/// </summary>
	public static class SwipeListener
	{
		/// <summary>
		/// The width of the screen in world units, as the main camera sees it; a swiped page
		/// slides this far.
		/// </summary>
		public static float screenWith
		{
			get { return Camera.main.orthographicSize * 2f * Camera.main.aspect; }
		}
	}
}
