/// <summary>
/// Purchase outcome: the reason constructor always marks failure and leaves Receipt null; the
/// receipt constructor marks success and leaves Reason null.
/// </summary>
public class AMN_PurchaseResult : AMN_Result {

	private SA_AmazonReceipt _receipt;
	private string _reason;

	public AMN_PurchaseResult(string reason) : base (false) {
		_reason = reason;
	}

	public AMN_PurchaseResult(SA_AmazonReceipt rec)  : base (true) {
		_receipt = rec;
	}

	public SA_AmazonReceipt Receipt  {
		get {
			return _receipt;
		}
	}
		
	public string Reason  {
		get {
			return _reason;
		}
	}

}
