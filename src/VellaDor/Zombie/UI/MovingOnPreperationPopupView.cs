/*
 * Holds the preparation popup's labels, buttons and content groups. Its helpers let the mediator
 * switch between the waiting and ready groups, show the survivor count with a chest sprite, and
 * set the gas notice.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using TMPro;

namespace VellaDor.Zombie.UI
{
    public class MovingOnPreperationPopupView : View
    {
        [SerializeField]
        private tk2dUIItem btnGoToNextState;
        [SerializeField]
        private tk2dTextMesh lbTotalSurvivor;
        [SerializeField]
        public tk2dTextMesh lbLetGoBtn;
        [SerializeField]
        public tk2dTextMesh lbTextDescription;
        [SerializeField]
        public tk2dTextMesh lbTextHeader;

        public TMP_Text lbMinimumGas;
        public GameObject letGo;
        public GameObject wait;
        public tk2dTextMesh lbGoNowCountDown;

        public tk2dUIItem btnWatchAd;

        public GameObject moveContent;
        public GameObject notMoveContent;

        public tk2dSprite rewardChest;

        public tk2dUIItem BtnGoToNextState { get { return btnGoToNextState; } }

        /// <summary>
        /// letGo and wait are kept exclusive: exactly one of them is active after every call.
        /// </summary>
        internal void ActiveWait(bool active)
        {
            if(active)
            {
                letGo.SetActive(false);
                wait.SetActive(true);
            }
            else
            {
                letGo.SetActive(true);
                wait.SetActive(false);
            }
        }

        /// <summary>
        /// Only 1 selects the common chest sprite; any other value, including 0, shows the rare
        /// one.
        /// </summary>
        internal void SetTotalSurvivorAndRewadChest(string survivor, int chest)
        {
            lbTotalSurvivor.text = survivor;
            if (chest == 1)
            {
                rewardChest.SetSprite("chest_common");
            }
            else
            {
                rewardChest.SetSprite("chest_rare");
            }
        }

        internal void SetMinimumGas(string gas)
        {
            lbMinimumGas.text = gas;
        }

    }
}
