using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Lays the track in a straight line on from where the player stood at the reset: a runway that
/// flies in, then sequences from the picker, keeping SPAWN_AHEAD sections laid beyond the one the
/// player is on and hiding those well behind.
/// </summary>
public class TrackController : MonoBehaviour {
	public const float SECTION_LENGTH = 20f;
	public const float TRACK_WIDTH = 8f;
	public const int SPAWN_AHEAD = 2;									// Sections laid beyond the one the player is on
	public const float FLY_IN_TIME = 0.5f;								// Of a section laid in play
	private const string POOL = "SSSSSSSSSSSSGGGAAA";					// Made at the start, so their levels have started before they fly in

	public static System.Action<TrackSection> OnTrackSectionTraversalComplete;
	public static System.Action<TrackSection> OnTrackSectionSpawned;	// A section laid after the runway

	private TrackSectionPicker m_picker = new TrackSectionPicker(new TrackSectionSequencesData());
	private PlayerController m_player;
	private TileController m_tileController;
	private ILevelTransitionController m_levelController;
	private List<TrackSection> m_pool = new List<TrackSection>();
	private List<TrackSection> m_sections = new List<TrackSection>();	// Laid and not hidden, in order
	private TrackSection m_current;										// The one the player is on
	private TrackSectionSequence m_sequence;							// The one being laid
	private int m_sequenceLaid;											// How many of its sections are laid
	private int m_laidUnits;											// Section lengths laid since the reset
	private Vector3 m_origin;
	private Quaternion m_orientation;
	private float m_totalDistance;
	private bool m_laying;
	private float m_resetTime;
	private float m_resetTimer;

	public TrackSectionPicker TrackSectionPicker {
		get { return m_picker; }
	}

	public List<TrackSection> CurrentSections {
		get { return m_sections; }
	}

	public TrackSectionSequence CurrentSequence {
		get { return m_sequence; }
	}

	public List<TrackSectionSequence> PreviousStillActiveSequences {
		get { return m_sections.Select(section => section.Sequence).Distinct().Where(sequence => sequence != m_sequence).ToList(); }
	}

	public float TotalDistance {
		get { return m_totalDistance; }
	}

	public bool ResetComplete {
		get { return m_resetTimer >= m_resetTime; }
	}

	public void Initialise(PlayerController player, TileController tileController) {
		m_player = player;
		m_tileController = tileController;
		foreach (char kind in POOL) {
			CreateSection(kind);
		}
	}

	/// <summary>
	/// The old sections are left for the reset handler to hide.
	/// </summary>
	public void ResetGame(Vector3 position, Quaternion orientation, SpeedController speed, float time, ILevelTransitionController levelController) {
		m_origin = position;
		m_orientation = orientation;
		m_levelController = levelController;
		m_sections = new List<TrackSection>();
		m_laidUnits = 0;
		m_totalDistance = 0f;
		m_resetTime = time;
		m_resetTimer = 0f;
		m_laying = true;
		m_picker.ResetDifficulty();
		m_sequence = m_picker.Special(TrackSectionSequencesData.SPECIAL_SEQUENCE.RUNWAY);
		m_sequenceLaid = m_sequence.Definition.Length;
		// One after another, each flying for half the reset time, all landed when it ends.
		for (int i = 0; i < m_sequenceLaid; i++) {
			Lay(m_sequence.Definition[i], time * 0.5f, time * 0.5f * i / m_sequenceLaid);
		}
		m_current = m_sections[0];
	}

	public void HandleGameOver(Transform centre, float propagationSpeed, float power) {
		if (m_laying) {
			m_laying = false;
			foreach (TrackSection section in m_sections) {
				section.Explode(centre, propagationSpeed, power);
			}
		}
	}

	void Update() {
		m_resetTimer += Time.deltaTime;
		if (m_laying) {
			m_totalDistance = Vector3.Dot(m_player.transform.position - m_origin, m_orientation * Vector3.forward);
			while (m_laying && m_totalDistance >= (m_current.StartUnit + m_current.Units) * SECTION_LENGTH) {
				TrackSection completed = m_current;
				m_current = m_sections[m_sections.IndexOf(completed) + 1];
				if (OnTrackSectionTraversalComplete != null) {
					OnTrackSectionTraversalComplete(completed);
				}
				if (m_current.Sequence != completed.Sequence && TrackSectionSequence.OnSequenceTraversalStarted != null) {
					TrackSectionSequence.OnSequenceTraversalStarted(m_current.Sequence);
				}
				// Only the section just left stays behind the player.
				while (m_sections[1] != m_current) {
					m_sections[0].Hide();
					m_sections.RemoveAt(0);
				}
				LayAhead();
			}
		}
	}

	void LayAhead() {
		while (m_laidUnits < m_current.StartUnit + m_current.Units + SPAWN_AHEAD) {
			if (m_sequenceLaid == m_sequence.Definition.Length) {
				// The level controller counts to the section SPAWN_AHEAD beyond the start of the
				// player's, which is the one being laid unless the player is on an aggregate.
				int untilTransition = m_levelController == null ? 0 : m_levelController.TrackSectionsUntilTransition() + m_current.StartUnit + SPAWN_AHEAD - m_laidUnits;
				m_sequence = m_picker.Pick(m_levelController, untilTransition);
				m_sequenceLaid = 0;
				if (TrackSectionSequence.OnSequenceBegin != null) {
					TrackSectionSequence.OnSequenceBegin(m_sequence);
				}
			}
			TrackSection section = Lay(m_sequence.Definition[m_sequenceLaid++], FLY_IN_TIME, 0f);
			if (OnTrackSectionSpawned != null) {
				OnTrackSectionSpawned(section);
			}
		}
	}

	TrackSection Lay(char kind, float time, float delay) {
		TrackSection section = m_pool.Find(pooled => pooled.Kind == kind && !pooled.InUse) ?? CreateSection(kind);
		section.Lay(m_sequence, m_laidUnits, m_origin + m_orientation * Vector3.forward * (m_laidUnits * SECTION_LENGTH), m_orientation, time, delay);
		m_sections.Add(section);
		m_laidUnits += section.Units;
		return section;
	}

	TrackSection CreateSection(char kind) {
		GameObject obj = new GameObject("Section");
		obj.transform.SetParent(transform, false);
		TrackSection section = kind == TrackSectionSequencesData.AGGREGATE ? obj.AddComponent<AggregateTrackSection>() : obj.AddComponent<TrackSection>();
		section.Build(kind, m_tileController, Resources.Load("World/Tile") as GameObject);
		m_pool.Add(section);
		return section;
	}
}
