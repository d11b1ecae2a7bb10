using System.Collections.Generic;
using System.Linq;
using VellaDor.Zombie.Battle;

namespace VellaDor.Zombie.Model
{
	/// <summary>
	/// The achievements every room earns as it levels up, read from the room achievements
	/// sheet.
	/// </summary>
	public class RoomLevelUpAchievementConfig
	{
		/// <summary>
		/// Keyed by the room level that unlocks each one, in rising level order; the room info
		/// popup lays its tiles out in this order.
		/// </summary>
		public Dictionary<int, IRoomLeveUpAchievement> SingleRoom;

		public RoomLevelUpAchievementConfig()
		{
			SingleRoom = new Dictionary<int, IRoomLeveUpAchievement>();
			foreach (var row in ConfigReader.ReadRoomAchievementsData().OrderBy(e => e.Level))
			{
				SingleRoom.Add(row.Level, new RoomLevelUpAchievement(row));
			}
		}
	}
}
