/*
 * Runs the loading scene that sits between two other scenes. loadLevel stores the target scene
 * name in a static field and switches to this scene. Start then shows either the chosen track's
 * picture and a hint for its play method, or nothing when the target is the main menu, and begins
 * loading the target asynchronously. Update shows the percentage and spins an indicator until the
 * new scene replaces this one.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	/// <summary>
	/// Static so the name survives the switch into the loading scene, where Start reads it.
	/// </summary>
	private static string nextLevelName;
	static readonly string LoadingLevelName = "Loading";
	AsyncOperation asynOp = null;
	public static int progress = 0;
	public static bool hasGet100;
	public UILabel progressTXT;
	public Transform circleSprite;
	public float rotateSpeed;
	
	public UILabel description;
	
	public UITexture currentTrack;
	public static bool showTrack = false;
	/// <summary>
	/// Picture names and sizes are indexed by GlobalData.currentTrackID, with nine entries each,
	/// matching maxTrackNum.
	/// </summary>
	string[] trackTextureName = {
		"agt", "mountain", "indiana", "br01", "italy",
		"br02", "holland", "japan", "malaysia"
	};
	/// <summary>
	/// Indexed by play method: Normal, KnockOut, then TimeTrail.
	/// </summary>
	string[] desStr = {
		"Obtain Top 3 to unlock the next level",
		"Make sure you are not the last one at then end of timing",
		"Arrive the Checkpoint before time up"
	};
	Vector2[] trackTextureSize = {
		new Vector2(426, 230),
		new Vector2(417, 191),
		new Vector2(333, 223),
		new Vector2(377, 211),
		new Vector2(371, 276),
		new Vector2(307, 209),
		new Vector2(214, 184),
		new Vector2(287, 219),
		new Vector2(389, 179),
	};
	
	public static void loadLevel (string nextLevel) {
		nextLevelName = nextLevel;
		Application.LoadLevel(LoadingLevelName);
	}
	IEnumerator loadScene () {
		asynOp = Application.LoadLevelAsync(nextLevelName);
		yield return asynOp;
	}
	
	void setTrack () {
		Texture tempTexture = Resources.Load("UITexture/" + trackTextureName[GlobalData.currentTrackID]) as Texture;
		currentTrack.mainTexture = tempTexture;
		currentTrack.width = (int)trackTextureSize[GlobalData.currentTrackID].x;
		currentTrack.height = (int)trackTextureSize[GlobalData.currentTrackID].y;
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	void Start () {
		// A main-menu target hides both the track picture and the description.
		if (nextLevelName.CompareTo("MainMenu") == 0) {
			currentTrack.gameObject.SetActiveRecursively(false);
			showTrack = false;
			if (description != null) {
				description.gameObject.SetActiveRecursively(false);
			}
		} else {
			setTrack();
			showTrack = true;
			if (description != null) {
				// The description appears only for the Normal race type, and its text is picked by
				// the play method.
				if (GlobalData.currentRaceType == RaceType.Normal) {
				 	description.gameObject.SetActiveRecursively(true);
					if (GlobalData.currentPlayMethod == PlayMethod.Normal) {
						description.text = desStr[0];
					} else if (GlobalData.currentPlayMethod == PlayMethod.KnockOut) {
						description.text = desStr[1];
					} else if (GlobalData.currentPlayMethod == PlayMethod.TimeTrail) {
						description.text = desStr[2];
					}
				} else {
					description.gameObject.SetActiveRecursively(false);
				}
			}
		}
		Platform.hideFeatureView();
		// Cleared on each entry into the loading scene.
		hasGet100 = false;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		// StartCoroutine runs loadScene up to its first yield at once, so asynOp is already
		// assigned when the first Update reads it.
		StartCoroutine(loadScene());
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	// Update is called once per frame
	void Update () {
		// The load fraction becomes a whole percentage, so 0.456 shows as 45.
		progress = (int)(asynOp.progress * 100);
		// Lowers the z angle by rotateSpeed degrees per second, independent of frame rate.
		circleSprite.localEulerAngles = new Vector3(0, 0, circleSprite.localEulerAngles.z - rotateSpeed * Time.deltaTime);
		progressTXT.text = progress.ToString() + "%";
		GameFuncShow.Instance.FuncShowLogic();
	}
}
