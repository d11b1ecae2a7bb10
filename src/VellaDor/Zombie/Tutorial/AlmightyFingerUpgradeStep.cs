/*
 * Guides the player through an upgrade purchase in the shop. After a delay and a story, it
 * highlights the upgrade button, then the diamond-upgrade tab, then the item whose BigPrice is 0,
 * and finally the shop's close button once a TapUpgrade item is bought. Each stage subscribes the
 * next handler and clears the previous highlight, so the handlers are meant to fire in that order.
 * Closing the in-game popup clears the remaining highlights and calls Finished, which hands over
 * to KillZombieStep.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using VellaDor.Big;
using strange.extensions.dispatcher.eventdispatcher.api;
using static VellaDor.Zombie.Common.Debugger;

namespace VellaDor.Zombie.Tutorial
{
	public class AlmightyFingerUpgradeStep : ITutorialStep
	{
		GameObject upgradeBlinkButtonFx;
		GameObject diamondTabBlinkFX;
		GameObject almightyFingerItemBlinkFX;
		GameObject FXBlinkCloseButton;
		GameObject diamondToggleObj;
		IButton upgradeButton;

		/// <summary>
		/// Set once the diamond tab is selected; OnInGamePopupClose uses it to decide whether the
		/// purchase listener and close-button highlight may exist.
		/// </summary>
		bool isChangedToDiamondTab;

		public AlmightyFingerUpgradeStep ()
		{
		}

		public void Finished ()
		{
			// Removes the popup-close listener added in OnUpgradeButtonClick before the next step
			// begins, so a later popup close does not run this step again.
			ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.InGamePopupClose, OnInGamePopupClose);
			new KillZombieStep ().Start ();
		}
		
		public void Start ()
		{
			ServiceLocator.Get<TutorialController>().SaveStep(GetType().FullName);
			ServiceLocator.Get<RoutineRunner>().StartCoroutine(AlmightyFingerDelay());
		}

		public TutorialStepName StepName { get { return TutorialStepName.AlmightyFinger; } }

		IEnumerator AlmightyFingerDelay()
		{
			// Waits 20 seconds after the step starts, then holds until the game is back in the
			// Normal state so the story is not shown over a pause or popup.
			yield return new WaitForSeconds(20);

			while(ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal)
			{
				yield return null;
			}


			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.AlmightyFinger);
			// Subscribes only after ShowStory; OnEndMission does not check the hash code, so
			// whichever story ends next runs it.
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
		}

		void OnEndMission (int hashCode)
		{
			upgradeButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.Upgrade);
			// AddOnce means only the first click opens the shop tab and spawns the tab highlight.
			upgradeButton.clickSignal.AddOnce(OnUpgradeButtonClick); 

			upgradeBlinkButtonFx = ObjectPool.Spawn(TutorialResourceConfig.FXCircleButtonBlink);
			upgradeBlinkButtonFx.transform.SetParent(upgradeButton.buttonObj.transform);
			GameUtils.ResetToDefaultValue(upgradeBlinkButtonFx.transform);
			// Unsubscribing here keeps the highlight and click hook from being set up more than
			// once.
			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
		}

		void OnUpgradeButtonClick ()
		{
			ServiceLocator.Get<ShopViewToggleGroup>().ShowTab(ShopTabDefine.DiamondUpgrade, true);

			diamondToggleObj = ServiceLocator.Get<ShopViewToggleGroup>().GetTabObj(ShopTabDefine.DiamondUpgrade);
			diamondTabBlinkFX = ObjectPool.Spawn(TutorialResourceConfig.FXDiamondUpgradeButtonBlink);
			diamondTabBlinkFX.transform.SetParent(diamondToggleObj.transform);
			GameUtils.ResetToDefaultValue(diamondTabBlinkFX.transform);

			// Tab changes are watched only until the diamond tab is picked, while a popup close
			// ends the step whether or not it was picked.
			ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange += OnGroupdChange;
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.InGamePopupClose, OnInGamePopupClose);
		}

		void OnInGamePopupClose ()
		{
			ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange -= OnGroupdChange;
			// Pooled highlights go back to the pool, while the tab and item highlights are
			// destroyed outright.
			GameObject.DestroyImmediate(almightyFingerItemBlinkFX);
			ObjectPool.Recycle(upgradeBlinkButtonFx);

			if(diamondTabBlinkFX)
			{
				GameObject.DestroyImmediate(diamondTabBlinkFX);
			}

			// The purchase listener and the close-button highlight can exist only after the
			// diamond tab was selected.
			if(isChangedToDiamondTab)
			{
				ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);

				if(FXBlinkCloseButton != null)
				{
					ObjectPool.Recycle(FXBlinkCloseButton);
				}
			}

			Finished();
		}

		void OnGroupdChange (tk2dUIToggleButtonGroup obj)
		{
			// The flag makes the highlight spawn only once.
			if(obj.SelectedIndex == (int)ShopTabDefine.DiamondUpgrade && !isChangedToDiamondTab)
			{
				// Swaps the tab highlight for one on the item view whose BigPrice is 0, taking the
				// first match that Find returns from diamondItemViewCollection.
				GameObject.DestroyImmediate(diamondTabBlinkFX);
				isChangedToDiamondTab = true;
				almightyFingerItemBlinkFX = ObjectPool.Spawn(TutorialResourceConfig.FXUpgradeItemButtonBlink);
				almightyFingerItemBlinkFX.transform.SetParent(ServiceLocator.Get<UIShopMediator>().diamondItemViewCollection.Find(delegate (UIItemElementView e) {
					return e.itemData.BigPrice == 0;
				}).transform);
				GameUtils.ResetToDefaultValue(almightyFingerItemBlinkFX.transform);

				// Tab watching stops here because the next stage is driven by the purchase event.
				ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange -= OnGroupdChange;
				ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
				// Moves the diamond item list's content container to the fixed local position
				// (-36, 0, -0.1).
				ServiceLocator.Get<UIShopMediator>().view.diamondCollection.contentContainer.transform.localPosition = new Vector3(-36, 0, -0.1f);
			}
		}

		void OnBuyItemSuccess (IEvent payLoad)
		{
			// The payload data is cast directly to ItemData.
			ItemData item = (ItemData)payLoad.data;

			// Other purchases are ignored, and the listener stays active until a TapUpgrade item
			// is bought.
			if(item.ItemType == ItemType.TapUpgrade)
			{
				FXBlinkCloseButton = ObjectPool.Spawn(TutorialResourceConfig.FXUpgradeButtonCloseBlink);
				FXBlinkCloseButton.transform.SetParent(ServiceLocator.Get<UIShopMediator>().view.closeButton.transform);
				GameUtils.ResetToDefaultValue(FXBlinkCloseButton.transform);

				// Records the kill-zombie step name as soon as the purchase succeeds, before the
				// player closes the shop.
				ServiceLocator.Get<TutorialController>().SaveStep(TutorialController.KillZombieStepSaveName);
				ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.UpdateDiamond);
				ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
				GameObject.DestroyImmediate(almightyFingerItemBlinkFX);
			}
		}
	}
}
