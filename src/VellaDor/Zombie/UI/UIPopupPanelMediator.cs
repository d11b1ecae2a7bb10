/*
 * Mediates the popup panel. After the data loads, it fades a dark background in when a popup
 * opens, except RoomInfo and Inventory. It fades the background out when a popup closes, when
 * moving on starts or when a video ad is skipped. Once room 9 is unlocked, at load or by event, it
 * instantiates the blueprint popup system. It credits diamonds for accepted purchases and
 * registers itself with ServiceLocator so other code can call OnPopupClose.
 */
using VellaDor.Service;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using AssemblyCSharp;
using DG.Tweening;
using Facebook.Unity;
using Newtonsoft.Json.Linq;
using strange.extensions.mediation.impl;
using UnityEngine;


namespace VellaDor.Zombie.UI
{
    public class UIPopupPanelMediator : EventMediator
    {
        #region Injects
		[Inject]
		public UIPopupPanelView view {get;set;}

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public ViewVideoAdSkippedSignal videoSkippedSignal { get; set; }

		[Inject]
		public IPopupController  popupController { get; set; }

		[Inject]
		public ChangeDiamondSignal changeDiamondSignal { get; set; }

        #endregion
        #region Override Method
        public override void OnRegister()
        {
            // The popup fade listeners are added only once data has loaded, so popups opened
            // before then get no background fade. The unlock check also needs the loaded player
            // data.
            dispatcher.AddListener(GameEvent.LoadDataSuccess, () => {
                dispatcher.AddListener(GameEvent.InGamePopupOpen, OnPopupOpen);
                dispatcher.AddListener(GameEvent.InGamePopupClose, OnPopupClose);
                dispatcher.AddListener(GameEvent.MovingOnStart, OnPopupClose);

                if (playerData.OtherInfo.IsUnlocked9thRoom)
                {
                    GenerateBluePrintPopupSystem();
                }

            });

            // The listener is removed inside GenerateBluePrintPopupSystem, so this event builds
            // the blueprint system at most once.
            dispatcher.AddListener(GameEvent.UnLockRoom9, GenerateBluePrintPopupSystem);

            // A skipped video re-enables the room HUD's scrolling through the registered
            // RoomHUDMediator and then fades the background out.
            videoSkippedSignal.AddListener(() => {

                ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.enabled = true;
                this.OnPopupClose();
            });

            // Subscribes to a static event on the IAP service.
            IAPService.OnPurchaseSucceed += OnPurchaseSucceed;

            ServiceLocator.Set<UIPopupPanelMediator>(this);
        }
        #endregion

        /// <summary>
        /// A purchase the server accepted: its diamonds are credited and its pack counted, with the
        /// packs told apart as the store list tags them.
        /// </summary>
        private void OnPurchaseSucceed(IAPProduct product)
        {
            changeDiamondSignal.Dispatch(product.coin);
            // "bestvalue" is checked first, so an ID containing both tags counts only as a
            // best-value pack.
            if (product.productID.Contains("bestvalue"))
            {
                playerData.OtherInfo.NumberOfBestValueBought++;
            }
            else if (product.productID.Contains("popular"))
            {
                playerData.OtherInfo.NumberOfPopularPackBought++;
            }
            dispatcher.Dispatch(GameEvent.IAPService, product);
        }

        



        private void GenerateBluePrintPopupSystem()
        {
            // Loads the prefab from Resources, then parents the instance under this panel at local
            // zero.
            var bluePrintRes =  Resources.Load<GameObject>("BluePrint/BluePrint");
            var newBluePrint = GameObject.Instantiate(bluePrintRes);
            newBluePrint.transform.SetParent(this.transform);
            newBluePrint.transform.localPosition = Vector3.zero;

            dispatcher.RemoveListener(GameEvent.UnLockRoom9, GenerateBluePrintPopupSystem);
        }


        private void OnPopupOpen()
        {
            if (popupController.currentPopup.Name == GamePopup.RoomInfo || 
            popupController.currentPopup.Name == GamePopup.Inventory)
            {
                return;
            }


            view.fadeBG.color = new Vector4(view.fadeBG.color.r, view.fadeBG.color.g, view.fadeBG.color.b, view.fadeBG.color.a);
            // Killing the tweens stops a running fade-out before its OnComplete can deactivate the
            // background, so reopening during a close keeps it visible.
            view.fadeBG.DOKill();
            view.fadeBG.gameObject.SetActive(true);
            // Fades the alpha to 0.8 over 0.8 seconds.
            view.fadeBG.DOFade(0.8f, 0.8f);
        }

        public void OnPopupClose()
        {
            // Fades out over 0.6 seconds and deactivates the background only when the fade
            // finishes.
            view.fadeBG.DOFade(0f, 0.6f).OnComplete(()=>{
                view.fadeBG.gameObject.SetActive(false);
            });

        }
    }
}
