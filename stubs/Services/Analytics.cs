// Stand-in for Unity Analytics (UnityEngine.Analytics): events are written to the log, not sent anywhere.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Analytics
{
    /// <summary>
    /// Unlike Unity's Analytics, whose CustomEvent and Transaction return an AnalyticsResult, these
    /// return nothing.
    /// </summary>
    public static class Analytics
    {
        // "[analytics] LevelCompleted Level=Level3 Stars=2 Time=12"
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string line = "[analytics] " + customEventName;
            foreach (KeyValuePair<string, object> field in eventData)
                line += " " + field.Key + "=" + System.Convert.ToString(field.Value, CultureInfo.InvariantCulture);
            Debug.Log(line);
        }

        public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            Debug.Log("[analytics] Transaction Product=" + productId + " Amount=" + amount.ToString(CultureInfo.InvariantCulture)
                + " Currency=" + currency + " Receipt=" + receiptPurchaseData + " Signature=" + signature);
        }
    }
}
