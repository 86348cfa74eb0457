/// <summary>
/// The three lanes of a track, as the waypoint files lay them side by side.
/// </summary>
public enum CurrentRoad {
	Left,
	Mid,
	Right
}
