namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// A mission of the story overlay, valued from 1; GameStory subtracts one to get the
	/// mission's index.
	/// </summary>
	public enum TutorialMission
	{
	}
}
