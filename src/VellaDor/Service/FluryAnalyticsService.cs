/*
 * Analytics service that starts a Flurry session with the given ID; the production argument is
 * unused and false is always passed.
 */
using UnityEngine;
using Prime31;

namespace VellaDor.Service
{
    public class FluryAnalyticsService : IGameAnalyticsService
    {
        public FluryAnalyticsService ()
        {
        }

        #region Implement IGameAnalyticsService

        public void Init (string trackingID, bool production)
        {
            FlurryAnalytics.startSession (trackingID, false);
        }

        #endregion
    }
}
