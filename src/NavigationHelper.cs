/*
 * Wires controller and keyboard navigation links between UIKeyNavigation components from their
 * world positions. Up/down pairs two rows: each button in one row points to the nearest button in
 * the other row by straight-line distance. Left/right chains one row by x. Each button points to
 * the next button to its right, and the rightmost button wraps back to the leftmost. Every refresh
 * clears the links it owns first, so it can be repeated after buttons move.
 */
using UnityEngine;

public class NavigationHelper
{
	public static void RefreshUpDownNavigation(UIKeyNavigation[] topButtons, UIKeyNavigation[] bottomButtons)
	{
		// Clearing both rows also clears each bottom button's onDown and each top button's onUp.
		// The loops below never set these again, so they stay null after this call.
		ResetUpDownNavigation(bottomButtons);
		ResetUpDownNavigation(topButtons);

		foreach (UIKeyNavigation bottomButton in bottomButtons) {
			// The other row must hold at least one button within 10000 units. The result is used
			// without a null check.
			UIKeyNavigation closestButton = FindClosestButton(bottomButton, topButtons);
			bottomButton.onUp = closestButton.gameObject;
		}

		foreach (UIKeyNavigation topButton in topButtons) {
			UIKeyNavigation closestButton = FindClosestButton(topButton, bottomButtons);
			topButton.onDown = closestButton.gameObject;
		}
	}

	private static void ResetUpDownNavigation(UIKeyNavigation[] buttons)
	{
		foreach (UIKeyNavigation button in buttons) {
			button.onUp = null;
			button.onDown = null;
		}
	}

	public static void RefreshLeftRightNavigation(UIKeyNavigation[] buttons)
	{
		foreach (UIKeyNavigation button in buttons) {
			// With the Explicit constraint, sideways moves follow only the links set below.
			button.constraint = UIKeyNavigation.Constraint.Explicit;
			button.onRight = null;
			button.onLeft = null;
		}

		foreach (UIKeyNavigation button in buttons) {
			// Example with x = -100, 0, 100: -100 links to 0, and 0 links to 100. 100 finds
			// nothing to its right, so it wraps to -100.
			UIKeyNavigation nextButton = FindImmediateRightButton(button, buttons);
			if (nextButton == null) {
				nextButton = FindLeftmostButton(buttons);
			}

			button.onRight = nextButton.gameObject;
			// Setting the neighbour's onLeft here makes each rightward link also a leftward link
			// back.
			nextButton.onLeft = button.gameObject;
		}
	}

	public static UIKeyNavigation FindImmediateRightButton(UIKeyNavigation button, UIKeyNavigation[] testButtons)
	{
		// Buttons 10000 or more units to the right are never chosen.
		float closestDist = 10000.0F;
		UIKeyNavigation closestButton = null;

		foreach (UIKeyNavigation testButton in testButtons) {
			if (testButton != button) {
				float xDiff = testButton.transform.position.x - button.transform.position.x;
				// The strict > 0 means a button at the same x is never treated as the right
				// neighbour.
				if (xDiff > 0 && xDiff < closestDist) {
					closestButton = testButton;
					closestDist = xDiff;
				}
			}
		}

		return closestButton;
	}

	public static UIKeyNavigation FindLeftmostButton(UIKeyNavigation[] testButtons)
	{
		// Buttons at x of 10000 or more are never chosen. An empty array gives null.
		float leftmostPosition = 10000.0F;
		UIKeyNavigation leftmostButton = null;

		foreach (UIKeyNavigation button in testButtons) {
			float xPosition = button.transform.position.x;
			if (xPosition < leftmostPosition) {
				leftmostButton = button;
				leftmostPosition = xPosition;
			}
		}

		return leftmostButton;
	}

	public static UIKeyNavigation FindClosestButton(UIKeyNavigation button, UIKeyNavigation[] testButtons)
	{
		float closestDist = 10000.0F;
		UIKeyNavigation closestButton = null;

		foreach (UIKeyNavigation testButton in testButtons)
		{
			// Skipping the button itself stops it from being matched to itself when it appears in
			// both arrays.
			if (testButton != button) {
				// The plain distance, not the squared one, so the 10000 cap applies to the real
				// distance.
				float diff = (testButton.transform.position - button.transform.position).magnitude;
				if (diff < closestDist) {
					closestButton = testButton;
					closestDist = diff;
				}
			}
		}

		return closestButton;
	}
}
