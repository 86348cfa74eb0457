using UnityEngine;

public class UISelectMoto : MonoBehaviour {
	public UIButton btNext;
	/// <summary>
	/// The page's buttons, btNext among them.
	/// </summary>
	public UIButton[] buttons;

	public static UISelectMoto instance;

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
