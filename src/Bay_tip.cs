/*
 * Sells the "buy_hint" product through OpenIAB on the Google store and opens a web page once the
 * purchase succeeds. Setup, event wiring and logging follow the same pattern as the no-ads
 * purchase. Start maps and initializes, OnEnable and OnDisable attach and detach the handlers, and
 * ClickBayTip starts the purchase flow.
 */
using UnityEngine;

public class Bay_tip : MonoBehaviour {
	
	public const string SKU = "buy_hint";
	public const string googleKey="YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	private void Start () {
		// The store-side product ID is the same string as the local SKU.
		OnePF.OpenIAB.mapSku(SKU, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU);
		var options = new OnePF.Options();
		options.storeKeys.Add(OnePF.OpenIAB_Android.STORE_GOOGLE, googleKey);
		// Init must come after the key is added. Its outcome arrives as billingSupportedEvent or
		// billingNotSupportedEvent.
		OnePF.OpenIAB.init(options);
		
	}
	
	
	/// <summary>
	/// Every handler attached here has a matching removal in OnDisable. This keeps static events
	/// from calling into an inactive component.
	/// </summary>
	private void OnEnable () {
		OnePF.OpenIABEventManager.billingSupportedEvent += OnBillingSupported;
		OnePF.OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupported;
		OnePF.OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
		OnePF.OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceded;
		OnePF.OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;
		OnePF.OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
		OnePF.OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
		OnePF.OpenIABEventManager.transactionRestoredEvent += OnTransactionRestored;
		OnePF.OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceeded;
		OnePF.OpenIABEventManager.restoreFailedEvent += OnRestoreFailed;
	}
	
	private void OnDisable () {
		OnePF.OpenIABEventManager.billingSupportedEvent -= OnBillingSupported;
		OnePF.OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupported;
		OnePF.OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;
		OnePF.OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceded;
		OnePF.OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailed;
		OnePF.OpenIABEventManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceeded;
		OnePF.OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailed;
		OnePF.OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestored;
		OnePF.OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceeded;
		OnePF.OpenIABEventManager.restoreFailedEvent -= OnRestoreFailed;
	}
	
	public void ClickBayTip () {
		
		// Passes an empty developer payload.
		OnePF.OpenIAB.purchaseProduct(SKU, string.Empty);
	}
	
	
	private void OnBillingSupported() {
		Debug.Log("Billing is supported");
		// Queries inventory for this one SKU only, after billing is confirmed.
		OnePF.OpenIAB.queryInventory(new string[]{SKU});
	}
	
	private void OnBillingNotSupported(string error) {
		Debug.Log("Billing not supported: " + error);
	}
	
	private void OnQueryInventoryFailed(string error) {
		Debug.Log("Query inventory failed: " + error);
	}	
	
	private void OnPurchaseSucceded(OnePF.Purchase purchase) {
		// Opens the page in the device's browser or handler. Nothing is stored, so the only result
		// of a purchase is this page opening.
		Application.OpenURL("https://video.example/hint");
	}
	
	private void OnPurchaseFailed(int errorCode, string error) {
		Debug.Log("Purchase failed: " + error);
	}
	
	
	
	private void OnConsumePurchaseSucceeded(OnePF.Purchase purchase) {
		// Only logs; this component never requests consumption itself.
		Debug.Log("Consume purchase succeded: " + purchase.ToString());
	}
	
	private void OnConsumePurchaseFailed(string error) {
		Debug.Log("Consume purchase failed: " + error);
	}
	
	private void OnTransactionRestored(string sku) {
		Debug.Log("Transaction restored: " + sku);
	}
	
	private void OnRestoreSucceeded() {
		Debug.Log("Transactions restored successfully");
	}
	
	private void OnRestoreFailed(string error) {
		Debug.Log("Transaction restore failed: " + error);
	}
	
}
