// Stand-in for Prime31's Google billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo): answers unpaid, events on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	// Only a test's own call sets this; purchases then succeed. Back to false on Engine.Reset.
	public static bool answerPaidForTests;

	static GoogleIAB() { Engine.OnReset += () => answerPaidForTests = false; }

	public static void init(string publicKey) { GoogleIABManager.Init(); }

	public static void queryInventory(string[] skus) { GoogleIABManager.Query(skus); }

	/// <summary>
	/// No purchase screen appears as in the real plug-in: the purchase fails as user-canceled,
	/// response 1, unless answerPaidForTests is set.
	/// </summary>
	public static void purchaseProduct(string sku) { GoogleIABManager.Purchase(sku, answerPaidForTests); }

	public static void consumeProduct(string sku) { GoogleIABManager.Consume(sku); }
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void Init() { Engine.Defer(() => billingSupportedEvent?.Invoke()); }

	internal static void Query(string[] skus)
	{
		var info = new List<GoogleSkuInfo>();
		// Each SKU comes back with its own id as title and one fixed price, and no owned purchases
		// are listed.
		foreach (string sku in skus)
			info.Add(new GoogleSkuInfo { productId = sku, title = sku, price = "€0.99" });
		Engine.Defer(() => queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), info));
	}

	internal static void Purchase(string sku, bool paid)
	{
		Engine.Defer(() =>
		{
			if (paid)
				purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
			else
				purchaseFailedEvent?.Invoke("User canceled. (response: 1:User Canceled)", 1);
		});
	}

	internal static void Consume(string sku) { Engine.Defer(() => consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku })); }
}

public class GooglePurchase
{
	public string productId { get; set; }

	public override string ToString() { return "<GooglePurchase> productId: " + productId; }
}

public class GoogleSkuInfo
{
	public string title { get; set; }
	public string price { get; set; }
	public string productId { get; set; }

	public override string ToString() { return "<GoogleSkuInfo> title: " + title + ", price: " + price + ", productId: " + productId; }
}
