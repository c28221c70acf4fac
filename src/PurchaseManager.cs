/*
 * Wraps the Google in-app billing plugin with static state and turns its events into one result
 * callback per purchase. Init subscribes the handlers once and starts billing.
 * BillingSupportedEvent turns purchaseOn on, which RequestProductData needs before it will query
 * the inventory. A non-empty SKU list from that query sets readyToPurchase, which PurchaseProduct
 * needs in turn. A successful purchase is consumed right away, and the caller's callback fires
 * only after the consume succeeds or any step fails. The wait flags block a second request or
 * purchase until the first one's events arrive.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PurchaseManager
{
    # region general
    static bool initialized = false;

    private static bool mPurchaseOn = false;
    public static bool purchaseOn
    {
        get { return mPurchaseOn; }
    }

    private static bool mReadyToPurchase = false;
    public static bool readyToPurchase
    {
        get { return mReadyToPurchase; }
    }
    # endregion

    # region android

    private static string appKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    // simples interfaccia per attivare le callback di successo fallimento acquisto e per non far chiamare la callback piu volte (bug del plugin in release - piu eventi chiamati insieme)
    static bool waitConsumeEvent = false;
    static Action<bool, string> purchaseCallback;
    static bool waitRequestProductDataEvent = false;
    static bool waitPurchaseEvent = false;

    /// <summary>
    /// Null until the first successful inventory query, and GetProductsInfo returns it as is.
    /// </summary>
    static List<GoogleSkuInfo> skus;

    public static void Init()
    {
        // The guard keeps a second call from subscribing the handlers again, which would make
        // every plugin event run twice.
        if (initialized == false)
        {
            initialized = true;
            GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += ProductListReceivedEvent;
            GoogleIABManager.queryInventoryFailedEvent += ProductListRequestFailedEvent;

            GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessfulEvent;
            GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;

            GoogleIAB.init(appKey);
        }
    }

    public static void RequestProductData(string[] productIDs)
    {
        // Skipped while billing is unsupported or a query is still pending; both the success and
        // failure handlers clear the pending flag.
        if (purchaseOn && waitRequestProductDataEvent == false)
        {
            waitRequestProductDataEvent = true;
            GoogleIAB.queryInventory(productIDs);
        }
    }

    public static List<GoogleSkuInfo> GetProductsInfo()
    {
        return skus;
    }

    public static void PurchaseProduct(string productID, Action<bool, string> callback)
    {
        // A call made while not ready, or while an earlier purchase or consume is pending, is
        // dropped silently and its callback never runs.
        if (mReadyToPurchase && waitPurchaseEvent == false && waitConsumeEvent == false)
        {
            GoogleIAB.purchaseProduct(productID);
            waitConsumeEvent = true;
            purchaseCallback = callback;
            waitPurchaseEvent = true;
        }
    }

    /// <summary>
    /// The purchase wait ends here, but the consume wait set by PurchaseProduct stays set until the
    /// consume result arrives, so no new purchase can start in between.
    /// </summary>
    static void PurchaseSuccessfulEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);
        waitPurchaseEvent = false;
        GoogleIAB.consumeProduct(purchase.productId);
    }
    
    static void PurchaseFailedEvent(string error, int response)
    {
        Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
        // Both flags are cleared because no consume follows a failed purchase.
        waitPurchaseEvent = false;
        waitConsumeEvent = false;
        if (purchaseCallback != null)
        {
            purchaseCallback(false, null);
            purchaseCallback = null;
        }
    }

    static void ConsumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        waitConsumeEvent = false;
        // The callback is cleared after its first call, so a repeated success event cannot report
        // the purchase twice.
        if (purchaseCallback != null)
        {
            purchaseCallback(true, purchase.productId);
            purchaseCallback = null;
        }
    }
    
    static void ConsumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
        waitConsumeEvent = false;
        if (purchaseCallback != null)
        {
            purchaseCallback(false, null);
            purchaseCallback = null;
        }
    }

    static void BillingSupportedEvent()
    {
        mPurchaseOn = true;
        Debug.Log("billingSupportedEvent");
    }

    static void BillingNotSupportedEvent(string error)
    {
        mPurchaseOn = false;
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    static void ProductListReceivedEvent(List<GooglePurchase> purchasesInfo, List<GoogleSkuInfo> skusInfo)
    {
        waitRequestProductDataEvent = false;
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchasesInfo != null ? purchasesInfo.Count : 0, skusInfo != null ? skusInfo.Count : 0));
        Prime31.Utils.logObject(purchasesInfo);
        Prime31.Utils.logObject(skusInfo);

        // An empty or null list leaves readyToPurchase as it was, but skus is still overwritten
        // with it below.
        if (skusInfo != null && skusInfo.Count > 0)
        {
            mReadyToPurchase = true;
        }
        else
        {
            Debug.Log("productList Error: null or empty list");
        }

        skus = skusInfo;
    }

    static void ProductListRequestFailedEvent(string error)
    {
        waitRequestProductDataEvent = false;
        Debug.Log("ProductListRequestFailedEvent: " + error);
    }
    # endregion // android

}
