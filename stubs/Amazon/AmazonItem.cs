// Stand-in for the store SDK's AmazonItem: a product's details.
public class AmazonItem {
	public string description;
	public string type;
	public string price;
	public string sku;
	public string smallIconUrl;
	public string title;
}
