/*
 * Holds, as compile-time string constants, the resource paths of the highlight effects shown
 * during the tutorial steps, all under FX/Tutorial/. In all but one entry the last path segment is
 * the constant's own name, so a new effect usually means adding an asset there and a matching
 * constant here.
 */
namespace VellaDor.Zombie
{
	/// <summary>
	/// Blink effects of the tutorial steps, spawned through ObjectPool. FXInvetoryWeaponButtonBlink
	/// keeps the spelling its callers use.
	/// </summary>
	public static class TutorialResourceConfig
	{
		/// <summary>
		/// Because these are const, each value is copied into the code that uses it, so code in
		/// another assembly sees a changed path only after it is rebuilt.
		/// </summary>
		public const string FXBuildRoomBlink = "FX/Tutorial/FXBuildRoomBlink";
		public const string FXRoomRevenueBlink = "FX/Tutorial/FXRoomRevenueBlink";
		public const string FXCircleButtonBlink = "FX/Tutorial/FXCircleButtonBlink";
		public const string FXCircleButtonCloseBlink = "FX/Tutorial/FXCircleButtonCloseBlink";
		public const string FXRoomLevelUpButtonBlink = "FX/Tutorial/FXRoomLevelUpButtonBlink";
		public const string FXUpgradeItemButtonBlink = "FX/Tutorial/FXUpgradeItemButtonBlink";
		public const string FXUpgradeButtonCloseBlink = "FX/Tutorial/FXUpgradeButtonCloseBlink";
		public const string FXYoloBoostButtonBlink = "FX/Tutorial/FXYoloBoostButtonBlink";
		public const string FXDiamondUpgradeButtonBlink = "FX/Tutorial/FXDiamondUpgradeButtonBlink";
		public const string FXFreeButtonBlink = "FX/Tutorial/FXFreeButtonBlink";
		public const string FXGoButtonBlink = "FX/Tutorial/FXGoButtonBlink";
		public const string FXSurvivorUpgradeButtonBlink = "FX/Tutorial/FXSurvivorUpgradeButtonBlink";
		public const string FXBluePrintBlink = "FX/Tutorial/FXBluePrintBlink";
		/// <summary>
		/// This entry and the next don't end in Blink like the others; the path is still the
		/// constant's name, so lookups work as for the rest.
		/// </summary>
		public const string FXSpinAfterBattle = "FX/Tutorial/FXSpinAfterBattle";
		public const string FXBattleBonusRewardButton = "FX/Tutorial/FXBattleBonusRewardButton";
		public const string FXBattleButtonBlink = "FX/Tutorial/FXBattleButtonBlink";
		public const string FXStartBattleButtonBlink = "FX/Tutorial/FXStartBattleButtonBlink";
		public const string FXWeaponSlotButtonBlink = "FX/Tutorial/FXWeaponSlotButtonBlink";
		/// <summary>
		/// The name and the last segment of its path are spelled differently, so this is the one
		/// entry whose path can't be built from its name; renaming the constant also means changing
		/// every caller.
		/// </summary>
		public const string FXInvetoryWeaponButtonBlink = "FX/Tutorial/FXInventoryWeaponButtonBlink";
		public const string FXUseItemButtonBlink = "FX/Tutorial/FXUseItemButtonBlink";
		public const string FXInventoryBackButtonBlink = "FX/Tutorial/FXInventoryBackButtonBlink";
		public const string FXFirstToolBoxButtonBlink = "FX/Tutorial/FXFirstToolBoxButtonBlink";
		public const string FXFreeChestBlink = "FX/Tutorial/FXFreeChestBlink";
	}
}
