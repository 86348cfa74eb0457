using UnityEngine;

/// <summary>
/// Sets the race up on start: track and difficulty from the menu's choice, each bike's slot and
/// lanes, the player's bike and rider, the computer riders and the minimap; then starts the race.
/// </summary>
public class GameController : MonoBehaviour {
	public static GameController instance;
	/// <summary>
	/// True while the race scene runs without the menu having started the game; the menu clears it.
	/// </summary>
	public static bool debugMode = true;

	public Transform[] miniPoint;
	[HideInInspector]
	public bool[] hasKnockOut = new bool[6];
	[HideInInspector]
	public int trackID;
	[HideInInspector]
	public int difficulty = 1;
	[HideInInspector]
	public MotorController playerMoto;
	[HideInInspector]
	public int playerLoadID;
	[HideInInspector]
	public bool loadAI = false;
	[HideInInspector]
	public bool startRace = false;
	MotorController[] motos;

	void Awake () {
		instance = this;
	}

	void OnDestroy () {
		instance = null;
	}

	void Start () {
		trackID = GlobalData.currentTrackID;
		// A chosen career level has an id from 1; quick races keep difficulty 1.
		difficulty = 1;
		if (GlobalData.currentLevel.levelID > 0) {
			difficulty = GlobalData.currentLevel.difficulty;
		}
		// Without the menu no colour was chosen; the rider takes the first.
		if (debugMode && GlobalData.currentColorIndex < 0) {
			GlobalData.currentColorIndex = 0;
		}

		motos = new MotorController[6];
		for (int i = 0; i < 6; i++) {
			motos[i] = SceneLoader.aiMoto[i].GetComponent<MotorController>();
			motos[i].init(i, trackID);
			if (!TrackData.allTrack[trackID].isAI[i]) {
				playerMoto = motos[i];
				playerLoadID = i;
			}
		}
		playerMoto.GetComponentInChildren<PlayerControl>().setPlayerTexture(GlobalData.currentColorIndex);

		for (int i = 0; i < 6; i++) {
			if (TrackData.allTrack[trackID].isAI[i]) {
				AIControl ai = motos[i].GetComponent<AIControl>();
				ai.init();
				ai.speedChange = true;
			}
		}
		loadAI = true;
		MiniMap.instance.init();
		startRace = true;
	}

	/// <summary>
	/// Waypoints the bike in that slot has passed, laps included; the part of its current segment
	/// it has ridden is the fraction.
	/// </summary>
	public float getAIPassePoint (int loadID) {
		MotorController moto = motos[loadID];
		Vector3 previous = moto.mWayPoints[moto.previousTargetCursor];
		Vector3 segment = moto.mWayPoints[moto.currentTargetCursor] - previous;
		float part = Mathf.Clamp01(Vector3.Dot(moto.transform.position - previous, segment) / segment.sqrMagnitude);
		return moto.laps * moto.wayPointsCount + moto.previousTargetCursor + part;
	}
}
