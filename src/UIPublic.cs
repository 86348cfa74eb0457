/*
 * Writes GameData's current money and gold into the two labels, on Start and again whenever
 * refreshMoneyAndGold is called.
 */
using UnityEngine;

/// <summary>
/// The menu's money and gold bar.
/// </summary>
public class UIPublic : MonoBehaviour {
	public UILabel moneyLabel;
	public UILabel goldLabel;
	public UIButton[] buttons;

	public static UIPublic instance;

	void Awake () {
		instance = this;
	}

	void Start () {
		refreshMoneyAndGold();
	}

	void OnDestroy () {
		instance = null;
	}

	public void refreshMoneyAndGold () {
		moneyLabel.text = GameData.currentMoney.ToString();
		goldLabel.text = GameData.currentGold.ToString();
	}

	/// <summary>
	/// Turns the bar's buttons off until setEnabled turns them on again.
	/// </summary>
	public void disableControl () {
		UIControlInMainMenu.setEnabled(buttons, false);
	}
}
