/*
 * Displays one day's cell in the daily reward popup and grants that day's reward. Init fills the
 * labels and the icon for the reward type, and ArrangeTimeRemain then adjusts the layout.
 * TodayReward plays the claim animation, which ends in GetReward. If the popup closes first,
 * OnClosePopup grants the reward at once. GetReward adds diamonds or opens chests one after
 * another, then advances the player's daily reward counter.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using VellaDor.Database.Google;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using I2.Loc;
using strange.extensions.mediation.impl;
using UnityEngine;
using VellaDor.Big;

namespace VellaDor.Zombie.UI
{
    public class DailyRewardItemView : View
    {
        public tk2dTextMesh lbOrder;
        public tk2dTextMesh lbQuantity;
        public tk2dTextMesh lbTimeRemain;
        public tk2dSprite icon;
        public GameObject checkIcon;
        public GameObject dotEffect;
        public GameObject impossibleFade;

        public DailyRewardsRawData data;

        /// <summary>
        /// This flag is static, so once any cell claims its reward, every cell treats the reward as
        /// claimed.
        /// </summary>
        public static bool gotReward = false;

        [Inject]
        public ChangeDiamondSignal changeDiamondSignal { get; set; }

        [Inject]
        public OpenChestSignal openChestSignal { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public FogAwayActiveSignal fogAwaySignal { get; set; }

        [Inject]
        public IGlobalGameState gameState { get; set; }

        public void Init(DailyRewardsRawData data, int daysToGet, bool gotIt = false)
        {
            this.data = data;
            lbOrder.text = data.Day.ToString();
            lbQuantity.text = data.Quantity.ToString();
            checkIcon.SetActive(gotIt);
            // The countdown shows only for unclaimed days that are still ahead; a daysToGet of 0
            // hides it.
            lbTimeRemain.transform.parent.gameObject.SetActive(!gotIt && daysToGet != 0);
            // Counts above 1 go into the plural format, so 3 days shows 3; a count of 1 or less
            // uses the single-day text.
            if (daysToGet > 1)
            {
                lbTimeRemain.text = string.Format(ScriptLocalization.Get("TID_DAILY_REWARD_TIMEREMAIN_2"), daysToGet);
            }
            else
            {
                lbTimeRemain.text = ScriptLocalization.Get("TID_DAILY_REWARD_TIMEREMAIN_1");
            }

            switch (data.REWARDTYPE)
            {
                case DailyRewardType.Diamond:
                    icon.SetSprite(IconName.Diamond);
                    icon.scale = new Vector3(0.65f, 0.65f, 1);
                    break;
                case DailyRewardType.CommonChest:
                    icon.SetSprite(IconName.commonChest);
                    icon.scale = new Vector3(1.3f, 1.3f, 1);
                    // These position changes are added to the current offsets, so the layout
                    // assumes Init runs only once per cell.
                    icon.transform.localPosition += new Vector3(0f, 0.7f, 0f);
                    lbQuantity.gameObject.transform.localPosition += new Vector3(-1f, 0f, 0f);
                    break;
                case DailyRewardType.RareChest:
                    icon.SetSprite(IconName.rareChest);
                    icon.scale = new Vector3(1.3f, 1.3f, 1);
                    lbQuantity.gameObject.transform.localPosition += new Vector3(-1f, 0f, 0f);
                    break;
                case DailyRewardType.LegendaryChest:
                    icon.SetSprite(IconName.legendaryChest);
                    icon.scale = new Vector3(1.2f, 1.2f, 1);
                    lbQuantity.gameObject.transform.localPosition += new Vector3(-1f, 0f, 0f);
                    break;
            }

            if (gotIt)
            {
                icon.gameObject.transform.DoFadeIncludeChildren(0.5f, 0f, 0);
                lbOrder.color = new Color32(24, 131, 14, 255);
            }
        }

        /// <summary>
        /// This reads the visibility that Init set, so it must be called after Init. Showing
        /// impossibleFade forces the countdown hidden, and only a countdown that is still visible
        /// pushes the icon down 2.3 and shrinks it by 10%.
        /// </summary>
        public void ArrangeTimeRemain()
        {
            if (impossibleFade.activeSelf)
            {
                lbTimeRemain.transform.parent.gameObject.SetActive(false);
            }
            if (lbTimeRemain.transform.parent.gameObject.activeSelf)
            {
                icon.transform.localPosition += new Vector3(0, -2.3f, 0);
                icon.transform.localScale *= 0.9f;
            }
        }

        public void TodayReward()
        {
            // The scale is captured before the grow, so the icon can shrink back to exactly its
            // starting size.
            Vector3 scaleValue = icon.transform.localScale;

            // The chain takes about 1.33 s: the icon grows for 0.33 s, the check mark pops to 1.2
            // over 0.5 s, and both settle over 0.5 s before the fade and the grant.
            icon.transform.DOScale(scaleValue * 1.2f, 0.33f).OnComplete(() =>
            {
                checkIcon.SetActive(true);
                checkIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                dotEffect.SetActive(true);
                checkIcon.transform.DOScale(Vector3.one * 1.2f, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    checkIcon.transform.DOScale(Vector3.one, 0.5f);
                    icon.transform.DOScale(scaleValue, 0.5f).OnComplete(() =>
                     {
                         icon.gameObject.transform.DoFadeIncludeChildren(0.5f, 0.5f, 0);
                         lbOrder.color = new Color32(24, 131, 14, 255);
                         GetReward();
                     });
                });
            });
        }

        public void OnClosePopup()
        {
            if (gotReward)
            {
                return;
            }

            // Killing the tweens without completing them drops their pending OnComplete callbacks,
            // so the animation's own GetReward call never runs after this one.
            icon.transform.DOKill();
            checkIcon.transform.DOKill();
            GetReward();
        }

        public void GetReward()
        {
            gotReward = true;

            switch (data.REWARDTYPE)
            {
                case DailyRewardType.Diamond:
                    changeDiamondSignal.Dispatch(data.Quantity);
                    break;
                case DailyRewardType.CommonChest:
                    StartCoroutine(OpenChests(ChestType.Common, data.Quantity));
                    break;
                case DailyRewardType.RareChest:
                    StartCoroutine(OpenChests(ChestType.Rare, data.Quantity));
                    break;
                case DailyRewardType.LegendaryChest:
                    StartCoroutine(OpenChests(ChestType.Legendary, data.Quantity));
                    break;
            }
            // This runs as soon as the chest coroutine starts, not after the chests have opened.
            playerData.Detail.currentDailyReward++;
            playerData.Detail.lastTimeGetDailyReward = AlleyDateTime.NowTicks();
        }

        /// <summary>
        /// The coroutine runs on this cell, so Unity stops it if the cell's object is deactivated.
        /// The first chest opens at once and is followed by a 1 s wait. Each further chest waits
        /// until the state leaves OpenChest, then 0.33 s more. So a quantity of 3 opens 1 + 2
        /// chests, and a quantity of 1 opens only the first.
        /// </summary>
        IEnumerator OpenChests(ChestType chestType, int quantity)
        {
            openChestSignal.Dispatch(chestType, false);
            yield return new WaitForSeconds(1.0f);
            for (int i = 0; i < quantity - 1; i++)
            {
                while (gameState.currentState == GameState.OpenChest)
                {
                    yield return null;
                }
                yield return new WaitForSeconds(0.33f);
                openChestSignal.Dispatch(chestType, false);
            }

        }
    }
}
