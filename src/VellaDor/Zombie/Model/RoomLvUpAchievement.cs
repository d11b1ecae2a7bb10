/*
 * Describes a room level-up achievement whose BonusType picks an int-backed bonus kind 0 to 3,
 * sized by BonusValue.
 */
namespace VellaDor.Zombie.Model {
	public interface  IRoomLeveUpAchievement{
		int Level{ get; set; }
		string Display{ get; set; }
		string Message{ get; set; }
		BonusType BonusType{ get; set; }
		float BonusValue{ get; set; }
	}

	public enum BonusType : int {
		Profit	= 0,
		CollectingTimeSpeed = 1,
		AtkDmg = 2,
		AtkSpeed = 3,
	}
}
