/*
 * Exercises three game classes by calling them directly and checking only what they hand back. The
 * billing test registers fake store data with AmazonIAP, issues requests, and steps PlayerLoop
 * before each round of checks, since no reply arrives during the calls and each one must reach
 * both the typed events and the named listeners. The achievement test trades progress with
 * SimpleAchievement through lambdas over a local variable. The spline test samples position and
 * heading between hand-placed control points.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 14, 15 and 16: the calls that nothing in the game makes. They share the engine's static
/// state, so they run one at a time.
/// </summary>
[Collection("Engine")]
public class CallTests {
	[Fact]
	public void BillingAnswersBothListenersOnALaterFrame() {
		SA_AmazonBillingManager billing = SA_AmazonBillingManager.Instance;
		List<object> dispatched = new List<object>();
		AMN_ItemDataResult items = null;
		List<AMN_PurchaseResult> purchases = new List<AMN_PurchaseResult>();
		billing.OnItemDataReceived += result => items = result;
		billing.OnPurchaseReceived += purchases.Add;
		foreach (string name in new[] { SA_AmazonBillingManager.ITEM_DATA_REQUEST_RECEIVED, SA_AmazonBillingManager.PURCHASE_RECEIVED,
			SA_AmazonBillingManager.PURCHASE_UPDATES_RECEIVED, SA_AmazonBillingManager.GET_USER_ID_RESPONSE, SA_AmazonBillingManager.SDK_AVAILABLE }) {
			billing.addEventListener(name, dispatched.Add);
		}
		AmazonIAP.RegisterItem(new AmazonItem { sku = "gems", title = "Gems" });
		AmazonIAP.RegisterPurchase(new AmazonReceipt { sku = "gems", token = "t" });

		billing.Initialize(new[] { "coins", "gems" });
		billing.Purchase("coins");
		Assert.Null(items);
		PlayerLoop.Frame(0.1f);
		PlayerLoop.Frame(0.1f);
		// Only gems was registered as an item, so coins is reported unavailable and its purchase
		// fails, while gems comes back with its registered title.
		Assert.Equal(new[] { "coins" }, items.UnavailableSkus);
		Assert.Equal("Gems", items.AvailableItems[0].Title);
		Assert.False(purchases[0].IsSucceeded);
		Assert.Contains(items, dispatched);
		Assert.Contains(purchases[0], dispatched);
		Assert.True(billing.IsInitialized);

		billing.Purchase("gems");
		AmazonIAP.initiatePurchaseUpdatesRequest();
		AmazonIAP.initiateGetUserIdRequest();
		PlayerLoop.Frame(0.1f);
		PlayerLoop.Frame(0.1f);
		// Gems has a registered receipt, so its purchase carries that receipt's token. The updates
		// request must report the same receipt, the user-id request must send some string, and
		// some event must send the value true.
		Assert.Equal("t", purchases[1].Receipt.Token);
		Assert.Contains(purchases[1], dispatched);
		Assert.Contains(dispatched, data => data is AMN_PurchaseUpdatesResult && ((AMN_PurchaseUpdatesResult)data).receipts[0].Sku == "gems");
		Assert.Contains(dispatched, data => data is string);
		Assert.Contains(true, dispatched);
	}

	[Fact]
	public void AchievementKeepsWhicheverSideIsAheadAndResubmitsEveryChange() {
		double inGame = 40.0;
		List<double> submitted = new List<double>();
		System.Action<double, double> valueChanged = null;
		SimpleAchievement achievement = new SimpleAchievement("gates", 100.0, () => inGame, value => inGame = value,
			(id, value, target) => submitted.Add(value), attach => valueChanged = attach);

		// Remote progress of 0.6 against the target of 100 is 60, ahead of the 40 in game, so the
		// game value is raised to 60 and nothing is submitted.
		achievement.Refresh(0.6f);
		Assert.Equal(60.0, inGame, 3);
		Assert.Empty(submitted);
		inGame = 80.0;
		// Now the game's 80 is ahead of the remote 60, so 80 is submitted.
		achievement.Refresh(0.6f);
		Assert.Equal(new[] { 80.0 }, submitted);
		// 0.8 of 100 equals the game's 80, so neither side is ahead and nothing more is sent.
		achievement.Refresh(0.8f);
		Assert.Single(submitted);
		inGame = 90.0;
		// The callback captured at construction submits the new game value of 90 at once, without
		// a Refresh.
		valueChanged(10.0, 90.0);
		Assert.Equal(new[] { 80.0, 90.0 }, submitted);
	}

	[Fact]
	public void SplineBlendsBetweenItsControlPoints() {
		CurvySpline spline = new GameObject("Spline").AddComponent<CurvySpline>();
		Vector3[] positions = { new Vector3(0.0f, 0.0f, 10.0f), new Vector3(10.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, -10.0f) };
		foreach (Vector3 position in positions) {
			GameObject point = new GameObject("Point", typeof(CurvySplineSegment));
			point.transform.parent = spline.transform;
			point.transform.position = position;
			point.transform.rotation = Quaternion.Euler(0.0f, position.x * 9.0f, 0.0f);
		}

		Assert.Equal(new Vector3(0.0f, 0.0f, -10.0f), spline.LastControlPoint().transform.position);
		// Three points make two segments, so 0.25 is halfway along the first one. That position
		// must match the midpoint of (0,0,10) and (10,0,0), which is (5,0,5).
		Vector3 middle = spline.PositionFromControlPoints(0.25f);
		Assert.Equal(5.0f, middle.x, 3);
		Assert.Equal(5.0f, middle.z, 3);
		// Headings are nine times each point's x, giving 0°, 90° and 0°. A quarter and three
		// quarters along therefore both sit halfway, at 45°.
		Assert.Equal(45.0f, spline.OrientationFromControlPoints(0.25f).eulerAngles.y, 3);
		Assert.Equal(45.0f, spline.OrientationFromControlPoints(0.75f).eulerAngles.y, 3);
	}
}
