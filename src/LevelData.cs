/*
 * Parses level definitions from a text resource with one level per line and comma-separated
 * fields. Column 1 holds the track, column 2 the race type, columns 3 to 5 the laps or time for
 * each race type, column 6 the reward money and column 7 the difficulty. init must run first
 * because both parsers read the cached text. getLevels fills the static table for all levels, and
 * getLevel parses a single line on demand.
 */
using UnityEngine;

public class LevelData : MonoBehaviour {
	public const int levelTotalCount = 40;
	public static LevelStruct[] levels;
	
	public static LevelStruct getLevel (int levelID) {
		LevelStruct ret = new LevelStruct ();
		
		string[] tempDataStr = levelData.Split('\n');
		string oneLevelData = tempDataStr[levelID];
		
		ret.levelID = levelID;
		
		string[] oneLevelDataStr = oneLevelData.Split(',');
		string raceTypeStr = oneLevelDataStr[2];
		
		ret.raceType = int.Parse(raceTypeStr);
		// Only the field for the level's race type is parsed; the other two keep their default of
		// 0.
		if (ret.raceType == (int)RaceType.Normal) {
			string lapsInNormalStr = oneLevelData.Split(',')[3];
			ret.lapsInNormal = int.Parse(lapsInNormalStr);
		} else if (ret.raceType == (int)RaceType.KnockOut) {
			string timePerKnockOutStr = oneLevelData.Split(',')[4];
			ret.timePerKnockOut = int.Parse(timePerKnockOutStr);
		} else {
			string lapsInTimeTrailStr = oneLevelData.Split(',')[5];
			ret.lapsInTimeTrail = int.Parse(lapsInTimeTrailStr);
		}
		
		string rewardMoneyStr = oneLevelData.Split(',')[6];
		int tempRewardMoney = int.Parse(rewardMoneyStr);
		ret.rewardMoney = tempRewardMoney;
		
		string difficultyStr = oneLevelData.Split(',')[7];
		int tempDifficulty = int.Parse(difficultyStr);
		ret.difficulty = tempDifficulty;

		string trackIDStr = oneLevelData.Split(',')[1];
		int tempTrackID = int.Parse(trackIDStr);
		ret.trackID = tempTrackID;
		GameFuncShow.Instance.GameShowUpdate();
		return ret;
	}
	
	public static void getLevels () {
		int count = levelTotalCount;
		levels = new LevelStruct[count];
		
		int offset = 1;
		for (int i = offset; i <= count; i++) {
			levels[i - offset].levelID = i;
			
			string[] tempDataStr = levelData.Split('\n');
			string oneLevelData = tempDataStr[i];
			
			string trackIDStr = oneLevelData.Split(',')[1];
			levels[i - offset].trackID = int.Parse(trackIDStr);
			
			string[] oneLevelDataStr = oneLevelData.Split(',');
			string raceTypeStr = oneLevelDataStr[2];
			
			levels[i - offset].raceType = int.Parse(raceTypeStr);
			if (levels[i - offset].raceType == (int)RaceType.Normal) {
				string lapsInNormalStr = oneLevelData.Split(',')[3];
				levels[i - offset].lapsInNormal = int.Parse(lapsInNormalStr);
			} else if (levels[i - offset].raceType == (int)RaceType.KnockOut) {
				string timePerKnockOutStr = oneLevelData.Split(',')[4];
				levels[i - offset].timePerKnockOut = int.Parse(timePerKnockOutStr);
			} else {
				string lapsInTimeTrailStr = oneLevelData.Split(',')[5];
				levels[i - offset].lapsInTimeTrail = int.Parse(lapsInTimeTrailStr);
			}
			
			string rewardMoneyStr = oneLevelData.Split(',')[6];
			int tempRewardMoney = int.Parse(rewardMoneyStr);
			levels[i - offset].rewardMoney = tempRewardMoney;
			
			string difficultyStr = oneLevelData.Split(',')[7];
			int tempDifficulty = int.Parse(difficultyStr);
			levels[i - offset].difficulty = tempDifficulty;
		}
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	static string levelData;
	static TextAsset levelOriginData;
	/// <summary>
	/// Keeps only the string copy of the text and releases the loaded asset straight away.
	/// </summary>
	public static void init () {
		levelOriginData = Resources.Load("gameData/levelData") as TextAsset;
		levelData = levelOriginData.text;
		Resources.UnloadAsset(levelOriginData);
		levelOriginData = null;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		GameFuncShow.Instance.FuncShowLogic();
	}
	
}
