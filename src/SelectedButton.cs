/*
 * Pulses a button's scale while it is hovered, or while it is selected on Android TV with a
 * controller in use. A static field remembers the last button that started pulsing. When a
 * different button starts, the old one's pulse is ended first.
 */
using InControl;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIKeyNavigation))]
public class SelectedButton : MonoBehaviour
{
	private UISprite[] m_sprites;
	private List<TweenScale> m_tweeners = new List<TweenScale>();
	private static SelectedButton s_lastPulsed = null;

	private void Start()
	{
		// Child sprites are gathered once, so sprites added later do not change how many tweens a
		// pulse creates.
		m_sprites = gameObject.GetComponentsInChildren<UISprite>();
	}

	public void ForceDeselect()
	{
		OnSelect(false);
	}

	private void OnHover(bool hoveredOver)
	{
		if (hoveredOver) {
			StartPulse();
			RefreshLastSelected(this);
		} else {
			EndPulse();
		}
	}

	private void OnSelect(bool selected)
	{
		// A selection pulses only on Android TV with a controller attached or an active input
		// device. Any other selection change, including a deselect, ends the pulse.
		if (selected &&
			(UIDevice.ControllerIsAttached() || InputManager.ActiveDevice != InputDevice.Null) &&
			AndroidTV.IsCurrentPlatform()
			) {

			StartPulse();
			RefreshLastSelected(this);
		} else {
			EndPulse();
		}
	}

	private void StartPulse()
	{
		// While a pulse is running, the list is non-empty, so repeated calls start nothing new.
		if (m_tweeners.Count == 0) {
			foreach (UISprite sprite in m_sprites) {
				// One tween is started per child sprite, but each targets the button's own object.
				// It ping-pongs between the object's current scale and 0.9 over 0.75 seconds.
				TweenScale tweener = TweenScale.Begin(gameObject, 0.75F, new Vector3(0.9f, 0.9f, 1));
				tweener.style = UITweener.Style.PingPong;
				tweener.method = UITweener.Method.EaseInOut;
				m_tweeners.Add(tweener);
			}
		}
	}

	public void EndPulse()
	{
		if (m_tweeners.Count > 0) {
			foreach (TweenScale tweener in m_tweeners) {
				// Scale is put back to 1 before disabling, so a button stopped mid-pulse is not
				// left shrunk.
				tweener.value = new Vector3(1.0F, 1.0F, 1.0F);
				tweener.enabled = false;
			}
			m_tweeners.Clear();
		}
	}

	private void RefreshLastSelected(SelectedButton newPulsed)
	{
		// Re-pulsing the same button skips ending its own pulse.
		if (newPulsed != s_lastPulsed && s_lastPulsed != null) {
			s_lastPulsed.EndPulse();
		}

		s_lastPulsed = newPulsed;
	}
}
