using UnityEngine;

public class UIGold : MonoBehaviour {
	public UIButton[] buttons;

	public static UIGold instance;

	void Awake () {
		instance = this;
	}

	void OnDestroy () {
		instance = null;
	}

	public void disableControl () {
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].isEnabled = false;
		}
	}
}
