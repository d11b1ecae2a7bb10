/*
 * Runs the lucky-wheel button and an endless two-phase timer stored on playerData.Detail. First a
 * sale-man offer counts saleManOfferTime down, then a lucky-spin countdown runs on
 * luckySpinOfferTimeRemain, and each phase is reported through three Action hooks (started, per
 * second, finished). Start wires the button, waits half a second, subscribes this class's own
 * handlers to the hooks and starts the loop unless the tutorial is running; in that case tutorial
 * completion starts it. The finish handlers reseed the other phase's timer, which keeps the cycle
 * going. The loop runs on routineRunner, not on this object.
 */
using System;
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Model;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class UIButtonLuckyWheelMediator : EventMediator
	{
		private TimeSpan _countDownTime;

		public Action SaleManOfferStarted;

		public Action SaleManUpdatePerSecond;

		public Action SaleManOfferFinished;

		public Action LuckyTimeCountDownStarted;

		public Action LuckyTimeCountDownUpdatePerSecond;

		public Action LuckyTimeCountDownFinished;

		/// <summary>
		/// Set when the loop starts and cleared again on every LoadDataSuccess.
		/// </summary>
		private bool mIsLuckyTimeProcessStarted;

		[Inject]
		public UIButtonLuckyWheelView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public IGlobalGameState state { get; set; }

		[Inject]
		public IRoutineRunner routineRunner { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		public override void OnRegister()
		{
			dispatcher.AddListener(GameEvent.LoadDataSuccess, delegate
			{
				mIsLuckyTimeProcessStarted = false;
			});
			ServiceLocator.Set(this);
			dispatcher.AddListener(GameEvent.GetLuckySpinFinished, OnGetLuckySpinFinished);
		}

		private void OnGetLuckySpinFinished(IEvent payLoad)
		{
			if (payLoad != null)
			{
				// A false result zeroes the sale-man timer, so a running sale-man phase ends at
				// its next tick.
				if (!(bool)payLoad.data)
				{
					playerData.Detail.saleManOfferTime = 0;
				}
			}
		}

		private IEnumerator LuckyTimeRoutineProcess()
		{
			// A loop already running is not started a second time.
			if (mIsLuckyTimeProcessStarted)
			{
				yield break;
			}
			mIsLuckyTimeProcessStarted = true;
			while (true)
			{
				if (playerData.Detail.saleManOfferTime > 0)
				{
					if (SaleManOfferStarted != null)
					{
						SaleManOfferStarted();
					}
					// Counts down to 1, not 0, then zeroes the timer: starting from 3, the ticks
					// give 2 and then 1, then 0 with the finished hook. A tick decrements only
					// while a LuckySpin video ad is available, so without ads the phase holds.
					while (playerData.Detail.saleManOfferTime > 1)
					{
						yield return new WaitForRealSeconds(1f);
						if (ServiceLocator.Get<AdMediation>().IsVideoAdsAvaliable(Zone.LuckySpin))
						{
							playerData.Detail.saleManOfferTime--;
						}
						if (SaleManUpdatePerSecond != null)
						{
							SaleManUpdatePerSecond();
						}
					}
					playerData.Detail.saleManOfferTime = 0;
					if (SaleManOfferFinished != null)
					{
						SaleManOfferFinished();
					}
				}
				// Reached on every pass, even with no sale-man phase; with
				// luckySpinOfferTimeRemain at 0 or 1, the countdown below finishes at once.
				yield return new WaitForSeconds(0.4f);
				if (LuckyTimeCountDownStarted != null)
				{
					LuckyTimeCountDownStarted();
				}
				// Same pattern: each one-second tick removes one second until 1 is left, and then
				// the timer is set to 0.
				while (playerData.Detail.luckySpinOfferTimeRemain > 1)
				{
					yield return new WaitForRealSeconds(1f);
					playerData.Detail.luckySpinOfferTimeRemain--;
					if (LuckyTimeCountDownUpdatePerSecond != null)
					{
						LuckyTimeCountDownUpdatePerSecond();
					}
				}
				playerData.Detail.luckySpinOfferTimeRemain = 0;
				if (LuckyTimeCountDownFinished != null)
				{
					LuckyTimeCountDownFinished();
				}
			}
		}

		private IEnumerator Start()
		{
			// Tutorial completion starts the loop through OnTutorialFinished; the started flag
			// stops a second copy if one is already running.
			ServiceLocator.Get<TutorialController>().OnTutorialFinished += OnTutorialFinished;
			ServiceLocator.Get<ButtonController>().AddState(ButtonState.LuckyTime, view);
			view.IsEnable = ServiceLocator.Get<ButtonEnableData>().luckyWheelButton;
			view.clickSignal = new ButtonClickSignal();
			if (view.IsEnable)
			{
				view.Appear(true);
			}
			else
			{
				view.Appear(false);
			}
			view.btnLucky.OnClick += OnLuckyWheelButtonClick;
			yield return new WaitForSeconds(0.5f);
			SaleManOfferStarted += OnSaleManStarted;
			SaleManUpdatePerSecond += OnSaleManUpdatePerSecond;
			SaleManOfferFinished += OnSaleManFinished;
			LuckyTimeCountDownStarted += OnLuckyTimeCountDownStarted;
			LuckyTimeCountDownUpdatePerSecond += OnLuckyTimeCountDownUpdatePerSecond;
			LuckyTimeCountDownFinished += OnLuckyTimeCountDownFinished;
			if (!ServiceLocator.Get<TutorialController>().IsInTutorial)
			{
				routineRunner.StartCoroutine(LuckyTimeRoutineProcess());
			}
		}

		private void OnTutorialFinished()
		{
			routineRunner.StartCoroutine(LuckyTimeRoutineProcess());
		}

		private void OnSaleManStarted()
		{
			Debug.Log("Sale Man Started");
			view.NextOfferObj.SetActive(false);
			view.lbLuckyWheel.gameObject.SetActive(false);
			view.SaleManCountDown.SetActive(true);
			view.lbsaleManOfferCountDown.color = new Color32(117, 234, 205, byte.MaxValue);
			view.SaleManCountDown.transform.localPosition = Vector3.zero;
			// Zero-duration tweens snap the icon, particle and label straight into their sale-man
			// positions.
			view.spSaleManIcon.transform.DOLocalMoveY(0f, 0f).SetEase(Ease.OutBack);
			view.spSaleManIcon.transform.DOLocalMoveX(3f, 0f).SetEase(Ease.OutBack);
			view.particle.transform.DOLocalMoveY(0f, 0f).SetEase(Ease.OutBack);
			view.particle.transform.DOLocalMoveX(0f, 0f).SetEase(Ease.OutBack);
			view.lbsaleManOfferCountDown.transform.DOLocalMoveY(-4.7f, 0f);
			view.lbsaleManOfferCountDown.transform.DOLocalMoveX(0f, 0f);
			view.lbsaleManOfferCountDown.text = playerData.Detail.saleManOfferTime + " SEC";
		}

		private void OnSaleManUpdatePerSecond()
		{
			view.lbsaleManOfferCountDown.text = playerData.Detail.saleManOfferTime + " SEC";
		}

		private void OnSaleManFinished()
		{
			view.spSaleManIcon.transform.DOLocalMoveY(-14.4f, 0.4f).SetEase(Ease.InBack);
			view.SaleManCountDown.SetActive(false);
			// Seeds the lucky-spin countdown only when it has run out, so a countdown left over
			// from before is resumed rather than restarted.
			if (playerData.Detail.luckySpinOfferTimeRemain <= 0)
			{
				playerData.Detail.luckySpinOfferTimeRemain = ZombieGameConstant.LuckySpinCountDown;
			}
		}

		private void OnLuckyTimeCountDownStarted()
		{
			view.NextOfferObj.SetActive(true);
			view.lbLuckyWheel.gameObject.SetActive(false);
			view.SaleManCountDown.SetActive(false);
			view.lbsaleManOfferCountDown.color = Color.red;
			if (ServiceLocator.Get<ISoundEngine>() != null)
			{
				ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.WheelCharge2, false, 1f);
			}
			_countDownTime = TimeSpan.FromSeconds(playerData.Detail.luckySpinOfferTimeRemain);
			view.nextOfferCountDown.text = ZombieMath.TimeSpanToString(_countDownTime);
		}

		private void OnLuckyTimeCountDownUpdatePerSecond()
		{
			_countDownTime = TimeSpan.FromSeconds(playerData.Detail.luckySpinOfferTimeRemain);
			view.nextOfferCountDown.text = ZombieMath.TimeSpanToString(_countDownTime);
		}

		private void OnLuckyTimeCountDownFinished()
		{
			view.NextOfferObj.SetActive(false);
			view.lbLuckyWheel.gameObject.SetActive(true);
			view.nextOfferCountDown.text = string.Empty;
			playerData.Detail.luckySpinOfferTimeRemain = 0;
			// Reseeding the sale-man timer makes the next loop pass start a new sale-man phase,
			// which closes the cycle.
			playerData.Detail.saleManOfferTime = ZombieGameConstant.SaleManOfferTime;
		}

		public void OnLuckyWheelButtonClick()
		{
			if (view.IsEnable)
			{
				view.clickSignal.Dispatch();
				if (state.currentState == GameState.Normal)
				{
					// The overview popup opens only when the flag is already false. A true flag is
					// just cleared, so the popup first appears on the following click.
					if (!playerData.OtherInfo.FirstTimeClickOnLuckyWheelButton)
					{
						popupController.Open(GamePopup.LuckSpinOverview);
					}
					if (playerData.OtherInfo.FirstTimeClickOnLuckyWheelButton)
					{
						playerData.OtherInfo.FirstTimeClickOnLuckyWheelButton = false;
					}
					// All buttons are reopened and the state switches to LuckyWheel, which is
					// announced through ChangeGameState with the new state as payload.
					ServiceLocator.Get<ButtonController>().OpenAllButton(false);
					state.currentState = GameState.LuckyWheel;
					dispatcher.Dispatch(GameEvent.ChangeGameState, state.currentState);
				}
			}
		}
	}
}
