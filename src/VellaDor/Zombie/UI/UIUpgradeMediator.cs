/*
 * Connects the upgrade button to shop availability. On gas, survivor or diamond updates, and on a
 * room unlock, it checks at end of frame whether that currency's shop list has an item whose
 * GetState returns true. It stores the result in a per-currency flag and animates the button while
 * any flag holds. Start registers the view with ButtonController and reads its enable flag. A
 * click in Normal state opens the shop on the gas tab, hides the other buttons and switches to
 * Upgrade state.
 */
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Utils;
using System.Collections;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class UIUpgradeMediator : EventMediator
	{
		[Inject]
		public UIUpgradeView view {
			get;
			set;
		}

		[Inject]
		public IPlayerData playerModel {
			get;
			set;
		}

		[Inject]
		public IPopupController popupController {
			get;
			set;
		}

		[Inject]
		public IGlobalGameState state {
			get;
			set;
		}

		[Inject]
		public IRoutineRunner routineRunner {
			get;
			set;
		}

		/// <summary>
		/// Each flag holds the last check for its currency; the animation stops only when all three
		/// are false.
		/// </summary>
		private bool gasShop;
		private bool survivorShop;
		private bool diamondShop;

		public override void OnRegister ()
		{
			view.upgradeItem.OnClick += OnClick;
			dispatcher.AddListener (GameEvent.UpdateGas, OnUpdateGas);
			dispatcher.AddListener (GameEvent.UpdateSurvivor, OnUpdateSurvivor);
			dispatcher.AddListener (GameEvent.UpdateDiamond, OnUpdateDiamond);
			// A room unlock runs all three currency checks.
			dispatcher.AddListener (GameEvent.UnlockRoomSuccess, OnUpdateGas);
			dispatcher.AddListener (GameEvent.UnlockRoomSuccess, OnUpdateSurvivor);
			dispatcher.AddListener (GameEvent.UnlockRoomSuccess, OnUpdateDiamond);
		}

		private void OnUpdateGas ()
		{
			IEnumerator routine = CheckAvaiableItemToBuy (PaymentType.Gas);
			routineRunner.StartCoroutine (routine);
		}

		IEnumerator CheckAvaiableItemToBuy (PaymentType paymentType)
		{
			// Deferred to end of frame, so the check sees item state changes made earlier in the
			// same frame.
			yield return new WaitForEndOfFrame ();
			switch (paymentType) {
			case PaymentType.Gas:
				var gasEl = ServiceLocator.Get<UIShopMediator> ().gasItemViewCollection.Find (e => e.GetState ());

				if (gasEl != null) {
					gasShop = true;
					view.ShowAnimation (true);
				} else {
					gasShop = false;
					DisableAnimation ();
				}

				break;
			case PaymentType.Survivor:

				var survivorEl = ServiceLocator.Get<UIShopMediator> ().survivorItemViewCollection.Find (e => e.GetState ());

				if (survivorEl != null) {
					survivorShop = true;
					view.ShowAnimation (true);
				} else {
					survivorShop = false;
					DisableAnimation ();
				}
				break;
			case PaymentType.Diamond:
				var diamondEl = ServiceLocator.Get<UIShopMediator> ().diamondItemViewCollection.Find (e => e.GetState ());
				var tutorialController = ServiceLocator.Get<TutorialController> ();

				// Diamond items count only once the tutorial index reaches 7; before that
				// diamondShop stays false.
				if (diamondEl != null && tutorialController.currentIndex >= 7) {
					diamondShop = true;
					view.ShowAnimation (true);
				} else {
					diamondShop = false;
					DisableAnimation ();
				}
				break;
			}
		}

		private void DisableAnimation ()
		{
			// Example: gasShop true and a diamond check that finds nothing leaves the animation
			// running, because gasShop still holds.
			if (!gasShop && !survivorShop && !diamondShop) {
				view.ShowAnimation (false);
			}
		}

		private void ShowAnim ()
		{
			view.ShowAnimation (true);
		}

		private void OnUpdateDiamond ()
		{
			IEnumerator routine = CheckAvaiableItemToBuy (PaymentType.Diamond);
			routineRunner.StartCoroutine (routine);
		}

		private void OnUpdateSurvivor ()
		{
			// With no survivor items the check is skipped and survivorShop keeps its previous
			// value.
			if (ServiceLocator.Get<UIShopMediator> ().survivorItemViewCollection.Count > 0) {
				IEnumerator routine = CheckAvaiableItemToBuy (PaymentType.Survivor);
				routineRunner.StartCoroutine (routine);
			}
		}

		private void Start ()
		{
			ServiceLocator.Get<ButtonController> ().AddState (ButtonState.Upgrade, view);
			view.IsEnable = ServiceLocator.Get<ButtonEnableData> ().upgradeButton;
			// clickSignal is created here; OnClick dispatches it on every enabled click.
			view.clickSignal = new ButtonClickSignal ();
			if (view.IsEnable) {
				view.Appear (true);
			} else {
				view.Appear (false);
			}
		}

		void OnClick ()
		{
			// A disabled button ignores clicks; outside Normal state only the signal is
			// dispatched.
			if (!view.IsEnable) {
				return;
			}
			if (state.currentState == GameState.Normal) {
				view.ShowAnimation (false);
				ServiceLocator.Get<ShopViewToggleGroup> ().ActiveGasView ();
				popupController.Open (GamePopup.Shop);
				ServiceLocator.Get<ButtonController> ().OpenAllButton (false);
				state.currentState = GameState.Upgrade;
				// The new state is stored before the event goes out, so listeners read Upgrade.
				dispatcher.Dispatch (GameEvent.ChangeGameState, state.currentState);
			}
			view.clickSignal.Dispatch ();
		}
	}
}
