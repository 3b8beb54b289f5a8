/// <summary>
/// The sequences the track is laid from, each a string of sections: S straight, G gap, A aggregate
/// (two section lengths).
/// </summary>
public class TrackSectionSequencesData {
	public enum SPECIAL_SEQUENCE {
		NONE, RUNWAY, INTER_LEVEL_RUSH
	}

	public const char STRAIGHT = 'S';
	public const char GAP = 'G';
	public const char AGGREGATE = 'A';

	/// <summary>
	/// Easiest first; a gap always has straight sections on both sides.
	/// </summary>
	public readonly string[] Sequences = { "S", "SS", "SGS", "A", "SAS", "SSGS", "ASGS", "SGSA" };

	public string Special(SPECIAL_SEQUENCE special) {
		return special == SPECIAL_SEQUENCE.RUNWAY ? "SSS" : "SS";
	}

	/// <summary>
	/// Length in sections, an aggregate counting two.
	/// </summary>
	public static int Units(string sections) {
		return sections.Length + sections.Split(AGGREGATE).Length - 1;
	}
}
