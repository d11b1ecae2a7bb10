/*
 * Turns game-state events into the result screen. Entering the battle state marks a fight as
 * running, the next lobby state shows the result, and the next normal state swaps the battle's
 * screen back. The flags carry this from one event to the next, so each fight shows its result
 * once. The lobby that the ready popup opens before a fight shows nothing. Continue goes on to the
 * reward popup after a win, or home after a loss.
 */
using I2.Loc;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Tutorial;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Battle.UIMediator
{
	/// <summary>
	/// Opens when a fight ends, back in the lobby: the fortress still standing is a win. The gas
	/// of the killed zombies is paid either way; a win goes on to its reward, a loss goes back
	/// home.
	/// </summary>
	public class BattleResultPopupMediator : EventMediator, IPopupView
	{
		[Inject]
		public BattleResultPopupView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public IGlobalGameState gameState { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public IBattleController battleController { get; set; }

		[Inject]
		public ChangeGasSignal changeGasSignal { get; set; }

		/// <summary>
		/// Set on entering the battle and cleared when its result is shown, so a lobby state with
		/// no fight before it is ignored.
		/// </summary>
		bool isFighting;
		/// <summary>
		/// Stays set from the battle until the game is home again, even through the reward popup,
		/// so the screen swaps back once.
		/// </summary>
		bool isAway;
		bool isWin;

		public override void OnRegister()
		{
			popupController.PopupDict.Add(GamePopup.BattleResult, this);
			view.btnContinue.OnClick += OnContinueClick;
			dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);
		}

		void OnChangeGameState(IEvent payLoad)
		{
			GameState state = (GameState)payLoad.data;
			if (state == GameState.Battle)
			{
				isFighting = isAway = true;
			}
			else if (state == GameState.BattleLobby && isFighting)
			{
				isFighting = false;
				OnBattleEnd();
			}
			else if (state == GameState.Normal && isAway)
			{
				// Whichever popup the battle ends in, going home leaves the battle's screen.
				isAway = false;
				dispatcher.Dispatch(GameEvent.SwapBattleAndNormal, state);
			}
		}

		void OnBattleEnd()
		{
			// EndBattle ends in a loss only when BattleHealth is zero or below, so any health left
			// means a win.
			isWin = battleController.BattleHealth > 0;
			BigDouble gas = battleController.BattleGasReward;
			changeGasSignal.Dispatch(gas, true);
			view.lbResult.text = ScriptLocalization.Get(isWin ? "TID_BATTLE_WIN" : "TID_BATTLE_LOSE");
			view.lbGasReward.text = gas.ConvertToWackyString();
			popupController.Open(this);
			// EndBattle counts the win before it dispatches the lobby state, so a count of 1 here
			// means this is the player's first win.
			if (isWin && playerData.Detail.totalOfWinningBattle == 1)
			{
				dispatcher.Dispatch(GameEvent.FirstWinBattle);
				if (!playerData.Tutorial.IsShowFirstTimeWinBattleStep)
				{
					gameObject.AddComponent<FirstTimeWinBattleStep>();
				}
			}
		}

		void OnContinueClick()
		{
			if (isWin)
			{
				popupController.Open(GamePopup.BattleReward);
				return;
			}
			popupController.CloseCurrentPopup();
			ServiceLocator.Get<ButtonController>().OpenAllButton(true);
			gameState.currentState = GameState.Normal;
			dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
		}

		public GamePopup Name
		{
			get { return GamePopup.BattleResult; }
		}

		public void Open()
		{
			PopupController.OpenWithAnimate(transform);
		}

		public void Close()
		{
			PopupController.CloseWithAnimate(transform);
		}
	}
}
