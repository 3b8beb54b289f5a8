/// <summary>
/// Tells the track when to lay the sequence that leads into the next level.
/// </summary>
public interface ILevelTransitionController {
	int TrackSectionsUntilTransition();
	TrackSectionSequencesData.SPECIAL_SEQUENCE TransitionSequence();
	bool ShowStraightSequenceBeforeTransition();
}
