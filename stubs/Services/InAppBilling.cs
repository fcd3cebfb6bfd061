// Stand-in for the in-app billing service (the store's real-money purchases): nothing is paid here, so it owns
// nothing unless a test's own in-process call adds item ids to Owned.
using System.Collections.Generic;
using UnityEngine;

public static class InAppBilling
{
    public static readonly List<string> Owned = new List<string>();

    public static void StartService()
    {
        Debug.Log("[billing] service started");
    }

    public static void StopService()
    {
        Debug.Log("[billing] service stopped");
    }

    // The ids of the items the player owns.
    public static List<string> QueryPurchases()
    {
        Debug.Log("[billing] purchases: " + (Owned.Count == 0 ? "nothing owned" : string.Join(", ", Owned)));
        return new List<string>(Owned);
    }
}
