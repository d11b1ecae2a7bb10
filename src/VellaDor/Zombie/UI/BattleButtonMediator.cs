/*
 * Controls the battle button, whose enabled state lives in the shared
 * ButtonEnableData.battleButton flag and is mirrored into view.IsEnable. After data loads, the
 * button is enabled once at least four rooms are unlocked and the first chest has been shown.
 * Unlocking battle enables it, starting a move disables it, and returning to the Normal state
 * slides it back in. A click opens the finished-all popup once every wave is won, and otherwise
 * opens the battle-ready popup.
 */
using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie.Battle;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class BattleButtonMediator : EventMediator
	{
		[Inject]
		public BattleButtonView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public RoomViewModelCollection roomViewModelList { get; set; }

		[Inject]
		public IGlobalGameState globalGameState { get; set; }

		[Inject]
		public IGlobalGameConfig globalGameConfig { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public AlleyDateTime dateTime { get; set; }

		public override void OnRegister()
		{
			view.clickSignal = new ButtonClickSignal();
			base.transform.localPosition = new Vector2(8f, 3.5f);
			dispatcher.AddListener(GameEvent.LoadDataSuccess, delegate
			{
				// The click handler is attached only inside the LoadDataSuccess listener, so
				// clicks before data loads do nothing.
				view.btnBattle.OnClick += OnClick;
				List<RoomViewModel> list = roomViewModelList.FindAll((RoomViewModel e) => e.model.IsUnlocked == true);
				if (playerData.Detail.totalRoomIDUnlocked >= 4 && playerData.Tutorial.IsShowFirstTimeOpenChest)
				{
					ServiceLocator.Get<ButtonEnableData>().battleButton = true;
					view.IsEnable = ServiceLocator.Get<ButtonEnableData>().battleButton;
				}
				else
				{
					ServiceLocator.Get<ButtonEnableData>().battleButton = false;
					view.IsEnable = ServiceLocator.Get<ButtonEnableData>().battleButton;
				}
				view.Appear(view.IsEnable);
			});
			dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);
			dispatcher.AddListener(GameEvent.BattleUnlocked, OnUnlockBattle);
			dispatcher.AddListener(GameEvent.MovingOnStart, OnMovingOnStart);
		}

		private void OnMovingOnStart()
		{
			ServiceLocator.Get<ButtonEnableData>().battleButton = false;
			// Only the flags change here; the button stays on screen until the next Appear call.
			view.IsEnable = false;
		}

		private void OnUnlockBattle()
		{
			ServiceLocator.Get<ButtonEnableData>().battleButton = true;
			view.IsEnable = true;
			view.Appear(view.IsEnable);
		}

		private void Start()
		{
			ServiceLocator.Get<ButtonController>().AddState(ButtonState.battle, view);
			view.IsEnable = ServiceLocator.Get<ButtonEnableData>().battleButton;
			view.Appear(view.IsEnable);
		}

		private void OnChangeGameState(IEvent payLoad)
		{
			// The payload data is unboxed as a byte and then cast to GameState; any state other
			// than Normal leaves the button untouched here.
			if ((GameState)(byte)payLoad.data == GameState.Normal)
			{
				view.Appear(view.IsEnable);
			}
		}

		private void OnClick()
		{
			if (view.IsEnable && globalGameState.currentState == GameState.Normal)
			{
				if (playerData.Detail.totalOfWinningBattle >= ConfigReader.TotalWave())
				{
					popupController.Open(GamePopup.FinishAllBattle);
					return;
				}
				dispatcher.Dispatch(GameEvent.OnBattleButtonClick);
				// The state is read again because listeners of OnBattleButtonClick may have
				// changed it; if it has left Normal, no popup opens.
				if (globalGameState.currentState == GameState.Normal)
				{
					ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view, false);
					view.clickSignal.Dispatch();
					popupController.Open(GamePopup.BattleReady);
				}
			}
		}
	}
}
