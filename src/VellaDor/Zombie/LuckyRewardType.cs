/*
 * Ten byte reward kinds, with TenDiamonds pinned at 0 and FifteenDiamonds last at 9.
 */
namespace VellaDor.Zombie{
	public enum LuckyRewardType : byte {

		TenDiamonds = 0,
		OneCommonChest,
		TwoLuckySpinClone,
		Survivors,
		FogAway,
		ThreeDiamonds,
		SuperCoffeeTime,
		TwoLuckySpin,
		TwentySurvivors,
		FifteenDiamonds
	}
}
