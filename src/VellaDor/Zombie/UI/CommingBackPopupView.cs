/*
 * Holds the welcome-back popup's widgets. Init writes the preformatted total into its label, and
 * the mediator sets the icon and collect text directly.
 */
using VellaDor.Big;
using DG.Tweening;
using strange.extensions.mediation.impl;
using Debugger = VellaDor.Zombie.Common.Debugger;

namespace VellaDor.Zombie.UI
{
    public class CommingBackPopupView : View
    {
        public tk2dTextMesh lbTotalGasWhileAway;

        public tk2dUIItem btnCollectNow;

        public tk2dSprite spDoneIcon;
        public tk2dTextMesh lbCollectNow;

        public void Init(string totalGas)
        {
            lbTotalGasWhileAway.text = totalGas;
        }
    }
}
