/*
 * Shows the fog-away finish popup, with the boost's remaining time. On registration it adds itself
 * to the popup dictionary under FogAwayFinish, hooks its button and hides itself. Opening starts a
 * countdown that only reads FogAwayTimeRemain from player data once per second. Pressing the
 * button plays a sound and closes the current popup. Closing dispatches the boost animation
 * signal, stops the countdown, reopens every button through the button controller and animates the
 * popup out.
 */
using System;
using System.Collections;
using VellaDor.Utils;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class FogAwayFinishPopupMediator : EventMediator, IPopupView
	{
		// ---------------- Injection ----------------------
		[Inject]
		public FogAwayFinishPopupView view { get; set;}
		[Inject]
		public IPopupController popupController {get; set;}
		[Inject]
		public AlleyDateTime dateTime {get;set;}
		[Inject]
		public IPlayerData playerData { get; set; }
		[Inject]
		public RoomViewModelCollection roomViewModels {get;set;}

		[Inject]
		public YoloBoostAnimationSignal yoloBoostAnimationSignal { get; set; }

		public override void OnRegister ()
		{
			// add FogAwayFinish popup to popup dictionary
			popupController.PopupDict.Add(GamePopup.FogAwayFinish, this);

			// close popup 
			view.btnAwesome.OnClick += OnClick;
			gameObject.SetActive (false);
		}

		private void OnClick ()
		{
			ServiceLocator.Get<ISoundEngine>().PlaySFX("Room_3",false,1f);
			popupController.CloseCurrentPopup (true);
		}

		#region IPopupView implementation

		public void Open ()
		{
			gameObject.SetActive (true);
			PopupController.OpenWithAnimate (this.transform);
			// The first label is drawn from this value before the loop waits.
			_countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain);
			// The coroutine is started by name so that StopCoroutine("CountDown") in Close can
			// stop it.
			StartCoroutine ("CountDown");
		}

		private TimeSpan _countDownTime;

		private IEnumerator CountDown()
		{
			view.lbCountDown.text = string.Format (I2.Loc.ScriptLocalization.Get ("TID_RADIOACTIVE_5"), ZombieMath.TimeSpanToString(_countDownTime));
			// This loop never changes the remaining time. It ends when the time falls below one
			// second, and then clears the label.
			while (playerData.Bonus.FogAwayTimeRemain >= 1) {
				yield return new WaitForRealSeconds(1);
				_countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain);
				view.lbCountDown.text = string.Format (I2.Loc.ScriptLocalization.Get ("TID_RADIOACTIVE_5"), ZombieMath.TimeSpanToString(_countDownTime));
			}
			view.lbCountDown.text = string.Empty;
		}

		public void Close ()
		{
			var speed = 40f;
			// The speed at which the boost animation climbs the rooms when the popup closes.
			yoloBoostAnimationSignal.Dispatch(speed);
			StopCoroutine("CountDown");
			ServiceLocator.Get<ButtonController>().OpenAllButton(true);
			PopupController.CloseWithAnimate (this.transform);
		}

		public GamePopup Name {
			get { return GamePopup.FogAwayFinish; }
		}
		#endregion
	}
}
