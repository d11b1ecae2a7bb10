using UnityEngine;

namespace VellaDor.Zombie
{
	/// <summary>
	/// A main-screen button that ButtonController shows, hides and enables by its ButtonState.
	/// </summary>
	public interface IButton
	{
		/// <summary>
		/// Slides the button in (true) or out (false).
		/// </summary>
		void Appear(bool isOn);

		bool IsEnable { get; set; }

		GameObject buttonObj { get; }

		/// <summary>
		/// Dispatched when the player taps the button.
		/// </summary>
		ButtonClickSignal clickSignal { get; set; }
	}
}
