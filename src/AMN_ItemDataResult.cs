/*
 * Carries the result of an item data request: the SKUs reported unavailable and the wrapped
 * available items. The bool constructor leaves both lists null, even when passed true.
 */
using System.Collections.Generic;

public class AMN_ItemDataResult : AMN_Result {

	private List<string> _unavailableSkus;
	private List<SA_AmazonItem> _availableItems;

	public AMN_ItemDataResult(bool success) : base(success) {}

	/// <summary>
	/// Always reports success and keeps references to the lists it is given, so later changes to
	/// those lists show through the properties.
	/// </summary>
	public AMN_ItemDataResult(List<string> skus, List<SA_AmazonItem> items) : base(true) {
		_unavailableSkus = skus;
		_availableItems = items;
	}

	public List<string> UnavailableSkus  {
		get {
			return _unavailableSkus;
		}
	}

	public List<SA_AmazonItem> AvailableItems  {
		get {
			return _availableItems;
		}
	}
}
