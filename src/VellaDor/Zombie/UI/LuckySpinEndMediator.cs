/*
 * Shows the result popup after a lucky-wheel spin and applies the reward that was won.
 * LuckySpinStartMediator finds this instance through the ServiceLocator entry made in OnRegister,
 * writes rewardType, then opens the popup. Open animates the popup in and runs SpinReward, which
 * plays a sound, grants the reward through signals or player data, fills the labels and spawns an
 * effect once the slide-in has finished. The buttons then return the game to the Normal state,
 * switch it to coffee time, or reopen the wheel for the two-spin reward. Close slides the popup
 * out, lets the wheel spin again and recycles the last spawned effect.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections;
using VellaDor.Zombie.Common;
using DG.Tweening;
using Random = UnityEngine.Random;
using VellaDor.Database.Google;
using VellaDor.Big;
using VellaDor.Utils;

namespace VellaDor.Zombie.UI
{
    public class LuckySpinEndMediator : EventMediator, IPopupView
    {
        [Inject]
        public LuckySpinEndView view { get; set; }
        [Inject]
        public IPlayerData playerData { get; set; }
        [Inject]
        public SignalManager signalManager { get; set; }
        [Inject]
        public IGlobalGameState gameState { get; set; }
        [Inject]
        public IRoutineRunner routineRunner {get;set;}
        [Inject]
        public RoomViewModelCollection roomViewModel { get; set; }
        [Inject]
        public IPopupController popupController { get; set; }
        [Inject]
        public OpenChestSignal openChestSignal { get; set; }
        /// <summary>
        /// Set by LuckySpinStartMediator.DoSpin before this popup opens, then read by Open and
        /// OnBtnAwesomeClick; DoSpin maps TwoLuckySpinClone to TwoLuckySpin before storing it here.
        /// </summary>
        public LuckyRewardType rewardType;

        /// <summary>
        /// Holds only the most recently spawned effect, which is the one DisableFX recycles.
        /// </summary>
        private GameObject mRewardFxObj;

        public override void OnRegister()
        {

            // Registered under the same key that Name returns.
            popupController.PopupDict.Add(GamePopup.LuckySpinEnd, this);

            // LuckySpinStartMediator looks up this instance here to hand over the reward type.
            ServiceLocator.Set<LuckySpinEndMediator>(this);

            view.btnAwesome.OnClick += OnBtnAwesomeClick;

            gameObject.SetActive(false);

            view.CoffeeTimeRewardsActiveButton.OnClick += OnCoffeeTimeRewardsActiveButtonClick;

            view.btnSaveIt.OnClick += View_btnSaveIt_OnClick;
        }
        /// <summary>
        /// Declines coffee time and restores the buttons and the Normal state the same way as the
        /// non-spin branch of OnBtnAwesomeClick.
        /// </summary>
        void View_btnSaveIt_OnClick ()
        {
            ServiceLocator.Get<ButtonController>().OpenAllButton(true);
            gameState.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
            ServiceLocator.Get<PopupController>().CloseCurrentPopup();
        }
        /// <summary>
        /// Accepts the coffee-time reward, which SuperCoffeeTime has already flagged as available.
        /// It disables the other buttons, enters the CoffeTime state and closes the popup before
        /// starting the effect and sending the signal.
        /// </summary>
        void OnCoffeeTimeRewardsActiveButtonClick()
        {
            ServiceLocator.Get<ButtonController>().OpenAllButton(false);
            gameState.currentState = GameState.CoffeTime;
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
            popupController.CloseCurrentPopup();
            ServiceLocator.Get<UICoffeeTimeEffect>().CoffeeTimeActivated();
            ServiceLocator.Get<SignalManager>().coffeeTimeSignal.Dispatch();
        }

        /// <summary>
        /// For TwoLuckySpin, OneLuckySpin has already added the spins, so this returns to the wheel
        /// instead of restoring the Normal state.
        /// </summary>
        void OnBtnAwesomeClick()
        {
            if (rewardType == LuckyRewardType.TwoLuckySpin) 
            {
                ServiceLocator.Get<PopupController>().CloseCurrentPopup(false);
                ServiceLocator.Get<PopupController> ().Open (GamePopup.LuckySpinStart);
            } 
            else 
            {
                ServiceLocator.Get<ButtonController>().OpenAllButton(true);
                gameState.currentState = GameState.Normal;
                dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
                ServiceLocator.Get<PopupController>().CloseCurrentPopup();

                // The common chest opens only after the popup closes; OpenOneCommonChest shows
                // just the label and the effect.
                if (rewardType == LuckyRewardType.OneCommonChest)
                    openChestSignal.Dispatch(ChestType.Common, false);
            }
        }

#region Lucky Spin Rewards

		/// <summary>
		/// Each case plays a sound and calls one grant helper. Values with no case, including
		/// TwoLuckySpinClone, grant nothing.
		/// </summary>
		void SpinReward(LuckyRewardType rewardType)
        {
            switch (rewardType)
            {
                case LuckyRewardType.TenDiamonds:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.GainDiamondSmall, false, 1);
                    PlusDiamonds(10);
                    break;

                case LuckyRewardType.OneCommonChest:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.WinReward2, false, 1);
                    OpenOneCommonChest();
                    break;

                case LuckyRewardType.Survivors:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.WinReward1, false, 1);
                    // Gives a fixed 50 plus 2% of the current survivors, rounded up: 1000
                    // survivors gives 50 + 20 = 70.
                    PlusSurvivor(50 + System.Math.Ceiling(BigDouble.ToDouble(playerData.Detail.survivor) * 0.02f));
                    break;

                case LuckyRewardType.FogAway:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.WinReward1, false, 1);
                    PlusFogAway(ZombieGameConstant.FogAwayOneHour);
                    break;

                case LuckyRewardType.ThreeDiamonds:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.WinReward3, false, 1);
                    PlusDiamonds(3);
                    break;

                case LuckyRewardType.SuperCoffeeTime:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.WinReward2, false, 1);
                    SuperCoffeeTime();
                    break;

                case LuckyRewardType.TwoLuckySpin:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.GainDiamondSmall, false, 1);
                    OneLuckySpin(2);
                    break;

                case LuckyRewardType.TwentySurvivors:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.WinReward1, false, 1);
                    // Gives 20 plus 0.5% rounded up: 1000 survivors gives 20 + 5 = 25, which picks
                    // the small effect in PlusSurvivor, while 2000 gives 30 and the large one.
                    PlusSurvivor(20 + System.Math.Ceiling(BigDouble.ToDouble(playerData.Detail.survivor) * 0.005f));
                    break;

                case LuckyRewardType.FifteenDiamonds:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.WinReward1, false, 1);
                    PlusDiamonds(15);
                    break;

                default:
                    break;
            }
            
            
        }

        /// <summary>
        /// Adds the spins through changeLuckySpinSignal, the same signal DoSpin sends -1 on to
        /// spend one.
        /// </summary>
        void OneLuckySpin(int number)
        {
            StartCoroutine(CreateFX(ResourceConfig.FXLuckySpinExtraSpin));
            view.lbrewardNumber.text = string.Format (I2.Loc.ScriptLocalization.Get ("TID_LUCKYWHEEL_20"), number.ToString ()) + " " +  ( number > 1 ? I2.Loc.ScriptLocalization.Get ("TID_LUCKYWHEEL_21") : I2.Loc.ScriptLocalization.Get ("TID_LUCKYWHEEL_21"));

            signalManager.changeLuckySpinSignal.Dispatch(number);
        }

        void PlusPayDay(int seconds)
        {
            StartCoroutine(CreateFX(ResourceConfig.FXLuckySpinExtraSpin));
            view.lbrewardNumber.text = string.Empty;

            playerData.Bonus.FacebookTimeRemain += seconds;
        }

        /// <summary>
        /// Halves the level-up price factor of every room for 20 seconds, then sets it back to 1.
        /// The second loop reads Count again, so it resets every room present when the wait ends.
        /// </summary>
        IEnumerator PlusUpgradeRoutine()
        {
            for (int i = 0, len = roomViewModel.Count; i < len; i++)
            {
                roomViewModel[i].model.LevelUpPriceReduceTemp = 0.5f;
            }
            yield return new WaitForSeconds(20);
            for (int i = 0, len = roomViewModel.Count; i < len; i++)
            {
                roomViewModel[i].model.LevelUpPriceReduceTemp =  1f;
            }
        }

        public void PlusUpgrade()
        {
            StartCoroutine(CreateFX(ResourceConfig.FXLuckySpinLevelUpDiscount));

            view.lbrewardNumber.text = I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_23");
            view.lbrewardInfo.text = I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_14");

            routineRunner.StartCoroutine(PlusUpgradeRoutine());
        }

        /// <summary>
        /// Starts the fog-away boost when none is active, or otherwise extends it up to the
        /// FogAwaySecond cap.
        /// </summary>
        public void PlusFogAway(int seconds)
        {
            gameState.currentState = GameState.Normal;
            StartCoroutine(CreateFX(ResourceConfig.FXLuckySpinYoloBoost));
            view.lbrewardNumber.text = string.Empty;
            view.lbrewardInfo.text = I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_12");
            
            // With no active boost the signal gets FogAwayOneHour whatever seconds is, and
            // FogAwayTimeRemain is left unchanged here.
            if (!playerData.Bonus.IsApplyFogAway)
            {
                ServiceLocator.Get<SignalManager>().fogAwayActiveSignal.Dispatch(false, ZombieGameConstant.FogAwayOneHour);
            }
            else if (System.TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain + seconds).TotalSeconds >= ZombieGameConstant.FogAwaySecond)
            {
                // Reaching or passing the cap sends -1 and clamps the stored time to
                // FogAwaySecond.
                ServiceLocator.Get<SignalManager>().fogAwayActiveSignal.Dispatch(false, -1);
                playerData.Bonus.FogAwayTimeRemain = ZombieGameConstant.FogAwaySecond;
            }
            else
            {
                // Below the cap the signal gets the new total before it is stored: 600 remaining
                // plus 1200 seconds sends and stores 1800.
                ServiceLocator.Get<SignalManager>().fogAwayActiveSignal.Dispatch(false, playerData.Bonus.FogAwayTimeRemain + seconds);
                playerData.Bonus.FogAwayTimeRemain += seconds;
            }
        }

        /// <summary>
        /// Switches the popup to the coffee-time panel and resets the coffee countdown; the player
        /// then chooses between CoffeeTimeRewardsActiveButton and btnSaveIt.
        /// </summary>
        public void SuperCoffeeTime()
        {
            view.lbrewardNumber.text = string.Empty;
            view.lbrewardInfo.text = string.Empty;
            view.ShowCoffeeTimeRewards();
            playerData.Detail.makingCoffeeTimeCountDown = 0;
            playerData.Bonus.IsSuperCoffeeTimeAvailable = true;
            dispatcher.Dispatch(GameEvent.GetSuperCoffeeTime);
        }

        /// <summary>
        /// Values under 5 use the small effect, so 3 gets the three-diamond effect while 10 and 15
        /// both get the ten-diamond one.
        /// </summary>
        public void PlusDiamonds(int value)
        {
            if (value < 5)
            {
                StartCoroutine(CreateFX(ResourceConfig.FXLuckySpin3Diamonds));
            }
            else
            {
                StartCoroutine(CreateFX(ResourceConfig.FXLuckySpin10Diamonds));
            }
            view.lbrewardNumber.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_24"), value.ToString());
            signalManager.changeDiamondSignal.Dispatch(value);
        }

        public void OpenOneCommonChest()
        {
            StartCoroutine(CreateFX(ResourceConfig.FXLuckySpinToolbox));
            view.lbrewardNumber.text = I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_25");
        }

        /// <summary>
        /// The effect threshold is 30. TwentySurvivors can fall on either side of it, and Survivors
        /// starts at 50 for a non-negative survivor count.
        /// </summary>
        public void PlusSurvivor(BigDouble value)
        {
            if (value < 30)
            {
                StartCoroutine(CreateFX(ResourceConfig.FXLuckySpin20Survivors));
            }
            else
            {
                StartCoroutine(CreateFX(ResourceConfig.FXLuckySpin100Survivors));
            }
            view.lbrewardNumber.text = BigString.ToString(value, 2) + I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_27");
            signalManager.changeSurvivorSignal.Dispatch(value);
        }

#endregion Lucky Spin Rewards


        /// <summary>
        /// The reward is granted at once; only the visual effect waits for the slide-in to finish.
        /// </summary>
        public void Open()
        {
            view.ShowNormalRewards();
            dispatcher.Dispatch(GameEvent.UseLuckySpin);
            // Starts 70 units to the left and animates to the centre over 0.6 s, the same delay
            // CreateFX waits.
            gameObject.transform.localPosition = Vector3.left * 70;
            PopupController.OpenWithAnimate(transform, Vector3.zero, 0.6F);
            view.lbrewardInfo.text = string.Empty;
            SpinReward(rewardType);
        }

        // wait spin anim
        IEnumerator CreateFX(string effectName)
        {
            yield return new WaitForSeconds(0.6f); // the animaion's finished
            // Spawned from the pool and placed under effectRoot with its transform reset. It
            // replaces the reference in mRewardFxObj.
            mRewardFxObj = ObjectPool.Spawn(effectName);
            mRewardFxObj.transform.SetParent(view.effectRoot.transform);
            GameUtils.ResetToDefaultValue(mRewardFxObj.transform);
        }

        /// <summary>
        /// Slides the popup out to the right and clears isSpinning, which DoSpin checks before
        /// allowing another spin.
        /// </summary>
        public void Close()
        {
            PopupController.OpenWithAnimate(transform, Vector3.right * 70, 0.8F);
            ServiceLocator.Get<LuckySpinStartMediator>().isSpinning = false;
            StartCoroutine(DisableFX());
        }

        IEnumerator DisableFX()
        {
            yield return new WaitForSeconds(0.6f); // the animaion's finished
            // Nothing is recycled if no effect was ever spawned.
            if (mRewardFxObj != null)
            {
                mRewardFxObj.Recycle();
            }
        }

        /// <summary>
        /// Must match the key registered in OnRegister.
        /// </summary>
        public GamePopup Name
        {
            get
            { return GamePopup.LuckySpinEnd; }
        }
    }
}
