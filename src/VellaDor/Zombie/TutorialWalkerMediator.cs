/*
 * Mediates the tutorial zombie. Room UI state events hide and freeze it, or show it and let it
 * move again, unless it has already died. A tap dispatches the tap signal, sets the health-bar
 * sprite from the tap count and runs a short hit reaction. The hit reaction pauses movement for
 * 0.3 seconds through the view's isStopped flag. OnRemove removes the three room-state listeners
 * that OnRegister adds.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using VellaDor.Utils;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie
{
    public class TutorialWalkerMediator : EventMediator
    {
        [Inject]
        public TutorialWalker view { get; set; }

        [Inject]
        public TapOnZombieSignal tapSignal { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        /// <summary>
        /// Set when the zombie dies so later room-state events do not reactivate or restart a
        /// destroyed walker.
        /// </summary>
        bool isDestroy;

        public override void OnRegister()
        {
            #region Event
            dispatcher.AddListener(GameEvent.RoomUIAddFriendState, this.disableKillZombie);
            dispatcher.AddListener(GameEvent.RoomUINormalState, this.enableKillZombie);
            dispatcher.AddListener(GameEvent.RoomUILevelUpState, this.disableKillZombie);
            #endregion Event
            view.zombieDieSignal.AddListener(OnZombieDie);

            isDestroy = false;

            view.walkerItem.OnClick += () => { this.OnClick(); };
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(GameEvent.RoomUIAddFriendState, this.disableKillZombie);
            dispatcher.RemoveListener(GameEvent.RoomUINormalState, this.enableKillZombie);
            dispatcher.RemoveListener(GameEvent.RoomUILevelUpState, this.disableKillZombie);
        }

        void OnZombieDie()
        {
            isDestroy = true;
            view.Destroy();


        }

        void disableKillZombie()
        {
            if (!this.isDestroy)
            {
                view.obj.SetActive(false);
                view.isStopped = true;
            }
        }

        void enableKillZombie()
        {
            if (!this.isDestroy)
            {
                view.obj.SetActive(true);
                view.isStopped = false;
            }
        }

        void OnClick()
        {

			tapSignal.Dispatch(view);

			try{
				// For example, TapToKill 3 and TotalTap 1 give stage 2 and the sprite
				// "zombieHPbar_state2". Stages above 4 leave the bar unchanged, and any exception
				// here is ignored.
				int stage = 4 - view.Data.TapToKill + view.TotalTap;
				if (stage <= 4) {
					view.spHeathBar.SetSprite ("zombieHPbar_state" + stage);
				}

			}catch (Exception){

			}

			routineRunner.StartCoroutine (Hit());
		}

		IEnumerator Hit()
		{
			// isStopped makes Walker.Update skip movement until it is cleared at the end of the
			// coroutine.
			view.isStopped = true;
			// Tints red for 0.3 seconds and then resets to white, so the flash lasts about as long
			// as the pause.
			view.spWalker.DOColor (new Color(1f,0f,0f,0.6f), 0.3f).SetEase (Ease.Flash).OnComplete (()=> {
				
				view.spWalker.color = Color.white;
			});

			// Only the shake is guarded by the sprite check. It runs 0.4 seconds, longer than the
			// pause, and then resets the rotation to identity.
			if(view.spWalker)
			view.spWalker.transform.DOShakeRotation (0.4f, 30f,5,10,true).OnComplete (()=>{
				view.spWalker.transform.localRotation = Quaternion.identity;
			});

			yield return new WaitForSeconds (0.3f);
			view.isStopped = false;
        }
    }
}
