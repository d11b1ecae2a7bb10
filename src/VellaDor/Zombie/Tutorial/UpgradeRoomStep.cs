/*
 * Tutorial step that waits until the player holds at least 500 gas and then plays the Upgrade
 * story. When the story ends, it reveals the upgrade button with a blink effect. It then leads the
 * player into the shop to buy the first gas item and out through the close button. Each handler
 * adds the next listener and removes its own, so the chain runs in order: Start, OnChangeGas,
 * OnEndMission, OnUpgradeButtonClick, OnBuyItemSuccess, OnCloseButtonClick, Finished. Finished
 * saves the upgrade button flag and starts YoloBoostStep.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using UnityEngine;

namespace VellaDor.Zombie.Tutorial
{
	public class UpgradeRoomStep : ITutorialStep
	{
		private IButton upgradeButton;
		private GameObject blinkButton;
		private GameObject blinkButtonClose;
		private GameObject upgradeBlinkButton;

		#region ITutorialStep implementation

		public void Finished ()
        {	
            ServiceLocator.Get<ButtonEnableData>().upgradeButton = true;
            ServiceLocator.Get<ButtonEnableData>().Save();

            new YoloBoostStep().Start();
		}

		public void Start ()
		{
            // Records this step under its full type name through the tutorial controller.
            ServiceLocator.Get<TutorialController>().SaveStep(this.GetType().FullName);
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.UpdateGas, OnChangeGas);
		}

		public TutorialStepName StepName {
			get {
				return TutorialStepName.UpgradeRoom;
			}
		}

        #endregion

        void OnChangeGas()
        {
            // Checked on every UpdateGas event, and the listener is removed as soon as the
            // threshold is reached so the story is shown once.
            if(ServiceLocator.Get<SignalManager>().playerData.Detail.gas >= 500)
            {
                ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.UpdateGas, OnChangeGas);
                ServiceLocator.Get<IGameStory>().ShowStory(StoryName.Upgrade);
                // The handler is added after ShowStory and removes itself when it runs.
                ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
            }
        }

        void OnEndMission(int hashCode)
        {
            upgradeButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.Upgrade);
            upgradeButton.IsEnable = true;
            upgradeButton.Appear(true);

            // Slides the bottom HUD button bar to local x 0 over 0.6 seconds.
            ServiceLocator.Get<UIHUDBottomButtonMediator>().view.transform.DOLocalMoveX(0f, 0.6f );
            // AddOnce means only the first click reaches OnUpgradeButtonClick.
            upgradeButton.clickSignal.AddOnce(OnUpgradeButtonClick);
            blinkButton = ObjectPool.Spawn(TutorialResourceConfig.FXCircleButtonBlink);
            // Parented to the button at its local origin, and recycled only in OnCloseButtonClick.
            blinkButton.transform.SetParent(upgradeButton.buttonObj.transform);
            blinkButton.transform.localPosition = Vector3.zero;
            ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
        }

        void OnUpgradeButtonClick()
        {
            // Gas may have been spent since the threshold was crossed, and in that case
            // changeGasSignal is dispatched with 500 and true.
            if(ServiceLocator.Get<SignalManager>().playerData.Detail.gas < 500)
            {
                ServiceLocator.Get<SignalManager>().changeGasSignal.Dispatch(500, true);
            }

            // The close button stays hidden until a purchase succeeds, when OnBuyItemSuccess shows
            // it again.
            ServiceLocator.Get<UIShopMediator>().view.closeButton.gameObject.SetActive(false);
            // Index 0 must exist in gasItemViewCollection, since only the first gas item is
            // enabled and highlighted.
            ServiceLocator.Get<UIShopMediator>().gasItemViewCollection[0].SetEnableState();

            upgradeBlinkButton = ObjectPool.Spawn(TutorialResourceConfig.FXUpgradeItemButtonBlink);
            upgradeBlinkButton.transform.SetParent(ServiceLocator.Get<UIShopMediator>().gasItemViewCollection[0].transform);
            upgradeBlinkButton.transform.ResetToDefaultValue();

            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
        }

        public IEnumerator Delay()
        {
            yield return new WaitForSeconds(1f);
        }

        void OnBuyItemSuccess(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad)
        {
            ServiceLocator.Get<UIShopMediator>().view.closeButton.gameObject.SetActive(true);

            ObjectPool.Recycle(upgradeBlinkButton);
            // The next step's save name is recorded here, before the close click calls Finished.
            ServiceLocator.Get<TutorialController>().SaveStep(TutorialController.YoloBoostStepSaveName);
            // The flag is set here but is only saved to storage in Finished.
            ServiceLocator.Get<ButtonEnableData>().upgradeButton = true;

            blinkButtonClose = ObjectPool.Spawn(TutorialResourceConfig.FXUpgradeButtonCloseBlink);
            blinkButtonClose.transform.SetParent(ServiceLocator.Get<UIShopMediator>().view.closeButton.transform);
            blinkButtonClose.transform.ResetToDefaultValue();
            ServiceLocator.Get<UIShopMediator>().view.closeButton.OnClick += OnCloseButtonClick;
           
            // Removed so that later purchases do not run this handler again.
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
        }

        void OnCloseButtonClick()
        {
            ObjectPool.Recycle(blinkButtonClose);
            // Both effects are returned to the pool here, including the one spawned in
            // OnEndMission.
            ObjectPool.Recycle(blinkButton);
            ServiceLocator.Get<TutorialController>().timeFromLastTutorial = 0f;
            ServiceLocator.Get<UIShopMediator>().view.closeButton.OnClick -= OnCloseButtonClick;
            Finished();
        }
	}
}
