using System;

namespace VellaDor.Zombie.Model
{
	/// <summary>
	/// Music, sound effect and notification switches, all on for a new player.
	/// </summary>
	[Serializable]
	public class PlayerSettingsConfig
	{
		public bool isMusic;
		public bool isSoundFX;
		public bool isNotification;

		public PlayerSettingsConfig()
		{
			isMusic = true;
			isSoundFX = true;
			isNotification = true;
		}
	}
}
