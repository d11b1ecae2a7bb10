/*
 * Builds the game's dependency container in one pass of mapBindings. Shared models and services
 * are bound first. Then signals and event keys are tied to the commands they run, and each view
 * type is tied to the mediator StrangeIoC attaches when such a view registers. Last, it puts two
 * config objects into the ServiceLocator and forces the creation of a set of singletons, so that
 * code reaching them outside injection finds them from the start. The server response it reads
 * from the ServiceLocator must be registered before this runs.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using VellaDor.Service;
using VellaDor.Utils;
using VellaDor.Zombie.Battle;
using VellaDor.Zombie.Battle.UIMediator;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Controller;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Service.Server;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie
{
	/// <summary>
	/// The game's context: the shared models and services, the commands behind the events and
	/// signals, and the mediator of every view of the main scene.
	/// </summary>
	public class ZombieContext : MVCSContext
	{
		public ZombieContext(MonoBehaviour view) : base(view, false)
		{
		}

		/// <summary>
		/// StrangeIoC calls this during context setup, before it fires START, so every binding
		/// below exists by the time StartCommand runs.
		/// </summary>
		protected override void mapBindings()
		{
			// Models and services, one of each for the whole game.
			injectionBinder.Bind<IPlayerData>().ToValue(new PlayerData());
			injectionBinder.Bind<IWeaponAndAbilityCollection>().ToValue(new WeaponAndAbilityCollection());
			injectionBinder.Bind<IGlobalGameState>().To<GameGlobalState>().ToSingleton();
			injectionBinder.Bind<IGlobalGameConfig>().To<GlobalGameConfig>().ToSingleton();
			injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton();
			injectionBinder.Bind<IPopupController>().To<PopupController>().ToSingleton();
			// The bound object is SaveGame.Instance itself, so injected code and code that uses
			// the static instance directly work on the same object.
			injectionBinder.Bind<ISaveGame>().ToValue(SaveGame.Instance);
			injectionBinder.Bind<INotificationService>().To<NotificationService>().ToSingleton();
			injectionBinder.Bind<IAdService>().To<RewardedVideoService>().ToSingleton();
			injectionBinder.Bind<IAdMediation>().To<AdMediation>().ToSingleton();
			injectionBinder.Bind<IBattleGameBridge>().To<BattleGameBridge>().ToSingleton();
			injectionBinder.Bind<IBattleController>().To<BattleController>().ToSingleton();
			injectionBinder.Bind<IBattleTimeController>().To<BattleTimeController>().ToSingleton();
			injectionBinder.Bind<IBattleRoutineRunner>().To<BattleRoutineRunner>().ToSingleton();
			injectionBinder.Bind<IBattleGlobalProperties>().To<BattleGlobalProperties>().ToSingleton();
			injectionBinder.Bind<IZombieWaveController>().To<ZombieWaveController>().ToSingleton();
			// Anything that injects BaseWeaponAI receives the one MinMaxWeaponAI, so switching the
			// weapon AI means changing only this line.
			injectionBinder.Bind<BaseWeaponAI>().To<MinMaxWeaponAI>().ToSingleton();
			// A binding with no To maps a type to itself; these classes are injected under their
			// own names.
			injectionBinder.Bind<BattleSignalManager>().ToSingleton();
			injectionBinder.Bind<AlleyDateTime>().ToSingleton();
			injectionBinder.Bind<SignalManager>().ToSingleton();
			injectionBinder.Bind<ButtonController>().ToSingleton();
			injectionBinder.Bind<RoomViewModelCollection>().ToSingleton();
			injectionBinder.Bind<TotalItemData>().ToSingleton();
			injectionBinder.Bind<GameObjectRoot>().ToSingleton();
			injectionBinder.Bind<EffectManager>().ToSingleton();
			injectionBinder.Bind<TutorialController>().ToSingleton();
			injectionBinder.Bind<IZombieController>().To<ZombieController>().ToSingleton();
			injectionBinder.Bind<ExtraInformationManager>().ToSingleton();
			injectionBinder.Bind<LogActionService>().ToSingleton();
			injectionBinder.Bind<FacebookAnalyticsService>().ToSingleton();
			injectionBinder.Bind<GoogleAchievementHandler>().ToSingleton();
			injectionBinder.Bind<LevelNameData>().ToSingleton();
			injectionBinder.Bind<RoomLevelUpAchievementConfig>().ToSingleton();
			// Evaluated once, here: the player data from the server response, or an empty response
			// when there is none, so injection never yields null. A response that arrives after
			// mapping is not seen, and ServerDataResponse must already be in the ServiceLocator.
			injectionBinder.Bind<PlayerDataResponse>().ToValue(ServiceLocator.Get<ServerDataResponse>().playerDataResponse ?? new PlayerDataResponse());
			// Two ISocialService bindings can coexist only because each has a name; an injection
			// point must ask for one by name, as the Facebook GetInstance call at the end does.
			injectionBinder.Bind<ISocialService>().To<FacebookService>().ToSingleton().ToName(SocialServiceProvider.Facebook);
			// One GooglePlayService object serves both interfaces, so state set through
			// ISocialService is seen through IGamePlaySocialService.
			var googlePlay = new GooglePlayService();
			injectionBinder.Bind<ISocialService>().ToValue(googlePlay).ToName(SocialServiceProvider.GooglePlay);
			injectionBinder.Bind<IGamePlaySocialService>().ToValue(googlePlay).ToName(SocialServiceProvider.GooglePlay);

			// Signals that no command answers; the others are bound with their commands.
			injectionBinder.Bind<ButtonClickSignal>().ToSingleton();
			injectionBinder.Bind<RoomRevenueCountdownFinishedSignal>().ToSingleton();
			injectionBinder.Bind<ViewVideoFinishedSignal>().ToSingleton();
			injectionBinder.Bind<ViewVideoAdSkippedSignal>().ToSingleton();

			// The start: the entry command, the saved game, then the rooms of the main screen.
			commandBinder.Bind(ContextEvent.START).To<StartCommand>().To<LoadGameDataCommand>().To<CreateRoomCommand>().Once();
			// Commands bound to GameEvent keys run when that key goes through the context
			// dispatcher, which EventMediator subclasses reach through their dispatcher property;
			// commands bound to signal types run when that signal is dispatched.
			commandBinder.Bind(GameEvent.VideoAdsFinished).To<ViewVideoAdFinishedCommand>();
			commandBinder.Bind(GameEvent.VideoAdsSkipped).To<ViewVideoAdsSkippedCommand>();
			commandBinder.Bind(GameEvent.OnGetBattleBonusGift).To<GetBattleBonusGiftCommand>();
			// Quitting the game triggers a save through this command.
			commandBinder.Bind<QuitGameSignal>().To<SaveGameDataCommand>();

			commandBinder.Bind<TapSignal>().To<TapCommand>();
			commandBinder.Bind<CollectGasSignal>().To<CollectGasCommand>();
			commandBinder.Bind<ChangeGasSignal>().To<ChangeGasCommand>();
			commandBinder.Bind<RoomLevelUpSignal>().To<RoomLevelUpCommand>();
			// FogAwayStartPopupMediator dispatches this with the negated price, so the command
			// receives a negative amount when diamonds are spent.
			commandBinder.Bind<ChangeDiamondSignal>().To<ChangeDiamondCommand>();
			commandBinder.Bind<ChangeSurvivorSignal>().To<ChangeSurvivorCommand>();
			commandBinder.Bind<ChangeToolboxSignal>().To<ChangeToolboxCommand>();
			commandBinder.Bind<BuyItemSignal>().To<BuyItemCommand>();
			commandBinder.Bind<RoomUnlockSignal>().To<RoomUnlockCommand>();
			commandBinder.Bind<RoomUnlockSuccessSignal>().To<RoomUnlockSuccessComand>();
			commandBinder.Bind<FirstUnlocked9thRoomSignal>().To<FirstUnlocked9thRoomCommand>();
			commandBinder.Bind<UpgradeRoomWithBluePrintSignal>().To<UpgradeRoomWithBluePrintCommand>();
			commandBinder.Bind<EquipWeaponAndAbilitySignal>().To<EquipWeaponAndAbilityCommand>();
			commandBinder.Bind<ChangeQuantityWeaponCardQuantitySignal>().To<ChangeWeaponAndAbilityCardQuantityCommand>();
			commandBinder.Bind<GatherSurvivorSignal>().To<GatherSurvivorCommand>();
			commandBinder.Bind<MovingOnStartSignal>().To<MovingOnStartCommand>();
			commandBinder.Bind<TapOnZombieSignal>().To<TapOnZombieCommand>();
			commandBinder.Bind<CheckAdsSignal>().To<CheckAdsCommand>();
			commandBinder.Bind<CoffeeTimeActiveSignal>().To<CoffeeTimeActiveCommand>();
			// FogAwayStartPopupMediator dispatches this with false and
			// ZombieGameConstant.FogAwaySecond after a diamond purchase.
			commandBinder.Bind<FogAwayActiveSignal>().To<FogAwayActiveCommand>();
			commandBinder.Bind<DailyDoubleSignal>().To<DailyDoubleCommand>();
			commandBinder.Bind<FacebookExtendTimeSignal>().To<FacebookExtendTimeCommand>();
			commandBinder.Bind<AddFacebookFriendFinishedSignal>().To<AddFacebookFriendFinishedCommand>();
			commandBinder.Bind<ToolboxBonusSignal>().To<ToolboxBonusCommand>();
			commandBinder.Bind<YoloBoostAnimationSignal>().To<YoloBoostAnimationCommand>();
			commandBinder.Bind<OpenChestSignal>().To<OpenChestCommand>();
			commandBinder.Bind<OpenBluePrintBoxSignal>().To<OpenBluePrintBoxCommand>();
			commandBinder.Bind(GameEvent.BuySpecialBox).To<GenerateBluePrintPart>();
			commandBinder.Bind<ChangeLuckySpinSignal>().To<ChangeLuckySpinCommand>();
			commandBinder.Bind<GetLuckySpinSignal>().To<GetLuckySpinCommand>();

			// The views of the main scene and of the items they list.
			mediationBinder.Bind<RoomHUDView>().To<RoomHUDMediator>();
			mediationBinder.Bind<RoomView>().To<RoomMediator>();
			mediationBinder.Bind<RoomInforView>().To<RoomInforMediator>();
			mediationBinder.Bind<PlayerInfoView>().To<PlayerInfoMediator>();
			mediationBinder.Bind<PlayerInfoPopupView>().To<PlayerInfoPopupMediator>();
			mediationBinder.Bind<CloseButtonView>().To<CloseButtonMediator>();
			mediationBinder.Bind<LevelUpView>().To<LevelUpMediator>();
			mediationBinder.Bind<UIUpgradeView>().To<UIUpgradeMediator>();
			mediationBinder.Bind<GoView>().To<GoMediator>();
			mediationBinder.Bind<AddFriendView>().To<AddFriendMediator>();
			mediationBinder.Bind<FogAwayView>().To<FogAwayMediator>();
			mediationBinder.Bind<BattleButtonView>().To<BattleButtonMediator>();
			mediationBinder.Bind<UIButtonLuckyWheelView>().To<UIButtonLuckyWheelMediator>();
			mediationBinder.Bind<UIButtonSaleOffView>().To<UIButtonSaleOffMediator>();
			mediationBinder.Bind<UIMovingOnHelperView>().To<UIMovingOnHelperMediator>();
			mediationBinder.Bind<RestartMovingOnElementView>().To<RestartMovingOnElementMediator>();
			mediationBinder.Bind<UIShopView>().To<UIShopMediator>();
			// Views created per item, as in lists, get a mediator each, one per instance.
			mediationBinder.Bind<UIItemElementView>().To<UIItemElementMediator>();
			mediationBinder.Bind<UIPopupPanelView>().To<UIPopupPanelMediator>();
			mediationBinder.Bind<ToolBoxPopupView>().To<ToolBoxPopupMediator>();
			mediationBinder.Bind<InventoryView>().To<InventoryMediator>();
			mediationBinder.Bind<InventoryItemView>().To<InventoryItemMediator>();
			mediationBinder.Bind<ChestInfoView>().To<ChestInfoMediator>();
			mediationBinder.Bind<CoffeeTimeStartPopupView>().To<CoffeeTimeStartPopupMediator>();
			mediationBinder.Bind<CommingBackPopupView>().To<CommingBackPopupMediator>();
			mediationBinder.Bind<DailyRewardPopupView>().To<DailyRewardPopupMediator>();
			mediationBinder.Bind<DailyRewardItemView>().To<DailyRewardItemMediator>();
			mediationBinder.Bind<FacebookFriendListView>().To<FacebookFriendListMediator>();
			mediationBinder.Bind<FriendAvaItemView>().To<FriendAvaItemMediator>();
			mediationBinder.Bind<FacebookLoginPopupView>().To<FacebookLoginPopupMediator>();
			mediationBinder.Bind<FogAwayFinishPopupView>().To<FogAwayFinishPopupMediator>();
			mediationBinder.Bind<LuckyWheelOverviewView>().To<LuckyWheelOverviewMediator>();
			mediationBinder.Bind<LuckySpinStartView>().To<LuckySpinStartMediator>();
			mediationBinder.Bind<LuckySpinEndView>().To<LuckySpinEndMediator>();
			mediationBinder.Bind<MovingOnPreperationPopupView>().To<MovingOnPreparationPopupMediator>();
			mediationBinder.Bind<MovingOnReadyPopupView>().To<MovingOnReadyPopupMediator>();
			mediationBinder.Bind<MovingOnFinishedPopupView>().To<MovingOnFinishedPopupMediator>();
			mediationBinder.Bind<NoInternetPopupView>().To<NoInternetPopupMediator>();
			mediationBinder.Bind<ProgressSyncPopupView>().To<ProgressSyncPopupMediator>();
			mediationBinder.Bind<ProgressSyncSuccessPopupView>().To<ProgressSyncSuccessPopupMediator>();
			mediationBinder.Bind<ProgressSyncConfirmPopupView>().To<ProgressSyncConfirmPopupMediator>();
			mediationBinder.Bind<RateUsPopupView>().To<RateUsPopupMediator>();
			mediationBinder.Bind<SaleOffPopUpView>().To<SaleOffPopUpMediator>();
			mediationBinder.Bind<SpendSurvivorConfirmView>().To<SpendSurvivorConfirmMediator>();
			mediationBinder.Bind<UIFacebookExtendTimePopupView>().To<UIFacebookExtendTimePopupMediator>();
			mediationBinder.Bind<BattleBonusGiftPopupView>().To<BattleBonusGiftPopupMediator>();
			mediationBinder.Bind<BattleReadyPopupView>().To<BattleReadyPopupMediator>();
			mediationBinder.Bind<HUDActiveAbilityView>().To<HUDActiveAbilityMediator>();
			mediationBinder.Bind<BattleResultPopupView>().To<BattleResultPopupMediator>();
			// Here the names don't pair up: BattleWinPopup is mediated by
			// BattleRewardPopupMediator.
			mediationBinder.Bind<BattleWinPopup>().To<BattleRewardPopupMediator>();
			mediationBinder.Bind<FinishAllBattlePopupView>().To<FinishAllBattlePopupMediator>();
			mediationBinder.Bind<TutorialWalker>().To<TutorialWalkerMediator>();
			mediationBinder.Bind<FlyPig>().To<FlyPigMediator>();
			mediationBinder.Bind<Walker>().To<WalkerMediator>();
			mediationBinder.Bind<UIIngameNotificationView>().To<UIIngameNotificationMediator>();
			mediationBinder.Bind<OpenBlueBoxView>().To<OpenBlueBoxMediator>();
			mediationBinder.Bind<TotalBluePrintPopupView>().To<TotalBluePrintPopupMediator>();
			mediationBinder.Bind<BluePrintUnAvailablePopupView>().To<BluePrintUnAvailablePopupMediator>();
			mediationBinder.Bind<CoffeeTimeView>().To<CoffeeTimeMediator>();
			mediationBinder.Bind<CoffeeTimeFinishPopupView>().To<CoffeeTimeFinishPopupMediator>();
			// FogAwayStartPopupMediator receives this view through its injected view property and
			// wires both of its buttons in OnRegister.
			mediationBinder.Bind<FogAwayStartPopupView>().To<FogAwayStartPopupMediator>();
			mediationBinder.Bind<UIHUDBottomButtonView>().To<UIHUDBottomButtonMediator>();

			// Services that plain objects and the views' mediators reach through the
			// ServiceLocator are made now, since they register themselves when they are made.
			ServiceLocator.Set(new FFDiamondConfig());
			ServiceLocator.Set(ButtonEnableData.Load());
			// On a singleton binding, GetInstance creates the instance now and returns the same
			// one that later injections receive; the result is dropped because only the creation
			// matters.
			injectionBinder.GetInstance<LevelNameData>();
			injectionBinder.GetInstance<SignalManager>();
			injectionBinder.GetInstance<IGlobalGameState>();
			injectionBinder.GetInstance<IRoutineRunner>();
			// Moving on opens with the sixth room, as RoomUnlockSuccessComand and ButtonController count.
			injectionBinder.GetInstance<IGlobalGameConfig>().RoomIDToUnlockMovingOn = 6;
			injectionBinder.GetInstance<IPopupController>();
			injectionBinder.GetInstance<ButtonController>();
			injectionBinder.GetInstance<RoomViewModelCollection>();
			injectionBinder.GetInstance<TutorialController>();
			injectionBinder.GetInstance<IZombieController>();
			injectionBinder.GetInstance<IAdMediation>();
			injectionBinder.GetInstance<ExtraInformationManager>();
			injectionBinder.GetInstance<LogActionService>();
			injectionBinder.GetInstance<FacebookAnalyticsService>();
			injectionBinder.GetInstance<GoogleAchievementHandler>();
			// The named binding has to be asked for by name; the GooglePlay service needs no call
			// here because it was created during mapping.
			injectionBinder.GetInstance<ISocialService>(SocialServiceProvider.Facebook);
			// This resolves to the MinMaxWeaponAI bound above.
			injectionBinder.GetInstance<BaseWeaponAI>();
			injectionBinder.GetInstance<BattleSignalManager>();
		}
	}
}
