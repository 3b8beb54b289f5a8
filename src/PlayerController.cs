using UnityEngine;
using InControl;

/// <summary>
/// The car: turns to its new orientation during a reset, then drives forward at its speed and
/// steers across the track with the active device's bumpers.
/// </summary>
public class PlayerController : MonoBehaviour {
	public const float WIDTH = 1.5f;
	public const float HEIGHT = 1f;
	public const float LENGTH = 3f;
	public const float STEER_SPEED = 12f;			// [m/s] Sideways

	public static System.Action<Collider> OnPlayerCollided;

	private SpeedController m_speed = new SpeedController();
	private Quaternion m_resetFrom = Quaternion.identity;
	private Quaternion m_resetTo = Quaternion.identity;
	private float m_resetTime;
	private float m_resetTimer;
	private bool m_playing;
	private Vector3 m_lineOrigin;					// A point on the line the track is laid along

	public SpeedController Speed {
		get { return m_speed; }
	}

	public bool ResetComplete {
		get { return m_resetTimer >= m_resetTime; }
	}

	void Awake() {
		gameObject.AddComponent<MeshRenderer>();
		BoxCollider box = gameObject.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.center = new Vector3(0f, HEIGHT / 2f, 0f);
		box.size = new Vector3(WIDTH, HEIGHT, LENGTH);
	}

	public void ResetGame(float time, Quaternion orientation, float initial, float increment, float max, float acceleration, int fullIncrements) {
		m_speed.Reset(initial, increment, max, acceleration, fullIncrements);
		m_resetFrom = transform.rotation;
		m_resetTo = orientation;
		m_resetTime = time;
		m_resetTimer = 0f;
		m_playing = false;
	}

	/// <summary>
	/// The track is laid from where the car stands at the reset, so the car's line is the track's.
	/// </summary>
	public void Play() {
		m_lineOrigin = transform.position;
		m_playing = true;
	}

	public void HandleGameOver() {
		m_playing = false;
	}

	void Update() {
		float delta = Time.deltaTime;
		if (m_resetTimer < m_resetTime) {
			m_resetTimer = Mathf.Min(m_resetTimer + delta, m_resetTime);
			transform.rotation = Quaternion.Slerp(m_resetFrom, m_resetTo, m_resetTimer / m_resetTime);
		}
		if (m_playing) {
			m_speed.Update(delta);
			InputDevice device = InputManager.ActiveDevice;
			float steer = (device.RightBumper.IsPressed ? 1f : 0f) - (device.LeftBumper.IsPressed ? 1f : 0f);
			Vector3 position = transform.position + transform.forward * (m_speed.Current * delta) + transform.right * (steer * STEER_SPEED * delta);
			float across = Vector3.Dot(position - m_lineOrigin, transform.right);
			float limit = (TrackController.TRACK_WIDTH - WIDTH) / 2f;
			transform.position = position + transform.right * (Mathf.Clamp(across, -limit, limit) - across);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (OnPlayerCollided != null) {
			OnPlayerCollided(other);
		}
	}
}
