/*
 * Records the no-ads purchase as saved value 1 under "NoAds" once the store reports it paid or
 * lists it among restored products, and hides the GUI's purchase buttons then and at each later
 * Start while it is set.
 */
using UnityEngine;

/// <summary>
/// The no-ads purchase through the store. Once it is owned the purchase buttons hide.
/// </summary>
public static class IAPController
{
    private const string NO_ADS_PRODUCT = "no_ads";

    public static bool NoAdsPurchased
    {
        get { return Saving.GetValue("NoAds") == 1; }
        private set { Saving.SetValue("NoAds", value ? 1 : 0); }
    }

    public static void Start()
    {
        if (NoAdsPurchased)
        {
            MonoSingleton<GUIController>.Instance.SetPurchaseButtons(false);
        }
    }

    public static void NoAds()
    {
        Store.Instance.Purchase(NO_ADS_PRODUCT, delegate(bool paid)
        {
            if (paid)
            {
                OnNoAds();
            }
        });
    }

    public static void RestoreTransactions()
    {
        Store.Instance.Restore(delegate(string[] products)
        {
            // IndexOf gives -1 when the restored list lacks the product, so restoring other
            // products leaves the flag unset.
            if (System.Array.IndexOf(products, NO_ADS_PRODUCT) >= 0)
            {
                OnNoAds();
            }
        });
    }

    private static void OnNoAds()
    {
        NoAdsPurchased = true;
        MonoSingleton<GUIController>.Instance.SetPurchaseButtons(false);
    }
}
