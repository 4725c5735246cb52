// Stand-in for the SDK's in-app store, not the store: there is no store here, so every purchase
// and every restore answers unpaid. Nothing makes it answer paid.
using System;
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string Id);
    void PurchaseCanceled(string Id);
}

/// <summary>The store's scene object, with the items set up in the store.</summary>
public class PELDERIXInAppPurchases : MonoBehaviour
{
    [Serializable]
    public class SKU
    {
        public string ID;
    }

    public SKU[] SKUS;

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        Engine.Print("[store] " + id + " not paid");
        listener.PurchaseCanceled(id);
    }

    public static void restorePurchases(IGSSInAppPurchases listener)
    {
        Engine.Print("[store] nothing owned to restore");
        foreach (var sku in FindObjectOfType<PELDERIXInAppPurchases>().SKUS)
            listener.PurchaseCanceled(sku.ID);
    }
}
