/*
 * Bridges AmazonIAPManager's static IAP events to callbacks for the game. Awake hooks every event
 * before any request is made. Initialize then asks AmazonIAP for item data, and each response
 * arrives in a private handler. That handler wraps the native items or receipts in SA_ types,
 * fires the matching Action, then calls dispatch with an event name. The initialized flag links
 * the item data callback to Initialize, which skips the request once it is set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SA_AmazonBillingManager : AMN_Singleton<SA_AmazonBillingManager> {

	/// <summary>
	/// These names are passed to dispatch. The SDK and user-id events send the raw bool or string,
	/// not the result objects the Actions get.
	/// </summary>
	public const string ITEM_DATA_REQUEST_RECEIVED = "item_data_request_received";
	public const string PURCHASE_RECEIVED = "purchase_received";
	public const string PURCHASE_UPDATES_RECEIVED = "purchase_updates_received";
	public const string SDK_AVAILABLE = "sdk_available";
	public const string GET_USER_ID_RESPONSE = "get_user_id_response";

	/// <summary>
	/// The delegates start empty, so the handlers can call them without a null check while nothing
	/// else is attached.
	/// </summary>
	public System.Action<AMN_ItemDataResult> OnItemDataReceived	= delegate {};
	public System.Action<AMN_PurchaseResult> OnPurchaseReceived = delegate {};
	public System.Action<AMN_PurchaseUpdatesResult> OnPurchaseUpdatesReceived = delegate {};
	public System.Action<AMN_SdkAvailableResult> OnSdkAvailable	= delegate {};
	public System.Action<AMN_GetUserIdResult> OnGetUserId = delegate {};

	private bool _isInitialized;

	SA_AmazonReceipt receipt;
	List<SA_AmazonReceipt> listReceipts;

	List<string> unavailableSkus;
	List<SA_AmazonItem> availableItems;

	/// <summary>
	/// Subscribing here, not in Initialize, means the handlers are attached before any request is
	/// sent.
	/// </summary>
	void Awake() {
		SubscribeToEvents();
		DontDestroyOnLoad(gameObject);
	}

	public bool IsInitialized	{
		get { return _isInitialized; }
	}

	# region private void callbacks

	/// <summary>
	/// Only this success path sets the initialized flag. For example, two SKUs not found and three
	/// items found give a result holding that SKU list as is, plus three new SA_AmazonItem
	/// wrappers.
	/// </summary>
	private void OnItemDataRequestFinished(List<string> skus, List<AmazonItem> items) {
		_isInitialized = true;
		unavailableSkus = skus;
		// Each response gets a fresh list, so result objects already handed out are never changed.
		availableItems = new List<SA_AmazonItem>();

		foreach (AmazonItem i in items) {
			SA_AmazonItem item = new SA_AmazonItem(i);
			availableItems.Add(item);
		}

		AMN_ItemDataResult r = new AMN_ItemDataResult(unavailableSkus, availableItems);
		OnItemDataReceived(r);
		dispatch(ITEM_DATA_REQUEST_RECEIVED, r);
	}

	/// <summary>
	/// The flag stays false here, so a later Initialize call sends the item data request again.
	/// </summary>
	private void OnItemDataRequestFailed() {
		AMN_ItemDataResult r = new AMN_ItemDataResult(false);
		OnItemDataReceived(r);
		dispatch(ITEM_DATA_REQUEST_RECEIVED, r);
	}

	private void OnPurchaseSuccessful(AmazonReceipt rec) {
		AMN_PurchaseResult r = new AMN_PurchaseResult(new SA_AmazonReceipt(rec));
		OnPurchaseReceived(r);
		dispatch(PURCHASE_RECEIVED, r);
	}

	private void OnPurchaseFailed(string reason) {
		AMN_PurchaseResult r = new AMN_PurchaseResult(reason);
		OnPurchaseReceived(r);
		dispatch(PURCHASE_RECEIVED, r);
	}

	/// <summary>
	/// Revoked SKUs are passed through unchanged; only the receipts are wrapped, one
	/// SA_AmazonReceipt each, in the order they arrive.
	/// </summary>
	private void OnPurchaseUpdatesRequestSuccessful(List<string> revokedSkus, List<AmazonReceipt> receipts) {
		listReceipts = new List<SA_AmazonReceipt>();

		foreach(AmazonReceipt r in receipts) {
			listReceipts.Add(new SA_AmazonReceipt(r));
		}

		AMN_PurchaseUpdatesResult result = new AMN_PurchaseUpdatesResult(revokedSkus, listReceipts);
		OnPurchaseUpdatesReceived(result);
		dispatch(PURCHASE_UPDATES_RECEIVED, result);
	}

	private void OnPurchaseUpdatesRequestFailed()
	{
		AMN_PurchaseUpdatesResult result = new AMN_PurchaseUpdatesResult(false);
		OnPurchaseUpdatesReceived(result);
		dispatch(PURCHASE_UPDATES_RECEIVED, result);
	}

	/// <summary>
	/// The test-mode value becomes the result's success flag, so false means live mode here, not a
	/// failure.
	/// </summary>
	private void onSdkAvailable(bool isTestMode) {
		AMN_SdkAvailableResult r = new AMN_SdkAvailableResult(isTestMode);
		OnSdkAvailable(r);
		dispatch(SDK_AVAILABLE, isTestMode);
	}

	private void onGetUserIdResponse(string userId) {
		AMN_GetUserIdResult r = new AMN_GetUserIdResult(userId);
		OnGetUserId(r);
		dispatch(GET_USER_ID_RESPONSE, userId);
	}

	# endregion


	/// <summary>
	/// Uses the product ids from AmazonNativeSettings as the SKU list for the item data request.
	/// </summary>
	public void Initialize() 
	{
		Initialize (AmazonNativeSettings.Instance.InAppProducts.ToArray()); 
	}

	/// <summary>
	/// The guard only checks the flag, which is set when the item data response arrives. Two calls
	/// made before that response both send a request.
	/// </summary>
	public void Initialize(string[] product_ids)
	{
		if (!_isInitialized)
		{
			Create(); 
			Init(product_ids);
		}
	}

	/// <summary>
	/// Sends the SKU straight to AmazonIAP with no initialization check; the outcome comes back
	/// through OnPurchaseReceived.
	/// </summary>
	public void Purchase(string SKU)
	{
		AmazonIAP.initiatePurchaseRequest(SKU);
	}


	private void Init(string[] product_ids) 
	{
		AmazonIAP.initiateItemDataRequest(product_ids);
	}

	private void Create()
	{
		Debug.Log ("SA_AmazonBillingManager was created");
	}

	/// <summary>
	/// Maps each native event to one private handler; a handler's signature must match its event's
	/// delegate type.
	/// </summary>
	private void SubscribeToEvents() 
	{
		AmazonIAPManager.itemDataRequestFailedEvent += OnItemDataRequestFailed;
		AmazonIAPManager.itemDataRequestFinishedEvent += OnItemDataRequestFinished;
		AmazonIAPManager.purchaseFailedEvent += OnPurchaseFailed;
		AmazonIAPManager.purchaseSuccessfulEvent += OnPurchaseSuccessful;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent += OnPurchaseUpdatesRequestFailed;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += OnPurchaseUpdatesRequestSuccessful;
		AmazonIAPManager.onSdkAvailableEvent += onSdkAvailable;
		AmazonIAPManager.onGetUserIdResponseEvent += onGetUserIdResponse;
	}


}
