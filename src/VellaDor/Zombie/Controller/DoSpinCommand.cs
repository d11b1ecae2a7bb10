/*
 * Pays out the lucky spin reward chosen by the injected rewardType, after counting the spin.
 * Diamonds and survivors go out through the SignalManager's signals, so the commands bound to
 * those signals apply them. Toolboxes and the fog-away timer are changed on playerData directly.
 */
using System;
using VellaDor.Big;
using VellaDor.Zombie.Common;
using strange.extensions.command.impl;

namespace VellaDor.Zombie.Controller
{
    public class DoSpinCommand : Command
    {

        [Inject]
        public LuckyRewardType rewardType { get; set; }

        [Inject]
        public SignalManager signalManager { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void Execute()
        {
            playerData.OtherInfo.TotalLuckySpinUsed++;
            switch (rewardType)
            {
                case LuckyRewardType.TenDiamonds:
                    PlusDiamonds(10);
                    break;
                case LuckyRewardType.OneCommonChest:
                    PlusToolBox(1);
                    break;
                case LuckyRewardType.Survivors:
                    // Scales with the current count: 50 plus 2% rounded up, so 1,000 survivors
                    // gives 50 + 20 = 70.
                    PlusSurvivor((BigDouble)(50 + Math.Ceiling(BigDouble.ToDouble(playerData.Detail.survivor) * 0.02f)));
                    break;
                case LuckyRewardType.FogAway:
                    PlusFogAway(ZombieGameConstant.FogAwayOneHour);
                    break;
                case LuckyRewardType.ThreeDiamonds:
                    PlusDiamonds(3);
                    break;
                case LuckyRewardType.SuperCoffeeTime:
                    SuperCoffeeTime();
                    break;
                case LuckyRewardType.TwoLuckySpin:

                    break;
                case LuckyRewardType.TwentySurvivors:
                    // 20 plus 0.5% rounded up, so 1,000 survivors gives 20 + 5 = 25.
                    PlusSurvivor((BigDouble)(20 + Math.Ceiling(BigDouble.ToDouble(playerData.Detail.survivor) * 0.005f)));
                    break;
                case LuckyRewardType.FifteenDiamonds:
                    PlusDiamonds(15);
                    break;
            }
        }

        /// <summary>
        /// Adds the seconds to FacebookTimeRemain with no cap.
        /// </summary>
        public void PlusPayDay(int seconds)
        {
            playerData.Bonus.FacebookTimeRemain += seconds;
        }

        public void PlusUpgrade()
        {

        }

        /// <summary>
        /// Caps the remaining fog-away time at FogAwaySecond. If adding seconds would pass the cap,
        /// the remainder is set to the cap instead; for example, 3,000 left plus 3,600 against a
        /// cap of 6,000 gives 6,000.
        /// </summary>
        public void PlusFogAway(int seconds)
        {
            if (TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain + seconds).TotalSeconds > ZombieGameConstant.FogAwaySecond)
            {
                playerData.Bonus.FogAwayTimeRemain = ZombieGameConstant.FogAwaySecond;
            }
            else
            {
                playerData.Bonus.FogAwayTimeRemain += seconds;
            }
        }

        public void SuperCoffeeTime()
        {
        }

        public void PlusDiamonds(int value)
        {
            signalManager.changeDiamondSignal.Dispatch(value);
        }


        public void PlusToolBox(int value)
        {
            // Changes the count directly, so unlike ChangeToolboxCommand no
            // GameEvent.UpdateToolbox is dispatched here.
            playerData.Detail.toolbox += value;
        }

        public void PlusSurvivor(BigDouble value)
        {
            signalManager.changeSurvivorSignal.Dispatch(value);
        }
    }
}
