using System.Collections.Generic;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// The battle's HUD: one button for each active ability the battle brings, in room order.
	/// </summary>
	public class HUDActiveAbilityView : View
	{
		public List<tk2dUIItem> activeAbilities;
	}
}
