using System.Collections.Generic;

/// <summary>
/// One laid run of sections picked as a whole.
/// </summary>
public class TrackSectionSequence {
	public static System.Action<TrackSectionSequence> OnSequenceBegin;				// When its first section is about to be laid
	public static System.Action<TrackSectionSequence> OnSequenceTraversalStarted;	// When the player enters its first section

	public readonly string Definition;
	public readonly TrackSectionSequencesData.SPECIAL_SEQUENCE Special;
	public readonly List<TrackSection> Sections = new List<TrackSection>();

	public TrackSectionSequence(string definition, TrackSectionSequencesData.SPECIAL_SEQUENCE special) {
		Definition = definition;
		Special = special;
	}

	public bool HasAGap {
		get { return Definition.IndexOf(TrackSectionSequencesData.GAP) >= 0; }
	}

	/// <summary>
	/// From the sequence's start.
	/// </summary>
	public float GapStartDistance {
		get { return TrackSectionSequencesData.Units(Definition.Substring(0, Definition.IndexOf(TrackSectionSequencesData.GAP))) * TrackController.SECTION_LENGTH; }
	}

	public float GapEndDistance {
		get { return GapStartDistance + TrackController.SECTION_LENGTH; }
	}

	/// <summary>
	/// Sections since reused by another sequence are left alone.
	/// </summary>
	public void Hide() {
		foreach (TrackSection section in Sections) {
			if (section.Sequence == this) {
				section.Hide();
			}
		}
	}
}
