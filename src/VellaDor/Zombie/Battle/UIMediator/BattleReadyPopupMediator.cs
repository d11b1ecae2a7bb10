using strange.extensions.mediation.impl;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Tutorial;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Battle.UIMediator
{
	/// <summary>
	/// The battle lobby, opened by the battle button: the game waits in the lobby state until its
	/// battle button starts the fight, with the battle's HUD, or its quit button goes back home.
	/// </summary>
	public class BattleReadyPopupMediator : EventMediator, IPopupView
	{
		[Inject]
		public BattleReadyPopupView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public IGlobalGameState gameState { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public IBattleController battleController { get; set; }

		public override void OnRegister()
		{
			ServiceLocator.Set(this);
			popupController.PopupDict.Add(GamePopup.BattleReady, this);
			view.btnBattle.OnClick += OnBattleClick;
			view.btnQuit.OnClick += OnQuitClick;
			// The first battle's tutorial starts once the first chest's tutorial has led the
			// player here with weapons equipped.
			dispatcher.AddListener(GameEvent.FirstTimeBattle, OnFirstTimeBattle);
		}

		void OnFirstTimeBattle()
		{
			if (!playerData.Tutorial.IsShowFirstTimeBattleStep)
			{
				new GameObject("FirstTimeBattleStep").AddComponent<FirstTimeBattleStep>();
			}
		}

		void OnBattleClick()
		{
			dispatcher.Dispatch(GameEvent.OnStartBattleButtonClick);
			battleController.GeneralInitial();
			battleController.InitialWeapon();
			battleController.InitialZombie();
			battleController.InitialSkill();
			battleController.AutoGenerateZombie();
			dispatcher.Dispatch(GameEvent.SwapBattleAndNormal, gameState.currentState);
			popupController.Open(GamePopup.BattleStarted);
		}

		void OnQuitClick()
		{
			dispatcher.Dispatch(GameEvent.OnQuitBattleButtonClick);
			popupController.CloseCurrentPopup();
			ServiceLocator.Get<ButtonController>().OpenAllButton(true);
			gameState.currentState = GameState.Normal;
			dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
		}

		public GamePopup Name
		{
			get { return GamePopup.BattleReady; }
		}

		public void Open()
		{
			gameState.currentState = GameState.BattleLobby;
			dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
			PopupController.OpenWithAnimate(transform);
		}

		public void Close()
		{
			PopupController.CloseWithAnimate(transform);
		}
	}
}
