using UnityEngine;

public class UIMoney : MonoBehaviour {
	public UIButton[] buttons;

	public static UIMoney instance;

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
