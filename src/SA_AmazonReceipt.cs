/*
 * Read-only copy of an AmazonReceipt's type, token, SKU and subscription dates. The billing
 * manager wraps each receipt from purchase and purchase updates responses in one.
 */
using System;
using UnityEngine;

public class SA_AmazonReceipt {
	private string _type;
	private string _token;
	private string _sku;
	/// <summary>
	/// The subscription start and end dates stay strings as received; nothing here parses them.
	/// </summary>
	private string _subscriptionStartDate;
	private string _subscriptionEndDate;

	public SA_AmazonReceipt(AmazonReceipt receipt)
	{
		_type					= receipt.type;
		_token					= receipt.token;
		_sku					= receipt.sku;
		_subscriptionStartDate	= receipt.subscriptionStartDate;
		_subscriptionEndDate	= receipt.subscriptionEndDate;
	}

	# region Public Properties

    public string Type {
        get { return _type; }
    }

    public string Token {
        get { return _token; }
    }

    public string Sku {
        get { return _sku; }
    }

    public string SubscriptionStartDate {
        get { return _subscriptionStartDate; }
    }

    public string SubscriptionEndDate {
        get { return _subscriptionEndDate; }
    }
    # endregion
}
