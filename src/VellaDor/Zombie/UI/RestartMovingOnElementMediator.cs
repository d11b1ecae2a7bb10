/*
 * Drives the car on the moving-on element: its position, wheel effect and visibility follow game
 * events, and it tracks the next car upgrade. On data load or unlock, the car is placed at local
 * (6, -0.9) with a four-second wheel effect. Game-state changes hide it outside Normal and
 * MovingOnStart, and a finished move drives it off to x = -90 and plays the parked sound. The view
 * is registered in ServiceLocator for other code to reach.
 */
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class RestartMovingOnElementMediator : EventMediator
    {
        [Inject]
        public RestartMovingOnElementView view { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public TotalItemData totalItemData { get; set; }

        [Inject]
        public BuyItemSignal buyItemSignal { get; set; }

        ItemData nextUpgrade;

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.MovingOnUnlocked, OnMovingOnUnlocked);
            dispatcher.AddListener(GameEvent.MovingOnFinished, OnMovingOnFinished);
            view.carIcon.SetSprite(IconName.CarEmpty);
            view.wheelEffect.SetActive(false);
            ServiceLocator.Set(view);
            dispatcher.AddListener(GameEvent.LoadDataSuccess, () =>
            {
                // Either the stored flag or six or more unlocked rooms counts as unlocked, and the
                // flag is then set so it holds from then on.
                if (playerModel.Detail.isMovingOnUnlocked || playerModel.Detail.totalRoomIDUnlocked >= 6)
                {
                    playerModel.Detail.isMovingOnUnlocked = true;
                    view.car.transform.localPosition = new Vector3(6f, -0.9f, 0f);
                    view.DoWheelEffectIE(4f);
                }
                // Picks the first car upgrade whose ItemValue exceeds the car's current
                // DistanceBonus; it is recomputed after each car-upgrade purchase.
                nextUpgrade = totalItemData.CarUpgradeItemCollection.Find(e => e.ItemValue > playerModel.Car.DistanceBonus);
            });
            dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);
            dispatcher.AddListener(GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(GameEvent.MovingOnUnlocked, OnMovingOnUnlocked);
            dispatcher.RemoveListener(GameEvent.MovingOnFinished, OnMovingOnFinished);
            dispatcher.RemoveListener(GameEvent.ChangeGameState, OnChangeGameState);
            dispatcher.RemoveListener(GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
        }

        private void OnBuyItemSuccess(IEvent payLoad)
        {
            // The payload data must be an ItemData; any other type throws at this cast.
            ItemData item = (ItemData)payLoad.data;
            if(item.ItemType == ItemType.CarUpgrade)
            {
                nextUpgrade = totalItemData.CarUpgradeItemCollection.Find(e => e.ItemValue > playerModel.Car.DistanceBonus);
            }
        }

        private void OnChangeGameState(IEvent payLoad)
        {
            GameState gameState = (GameState)payLoad.data;
            // Any state other than Normal or MovingOnStart hides the car.
            view.car.gameObject.SetActive(gameState == GameState.Normal || gameState == GameState.MovingOnStart);
        }

        private void OnMovingOnUnlocked()
        {
            view.carIcon.SetSprite(IconName.CarEmpty);
            view.wheelEffect.SetActive(false);
            view.car.transform.localPosition = new Vector3(6f, -0.9f, 0f);
            view.DoWheelEffectIE(4f);
        }

        private void OnMovingOnStart()
        {
            view.car.transform.DOKill(false);
            view.car.transform.DOLocalMoveX(-57, 3)
                   .SetDelay(2.3f)
                   .SetEase(Ease.OutSine)
                   .OnComplete(() =>
                   {
                   });
        }

        private void OnMovingOnFinished()
        {
            view.DoWheelEffectIE(4f);
            view.car.transform.DOLocalMoveX(-90, 2)
                  .SetDelay(0.3f)
                  .SetEase(Ease.OutSine)
                  .OnComplete(delegate {
                      // runningSource is the looping engine sound the view starts when a drive
                      // tween begins; it is null until one has started, hence the check.
                      if(view.runningSource != null)
                      {
                          view.runningSource.Stop();
                      }
                      ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.Parked, false, 1f);
                  });
        }
    }
}
