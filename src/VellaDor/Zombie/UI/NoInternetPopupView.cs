/*
 * Exposes the Got It button that NoInternetPopupMediator subscribes to.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class NoInternetPopupView : View
    {
        public tk2dUIItem gotItButton;
    }
}
