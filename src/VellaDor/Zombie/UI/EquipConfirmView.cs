using UnityEngine;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// The inventory's confirm before an item equipped in another room is moved to the current one.
	/// </summary>
	public class EquipConfirmView : MonoBehaviour
	{
		public tk2dTextMesh lbMessage;
		public tk2dUIItem btnYes;
		public tk2dUIItem btnNo;
	}
}
