using System;
using VellaDor.Big;

namespace VellaDor.Zombie
{
	/// <summary>
	/// What building a room costs: gas, and for the rooms above the ninth a full blueprint.
	/// </summary>
	[Serializable]
	public class RoomUnlockCondition
	{
		/// <summary>
		/// Blueprint parts that rooms 10 to 15 need; the first nine need none.
		/// </summary>
		static readonly int[] BluePrintParts = { 4, 4, 6, 6, 8, 8 };

		public double Price;
		public BigDouble BigPrice;
		public int BlueprintNumber;

		/// <summary>
		/// A room costs its starting price to build, but the first one is free: a new player has
		/// no gas yet.
		/// </summary>
		public RoomUnlockCondition(RoomInfo info)
		{
			Price = info.ID == 1 ? 0 : info.UpgradeStartingPrice;
			BigPrice = new BigDouble(Price);
			BlueprintNumber = info.ID < 10 ? 0 : BluePrintParts[Math.Min(info.ID - 10, BluePrintParts.Length - 1)];
		}
	}
}
