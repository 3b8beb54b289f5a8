using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A length of track: one tower level per section length, each a road of tiles that a merged
/// placeholder stands in for. A gap section has no levels.
/// </summary>
public class TrackSection : MonoBehaviour {
	public const float THICKNESS = 0.5f;
	public const int TILES_ACROSS = 2;
	public const int TILES_ALONG = 4;

	public static readonly Vector3 FLY_IN_OFFSET = new Vector3(0f, -30f, 0f);

	public char Kind;								// Its letter in TrackSectionSequencesData
	public int StartUnit;							// Section lengths from the track's start
	public TrackSectionSequence Sequence;			// The sequence it was last laid for

	private List<TrackTowerLevel> m_levels = new List<TrackTowerLevel>();
	private bool m_inUse;
	private bool m_started;

	/// <summary>
	/// Length in section lengths.
	/// </summary>
	public virtual int Units {
		get { return 1; }
	}

	public bool InUse {
		get { return m_inUse; }
	}

	void Start() {
		// Its levels have read their resting positions by now, so they can fly in.
		m_started = true;
	}

	public void Build(char kind, TileController tileController, GameObject tileTemplate) {
		Kind = kind;
		float width = TrackController.TRACK_WIDTH;
		float length = TrackController.SECTION_LENGTH;
		for (int unit = 0; kind != TrackSectionSequencesData.GAP && unit < Units; unit++) {
			GameObject level = new GameObject("Level");
			level.transform.SetParent(transform, false);
			GameObject merged = new GameObject("Merged", typeof(MeshRenderer));
			merged.transform.SetParent(level.transform, false);
			merged.transform.localPosition = new Vector3(0f, -THICKNESS / 2f, (unit + 0.5f) * length);
			merged.transform.localScale = new Vector3(width, THICKNESS, length);
			merged.GetComponent<Renderer>().enabled = false;
			List<GameObject> tiles = new List<GameObject>();
			for (int i = 0; i < TILES_ACROSS * TILES_ALONG; i++) {
				GameObject tile = new GameObject("Tile");
				tile.transform.SetParent(level.transform, false);
				tile.transform.localPosition = new Vector3(((i % TILES_ACROSS + 0.5f) / TILES_ACROSS - 0.5f) * width, -THICKNESS / 2f, (unit + (i / TILES_ACROSS + 0.5f) / TILES_ALONG) * length);
				tile.transform.localScale = new Vector3(width / TILES_ACROSS, THICKNESS, length / TILES_ALONG);
				tiles.Add(tile);
			}
			TrackTowerLevel towerLevel = level.AddComponent<TrackTowerLevel>();
			towerLevel.Setup(tiles, merged);
			towerLevel.Initialise(tileTemplate, tileController);
			foreach (GameObject tile in tiles) {
				Destroy(tile);
			}
			m_levels.Add(towerLevel);
		}
	}

	/// <summary>
	/// A section made this frame has not started, so it shows at once instead of flying in.
	/// </summary>
	public void Lay(TrackSectionSequence sequence, int startUnit, Vector3 position, Quaternion rotation, float time, float delay) {
		Sequence = sequence;
		StartUnit = startUnit;
		sequence.Sections.Add(this);
		m_inUse = true;
		transform.position = position;
		transform.rotation = rotation;
		foreach (TrackTowerLevel level in m_levels) {
			if (m_started) {
				level.MoveInFrom(FLY_IN_OFFSET, time, delay);
			}
			else {
				level.ShowMerged();
			}
		}
	}

	public void Hide() {
		m_inUse = false;
		foreach (TrackTowerLevel level in m_levels) {
			level.EndMovement();
			level.Hide();
		}
	}

	public void Explode(Transform centre, float propagationSpeed, float power) {
		foreach (TrackTowerLevel level in m_levels) {
			level.EndMovement();
			level.Explode(centre, propagationSpeed, power);
		}
	}
}
