using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Places obstacle layouts on the sections laid after the runway, and gives their obstacles back
/// when the track hides the section.
/// </summary>
public class ObstacleController {
	public const int BASE_LAYOUTS = 3;						// Layouts allowed at the lowest difficulty

	private ObstaclesData m_data;
	private List<ObstacleLayout> m_activeLayouts = new List<ObstacleLayout>();
	private int m_difficulty;
	private int m_sectionsSinceLayout;

	public List<ObstacleLayout> ActiveLayouts {
		get { return m_activeLayouts; }
	}

	public ObstacleController(ObstaclesData data) {
		m_data = data;
		TrackController.OnTrackSectionSpawned += HandleTrackSectionSpawned;
		TrackController.OnTrackSectionTraversalComplete += HandleTrackSectionTraversalComplete;
	}

	/// <summary>
	/// The old layouts' obstacles are left for the reset handler to release.
	/// </summary>
	public void ResetGame() {
		foreach (ObstacleLayout layout in m_activeLayouts) {
			Object.Destroy(layout.gameObject);
		}
		m_activeLayouts.Clear();
		m_difficulty = 0;
		m_sectionsSinceLayout = 0;
	}

	public void IncreaseDifficulty() {
		m_difficulty++;
	}

	public void Explode(Transform centre, float propagationSpeed, float power) {
		foreach (ObstacleLayout layout in m_activeLayouts) {
			foreach (ObstacleLayoutEntry entry in layout.Entries) {
				foreach (Obstacle obstacle in entry.Spawned) {
					obstacle.Explode(centre, propagationSpeed, power, true);
				}
			}
		}
	}

	/// <summary>
	/// The transition sequence gets the gate across its first section. Otherwise, at the lowest
	/// difficulty every other section gets a layout, above it every one, from more layouts.
	/// </summary>
	void HandleTrackSectionSpawned(TrackSection section) {
		if (section.Sequence.Special == TrackSectionSequencesData.SPECIAL_SEQUENCE.INTER_LEVEL_RUSH) {
			if (section.Sequence.Sections.Count == 1) {
				// The level controller finds it by the "InterLevel" start of its name.
				Place(section, "InterLevelGate", ObstaclesData.INTER_LEVEL_LAYOUT);
			}
		}
		else if (section.Kind != TrackSectionSequencesData.GAP) {
			if (m_sectionsSinceLayout >= 1 - m_difficulty) {
				int index = Random.Range(0, Mathf.Min(BASE_LAYOUTS + m_difficulty, ObstaclesData.LAYOUTS.Length));
				Place(section, "Layout" + index, ObstaclesData.LAYOUTS[index]);
				m_sectionsSinceLayout = 0;
			}
			else {
				m_sectionsSinceLayout++;
			}
		}
	}

	/// <summary>
	/// The track hides the sections before the one just left, so their layouts go too.
	/// </summary>
	void HandleTrackSectionTraversalComplete(TrackSection section) {
		for (int i = m_activeLayouts.Count - 1; i >= 0; i--) {
			ObstacleLayout layout = m_activeLayouts[i];
			if (Vector3.Dot(layout.transform.position - section.transform.position, section.transform.forward) < -1f) {
				foreach (ObstacleLayoutEntry entry in layout.Entries) {
					foreach (Obstacle obstacle in entry.Spawned) {
						m_data.ReleaseObstacle(obstacle);
					}
				}
				Object.Destroy(layout.gameObject);
				m_activeLayouts.RemoveAt(i);
			}
		}
	}

	void Place(TrackSection section, string name, float[] positions) {
		ObstacleLayout layout = new GameObject(name).AddComponent<ObstacleLayout>();
		layout.transform.parent = m_data.Root;
		layout.transform.position = section.transform.position;
		layout.transform.rotation = section.transform.rotation;
		for (int i = 0; i < positions.Length; i += 2) {
			Obstacle obstacle = m_data.AquireObstacle();
			obstacle.transform.position = layout.transform.TransformPoint(new Vector3(positions[i], Obstacle.SIZE / 2f, positions[i + 1]));
			obstacle.transform.rotation = layout.transform.rotation;
			ObstacleLayoutEntry entry = new ObstacleLayoutEntry();
			entry.Spawned.Add(obstacle);
			layout.Entries.Add(entry);
		}
		m_activeLayouts.Add(layout);
	}
}
