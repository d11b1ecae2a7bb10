/*
 * Closes out the tutorial. After a 15 second delay and a wait for the Normal game state, it shows
 * the coffee-time story, then enables and highlights the WorkFaster button and slides the bottom
 * HUD aside. Two flags track whether coffee time was activated and whether the button was clicked;
 * each popup close checks them after 0.2 seconds and may finish. Finished marks the tutorial done,
 * unlocks and shows all buttons and tabs, saves "Done", restores the HUD, removes the listeners
 * and raises OnTutorialFinished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Utils;
using static VellaDor.Zombie.Common.Debugger;

namespace VellaDor.Zombie.Tutorial
{
	public class CoffeTimeStep : ITutorialStep
	{		
		IButton coffeeTimeButton;
		GameObject coffeeTimeButtonBlinkFX;

		bool isActiveCoffeeTime;
		bool isCoffeeTimeButtonClicked;

		public CoffeTimeStep ()
		{
		}

		public void Finished ()
		{
			Log.Invoke("Coffee Time Step Finished");

			ServiceLocator.Get<TutorialController>().IsDone = true;

			// The shop chest tutorial is requested only when more than three rooms are unlocked.
			if(ServiceLocator.Get<IPlayerData>().Detail.totalRoomIDUnlocked > 3)
			{
				ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.OpenShopChestTutorial);
			}

			ServiceLocator.Get<ButtonEnableData>().UnlockAllButton();
			ServiceLocator.Get<ButtonController>().EnableAllButton();
			ServiceLocator.Get<ButtonController>().OpenAllButton(true);

			ServiceLocator.Get<PlayerInfoMediator>().ShowInfoButton();
			ServiceLocator.Get<PlayerInfoMediator>().ShowSurvivorButton();
			ServiceLocator.Get<ShopViewToggleGroup>().ShowAllTabs(true);

			ServiceLocator.Get<TutorialController>().SaveStep("Done");
			ServiceLocator.Get<ButtonEnableData>().Save();

			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.CoffeeTimeActivated, OnCoffeeTimeActive);
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.InGamePopupClose, OnInGamePopupClose);
			// Slides the bottom HUD back to x 0, undoing the -6.1 move made in OnEndMission over
			// the same 0.6 seconds.
			ServiceLocator.Get<UIHUDBottomButtonMediator>().view.transform.DOLocalMoveX(0, 0.6f);
			ServiceLocator.Get<TutorialController>().IsInTutorial = false;

			if(ServiceLocator.Get<TutorialController>().OnTutorialFinished != null)
			{
				ServiceLocator.Get<TutorialController>().OnTutorialFinished();
			}

			GC.Collect();
		}
		
		public void Start ()
		{
			ServiceLocator.Get<TutorialController>().SaveStep(GetType().FullName);
			ServiceLocator.Get<RoutineRunner>().StartCoroutine(CoffeeTimeDelay());
		}

		IEnumerator CoffeeTimeDelay()
		{
			yield return new WaitForSeconds(15);

			while(ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal)
			{
				yield return null;
			}

			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.CoffeeTime);
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
		}

		void OnEndMission (int hashCode)
		{
			coffeeTimeButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.WorkFaster);
			coffeeTimeButton.IsEnable = true;
			coffeeTimeButton.Appear(true);
			// AddOnce means only the first click sets the flag and destroys the highlight.
			coffeeTimeButton.clickSignal.AddOnce(OnCoffeeTimeButtonClick);
			coffeeTimeButtonBlinkFX = ObjectPool.Spawn(TutorialResourceConfig.FXCircleButtonBlink);
			coffeeTimeButtonBlinkFX.transform.SetParent(coffeeTimeButton.buttonObj.transform);
			GameUtils.ResetToDefaultValue(coffeeTimeButtonBlinkFX.transform);
			// After the transform reset, the highlight is offset 0.4 units along x from the
			// button's origin.
			coffeeTimeButtonBlinkFX.transform.localPosition = new Vector3(0.4f, 0, 0);

			ServiceLocator.Get<UIHUDBottomButtonMediator>().view.transform.DOLocalMoveX(-6.1f, 0.6f);

			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.CoffeeTimeActivated, OnCoffeeTimeActive);
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.InGamePopupClose, OnInGamePopupClose);
		}

		void OnInGamePopupClose ()
		{
			ServiceLocator.Get<RoutineRunner>().StartCoroutine(Delay());
		}

		IEnumerator Delay()
		{
			yield return new WaitForSeconds(0.2f);

			// After the 0.2 second wait, an active coffee time ends the step only when the popup
			// recorded as previous is CoffeeTimeFinish.
			if( isActiveCoffeeTime && ServiceLocator.Get<PopupController>().previousPopup.Name == GamePopup.CoffeeTimeFinish)
			{
				Finished();
			}

			// If the button was clicked but coffee time never activated, any popup close ends the
			// step; the two checks exclude each other, so Finished runs at most once per call.
			if( !isActiveCoffeeTime && isCoffeeTimeButtonClicked)
			{
				Finished();
			}
		}

		void OnCoffeeTimeActive ()
		{
			isActiveCoffeeTime = true;
		}

		void OnCoffeeTimeButtonClick()
		{
			isCoffeeTimeButtonClicked = true;
			GameObject.DestroyImmediate(coffeeTimeButtonBlinkFX);
		}

		public TutorialStepName StepName { get { return TutorialStepName.CoffeeTime; } }
	}
}
