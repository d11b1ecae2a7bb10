namespace VellaDor.Zombie
{
	/// <summary>
	/// Tuning values of the game.
	/// </summary>
	public interface IGlobalGameConfig
	{
		/// <summary>
		/// The first room whose unlock opens moving on.
		/// </summary>
		int RoomIDToUnlockMovingOn { get; set; }
	}
}
