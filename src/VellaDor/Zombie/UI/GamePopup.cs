/*
 * Names the popups with implicit int values starting from Shop at 0, so NoInternet is 17; it keys
 * PopupDict and is returned by IPopupView.Name. Inserting a member renumbers all later ones, so
 * new popups belong at the end.
 */
namespace VellaDor.Zombie.UI
{
    public enum GamePopup
    {
		Shop,
		MovingOnFinish,
		MovingOnPreperation,
		MovingOnReady,
		FogAwayFinish,
		FogAwayStart,
		CoffeeTimeFinish,
		CoffeeTimeStart,
		FacebookExtendTime,
		LuckySpinEnd,
		LuckySpinStart,
		LuckSpinOverview,
		SurvivorInfo,
		CommingBack,
		BluePrintSystem,
		BluePrintUnAvailable,
		OpenBlueBox,

		NoInternet,
        TripleReward,
        PaydayStart,
        PaydayFinish,
        FacebookLogin,
        PlayerInfo,
        ProgressSync,
        ProgressSyncSuccess,
        ProgressSyncConfirm,
        RateUs,
        SpendSurvivorConfirm,
        SaleOff,
        BattleStarted,
        BattleReady,
        FinishAllBattle,
        Inventory,
        RoomInfo,
        DailyReward,
        BattleResult,
        BattleReward,
        BattleBonusGift,
        ChestInfo,
        TotalBluePrint
    }
}
