// Stand-in for the Ultimate Mobile billing plugin: a store that connects, prices products and answers purchases unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_InAppProduct
{
    public string id;
    public bool IsConsumable;
    public string LocalizedPrice;

    public override string ToString()
    {
        return id;
    }
}

public class UM_BaseResult
{
    public bool isSuccess;
    public string message;
}

public class UM_BillingConnectionResult : UM_BaseResult
{
}

public class UM_PurchaseResult : UM_BaseResult
{
    public UM_InAppProduct product;
}

public class UM_InAppPurchaseClient
{
    private static readonly Dictionary<string, string> storePrices = new Dictionary<string, string>
    {
        { "com.renridex.apohils.noads", "$1.99" },
        { "com.renridex.apohils.coins1", "$0.99" },
        { "com.renridex.apohils.coins2", "$2.99" },
        { "com.renridex.apohils.coins3", "$9.99" }
    };

    private readonly HashSet<string> owned = new HashSet<string>();
    private readonly HashSet<string> paid = new HashSet<string>();

    public bool IsConnected { get; private set; }

    public event Action<UM_BillingConnectionResult> OnServiceConnected;
    public event Action<UM_PurchaseResult> OnPurchaseFinished;
    public event Action<UM_BaseResult> OnRestoreFinished;

    /// <summary>
    /// Connects at once and fills each product's LocalizedPrice from a fixed table, or a fixed
    /// fallback for unknown ids, unlike the plugin, which asks the store and raises
    /// OnServiceConnected later.
    /// </summary>
    public void Connect()
    {
        IsConnected = true;
        foreach (UM_InAppProduct product in UM_InAppPurchaseManager.InAppProducts)
        {
            string price;
            product.LocalizedPrice = storePrices.TryGetValue(product.id, out price) ? price : "$0.99";
        }
        Debug.Log("Billing: connected");
        OnServiceConnected?.Invoke(new UM_BillingConnectionResult { isSuccess = true, message = "connected" });
    }

    /// <summary>
    /// Shows no payment sheet: the result succeeds only for ids passed to MarkPaid, and a null
    /// product fails.
    /// </summary>
    public void Purchase(UM_InAppProduct product)
    {
        bool isPaid = product != null && paid.Contains(product.id);
        Debug.Log("Billing: purchase of " + product + (isPaid ? " paid" : " not completed"));
        OnPurchaseFinished?.Invoke(new UM_PurchaseResult
        {
            isSuccess = isPaid,
            message = isPaid ? "paid" : "payment not completed",
            product = product
        });
    }

    public bool IsProductPurchased(UM_InAppProduct product)
    {
        return product != null && owned.Contains(product.id);
    }

    // Only a test's own call marks a product owned.
    public static void MarkOwned(string id)
    {
        UM_InAppPurchaseManager.Client.owned.Add(id);
    }

    // Only a test's own call marks a purchase paid.
    public static void MarkPaid(string id)
    {
        UM_InAppPurchaseManager.Client.paid.Add(id);
    }

    internal void Reset()
    {
        IsConnected = false;
        OnServiceConnected = null;
        OnPurchaseFinished = null;
        OnRestoreFinished = null;
        owned.Clear();
        paid.Clear();
    }
}

public static class UM_InAppPurchaseManager
{
    public static List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();
    public static UM_InAppPurchaseClient Client = new UM_InAppPurchaseClient();

    public static void Reset()
    {
        InAppProducts.Clear();
        Client.Reset();
    }
}
