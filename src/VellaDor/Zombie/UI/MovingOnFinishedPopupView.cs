/*
 * Holds the labels, the Awesome button and the strike line that MovingOnFinishedPopupMediator
 * fills and sizes after a move.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class MovingOnFinishedPopupView : View
    {
        public tk2dTextMesh lbTotalSurvivors;
        public tk2dTextMesh lbTotalSurvivorsBonus;
        public tk2dUIItem btnAwesome;
        public tk2dTextMesh lbPreviousSurvivorBonus;
        public tk2dSlicedSprite middleLine;
    }
}
