namespace VellaDor.Zombie
{
	/// <summary>
	/// The game's frame clock, bound once StartCommand has put it on the context view.
	/// </summary>
	public interface IGameTimer
	{
	}
}
