using UnityEngine;

/// <summary>
/// Receiver of the hint button, on the object named "Hints": it has the level's menu run its own
/// hint, which is private there, so it is reached by SendMessage.
/// </summary>
public class Hints : MonoBehaviour {
	public GameObject Menu;

	void helperClicked (string id) {
		Menu.SendMessage("tsShowHint");
	}

	/// <summary>
	/// A fresh prison run opens the map with the first goal, as the hint button does.
	/// </summary>
	void prisonIntro () {
		Menu.SendMessage("tsShowHint");
	}
}
