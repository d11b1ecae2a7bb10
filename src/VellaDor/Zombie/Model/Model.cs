/*
 * Plain property bags describing zombie kinds, their possible rewards and the spawn settings that
 * group them. They hold no logic, and nothing here validates or fills them.
 */
using System.Collections.Generic;

namespace VellaDor.Zombie.Model
{
    /// <summary>
    /// One possible drop: its type, the rate stored in DropRate and the amount in RewardBonus.
    /// </summary>
    public class Reward
    {

        public Reward()
        {
        }

        public RewardType RewardType{
            get;
            set;
        }

        public float DropRate {
            get;
            set;
        }

        public int RewardBonus{
            get;
            set;
        }
    }

    public class ZombieData
    {

        public ZombieData()
        {
        }


        public string Name {
            get;
            set;
        }

        public ZombieType Type {
            get;
            set;
        }

        public float Speed  {
            get;
            set;
        }

        public string Visual  {
            get;
            set;
        }

        public int TapToKill  {
            get;
            set;
        }

        public float AppearRate  {
            get;
            set;
        }

        /// <summary>
        /// Null until assigned; the constructor does not create the list.
        /// </summary>
        public List<Reward> Reward  {
            get;
            set;
        }
    }

    /// <summary>
    /// Walker and flying zombie timing and count settings, plus the zombie kinds they refer to.
    /// </summary>
    public class ZombieConfig
    {
        public ZombieConfig()
        {
        }
        public int WalkerTimeOnScreen{
            get;
            set;
        }

        public int WalkerTimeAppearMin{
            get;
            set;
        }

        public int WalkerTimeAppearMax{
            get;
            set;
        }

        public int TotalWalkerOnScreen {
            get;
            set;
        }

        public int FlyingZombieTimeOnScreen{
            get;
            set;
        }

        public int FlyingZombieTimeAppear{
            get;
            set;
        }

        /// <summary>
        /// Also null until assigned, so callers must set it before they iterate.
        /// </summary>
        public List<ZombieData> Zombie {
            get;
            set;
        }
    }
}
