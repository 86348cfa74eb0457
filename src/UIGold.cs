using UnityEngine;

public class UIGold : MonoBehaviour {
	public UIButton[] buttons;

	/// <summary>Set only while the panel is shown: Platform.videoReward pays by it.</summary>
	public static UIGold instance;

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
