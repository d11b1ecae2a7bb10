/*
 * Scene references the start mediator drives: the spin button, the remaining-spins label, the
 * rotating wheel and its glow.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class LuckySpinStartView : View
    {
        public tk2dUIItem btnUseSpin;
        public tk2dTextMesh lbSpinRemain;
        public tk2dSprite circleDeck;

        public AnimationCurve curve;

        public tk2dSprite spinGlow;
    }
}
