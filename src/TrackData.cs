/// <summary>
/// The fixed table of the 9 tracks: for each, which of the 6 grid slots hold computer riders. The
/// one slot that does not is the player's.
/// </summary>
public class TrackData {
	public bool[] isAI;

	public static TrackData[] allTrack = {
		new TrackData { isAI = new bool[] { true, true, true, true, false, true } },
		new TrackData { isAI = new bool[] { true, true, true, false, true, true } },
		new TrackData { isAI = new bool[] { true, true, true, true, true, false } },
		new TrackData { isAI = new bool[] { true, true, true, true, false, true } },
		new TrackData { isAI = new bool[] { true, true, true, false, true, true } },
		new TrackData { isAI = new bool[] { true, true, true, true, true, false } },
		new TrackData { isAI = new bool[] { true, true, true, true, false, true } },
		new TrackData { isAI = new bool[] { true, true, true, false, true, true } },
		new TrackData { isAI = new bool[] { true, true, true, true, true, false } },
	};
}
