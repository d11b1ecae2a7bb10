/*
 * Saves that the survivor step was shown, waits 6 seconds, then waits until the game is in Normal
 * state with no popup open before showing the survivor story. When the story's mission ends, the
 * upgrade button is revealed and blinks. Clicking it opens the shop on the diamond tab and blinks
 * the survivor tab; choosing that tab moves the blink onto the first survivor item, and buying a
 * survivor-paid item removes it. Closing an in-game popup after the click removes whatever is
 * still active, using two flags that record how far the player got.
 */
using System;
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace VellaDor.Zombie.Tutorial
{
	public class SurvivorUpgradeStep : ITutorialStep
	{
		IButton upgradeButton;
		GameObject blinkButton;
		GameObject survivorToggleObj;
		GameObject survivorTabBlinkFX;
		GameObject survivorFirstItemBlinkFX;
		/// <summary>
		/// Set on the upgrade click; popup closes before then are ignored.
		/// </summary>
		bool isUpgradeButtonClick;
		/// <summary>
		/// Set the first time the survivor tab is chosen. It stops the item blink from spawning
		/// again and tells cleanup that the purchase listener was added.
		/// </summary>
		bool isChangedToSurvivorTab;

		public SurvivorUpgradeStep()
		{
		}

		#region implemented abstract members of TutorialStep
		public void Finished()
		{
			ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.InGamePopupClose, OnInGamePopupClose);
		}

		public void Start()
		{
			ServiceLocator.Get<TutorialController>().SaveShowSurvivorUpgrade();
			ServiceLocator.Get<RoutineRunner>().StartCoroutine(Delay());
		}
		#endregion

		IEnumerator Delay()
		{
			yield return new WaitForSeconds(6.0f);
			while(ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal ||
			      ServiceLocator.Get<PopupController>().currentPopup != null)
			{
				yield return null;				
			}
			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.Survivor);
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
		}

		void OnEndMission(int hashCode)
		{
			// The player-data flag is set only after the story has been seen, separately from the
			// save made in Start.
			ServiceLocator.Get<SignalManager>().playerData.Tutorial.IsShowSurvivorStep = true;
			upgradeButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.Upgrade);
			upgradeButton.IsEnable = true;
			upgradeButton.Appear(true);
			upgradeButton.clickSignal.AddOnce(OnUpgradeButtonClick);

			blinkButton = ObjectPool.Spawn(TutorialResourceConfig.FXCircleButtonBlink);
			blinkButton.transform.SetParent(upgradeButton.buttonObj.transform);
			blinkButton.transform.localPosition = Vector3.zero;
			// A moving-on-finished popup opens only when the lifetime moving-on count is above
			// zero.
			if(ServiceLocator.Get<IPlayerData>().OtherInfo.LifeTimeMovingOnFinished > 0)
			{
				ServiceLocator.Get<SignalManager>().popupController.Open(GamePopup.MovingOnFinish);
			}
			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
		}

		void OnUpgradeButtonClick()
		{
			ServiceLocator.Get<ShopViewToggleGroup>().ShowTab(ShopTabDefine.DiamondUpgrade, true);

			survivorToggleObj = ServiceLocator.Get<ShopViewToggleGroup>().GetTabObj(ShopTabDefine.SurvivorUpgrade);
			survivorTabBlinkFX = ObjectPool.Spawn(TutorialResourceConfig.FXSurvivorUpgradeButtonBlink);
			survivorTabBlinkFX.transform.SetParent(survivorToggleObj.transform);
			GameUtils.ResetToDefaultValue(survivorTabBlinkFX.transform);
			isUpgradeButtonClick = true;
			UnityEngine.Object.DestroyImmediate(blinkButton);
			ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange += OnGroupdChange;
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.InGamePopupClose, OnInGamePopupClose);
		}

		void OnInGamePopupClose()
		{
			if(!isUpgradeButtonClick)
			{
				return;				
			}
			ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange -= OnGroupdChange;
			UnityEngine.Object.DestroyImmediate(survivorFirstItemBlinkFX);
			// OnGroupdChange may have destroyed the tab blink already, and Unity's bool check is
			// false for destroyed objects.
			if(survivorTabBlinkFX)
			{
				UnityEngine.Object.DestroyImmediate(survivorTabBlinkFX);
			}
			// The purchase listener exists only if the survivor tab was reached, so it is removed
			// only then.
			if(isChangedToSurvivorTab)
			{
				ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
			}
			Finished();
		}

		void OnGroupdChange(tk2dUIToggleButtonGroup obj)
		{
			// SelectedIndex is compared with the enum's integer value, so the toggle order must
			// match ShopTabDefine.
			if(obj.SelectedIndex == (int)ShopTabDefine.SurvivorUpgrade && !isChangedToSurvivorTab)
			{
				UnityEngine.Object.DestroyImmediate(survivorTabBlinkFX);
				isChangedToSurvivorTab = true;
				survivorFirstItemBlinkFX = ObjectPool.Spawn(TutorialResourceConfig.FXUpgradeItemButtonBlink);
				// The shop needs at least one survivor item view for the blink to attach to.
				survivorFirstItemBlinkFX.transform.SetParent(ServiceLocator.Get<UIShopMediator>().survivorItemViewCollection[0].transform);
				GameUtils.ResetToDefaultValue(survivorFirstItemBlinkFX.transform);
				ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange -= OnGroupdChange;
				ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
			}
		}

		void OnBuyItemSuccess(IEvent payLoad )
		{
			ItemData item = (ItemData)payLoad.data;
			// Purchases with any other payment type leave the blink and the listener in place.
			if(item.paymentType == PaymentType.Survivor)
			{
				ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
				UnityEngine.Object.DestroyImmediate(survivorFirstItemBlinkFX);
			}
		}

		#region implemented abstract members of TutorialStep

		public TutorialStepName StepName {
			get {
				return TutorialStepName.Survivor;
			}
		}

		#endregion
	}
}
