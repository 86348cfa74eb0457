/// <summary>
/// One row of achievementData, as AchievementData fills it.
/// </summary>
public struct AchievementStruct {
	public int id;
	public int num;
	public int[] achieveValue;
	public int[] reward;
	public string content;
}
