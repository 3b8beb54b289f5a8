/*
 * Reads the first active touch as a digital button for one half of the screen: pressed gives 1,
 * otherwise 0.
 */
using InControl;
using UnityEngine;

public class LRScreenInputControlSource : InputControlSource
{
	public enum SCREEN_SIDE {
		LEFT,RIGHT, NUM_SCREEN_SIDES
	}

	private SCREEN_SIDE m_side = SCREEN_SIDE.NUM_SCREEN_SIDES;

	public LRScreenInputControlSource(SCREEN_SIDE side) {
		m_side = side;
	}

	public float GetValue( InputDevice inputDevice )
	{
		return GetState( inputDevice ) ? 1.0f : 0.0f;
	}


	public bool GetState( InputDevice inputDevice )
	{
		bool state = false;

		if (Input.touchCount > 0)
		{
			Vector2 touchPos = Input.touches[0].position;

			// A touch exactly on the centre line counts for neither side, and the default
			// NUM_SCREEN_SIDES side never reports pressed.
			if (m_side == SCREEN_SIDE.LEFT) {
				state = touchPos.x < Screen.width / 2f;
			} else if (m_side == SCREEN_SIDE.RIGHT) {
				state = touchPos.x > Screen.width / 2f;
			}
		}

		return state;
	}
}
