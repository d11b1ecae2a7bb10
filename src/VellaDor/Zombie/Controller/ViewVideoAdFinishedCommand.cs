/*
 * Rewards a finished video ad. Every finish first sends a toolbox chance at rate 50 and counts the
 * watch. The zone of the ad that played then picks the reward: coffee time, clearing fog, a lucky
 * spin, daily double, triple rewards, a time extension or the moving-on state. Zones without a
 * case get only the toolbox chance and the watch count.
 */
using UnityEngine;
using strange.extensions.command.impl;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Common;
using VellaDor.Utils;
using VellaDor.Zombie.UI;


namespace VellaDor.Zombie.Controller
{
	public class ViewVideoAdFinishedCommand : Command
	{
		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
		public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { get; set; }

		[Inject]
		public IAdService adProvider { get; set; }

		[Inject]
		public DailyDoubleSignal dailyDoubleSignal { get; set; }

		[Inject]
		public FogAwayActiveSignal fogAwaySignal { get; set; }

		[Inject]
		public CoffeeTimeActiveSignal coffeeTimeSignal { get; set; }

		[Inject]
		public FacebookExtendTimeSignal facebookExtendTimeSignal { get; set; }

		[Inject]
		public MovingOnStartSignal movingOnStartSignal { get; set; }

		[Inject]
		public IGlobalGameState gameGlobalState { get; set; }

		[Inject]
		public GetLuckySpinSignal getLuckySpinSignal { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public ToolboxBonusSignal toolBoxBonusSignal { get; set; }

		[Inject]
		public RoomViewModelCollection roomViewModelCollection { get; set; }

		public override void Execute()
		{
			toolBoxBonusSignal.Dispatch(I2.Loc.ScriptLocalization.Get("TID_TOOLBOXRW_4"), 50);
			playerData.OtherInfo.WatchingAdsTimes++;
			// The reward depends only on adProvider.currentZonePlay at the moment the finish is
			// handled.
			switch (adProvider.currentZonePlay)
			{
				case Zone.CoffeeTime:
				CoffeeTime();
				break;

				case Zone.MovingOn:
				MovingOn();
				break;

				case Zone.RadioActivate:
				FogAway();
				break;
				case Zone.FacebookExtendTime:
				FacebookExtendTime();
				break;
				case Zone.LuckySpin:
				LuckySpinOffer();
				break;
				case Zone.DailyDouble:
				DailyDouble();
				break;
				case Zone.TripleReward:
				TripleReward();
				break;
				default:
				break;
			}
		}

		void TripleReward()
		{
			dispatcher.Dispatch(GameEvent.TripleRewardsFinished);
		}

		void DailyDouble()
		{
			dailyDoubleSignal.Dispatch();
		}

		void LuckySpinOffer()
		{
			// The offer's remaining time is zeroed before the spin signal goes out.
			playerData.Detail.luckySpinOfferTimeRemain = 0;
			getLuckySpinSignal.Dispatch(false, 1);
		}

		void FacebookExtendTime()
		{
			facebookExtendTimeSignal.Dispatch();
		}

		void CoffeeTime()
		{
			// The screen effect on the located UICoffeeTimeEffect starts before coffeeTimeSignal
			// is dispatched.
			ServiceLocator.Get<UICoffeeTimeEffect>().CoffeeTimeActivated();
			coffeeTimeSignal.Dispatch();
		}

		void FogAway()
		{
			fogAwaySignal.Dispatch(false, ZombieGameConstant.FogAwaySecond);
		}

		void MovingOn()
		{
			// The state is stored first so that the ChangeGameState event carries MovingOnStart,
			// and the moving-on event and signal follow.
			gameGlobalState.currentState = GameState.MovingOnStart;
			dispatcher.Dispatch(GameEvent.ChangeGameState, gameGlobalState.currentState);
			dispatcher.Dispatch(GameEvent.MovingOnStart);
			movingOnStartSignal.Dispatch();
		}


	}
}
