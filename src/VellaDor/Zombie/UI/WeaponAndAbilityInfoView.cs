using UnityEngine;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// The inventory's info panel: the name, level and description of the item whose info button
	/// was tapped.
	/// </summary>
	public class WeaponAndAbilityInfoView : MonoBehaviour
	{
		public tk2dTextMesh lbName;
		public tk2dTextMesh lbLevel;
		public tk2dTextMesh lbDescription;
		public tk2dUIItem btnClose;
	}
}
