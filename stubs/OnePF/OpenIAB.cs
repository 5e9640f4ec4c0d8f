// Stand-in for the OpenIAB billing plug-in (namespace OnePF): not the plug-in, and no store. init reports
// billing supported; a purchase answers unpaid (purchase failed). Only a test's own call to
// AnswerPaidInTests makes it answer paid. Results come through OpenIABEventManager's static events.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public class Options
	{
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}

	public class Purchase
	{
		public string Sku;
		public override string ToString() => "SKU:" + Sku;
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public static class OpenIABEventManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent;
		public static Action<string> queryInventoryFailedEvent;
		public static Action<Purchase> purchaseSucceededEvent;
		public static Action<int, string> purchaseFailedEvent;
		public static Action<Purchase> consumePurchaseSucceededEvent;
		public static Action<string> consumePurchaseFailedEvent;
		public static Action<string> transactionRestoredEvent;
		public static Action restoreSucceededEvent;
		public static Action<string> restoreFailedEvent;
	}

	public static class OpenIAB
	{
		static readonly Dictionary<string, string> storeSkus = new Dictionary<string, string>();
		static bool paid;

		/// <summary>For tests only: the start never calls it.</summary>
		public static void AnswerPaidInTests(bool answerPaid) => paid = answerPaid;

		public static void mapSku(string sku, string storeName, string storeSku) => storeSkus[sku] = storeSku;

		public static void init(Options options) => OpenIABEventManager.billingSupportedEvent?.Invoke();

		/// <summary>The store holds no purchase, and nothing in the game listens for the inventory.</summary>
		public static void queryInventory(string[] skus) { }

		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (paid) OpenIABEventManager.purchaseSucceededEvent?.Invoke(new Purchase { Sku = sku });
			else OpenIABEventManager.purchaseFailedEvent?.Invoke(1, "unpaid: " + (storeSkus.TryGetValue(sku, out var s) ? s : sku));
		}
	}
}
