/*
 * Sets up Unity IAP with two non-consumable remove-ads products, each registered under the same id
 * for the Apple and Google stores. When the store reports success, the controller and extension
 * provider are kept in static fields. OnInitialized then reads existing receipts: with none it
 * starts the AdmobManager on the same GameObject, otherwise it sets a remove-ads flag in UserData.
 * New purchases go through CrossPlatformValidator and, if valid, to RewardManager. Init must have
 * completed before BuyProductID or RestorePurchase, which otherwise only log.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class InAppManager : MonoBehaviour,IStoreListener{
	/// <summary>
	/// Static, so shared by every instance; both stay null until OnInitialized runs, and
	/// IsInitialized tests exactly that.
	/// </summary>
	private static IStoreController storeController;
	private static IExtensionProvider extensionProvider;
	public const string productId1 = "remove_ads_low";
	public const string productId2 = "remove_ads_high";

	public void Init() {
		InitializePurchasing();
	}

	private bool IsInitialized()
	{
		return storeController != null && extensionProvider != null;
	}
	public void InitializePurchasing() 
	{
		// This guard only takes effect after OnInitialized has set both fields.
		if (IsInitialized()){
			return;
		}

		StandardPurchasingModule spm = StandardPurchasingModule.Instance();

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(spm);
		builder.AddProduct(productId1, ProductType.NonConsumable, new IDs(){{productId1,"AppleAppStore"},{productId1,"GooglePlay"},});
		builder.AddProduct(productId2, ProductType.NonConsumable, new IDs(){{productId2,"AppleAppStore"},{productId2,"GooglePlay"},});
		UnityPurchasing.Initialize(this, builder);
	}

	public void BuyProductID(string productId)
	{
		try {
			if (IsInitialized()) {
				Debug.Log("buy :"+productId);
				// The result may be null for an unknown id, which the next check handles; a
				// started purchase finishes later in ProcessPurchase or OnPurchaseFailed.
				Product product = storeController.products.WithID(productId);
				if (product != null && product.availableToPurchase){
					Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
					storeController.InitiatePurchase(product);
				} else 	{
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			} else 	{
				Debug.Log("BuyProductID FAIL. Not initialized.");
			}
		} catch (Exception e) {
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}

	public void RestorePurchase() {
		if (!IsInitialized()) {
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}
		// Restore runs only on iOS and macOS players; every other platform just logs.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			Debug.Log("RestorePurchases started ...");
			IAppleExtensions apple = extensionProvider.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions((bool result) => {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		} else {
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}


	public void OnInitialized(IStoreController sc, IExtensionProvider ep)
	{
		Debug.Log("OnInitialized : PASS");
		storeController = sc;
		extensionProvider = ep;

		// 0 means no receipt, 1 the low product, 2 the high one; high is checked second, so with
		// both receipts nResult ends at 2 and only bHighRemoveAds is set.
		int nResult = 0;
		Product productLow = storeController.products.WithID(productId1);
		if (productLow != null && productLow.hasReceipt) {
			nResult = 1;
		}

		Product productHigh = storeController.products.WithID(productId2);
		if (productHigh != null && productHigh.hasReceipt) {
			nResult = 2;
		}

		if (nResult == 0) {
			// Ads are started only when neither product has a receipt.
			GetComponent<AdmobManager> ().Init ();
		} else if(nResult == 1){
			Singleton<UserData>.Instance.g_UserDataInfo.bLowRemovAds = true;
		}else if(nResult == 2){
			Singleton<UserData>.Instance.g_UserDataInfo.bHighRemoveAds = true;
		}
	}


	public void OnInitializeFailed(InitializationFailureReason reason)
	{
		// Ads are started even when the store fails to initialize.
		GetComponent<AdmobManager> ().Init ();
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + reason);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

		var validPurchase = true;

		// Validate throws IAPSecurityException for a receipt that fails the tangle data and bundle
		// identifier check, and the catch below turns that into validPurchase = false.
		var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);
		Debug.Log("Receipt: "+args.purchasedProduct.receipt);

		try {
			IPurchaseReceipt[] results = validator.Validate(args.purchasedProduct.receipt);
			foreach (IPurchaseReceipt result in results) {
			}
		} catch (IAPSecurityException) {
			validPurchase = false;
		}

		if (validPurchase){
			switch(args.purchasedProduct.definition.id){
			case productId1:
				Debug.Log("done 1");
				Singleton<RewardManager>.Instance.LowRemoveAds();
				break;
			case productId2:
				Debug.Log("done 2");
				Singleton<RewardManager>.Instance.HighRemoveAds();
				break;
			}
		}
		// Complete is returned for invalid receipts too, so the store treats every delivered
		// purchase as handled.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason){
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
