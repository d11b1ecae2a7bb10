using VellaDor.Database.Google;

namespace VellaDor.Zombie.Model
{
	/// <summary>
	/// One row of the room achievements sheet: the room level that unlocks it, the shown value
	/// and text, and the bonus it grants.
	/// </summary>
	public class RoomLevelUpAchievement : IRoomLeveUpAchievement
	{
		public int Level { get; set; }
		public string Display { get; set; }
		public string Message { get; set; }
		public BonusType BonusType { get; set; }
		public float BonusValue { get; set; }

		public RoomLevelUpAchievement(RoomAchievementsRawData row)
		{
			Level = row.Level;
			Display = row.Displayname;
			Message = row.Description;
			BonusType = row.BONUSTYPE;
			BonusValue = row.Bonusvalue;
		}
	}
}
