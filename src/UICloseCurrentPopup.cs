/*
 * Closes the open popup when this object's tk2d item is clicked, then restores the room's normal
 * buttons and game state. Clicks are ignored during the tutorial, during the first chest shop
 * step, while a lucky spin runs, and for a set of popups that must not be dismissed here.
 * Reopening the buttons, dispatching the events and resetting the state to Normal are skipped
 * while a level-up or add-friend mediator is active. The component also listens for
 * InGamePopupClose and reopens the buttons then, so popups closed by other paths restore them too.
 */
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.UI;
using UnityEngine;

public class UICloseCurrentPopup : MonoBehaviour
{
    private tk2dUIItem uiItem;

    /// <summary>
    /// This runs before OnEnable, so the item is found before the click handler is attached.
    /// </summary>
    private void Awake()
    {
        uiItem = GetComponent<tk2dUIItem>();
    }

    void OnPopupClose()
    {
        if (!LevelUpMediator.isActive && !AddFriendMediator.isActive)
        {
            ServiceLocator.Get<VellaDor.Zombie.ButtonController>().OpenAllButton();
        }
    }
	
    /// <summary>
    /// OnDisable undoes these subscriptions, so toggling the object on and off never stacks
    /// duplicate handlers.
    /// </summary>
    private void OnEnable()
    {
        if(uiItem!=null)
        {
            uiItem.OnClick += UiItem_OnClick;
        }
        ServiceLocator.Get<VellaDor.Zombie.SignalManager>().dispatcher.AddListener(VellaDor.Zombie.Common.GameEvent.InGamePopupClose, OnPopupClose);
    }

  
    private void UiItem_OnClick()
    {
        if(ServiceLocator.Get<VellaDor.Zombie.TutorialController>().IsInTutorial || VellaDor.Zombie.Tutorial.FirstTimeOpenChestShopStep.isShowing)
        {
            return;
        }
        if(ServiceLocator.Get<VellaDor.Zombie.UI.PopupController>().currentPopup != null)
        {

            // The battle result popup always blocks closing, while the progress sync popup blocks
            // it only while its view says closing is not allowed.
            if (ServiceLocator.Get<VellaDor.Zombie.UI.PopupController>().currentPopup.Name == GamePopup.BattleResult
                ||(ServiceLocator.Get<VellaDor.Zombie.UI.PopupController>().currentPopup.Name == GamePopup.ProgressSync
                        && !ServiceLocator.Get<ProgressSyncPopupMediator>().view.allowToClose
                  )
                )
            {
                return;
            }
            if (ServiceLocator.Get<VellaDor.Zombie.UI.PopupController>().currentPopup.Name == GamePopup.CoffeeTimeFinish
                || ServiceLocator.Get<LuckySpinStartMediator>().isSpinning
                || ServiceLocator.Get<VellaDor.Zombie.UI.PopupController>().currentPopup.Name == GamePopup.LuckySpinEnd
                || ServiceLocator.Get<VellaDor.Zombie.UI.PopupController>().currentPopup.Name == GamePopup.ProgressSyncConfirm
                || ServiceLocator.Get<VellaDor.Zombie.UI.PopupController>().currentPopup.Name == GamePopup.ProgressSyncSuccess
                     )
            {
                return;
            }
            
            if (!LevelUpMediator.isActive && !AddFriendMediator.isActive)
            {
                ServiceLocator.Get<VellaDor.Zombie.ButtonController>().OpenAllButton();

                ServiceLocator.Get<VellaDor.Zombie.SignalManager>().dispatcher.Dispatch(
                  VellaDor.Zombie.Common.GameEvent.CloseButtonClick);
                // reset state
                ServiceLocator.Get<VellaDor.Zombie.SignalManager>().gameState.currentState = GameState.Normal;

                ServiceLocator.Get<VellaDor.Zombie.SignalManager>().dispatcher.Dispatch(
                            VellaDor.Zombie.Common.GameEvent.RoomUINormalState);

                ServiceLocator.Get<VellaDor.Zombie.SignalManager>().dispatcher.Dispatch(VellaDor.Zombie.Common.GameEvent.ChangeGameState,
                          ServiceLocator.Get<VellaDor.Zombie.SignalManager>().gameState.currentState);
            }
            // By default CloseCurrentPopup dispatches InGamePopupClose, which also reaches
            // OnPopupClose here and calls OpenAllButton again under the same mediator check.
            ServiceLocator.Get<VellaDor.Zombie.UI.PopupController>().CloseCurrentPopup();

            ServiceLocator.Get<VellaDor.Zombie.ISoundEngine>().PlaySFX(SoundFxName.CloseButton);

            // After the close, previousPopup holds the popup that was just closed, so this checks
            // whether the moving-on flow was the one dismissed.
            if (ServiceLocator.Get<VellaDor.Zombie.UI.PopupController>().previousPopup.Name == GamePopup.MovingOnReady
                || ServiceLocator.Get<VellaDor.Zombie.UI.PopupController>().previousPopup.Name == GamePopup.MovingOnPreperation)
            {
                ServiceLocator.Get<VellaDor.Zombie.SignalManager>().dispatcher.Dispatch(VellaDor.Zombie.Common.GameEvent.MovingOnDiscard);
            }
        }
    }

    private void OnDisable()
    {
        if(uiItem!=null)
        {
            uiItem.OnClick -= UiItem_OnClick;
        }
        ServiceLocator.Get<VellaDor.Zombie.SignalManager>().dispatcher.RemoveListener(VellaDor.Zombie.Common.GameEvent.InGamePopupClose, OnPopupClose);
    }
}
