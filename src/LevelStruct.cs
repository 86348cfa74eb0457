/// <summary>
/// One row of levelData, as LevelData fills it.
/// </summary>
public struct LevelStruct {
	public int levelID;
	public int trackID;
	public int raceType;
	public int lapsInNormal;
	public int timePerKnockOut;
	public int lapsInTimeTrail;
	public int rewardMoney;
	public int difficulty;
}
