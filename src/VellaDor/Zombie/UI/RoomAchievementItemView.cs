using UnityEngine;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// One achievement tile of the room info popup: the room level that unlocks it, the bonus
	/// value and its text, covered by the lock until the room reaches that level.
	/// </summary>
	public class RoomAchievementItemView : MonoBehaviour
	{
		public TMPro.TextMeshPro lbLevel;
		public TMPro.TextMeshPro lbDisplay;
		public TMPro.TextMeshPro lbMessage;
		public GameObject lockCover;

		public IRoomLeveUpAchievement data;

		/// <summary>
		/// Draws data, which must be set first.
		/// </summary>
		public void Init()
		{
			lbLevel.text = I2.Loc.ScriptLocalization.Get("TID_TEXT_LV") + data.Level.ToString();
			lbDisplay.text = data.Display;
			lbMessage.text = data.Message;
		}

		public void UnlockAchiment(bool isUnlocked)
		{
			lockCover.SetActive(!isUnlocked);
		}
	}
}
