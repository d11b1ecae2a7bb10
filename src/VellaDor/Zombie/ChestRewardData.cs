using VellaDor.Database.Google;

namespace VellaDor.Zombie
{
	/// <summary>
	/// What an opened chest gave; sent with GameEvent.OnOpenChest.
	/// </summary>
	public class ChestRewardData
	{
		public ChestType chestType;
	}
}
