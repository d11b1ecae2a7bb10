namespace VellaDor.Zombie.Data
{
	/// <summary>
	/// Build-wide switches. allowCheat turns on the hold-to-add-cards cheat on inventory slots;
	/// it is off in every build.
	/// </summary>
	public static class GlobalSettings
	{
		public static bool allowCheat = false;
	}
}
