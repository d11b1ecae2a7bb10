/*
 * Drives the fog-away (boost) button and its running countdown. On registration it hides the
 * double icon, attaches a pooled blink effect and publishes itself. It then listens for data load,
 * moving start and finish, and the end of the boost video. A boost left in saved data, or one
 * granted after its video, is counted down by the CountDown coroutine. That coroutine decrements
 * the player's FogAwayTimeRemain once per second and swaps the icon, double badge and blink effect
 * between their active and idle looks.
 */
using System;
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class FogAwayMediator : EventMediator
	{
		// ---------------- Injection ----------------------
		[Inject]
		public FogAwayView view { get; set;}
		[Inject]
		public IPopupController popupController { get; set; }
		[Inject]
		public IRoutineRunner routineRunner {get;set;}
		[Inject]
		public AlleyDateTime dateTime {get;set;}
		[Inject]
		public IPlayerData playerData { get; set; }
		[Inject]
		public RoomViewModelCollection roomViewModels {get;set;}
		[Inject]
		public IGlobalGameState gameState { get; set; }

		private TimeSpan _countDownTime= new TimeSpan();
		/// <summary>
		/// Set while CountDown runs, so that the end of the boost video does not start a second
		/// countdown that would decrement the time twice.
		/// </summary>
		private bool countDownStarted = false;
		private GameObject yoloBoostBlinkButtonFX;

		public override void OnRegister ()
		{
			view.doubleIcon.SetActive(false);
			// The blink effect sits at the button's origin and stays visible while no boost is
			// running.
			yoloBoostBlinkButtonFX = ObjectPool.Spawn(TutorialResourceConfig.FXYoloBoostButtonBlink);
			yoloBoostBlinkButtonFX.transform.SetParent(transform);
			yoloBoostBlinkButtonFX.transform.localPosition = Vector3.zero;

			ServiceLocator.Set<FogAwayMediator>(this);
			view.clickSignal = new ButtonClickSignal();

			// event click on FoagAway Button
			view.btnFogAway.OnClick += OnClickFogAway;
			dispatcher.AddListener(GameEvent.LoadDataSuccess, ()=>{
				_countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain);
				// A boost left over from saved data resumes its countdown after loading, and its
				// command undoes the bonus when that time is up.
				if(_countDownTime.TotalSeconds >= 1){
					routineRunner.StartCoroutine(CountDown());
					ServiceLocator.Get<SignalManager>().fogAwayActiveSignal.Dispatch(true, playerData.Bonus.FogAwayTimeRemain);
				}
			});

			dispatcher.AddListener(GameEvent.MovingOnStart, ()=>{
				// Hiding waits 0.4 s after moving starts.
				routineRunner.StartCoroutine(DisableView());
			});

			dispatcher.AddListener(GameEvent.MovingOnFinished, ()=>{
				view.Appear();
			});

			dispatcher.AddListener(GameEvent.ViewVideoFogAwayFinished, OnViewVideoFinished);

		}

		IEnumerator DisableView(){
			yield return new WaitForSeconds(0.4f);
			view.Appear(false);
		}

		/// <summary>
		/// Start runs after OnRegister, and it registers the button with the button controller and
		/// applies its saved enable flag.
		/// </summary>
		private void Start()
		{
			ServiceLocator.Get<ButtonController>().AddState(ButtonState.FogAway, view);
			view.IsEnable = ServiceLocator.Get<ButtonEnableData>().fogAwayButton;
			if(view.IsEnable){
				view.Appear();
			} else {
				view.Appear(false);
			}
		}

		public void OnViewVideoFinished()
		{
			if (!countDownStarted)
			{
				routineRunner.StartCoroutine (CountDown ());
			}
			popupController.Open (GamePopup.FogAwayFinish);
		}


		public void OnClickFogAway()
		{
			// Clicks are ignored while the button is disabled or the game is not in its Normal
			// state.
			if(!view.IsEnable) return;

			if (gameState.currentState != GameState.Normal) {
				return;
			}

			// All other buttons are closed before the start popup opens.
			ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view, false);
			view.clickSignal.Dispatch();
			popupController.Open (GamePopup.FogAwayStart);
		}

		/// <summary>
		/// CountDown is the only code here that lowers FogAwayTimeRemain. With 3 seconds left, it
		/// shows 2, 1 and 0 on successive ticks, then restores the idle look.
		/// </summary>
		IEnumerator CountDown()
		{
			view.doubleIcon.SetActive(true);
			yoloBoostBlinkButtonFX.SetActive(false);
			view.fogAwayIcon.SetSprite(IconName.RadioActive);
			countDownStarted = true;
			_countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain);
			view.fogAwayCountDown.text = ZombieMath.ShortTime(_countDownTime);
            while (playerData.Bonus.FogAwayTimeRemain >= 1) {
				yield return new WaitForRealSeconds(1);
                playerData.Bonus.FogAwayTimeRemain--;
                _countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain);
				view.fogAwayCountDown.text = ZombieMath.ShortTime(_countDownTime);
			}
			countDownStarted = false;
			view.doubleIcon.SetActive(false);
			yoloBoostBlinkButtonFX.SetActive(true);
			GameUtils.ResetToDefaultValue(yoloBoostBlinkButtonFX.transform);
			view.fogAwayIcon.SetSprite(IconName.RadioInActive);
			view.fogAwayCountDown.text = string.Empty;
		}

	}
}
