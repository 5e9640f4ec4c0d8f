/*
 * Sells the "no_ads" product through OpenIAB on the Google store and turns ads off once it is
 * bought. Start maps the SKU and initializes billing. The handlers attached in OnEnable then react
 * to billing events: when billing is supported, the SKU's inventory is queried. ClickADSOff starts
 * a purchase, and a successful one writes "off" under the "ADS" preference and disables the
 * scene's AdvertiseServise. The other handlers only log.
 */
using UnityEngine;

public class ADS_OFF : MonoBehaviour {
	public const string SKU = "no_ads";
	public const string googleKey="YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	private void Start () {
		// Maps the SKU to the identical product ID in the Google store, so the same string is used
		// on both sides.
		OnePF.OpenIAB.mapSku(SKU, OnePF.OpenIAB_Android.STORE_GOOGLE, SKU);
		var options = new OnePF.Options();
		options.storeKeys.Add(OnePF.OpenIAB_Android.STORE_GOOGLE, googleKey);
		// Must run after the store key is added, because init reads the options. Billing support
		// is reported afterwards through the events subscribed in OnEnable.
		OnePF.OpenIAB.init(options);
	
	}
	
	/// <summary>
	/// The events are static, so each subscription here needs its matching removal in OnDisable.
	/// Otherwise a disabled or destroyed component would keep receiving them.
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
	
	public void ClickADSOff () {
	
		// The second argument is the developer payload, passed as an empty string.
		OnePF.OpenIAB.purchaseProduct(SKU, string.Empty);
	}

	
	private void OnBillingSupported() {
		Debug.Log("Billing is supported");
		OnePF.OpenIAB.queryInventory(new string[]{SKU});
	}
	
	private void OnBillingNotSupported(string error) {
		Debug.Log("Billing not supported: " + error);
	}
	
	private void OnQueryInventoryFailed(string error) {
		Debug.Log("Query inventory failed: " + error);
	}	
	
	private void OnPurchaseSucceded(OnePF.Purchase purchase) {
		// The preference persists across launches. AdvertiseServise checks it before every ad call
		// and skips ad setup in Start when it is "off".
		PlayerPrefs.SetString("ADS","off");
		// Assumes an AdvertiseServise exists in the loaded scene. If none is found, the call
		// returns null and setting enabled fails.
		FindObjectOfType<AdvertiseServise>().enabled=false;

	}
	
	private void OnPurchaseFailed(int errorCode, string error) {
		Debug.Log("Purchase failed: " + error);
	}

	

	private void OnConsumePurchaseSucceeded(OnePF.Purchase purchase) {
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
