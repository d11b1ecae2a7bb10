using System.Collections.Generic;
using VellaDor.Database.Google;

namespace VellaDor.Zombie
{
	/// <summary>
	/// What an opened chest gave; sent with GameEvent.OnOpenChest.
	/// </summary>
	public class ChestRewardData
	{
		public ChestType chestType;

		/// <summary>
		/// The cards given, by item name.
		/// </summary>
		public Dictionary<string, int> cards = new Dictionary<string, int>();

		/// <summary>
		/// The blueprints given, as tool boxes.
		/// </summary>
		public int bluePrint;
	}
}
