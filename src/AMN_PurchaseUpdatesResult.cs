/*
 * Holds a purchase updates outcome: revoked SKUs plus wrapped receipts. The list constructor
 * always reports success, while the bool constructor leaves both lists null whatever flag it
 * receives.
 */
using System.Collections.Generic;

public class AMN_PurchaseUpdatesResult : AMN_Result {

	private List<string> _revokedSkus;
	private List<SA_AmazonReceipt> _receipts;

	public AMN_PurchaseUpdatesResult(bool success) : base(success) {}

	public AMN_PurchaseUpdatesResult(List<string> skus, List<SA_AmazonReceipt> r) : base(true) {
		_revokedSkus = skus;
		_receipts = r;
	}
		
	public List<string> revokedSkus  {
		get {
			return _revokedSkus;
		}
	}
		
	public List<SA_AmazonReceipt> receipts  {
		get {
			return _receipts;
		}
	}
}
