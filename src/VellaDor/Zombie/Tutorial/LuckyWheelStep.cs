/*
 * Waits for the first click on the lucky-wheel button, then shows the lucky-wheel story and adds a
 * blink effect to the overview popup's use-spin button. When the story's mission ends, the
 * overview popup opens. If the spin-start popup opens later, the blink moves onto that popup's
 * button, and it is destroyed when the wheel starts spinning. Closing any in-game popup ends the
 * step by removing the three popup and spin listeners.
 */
using System;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using UnityEngine;

namespace VellaDor.Zombie.Tutorial
{
	public class LuckyWheelStep : ITutorialStep
	{
		GameObject FXUseSpinBlinkBtn;
		IButton luckyWheelButton;
		#region implemented abstract members of TutorialStep
		public void Finished()
		{
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.InGamePopupClose, OnPopupClose);
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.InGamePopupOpen, OnPopupOpen);
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.LuckyWheelStartSpinning, OnStartSpinning);
		}

		public void Start()
		{
			luckyWheelButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.LuckyTime);
			// AddOnce makes the tutorial react to the first click only.
			luckyWheelButton.clickSignal.AddOnce(OnClickLuckyWheelButton);
		}

		void OnClickLuckyWheelButton()
		{
			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.LuckyWheel);
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;

			tk2dUIItem overviewUseSpinButton = ServiceLocator.Get<LuckyWheelOverviewMediator>().view.btnUseSpin;

			FXUseSpinBlinkBtn = ObjectPool.Spawn(TutorialResourceConfig.FXFreeButtonBlink);
			FXUseSpinBlinkBtn.transform.SetParent(overviewUseSpinButton.transform);
			GameUtils.ResetToDefaultValue(FXUseSpinBlinkBtn.transform);

			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.InGamePopupClose, OnPopupClose);
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.InGamePopupOpen, OnPopupOpen);
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.LuckyWheelStartSpinning, OnStartSpinning);
		}

		void OnEndMission(int hashCode)
		{
			ServiceLocator.Get<PopupController>().Open(GamePopup.LuckSpinOverview);
			// The handler unsubscribes itself, so the overview popup opens for one mission end
			// only.
			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
		}

		void OnStartSpinning()
		{
			UnityEngine.Object.DestroyImmediate(FXUseSpinBlinkBtn);
		}


		void OnPopupClose()
		{
			Finished();
			FXUseSpinBlinkBtn.Recycle();
		}

		void OnPopupOpen()
		{
			// Only the spin-start popup is handled; when other popups open, the blink stays where
			// it is.
			if(ServiceLocator.Get<PopupController>().currentPopup != null && 
			   ServiceLocator.Get<PopupController>().currentPopup.Name == GamePopup.LuckySpinStart)
			{
				tk2dUIItem spinStartUseSpinButton = ServiceLocator.Get<LuckySpinStartMediator>().view.btnUseSpin;

				// Unity treats a destroyed object as null, so this check skips the move once
				// OnStartSpinning has destroyed the effect.
				if(FXUseSpinBlinkBtn != null)
				{
					FXUseSpinBlinkBtn.SetActive(true);
					FXUseSpinBlinkBtn.transform.SetParent(spinStartUseSpinButton.transform);
					GameUtils.ResetToDefaultValue(FXUseSpinBlinkBtn.transform);
				}
			}
				
		}

		public TutorialStepName StepName {
			get {
				return TutorialStepName.LuckyWheel;
			}
		}
		#endregion
	}
}
