// Stand-in for the Android native plug-in's in-app billing: the products come from the settings;
// every purchase answers unpaid (a failure) unless a test sets Paid.
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Test hooks: SetupError set to a message makes LoadStore fail with it; Paid (internal, for tests
/// only) makes purchases succeed.
/// </summary>
public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public static Action<BillingResult> ActionBillingSetupFinished;
    public static Action<BillingResult> ActionRetrieveProducsFinished;
    public static Action<BillingResult> ActionProductPurchased;
    public static Action<BillingResult> ActionProductConsumed;
    public static readonly List<string> Calls = new List<string>();
    public static string SetupError;
    internal static bool Paid;

    public bool IsConnected { get; private set; }

    public bool IsInventoryLoaded { get; private set; }

    public AndroidInventory inventory { get; } = new AndroidInventory();

    public void LoadStore()
    {
        Print("load store");
        IsConnected = SetupError == null;
        // The plug-in reports setup later, from Google Play's billing service; here the answer
        // comes at once, from SetupError alone.
        ActionBillingSetupFinished?.Invoke(new BillingResult(IsConnected, SetupError ?? "Setup successful.", null));
    }

    /// <summary>A product of tier n costs "$" + (n - 0.01), e.g. tier 5 costs "$4.99".</summary>
    public void RetrieveProducDetails()
    {
        Print("retrieve product details");
        var lSettings = AndroidNativeSettings.Instance;
        for (int i = 0; i < lSettings.InAppProducts.Count; i++)
        {
            // The plug-in takes prices from Google Play in the store's currency; here they are
            // always dollars.
            string lPrice = "$" + (lSettings.InAppProductsTier[i] - 0.01m).ToString(CultureInfo.InvariantCulture);
            inventory.Products[lSettings.InAppProducts[i]] = new GoogleProductTemplate { SKU = lSettings.InAppProducts[i], price = lPrice };
        }
        IsInventoryLoaded = true;
        ActionRetrieveProducsFinished?.Invoke(new BillingResult(true, "Inventory loaded.", null));
    }

    public void Purchase(string pSku)
    {
        Print("purchase " + pSku);
        GooglePurchaseTemplate lPurchase = null;
        if (Paid)
        {
            lPurchase = new GooglePurchaseTemplate { SKU = pSku, token = Guid.NewGuid().ToString("N") };
            inventory.Purchases[pSku] = lPurchase;
        }
        // Without Paid every purchase fails here, where the plug-in opens Google Play's purchase
        // flow.
        ActionProductPurchased?.Invoke(new BillingResult(Paid, Paid ? "Purchased." : "Payment declined.", lPurchase));
    }

    public void Consume(string pSku)
    {
        Print("consume " + pSku);
        GooglePurchaseTemplate lPurchase;
        // Only drops the local record; the plug-in asks Google Play to consume it.
        bool lOwned = inventory.Purchases.Remove(pSku, out lPurchase);
        ActionProductConsumed?.Invoke(new BillingResult(lOwned, lOwned ? "Consumed." : "Item not owned.", lPurchase));
    }

    private static void Print(string pLine)
    {
        StandInLog.Print(Calls, "AndroidNative", pLine);
    }
}

public class AndroidInventory
{
    internal readonly Dictionary<string, GoogleProductTemplate> Products = new Dictionary<string, GoogleProductTemplate>();
    internal readonly Dictionary<string, GooglePurchaseTemplate> Purchases = new Dictionary<string, GooglePurchaseTemplate>();

    public bool IsProductPurchased(string pSku)
    {
        return Purchases.ContainsKey(pSku);
    }

    public GoogleProductTemplate GetProductDetails(string pSku)
    {
        GoogleProductTemplate lProduct;
        return Products.TryGetValue(pSku, out lProduct) ? lProduct : null;
    }
}

public class GoogleProductTemplate
{
    public string SKU;
    public string price;
}

public class GooglePurchaseTemplate
{
    public string SKU;
    public string token;
}

public class BillingResult
{
    public BillingResult(bool pSuccess, string pMessage, GooglePurchaseTemplate pPurchase)
    {
        isSuccess = pSuccess;
        message = pMessage;
        purchase = pPurchase;
    }

    public bool isSuccess { get; }

    public bool isFailure => !isSuccess;

    public string message { get; }

    public GooglePurchaseTemplate purchase { get; }
}
