// Stands in for the app store's in-app purchase: no store here, so a purchase stays unpaid unless a test sets Pays.
using System;
using UnityEngine;

public static class AppStore
{
    public static bool Pays;

    public static void Buy(int productId, Action<int> onPaid)
    {
        Debug.Log("AppStore: purchase request for product " + productId);
        if (!Pays) { Debug.Log("AppStore: purchase of product " + productId + " unpaid"); return; }
        onPaid?.Invoke(productId);
    }
}
