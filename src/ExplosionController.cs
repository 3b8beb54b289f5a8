using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves exploded tiles under gravity once their delay has passed, and gives them back to the
/// transition pool when they leave the camera's view.
/// </summary>
public class ExplosionController : MonoBehaviour {
	public const float GRAVITY = 9.81f;

	/// <summary>
	/// While false, tiles stay out however far they fly.
	/// </summary>
	public bool ClearOffscreenEntries = true;

	private List<(GameObject Tile, Vector3 Velocity, float Delay)> m_entries = new List<(GameObject, Vector3, float)>();

	public bool AllExploded {
		get { return m_entries.TrueForAll(entry => entry.Delay <= 0f); }
	}

	public void Add(GameObject tile, Vector3 velocity, float delay) {
		m_entries.Add((tile, velocity, delay));
	}

	public void ForceExplodeAllNotExplodedNow() {
		for (int i = 0; i < m_entries.Count; i++) {
			m_entries[i] = (m_entries[i].Tile, m_entries[i].Velocity, 0f);
		}
	}

	public void ClearUnAquiredExplodedTiles(Camera camera) {
		ReleaseOffscreen(camera);
		ClearOffscreenEntries = true;
	}

	public void ResetGame() {
		foreach (var entry in m_entries) {
			TransitionTiles.Instance.Release(entry.Tile);
		}
		m_entries.Clear();
	}

	void Update() {
		float delta = Time.deltaTime;
		for (int i = 0; i < m_entries.Count; i++) {
			var entry = m_entries[i];
			if (entry.Delay > 0f) {
				entry.Delay -= delta;
			}
			else {
				entry.Velocity.y -= GRAVITY * delta;
				entry.Tile.transform.position += entry.Velocity * delta;
			}
			m_entries[i] = entry;
		}
		if (ClearOffscreenEntries && Camera.main != null) {
			ReleaseOffscreen(Camera.main);
		}
	}

	void ReleaseOffscreen(Camera camera) {
		for (int i = m_entries.Count - 1; i >= 0; i--) {
			if (m_entries[i].Delay <= 0f && camera.RoughlyOffScreen(m_entries[i].Tile)) {
				TransitionTiles.Instance.Release(m_entries[i].Tile);
				m_entries.RemoveAt(i);
			}
		}
	}
}
