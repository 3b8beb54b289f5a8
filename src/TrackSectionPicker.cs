using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Picks the next sequence: the level controller's transition sequence when its count is up,
/// otherwise one of the sequences the difficulty allows that ends before the transition.
/// </summary>
public class TrackSectionPicker {
	public const int BASE_SEQUENCES = 3;					// Sequences allowed at the lowest difficulty

	private TrackSectionSequencesData m_data;
	private int m_difficulty;

	public float TrackSectionLength {
		get { return TrackController.SECTION_LENGTH; }
	}

	public TrackSectionPicker(TrackSectionSequencesData data) {
		m_data = data;
	}

	public int Length(TrackSectionSequencesData.SPECIAL_SEQUENCE special) {
		return TrackSectionSequencesData.Units(m_data.Special(special));
	}

	public bool Matches(TrackSectionSequence sequence, TrackSectionSequencesData.SPECIAL_SEQUENCE special) {
		return sequence.Special == special;
	}

	public void ResetDifficulty() {
		m_difficulty = 0;
	}

	public void IncreaseDifficulty() {
		m_difficulty++;
	}

	public TrackSectionSequence Special(TrackSectionSequencesData.SPECIAL_SEQUENCE special) {
		return new TrackSectionSequence(m_data.Special(special), special);
	}

	/// <summary>
	/// Sections until the transition count from the section about to be laid; without a level
	/// controller there is no transition. A single straight fills when nothing else fits.
	/// </summary>
	public TrackSectionSequence Pick(ILevelTransitionController levelController, int sectionsUntilTransition) {
		if (levelController != null && sectionsUntilTransition <= 0) {
			return Special(levelController.TransitionSequence());
		}
		int room = levelController == null ? int.MaxValue : sectionsUntilTransition - (levelController.ShowStraightSequenceBeforeTransition() ? 1 : 0);
		List<string> fitting = new List<string>();
		for (int i = 0; i < Mathf.Min(BASE_SEQUENCES + m_difficulty, m_data.Sequences.Length); i++) {
			if (TrackSectionSequencesData.Units(m_data.Sequences[i]) <= room) {
				fitting.Add(m_data.Sequences[i]);
			}
		}
		string sections = fitting.Count > 0 ? fitting[Random.Range(0, fitting.Count)] : TrackSectionSequencesData.STRAIGHT.ToString();
		return new TrackSectionSequence(sections, TrackSectionSequencesData.SPECIAL_SEQUENCE.NONE);
	}
}
