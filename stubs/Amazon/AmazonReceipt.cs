// Stand-in for the store SDK's AmazonReceipt: a paid purchase.
public class AmazonReceipt {
	public string type;
	public string token;
	public string sku;
	public string subscriptionStartDate;
	public string subscriptionEndDate;
}
