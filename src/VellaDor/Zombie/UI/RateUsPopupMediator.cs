using VellaDor.Utils;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Sends the player to the game's store page to rate it; the shop's settings tab calls
    /// RateUs through the ServiceLocator.
    /// </summary>
    public class RateUsPopupMediator : EventMediator
    {
        [Inject]
        public RateUsPopupView view { get; set; }

        public override void OnRegister()
        {
            ServiceLocator.Set<RateUsPopupMediator>(this);
        }

        public void RateUs()
        {
            #if UNITY_ANDROID
            Application.OpenURL(ZombieGameConstant.GooglePlayStoreLink);
            #else
            Application.OpenURL(ZombieGameConstant.AppStoreLink);
            #endif
        }
    }
}
