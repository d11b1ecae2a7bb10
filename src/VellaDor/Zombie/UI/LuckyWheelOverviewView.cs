/*
 * Holds the scene references for the lucky wheel overview popup, which LuckyWheelOverviewMediator
 * drives. Init runs from the mediator's Open. With spins left, it shows the title and a count such
 * as X2. With none, it clears the count, half-fades the use-spin button and restores the get-one
 * icon to full opacity.
 */
using UnityEngine;
using VellaDor.Zombie.Service;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class LuckyWheelOverviewView : View
    {
        /// <summary>
        /// Store that Init reads a saved boolean from.
        /// </summary>
        [Inject]
        public ISaveGame saveGame { get; set; }

        public GameObject offerReadyObj;
        public GameObject offerNotReadyObj;

        public tk2dTextMesh lbTitle;
        public tk2dTextMesh lbOfferNotReadyCountDown;
        public tk2dTextMesh lbOfferReadyCountDown;
        public tk2dTextMesh lbSpineRemain;
        public tk2dUIItem btnGetOneLucky;
        public tk2dUIItem btnUseSpin;
        public tk2dUIItem btnBuyWithDiamonds;
        public tk2dTextMesh priceText;
        public tk2dTextMesh lbWatchAd;


        public void Init(IPlayerData playerData)
        {
            bool useVideoAds = saveGame.Load<bool>("data.alley?tag=AOG");
            if (playerData.Detail.luckySpinRemain > 0)
            {
                lbTitle.text = I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_1");
                lbSpineRemain.text = "X" + playerData.Detail.luckySpinRemain;
            }
            else
            {
                lbTitle.text = I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_1");
                lbSpineRemain.text = string.Empty;
                btnUseSpin.GetComponent<tk2dBaseSprite>().color = new Color(1, 1, 1, 0.5f);
                // Undoes the 20% alpha that the mediator's OnRegister puts on this icon.
                btnGetOneLucky.transform.FindChild("IconMove").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
            }
        }
    }
}
