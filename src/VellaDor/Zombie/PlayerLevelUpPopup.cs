/*
 * Shows a level-up popup each time the PlayerLevelUp event is dispatched. It subscribes in Start
 * and unsubscribes in OnDestroy. Each event starts a coroutine that first waits until the game is
 * back in the Normal state with coffee time off. It then fills in the level, its name and the
 * diamond reward, and runs a timed set of DOTween animations. A diamond icon grows, flies to the
 * object tagged as the diamond icon and fades out, while the popup and its dark backdrop fade away
 * three seconds after they appear.
 */
using UnityEngine;
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using strange.extensions.dispatcher.eventdispatcher.api;
using DG.Tweening;

namespace VellaDor.Zombie
{
    public class PlayerLevelUpPopup : MonoBehaviour
    {
        public GameObject levelUpPopup;
        
        public tk2dSprite fadeBG;

        public GameObject diamondIcon;

        public tk2dTextMesh textLevel;

        public tk2dTextMesh diamondNumber;

        public tk2dTextMesh textLevelName;        
        
        /// <summary>
        /// This is the target the reward icon flies to. It is looked up once by tag in Start, so
        /// the tagged object must already exist in the scene at that point.
        /// </summary>
        GameObject diamondRoot;
        
        void Start()
        {
            diamondRoot = GameObject.FindGameObjectWithTag(GameObjectTag.DiamondIcon);
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.PlayerLevelUp, OnPlayerLevelUp);
        }

        IEnumerator Delay()
        {
            // When the player reaches level 2, the popup is held for one extra second before the
            // state check below.
            if (ServiceLocator.Get<SignalManager>().playerData.Detail.level == 2)
            {
                yield return new WaitForSeconds(1);
            }

            bool isWaitForNormalState = false;
            
            // This polls once per frame, so the popup never appears over another game state or
            // while coffee time is active.
            while (ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal || ServiceLocator.Get<SignalManager>().playerData.Bonus.IsCoffeeTimeActivated)
            {
                isWaitForNormalState = true;
                yield return null;
            }
            
            // The extra second after returning to Normal is added only when the loop above
            // actually had to wait.
            if (isWaitForNormalState)
            {
                yield return new WaitForSeconds(1);
            }
            
            // Every tenth level pays the larger reward. For example, level 20 shows
            // RewardOnEach10Level and level 21 shows RewardOnEachLevel.
            if (ServiceLocator.Get<SignalManager>().playerData.Detail.level % 10 == 0)
            {
                diamondNumber.text = "+" + ServiceLocator.Get<FFDiamondConfig>().RewardOnEach10Level.ToString();
            }
            else
            {
                diamondNumber.text = "+" + ServiceLocator.Get<FFDiamondConfig>().RewardOnEachLevel.ToString();
            }
            
            fadeBG.DOFade(0.66f, 0.4f);
            
            // The popup starts at zero scale so the DOScale below grows it from nothing to full
            // size.
            levelUpPopup.transform.localScale = Vector3.zero;
            levelUpPopup.SetActive(true);
            levelUpPopup.transform.DoFadeIncludeChildren(0, 0.1f);
            levelUpPopup.transform.DoFadeIncludeChildren(1, 0.6f, 0.2f);
            
            fadeBG.gameObject.SetActive(true);

            textLevel.text = ServiceLocator.Get<SignalManager>().playerData.Detail.level.ToString();
            textLevelName.text = ServiceLocator.Get<LevelNameData>().ConvertToRealName(ServiceLocator.Get<SignalManager>().playerData.Detail.level);
            levelUpPopup.transform.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutBack, 0.3f, 0.2f);
            
            diamondIcon.gameObject.SetActive(true);
            // Parenting the icon under this object makes the local position set below relative to
            // it.
            diamondIcon.transform.SetParent(transform);
           
            diamondIcon.GetComponent<tk2dBaseSprite>().DOFade(1, 0.25f);

            diamondIcon.transform.localPosition = new Vector3(4, -19.5f, 0);                        
            diamondIcon.transform.localScale = Vector3.one * 0.8f;
            diamondIcon.transform.localScale = Vector3.zero;
            diamondIcon.transform.DOScale(Vector3.one * 0.4f, 0.4f).SetDelay(0.5f);
            
            levelUpPopup.transform.DOLocalMoveY(0, 0.45f).SetDelay(0.2f).SetEase(Ease.OutBack);
            // After a 1.4 s delay the icon flies for 1.2 s to the diamond root's world position.
            // It then pulses to 0.5 scale and back to 0.4, fades out and is deactivated so it is
            // ready for the next level-up.
            diamondIcon.transform.DOMove(diamondRoot.transform.position, 1.2f).SetDelay(1.4f).SetEase(Ease.InBack, 0.3f, 0.4f).OnComplete(() =>
                {
                    diamondIcon.transform.DOScale(Vector3.one * 0.5f, 0.2f).OnComplete(() =>
                    {
                        diamondIcon.transform.DOScale(Vector3.one * 0.4f, 0.3f).OnComplete(() =>
                        {
                            diamondIcon.GetComponent<tk2dBaseSprite>().DOFade(0, 0.3f).OnComplete(() =>
                            {
                                diamondIcon.gameObject.SetActive(false);
                            });
                        });
                    });       
                });
            
            
            // dissappear
            levelUpPopup.transform.DoFadeIncludeChildren(0, 0.4f, 3f);
            // Every exit tween from here on waits 3 s, so the popup stays on screen for about
            // three seconds. Both the popup and the backdrop are deactivated when their tweens
            // complete.
            levelUpPopup.transform.DOLocalMoveY(15, 0.45f).SetDelay(3f).SetEase(Ease.InBack, 0.2f, 0.3f);
            levelUpPopup.transform.DOScale(Vector3.zero, 0.6f).SetDelay(3f).OnComplete(() => {levelUpPopup.SetActive(false);});
            fadeBG.DOFade(0f, 0.6f).SetDelay(3f).OnComplete(() => {fadeBG.gameObject.SetActive(false);});
        }
        
        /// <summary>
        /// Each level-up starts its own coroutine, and nothing stops one that is already running.
        /// </summary>
        void OnPlayerLevelUp()
        {
            StartCoroutine(Delay());
        }

        void OnDestroy()
        {
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.PlayerLevelUp, OnPlayerLevelUp);
        }
    }    
}
