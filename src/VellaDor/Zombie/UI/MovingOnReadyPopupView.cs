/*
 * Holds the helper object, Go Now button and gathered-survivor label for the ready popup.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class MovingOnReadyPopupView : View
    {
        public GameObject helper;
        public tk2dUIItem btnGoNow;
        public tk2dTextMesh lbTotalSurvivorGathered;
    }
}
