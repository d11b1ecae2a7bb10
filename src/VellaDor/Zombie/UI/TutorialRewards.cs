/*
 * Drives the tutorial banner that announces a completed mission and then its reward. ShowMission
 * drops the banner to a given height with the message. ShowReward pops the mission icon, lifts the
 * banner, swaps in the reward text and drops the banner again. It then flies the reward icon to
 * the top bar's diamond icon and calls the handler as the icon lands. MissionCompleted chains the
 * two steps, and the component registers itself in ServiceLocator on Awake.
 */
using DG.Tweening;
using I2.Loc;
using System;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie.UI
{
    public class TutorialRewards : MonoBehaviour
    {
        public Transform notiRoot;
        public tk2dSprite rewardIcon;
        public tk2dSprite missionIcon;
        public tk2dTextMesh misstionText;
        public GameObject diamondIcon;
        public GameObject rewardIconHolder;

        private void Awake()
        {
            // Any inspector assignment is replaced with the object tagged DiamondIcon, which the
            // reward icon flies to.
            diamondIcon = GameObject.FindGameObjectWithTag("DiamondIcon");
            ServiceLocator.Set<TutorialRewards>(this);
        }

        /// <summary>
        /// The two overloads differ in what the caller sets. This one takes the drop height and
        /// uses a 0.1 s start delay; the other takes the delay and drops to 36.
        /// </summary>
        public void MissionCompleted(string message, int rewardNumber, Action completedHandler, int y)
        {
            ShowMission(message, 1.3f, 0.1f, () =>
            {
                ShowReward(rewardNumber, completedHandler);

            }, y);
        }

        public void MissionCompleted(string message, int rewardNumber, float startDelay, Action completedHandler)
        {
            ShowMission(message, 1.3f, startDelay, () =>
            {
                ShowReward(rewardNumber, completedHandler);

            }, 36);
        }

        public void HideMission(bool hide)
        {
            if(hide)
            {
                transform.DOLocalMoveY(54, 0.6f).SetEase(Ease.InBack);
            }
            else
            {
                transform.DOLocalMoveY(36, 0.6f).SetEase(Ease.OutBack);
            }
            
        }

        public void ShowMission(string message, float delay, float startDelay, Action completedHandler, int y)
        {
            this.rewardIcon.gameObject.SetActive(false);
            this.gameObject.SetActive(true);
            // Killing tweens and resetting to y 45 lets a new mission interrupt a running sequence
            // and always start its drop from the same place.
            this.transform.DOKill();
            this.transform.localPosition = Vector3.up * 45;
            this.misstionText.text = message;
            this.missionIcon.gameObject.SetActive(false);
            this.missionIcon.scale = Vector3.zero;

            this.transform.DOLocalMoveY(y, 0.5f)
            .SetDelay(startDelay)
            .SetEase(Ease.OutBack)
            .OnComplete(() =>
            {
                if (completedHandler != null)
                    completedHandler.Invoke();
            })
            .SetEase(Ease.OutBack)
            ;
        }

        public void ShowReward(int value, Action completedHandler)
        {
            this.rewardIcon.ChangeSortLayer(SortingLayer.UI);
            this.missionIcon.scale = Vector3.zero;
            this.missionIcon.gameObject.SetActive(true);
            // Timeline: the mission icon pops in at 1 s and the banner lifts to 53 at 2 s. Then
            // the reward text and icon appear as the banner drops to 40.
            this.missionIcon.DOScale(Vector3.one * 0.4f, 0.2f)
            .SetDelay(1)
            .SetEase(Ease.OutBack);
            this.transform.DOLocalMoveY(53, 0.5f).SetDelay(2).SetEase(Ease.InBack)
                .OnComplete(() =>
                {
                    this.missionIcon.gameObject.SetActive(false);

                    this.rewardIcon.DOKill();
                    this.rewardIcon.transform.SetParent(this.transform);
                    this.rewardIcon.transform.position = rewardIconHolder.transform.position;
                    // Sorting stays low while the icon rides with the banner, then rises to 100 on
                    // the TopBar layer once the icon leaves for the diamond icon.
                    this.rewardIcon.SortingOrder = -14;
                    this.rewardIcon.scale = Vector3.one * 0.4f;
                    // The suffix is picked by count, so 5 uses REWARD_2 and 1 uses REWARD_3.
                    this.misstionText.text = string.Format(ScriptLocalization.Get("TID_TUTORIAL_REWARD_1"), value)
                    + (value > 1 ? ScriptLocalization.Get("TID_TUTORIAL_REWARD_2") : ScriptLocalization.Get("TID_TUTORIAL_REWARD_3"));
                    this.rewardIcon.gameObject.SetActive(true);
                    this.transform.DOLocalMoveY(40, 0.5f).SetEase(Ease.OutBack)
                    .OnComplete(() =>
                    {
                        this.rewardIcon.SortingOrder = 100;
                        this.rewardIcon.ChangeSortLayer(SortingLayer.TopBar);
                        // Reparenting to notiRoot lets the icon keep flying while the banner lifts
                        // away 2 s later.
                        this.rewardIcon.transform.SetParent(notiRoot);

                        this.rewardIcon.transform
                             .DOMove(diamondIcon.transform.position, 0.8f).SetDelay(0.6f)
                             .OnComplete(() =>
                             {
                                 this.rewardIcon.DOScale(Vector3.one * 0.5f, 0.2f)
                                     .OnComplete(() =>
                                  {
                                      // The handler runs at the peak of the landing pulse, about
                                      // 1.6 s after the banner settles at 40, before the icon
                                      // shrinks back and hides.
                                      if (completedHandler != null)
                                          completedHandler.Invoke();

                                      this.rewardIcon.DOScale(Vector3.one * 0.4f, 0.2f)
                                     .OnComplete(() =>
                                     {
                                         this.rewardIcon.gameObject.SetActive(false);


                                     });
                                  });
                             });
                        this.transform.DOLocalMoveY(53, 0.5f).SetDelay(2).SetEase(Ease.InBack);
                    });
                });
        }
    }
}
