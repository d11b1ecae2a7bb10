using UnityEngine;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// One page of the room details popup: the room's name, floor picture, info line and bonus
	/// labels. RoomInforMediator keeps two of these and swaps them on every swipe.
	/// </summary>
	public class RoomInfoPantryView : MonoBehaviour
	{
		public TMPro.TextMeshPro lbRoomInfo;
		public TMPro.TextMeshPro lbSpeedBonus;
		public TMPro.TextMeshPro lbDameBonus;
		public TMPro.TextMeshPro lbFireRateBonus;
		public TMPro.TextMeshPro lbRoomName;
		public tk2dSprite roomBackGround;
	}
}
