// Stand-in for the store SDK's AmazonIAP: a sandbox store that sells nothing (every item unavailable, every purchase failed) except what a test registers; answers come on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;

public static class AmazonIAP {
	private static List<AmazonItem> s_items = new List<AmazonItem>();
	private static List<AmazonReceipt> s_receipts = new List<AmazonReceipt>();
	private static bool s_sdkAvailableSent;

	public static void RegisterItem(AmazonItem item) {
		s_items.Add(item);
	}

	public static void RegisterPurchase(AmazonReceipt receipt) {
		s_receipts.Add(receipt);
	}

	public static void initiateItemDataRequest(string[] items) {
		Answer(() => AmazonIAPManager.itemDataRequestFinishedEvent?.Invoke(
			items.Where(sku => !s_items.Exists(i => i.sku == sku)).ToList(),
			s_items.Where(i => items.Contains(i.sku)).ToList()));
	}

	public static void initiatePurchaseRequest(string sku) {
		Answer(() => {
			AmazonReceipt receipt = s_receipts.FirstOrDefault(r => r.sku == sku);
			if (receipt == null) {
				AmazonIAPManager.purchaseFailedEvent?.Invoke("FAILED");
			} else {
				AmazonIAPManager.purchaseSuccessfulEvent?.Invoke(receipt);
			}
		});
	}

	public static void initiatePurchaseUpdatesRequest() {
		Answer(() => AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent?.Invoke(new List<string>(), s_receipts.ToList()));
	}

	public static void initiateGetUserIdRequest() {
		Answer(() => AmazonIAPManager.onGetUserIdResponseEvent?.Invoke(Environment.UserName));
	}

	/// <summary>
	/// The first request also makes the SDK available, in sandbox mode, just before its answer.
	/// </summary>
	private static void Answer(Action answer) {
		if (!s_sdkAvailableSent) {
			s_sdkAvailableSent = true;
			AmazonCallbacks.Later(() => AmazonIAPManager.onSdkAvailableEvent?.Invoke(true));
		}
		AmazonCallbacks.Later(answer);
	}
}
