/*
 * Holds game-wide static state for the current session: game and menu state, the chosen track,
 * moto and colour, race settings and device flags. init copies the saved choices in from GameData,
 * so GameData must be loaded before init runs; the main menu's Start does this by calling
 * globalInit first.
 */
using UnityEngine;

public class GlobalData: MonoBehaviour {
	/// <summary>
	/// setState copies this value into previousState before replacing it, unless it is asked not
	/// to.
	/// </summary>
	public static GameState gameState = GameState.NULL;
	public static GameState previousState = GameState.NULL;


	public const int motoMaxLevel = 6;

  	public static bool unlockNextLevelSuccess = false;
	public static int currentTrackID = 0;
	/// <summary>
	/// Stays -1 until init reads the saved colour for the current moto.
	/// </summary>
	public static int currentColorIndex = -1;
	public static int currentPlayerMotoID = 0;
	public static LevelStruct currentLevel;

	public static RaceType currentRaceType = RaceType.Normal;

	//in normal race type
	public const int MIN_LAPS = 1;
	public const int MAX_LAPS = 9;
	public static int laps = 3;

	/// <summary>
	/// Six entries, one per finishing position; rewardRatioWithRank uses the same order.
	/// </summary>
	public static string[] rankString = {
		"1st", "2nd", "3rd", "4th", "5th", "6th"
	};
	
	/// <summary>
	/// Reward multiplier for each finishing position, from 1.5 for first down to 0.3 for sixth.
	/// </summary>
	public static float[] rewardRatioWithRank = {
		1.5f, 1.2f, 1.0f, 0.7f, 0.5f, 0.3f
	};
	public static PlayMethod currentPlayMethod = PlayMethod.Normal;

	public static void init () {
		currentTrackID = GameData.currentTrack;
		currentPlayerMotoID = GameData.currentPlayerMoto;
		isGravityControl = GameData.isGravityControl;

		// Indexes the saved colour table by moto ID, so currentPlayerMotoID must already lie in
		// the table's range.
		currentColorIndex = GameData.motoColorIndex[currentPlayerMotoID];
		GameFuncShow.Instance.FuncShowLogic();
	}
	public const int maxTrackNum = 9;
	public const int playerMotoNum = 10;
	public const int flagCount = 4;
	public const int motoColorNum = 5;
	
	public static Color[] motoColor = {
		new Color(0.94f, 0.39f, 0.27f, 1),
		new Color(1.0f, 0.78f, 0.33f, 1),
		new Color(0.27f, 0.75f, 0.35f, 1),
		new Color(0.25f, 0.31f, 0.76f, 1),
		new Color(0.85f, 0.33f, 0.33f, 1)
	};
	
	public static int[] motoDefaultColorIndex = new int[10];

	/// <summary>
	/// init overwrites this value with the saved setting.
	/// </summary>
	public static bool isGravityControl = true;
	/// <summary>
	/// The main menu's Awake sets this once per run from the device's memory sizes.
	/// </summary>
	public static bool isGoodDevice = true;
	public static bool canPressVedioReward = false;
}
