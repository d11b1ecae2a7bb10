using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// The inventory popup: the weapon and ability tabs and the back button.
	/// </summary>
	public class InventoryView : View
	{
		public InventoryPanelView inventory;
		public tk2dUIItem btnBack;
	}
}
