/*
 * Starts a coroutine that checks once a second and dispatches GameEvent.OnFetchedAd through the
 * SignalManager's dispatcher. It fires once a CoffeeTime video ad is available or no popup is
 * open.
 */
using strange.extensions.command.impl;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using System.Collections;
using VellaDor.Utils;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.signal.impl;
namespace VellaDor.Zombie.Controller
{
    public class CheckAdsCommand : Command
    {

        [Inject]
        public IRoutineRunner routineRunner { get; set; }


        [Inject]
        public IAdMediation adMediation { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        public override void Execute()
        {
            routineRunner.StartCoroutine(CheckAds());
        }

        IEnumerator CheckAds()
        {
            // The loop ends on either condition: an ad being ready, or currentPopup becoming null.
            // If either already holds on entry, the event is dispatched without waiting.
            while (!adMediation.IsVideoAdsAvaliable(Zone.CoffeeTime) && popupController.currentPopup != null)
            {
                yield return new UnityEngine.WaitForSeconds(1f);
            }
            ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.OnFetchedAd);
        }

      
    }
}
