// Stand-in for the Android native plug-in's in-app billing and dialogs (AndroidInAppPurchaseManager,
// GPaymnetManagerExample, AndroidMessage): a plain stand-in, not the plug-in's code. There is no
// billing service here, so it answers unpaid: isInited is false, Purchase completes nothing, and a
// product counts as purchased only after a test's own MarkPurchased call. Dialogs are printed.
using System;
using System.Collections.Generic;

public class AndroidInventory
{
    readonly HashSet<string> purchased = new HashSet<string>();
    public bool IsProductPurchased(string sku) => purchased.Contains(sku);
    /// <summary>Stand-in call for a test only: marks a product as bought.</summary>
    public void MarkPurchased(string sku) => purchased.Add(sku);
    internal void Remove(string sku) => purchased.Remove(sku);
}

public class AndroidInAppPurchaseManager
{
    public static AndroidInAppPurchaseManager Client { get; } = new AndroidInAppPurchaseManager();
    public AndroidInventory Inventory { get; } = new AndroidInventory();
    /// <summary>Products asked for (stand-in record); none is ever paid here.</summary>
    public readonly List<string> Requested = new List<string>();
    public void Purchase(string sku) => Requested.Add(sku);
}

public static class GPaymnetManagerExample
{
    public static bool isInited;
    public static void consume(string sku) => AndroidInAppPurchaseManager.Client.Inventory.Remove(sku);
}

public class AndroidMessage
{
    public string title, message;
    /// <summary>The last dialog shown (stand-in record).</summary>
    public static AndroidMessage Last { get; private set; }

    public static AndroidMessage Create(string title, string message)
    {
        Last = new AndroidMessage { title = title, message = message };
        Console.WriteLine("Dialog: " + title + ": " + message);
        return Last;
    }
}
