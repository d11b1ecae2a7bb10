using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// The inventory popup: the weapon and ability tabs, the back button, the info panel of an item
	/// and the confirm before an item equipped in another room is moved to this one.
	/// </summary>
	public class InventoryView : View
	{
		public InventoryPanelView inventory;
		public tk2dUIItem btnBack;
		public WeaponAndAbilityInfoView itemInfo;
		public EquipConfirmView equipConfirm;
	}
}
