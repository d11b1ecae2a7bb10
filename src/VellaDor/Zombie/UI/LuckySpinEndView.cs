/*
 * Holds the result popup's labels, buttons and effect parent, and switches between the normal
 * reward panel and the coffee-time choice panel.
 */
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class LuckySpinEndView : strange.extensions.mediation.impl.View
    {
        public tk2dTextMesh lbrewardNumber;
        public tk2dTextMesh lbrewardInfo;

        public tk2dUIItem btnAwesome;

        public GameObject effectRoot;

        public GameObject CoffeTimeRewards;
        public GameObject NormalRewards;

        public tk2dUIItem CoffeeTimeRewardsActiveButton;


        public tk2dUIItem btnSaveIt;


        /// <summary>
        /// The two panels stay mutually exclusive: Open shows the normal one and SuperCoffeeTime
        /// shows this one.
        /// </summary>
        public void ShowCoffeeTimeRewards()
        {
            CoffeTimeRewards.SetActive(true);
            NormalRewards.SetActive(false);
        }

        public void ShowNormalRewards()
        {
            CoffeTimeRewards.SetActive(false);
            NormalRewards.SetActive(true);
        }
    }
}
