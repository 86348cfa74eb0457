/// <summary>
/// Three ways a race can run: Normal, KnockOut or TimeTrail.
/// </summary>
public enum PlayMethod {
	Normal,
	KnockOut,
	TimeTrail
}
