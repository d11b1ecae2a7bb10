/*
 * After injection it registers itself in the ServiceLocator, then forwards each purchase to
 * FB.LogPurchase, passing the transaction ID and store as event parameters.
 */
using System.Collections.Generic;
using Facebook.Unity;
using VellaDor.Utils;

namespace VellaDor.Service
{
    /// <summary>
    /// Reports purchases to Facebook app events.
    /// </summary>
    public class FacebookAnalyticsService
    {
        [PostConstruct]
        public void PostConstruct()
        {
            ServiceLocator.Set<FacebookAnalyticsService>(this);
        }

        public void SendLogTransaction(string transID, string store, double revenue, string currencyCode)
        {
            // The revenue is narrowed to float, which keeps about seven significant digits.
            FB.LogPurchase((float)revenue, currencyCode, new Dictionary<string, object>
            {
                { "transactionID", transID },
                { "store", store },
            });
        }
    }
}
