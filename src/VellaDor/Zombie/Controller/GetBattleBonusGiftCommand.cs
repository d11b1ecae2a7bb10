using strange.extensions.command.impl;
using VellaDor.Database.Google;

namespace VellaDor.Zombie.Controller
{
	/// <summary>
	/// Gives the gift the battle's bonus spin rolled: diamonds, or a chest of its kind.
	/// </summary>
	public class GetBattleBonusGiftCommand : Command
	{
		/// <summary>
		/// The diamonds a diamond gift gives.
		/// </summary>
		public const int BONUS_DIAMONDS = 10;

		[Inject]
		public BattleBonusRewardType reward { get; set; }

		[Inject]
		public ChangeDiamondSignal changeDiamondSignal { get; set; }

		[Inject]
		public OpenChestSignal openChestSignal { get; set; }

		public override void Execute()
		{
			switch (reward)
			{
				case BattleBonusRewardType.Diamond:
					changeDiamondSignal.Dispatch(BONUS_DIAMONDS);
					break;
				case BattleBonusRewardType.CommonChest:
					openChestSignal.Dispatch(ChestType.Common, false);
					break;
				case BattleBonusRewardType.RareChest:
					openChestSignal.Dispatch(ChestType.Rare, false);
					break;
				case BattleBonusRewardType.LegendaryChest:
					openChestSignal.Dispatch(ChestType.Legendary, false);
					break;
			}
		}
	}
}
