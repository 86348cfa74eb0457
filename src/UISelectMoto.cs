using UnityEngine;

public class UISelectMoto : MonoBehaviour {
	public UIButton btNext;
	/// <summary>
	/// The page's buttons, btNext among them.
	/// </summary>
	public UIButton[] buttons;

	/// <summary>Set only while the panel is shown: Platform.videoReward pays by it.</summary>
	public static UISelectMoto instance;

	void OnEnable () {
		instance = this;
	}

	void OnDisable () {
		instance = null;
	}

	public void disableControl () {
		UIControlInMainMenu.setEnabled(buttons, false);
	}
}
