// Stand-in for the app store (in-app purchases): it answers unpaid - every purchase fails unless
// test code sets Paid. Prices are the ones the caller registered, else the store's own price list
// (data/store_prices.csv: "product,price" lines). Each request goes to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppStore
{
    internal static bool Paid;

    private static readonly Dictionary<string, string> prices = new Dictionary<string, string>();

    public static bool IsInitialized { get; private set; }

    // Registers each product with its price text.
    public static void Initialize(IDictionary<string, string> productPrices, Action<bool> onInitialized)
    {
        List<string> ids = new List<string>();
        if (productPrices != null)
        {
            foreach (KeyValuePair<string, string> product in productPrices)
            {
                prices[product.Key] = product.Value ?? string.Empty;
                ids.Add(product.Key + "=" + product.Value);
            }
        }
        Initialized("Initialize " + string.Join(", ", ids), onInitialized);
    }

    // The registered price text, "" when the product is unknown.
    public static string GetLocalizedPrice(string productId)
    {
        string price;
        if (productId == null || !prices.TryGetValue(productId, out price))
            price = string.Empty;
        TextAsset catalog = price.Length == 0 && productId != null ? Resources.Load<TextAsset>("store_prices") : null;
        foreach (string line in catalog != null ? catalog.text.Split('\n') : new string[0])
        {
            string[] cells = line.Trim().Split(',');
            if (cells.Length == 2 && cells[0] == productId)
                price = cells[1];
        }
        Debug.Log("AppStore: GetLocalizedPrice " + productId + " -> \"" + price + "\"");
        return price;
    }

    public static void Purchase(string productId, Action<string, bool> onResult)
    {
        bool success = Paid;
        Debug.Log("AppStore: Purchase " + productId + " -> " + (success ? "paid" : "failed (unpaid)"));
        if (onResult != null)
            onResult(productId, success);
    }

    private static void Initialized(string request, Action<bool> onInitialized)
    {
        IsInitialized = true;
        Debug.Log("AppStore: " + request + " -> initialized");
        if (onInitialized != null)
            onInitialized(true);
    }
}
