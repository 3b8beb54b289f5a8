/*
 * Read-only snapshot of an AmazonItem's description, type, price, SKU, icon URL and title, taken
 * at construction. The billing manager builds one of these for each item in a successful item data
 * response.
 */
using System;
using UnityEngine;

public class SA_AmazonItem {
	private string _description;
	private string _type;
	/// <summary>
	/// Price stays the string the store supplies; nothing here parses it into a number or currency.
	/// </summary>
	private string _price;
	private string _sku;
	private string _smallIconUrl;
	private string _title;

	public SA_AmazonItem(AmazonItem item)
	{
		_description			= item.description;
		_type					= item.type;
		_price					= item.price;
		_sku					= item.sku;
		_smallIconUrl			= item.smallIconUrl;
		_title					= item.title;
	}

	# region Public Properties

    public string Description {
        get { return _description; }
    }

    public string Type {
        get { return _type; }
    }

    public string Price {
        get { return _price; }
    }

    public string Sku {
        get { return _sku; }
    }

    public string SmallIconUrl {
        get { return _smallIconUrl; }
    }

    public string Title {
        get { return _title; }
    }
    # endregion
}
