/*
 * Holds diamond amounts for boosts and level rewards, with constructor defaults: 25, 5 and 15 for
 * the three boosts, and 2 and 5 for the two level rewards.
 */
namespace VellaDor.Zombie.Model
{
    using UnityEngine;

    public class FFDiamondConfig
    {
        public int RadioActiveYoloBoostDiamond;
        public int WorkFasterDiamond;
        public int LuckyWheelDiamond;
        public int RewardOnEachLevel;
        public int RewardOnEach10Level;

        public FFDiamondConfig()
        {
            RadioActiveYoloBoostDiamond = 25;
            WorkFasterDiamond = 5;
            LuckyWheelDiamond = 15;
            RewardOnEachLevel = 2;
            RewardOnEach10Level = 5;
        }
    }
}
