using UnityEngine;

public class UIExit : MonoBehaviour {
	public static UIExit instance;

	void Awake () {
		instance = this;
	}

	void OnDestroy () {
		instance = null;
	}

	/// <summary>
	/// The exit ad has closed, so the game ends.
	/// </summary>
	public void onPlatfomFullScreenSmallClosed () {
		Application.Quit();
	}
}
