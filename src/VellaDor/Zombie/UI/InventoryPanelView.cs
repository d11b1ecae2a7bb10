using UnityEngine;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// The tabbed part of the inventory popup. The toggle group's index follows InventoryDefine:
	/// 0 shows WeaponContent, 1 AbilityContent. The slots find out whether they are weapons by
	/// their parent's name, so WeaponContent keeps that name.
	/// </summary>
	public class InventoryPanelView : MonoBehaviour
	{
		public tk2dUIToggleButtonGroup toggleButtonGroup;
		public tk2dUIToggleButton abilityTab;
		public Transform WeaponContent;
		public Transform AbilityContent;
	}
}
