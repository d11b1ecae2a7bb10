/*
 * Runs the lucky-wheel popup. A press spends one spin, picks a random reward, spins the wheel to
 * its segment with a DOTween rotation, and swaps to the result popup after the glow blinks. The
 * reward is handed to LuckySpinEndMediator before the animation starts. isSpinning blocks new
 * spins until Open or the result popup's Close clears it.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using DG.Tweening;
using VellaDor.Zombie.Common;
using VellaDor.Utils;

namespace VellaDor.Zombie.UI
{
    public class LuckySpinStartMediator : EventMediator, IPopupView
    {
        [Inject]
        public LuckySpinStartView view { get; set; }
        [Inject]
        public IPlayerData playerData { get; set; }
        [Inject]
        public SignalManager signalManager { get; set; }
        [Inject]
        public IPopupController popupController { get; set; }

        public bool disableClose;

        public bool nextSpin;
        private LuckyRewardType rewardType;

        public bool isSpinning;

        public override void OnRegister()
        {
            ServiceLocator.Set<LuckySpinStartMediator>(this);
            view.btnUseSpin.OnClick += View_btnUseSpin_OnClick;

            popupController.PopupDict.Add(GamePopup.LuckySpinStart, this);

            gameObject.SetActive(false);
        }

        public int testIndex = 0;

        void View_btnUseSpin_OnClick ()
        {
            disableClose = true;

            DoSpin();
        }

        void DoSpin()
        {
            // Ignores presses while a spin is running or when no spins remain.
            if (isSpinning || playerData.Detail.luckySpinRemain <= 0)
            {
                return;
            }

            // Spends one spin through the same signal the two-spin reward uses to add spins.
            signalManager.changeLuckySpinSignal.Dispatch(-1);

            view.lbSpinRemain.text = "X" + playerData.Detail.luckySpinRemain;

            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.CoinLid, false, 1);
            view.btnUseSpin.transform.DoFadeIncludeChildren(0.4f, 0.3f, 0);
            view.spinGlow.color = new Color(1f, 1f, 1f, 0);

            // Integer Random.Range excludes the maximum, so this picks one of ten rewards, 0 to 9.
            rewardType = (LuckyRewardType)Random.Range(0, 10);
            
            // Each of the ten segments is 36°, plus 60 × 36 = 2160°, which is six full turns:
            // index 3 gives 108 + 2160 = 2268°. The angle is taken before the clone is mapped, so
            // the wheel stops on the clone's own segment.
            int angle = (int)rewardType * 36 + 36 * 60;

            isSpinning = true;

            // reward
            if (LuckyRewardType.TwoLuckySpinClone == rewardType)
                rewardType = LuckyRewardType.TwoLuckySpin;
                
            ServiceLocator.Get<LuckySpinEndMediator>().rewardType = rewardType;

            // WorldAxisAdd adds to the current angle, which Open resets to 18°, so each reward
            // always ends at the same spot.
            view.circleDeck.transform.DOLocalRotate(new Vector3(0, 0, angle), 5.5f, RotateMode.WorldAxisAdd).SetEase(Ease.OutBack, 0.3f, 0.6f).OnComplete(()=>{
                DoSpinCompleted();
            });



            dispatcher.Dispatch(GameEvent.LuckyWheelStartSpinning);
        }

        void DoSpinCompleted()
        {
            // Seven yoyo loops of 0.26 s blink the glow for about 1.8 s before the popups swap.
            view.spinGlow.DOFade(1, 0.26f).SetEase(Ease.OutFlash).SetLoops(7, LoopType.Yoyo).OnComplete(() => {
                ServiceLocator.Get<PopupController>().CloseCurrentPopup(false);
                ServiceLocator.Get<PopupController>().Open(GamePopup.LuckySpinEnd);
            });
        }

        public void Open()
        {
            view.spinGlow.color = new Color(1f, 1f, 1f, 0);
            view.btnUseSpin.transform.DoFadeIncludeChildren(1f, 0.3f, 0);
            view.lbSpinRemain.text = "X" + playerData.Detail.luckySpinRemain;
            isSpinning = false;
            nextSpin = false;
            disableClose = false;
            // 18° is half of a 36° segment.
            view.circleDeck.transform.localEulerAngles = new Vector3(0, 0, 18);
            
            gameObject.transform.localPosition = Vector3.right * 70;

            PopupController.OpenWithAnimate(transform, Vector3.zero, 0.8F);
            ServiceLocator.Get<ISoundEngine>().CrossOutMusic(1f);
        }

        public void Close()
        {
            PopupController.OpenWithAnimate(transform, Vector3.right * 70, 0.8F);
            ServiceLocator.Get<ISoundEngine>().PlayConnection();
        }

        public GamePopup Name
        {
            get { return GamePopup.LuckySpinStart; }
        }
    }
}
