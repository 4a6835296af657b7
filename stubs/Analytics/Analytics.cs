// Stands in for UnityEngine.Analytics, the analytics service: events are written to the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string parameters = eventData == null ? string.Empty
                : string.Concat(eventData.Select(p => " " + p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            Debug.Log("[analytics] " + customEventName + parameters);
        }

        /// <summary>
        /// Returns nothing and drops the receipt and signature; Unity's Transaction returns an
        /// AnalyticsResult.
        /// </summary>
        public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            Debug.Log(string.Format(CultureInfo.InvariantCulture, "[analytics] transaction {0} {1} {2}", productId, amount, currency));
        }
    }
}
