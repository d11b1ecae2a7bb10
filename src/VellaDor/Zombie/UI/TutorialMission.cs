namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// The missions of the story overlay, numbered from 1; GameStory subtracts one to get the
	/// mission's index.
	/// </summary>
	public enum TutorialMission
	{
		GameIntroduction = 1,
		LevelUp = 2,
		Upgrade = 3,
		RadioActive = 4,
		AlmightyFinger = 5,
		Zombie = 6,
		CoffeeTime = 7,
		Friend = 8,
		LuckyWheel = 9,
		MovingOn = 10,
	}
}
