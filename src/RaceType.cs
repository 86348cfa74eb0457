/// <summary>
/// Numbered as the raceType column of levelData.
/// </summary>
public enum RaceType {
	Normal = 0,
	KnockOut = 1
}
