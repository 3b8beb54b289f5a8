/// <summary>
/// A section two section lengths long, which the level controller counts as two.
/// </summary>
public class AggregateTrackSection : TrackSection {
	public override int Units {
		get { return 2; }
	}
}
