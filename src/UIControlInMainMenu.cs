using UnityEngine;

/// <summary>
/// The main menu's panels: the four pages replace each other, the pop-ups turn on and off over
/// them.
/// </summary>
public class UIControlInMainMenu : MonoBehaviour {
	public GameObject homePage;
	public GameObject secondary;
	public GameObject selectTrack;
	public GameObject selectMoto;
	public GameObject achievement;
	public GameObject createName;
	public GameObject dailyBonus;
	public GameObject gold;
	public GameObject money;
	public GameObject popWindow;
	public GameObject sale;
	public GameObject setting;

	public bool isShowGold;
	public bool isShowMoney;
	public bool isShowPopWindow;
	public bool isShowAchievement;
	public bool isShowVideoReward;

	public static UIControlInMainMenu instance;

	void Awake () {
		instance = this;
	}

	void OnDestroy () {
		instance = null;
	}

	/// <summary>
	/// A page change also closes the pop-ups whose flags setState has cleared.
	/// </summary>
	void showPage (GameObject page) {
		if (!isShowPopWindow) {
			hidePopWindow();
		}
		achievement.SetActiveRecursively(isShowAchievement);
		gold.SetActiveRecursively(isShowGold);
		money.SetActiveRecursively(isShowMoney);
		homePage.SetActiveRecursively(page == homePage);
		secondary.SetActiveRecursively(page == secondary);
		selectTrack.SetActiveRecursively(page == selectTrack);
		selectMoto.SetActiveRecursively(page == selectMoto);
	}

	public void showHomePage () {
		showPage(homePage);
	}

	public void showSecondary () {
		showPage(secondary);
	}

	public void showSelectTrack () {
		showPage(selectTrack);
	}

	public void showSelectMoto () {
		showPage(selectMoto);
	}

	public void showAchievement () {
		achievement.SetActiveRecursively(true);
	}

	public void showCreateName () {
		createName.SetActiveRecursively(true);
	}

	public void showDailyBonus () {
		dailyBonus.SetActiveRecursively(true);
	}

	public void hideDailyBonus () {
		dailyBonus.SetActiveRecursively(false);
	}

	public void showGold () {
		gold.SetActiveRecursively(true);
	}

	public void showMoney () {
		money.SetActiveRecursively(true);
	}

	public void showPopWindow () {
		popWindow.SetActiveRecursively(true);
	}

	/// <summary>
	/// After a video reward, the bar shows the new figures and the controls videoReward turned off
	/// are on again.
	/// </summary>
	public void hidePopWindow () {
		popWindow.SetActiveRecursively(false);
		if (isShowVideoReward) {
			isShowVideoReward = false;
			UIPublic.instance.refreshMoneyAndGold();
			setEnabled(UIPublic.instance.buttons, true);
			if (UIMoney.instance != null) {
				setEnabled(UIMoney.instance.buttons, true);
			}
			if (UIGold.instance != null) {
				setEnabled(UIGold.instance.buttons, true);
			}
			if (UISelectMoto.instance != null) {
				setEnabled(UISelectMoto.instance.buttons, true);
			}
		}
	}

	/// <summary>
	/// Turns a panel's buttons on or off: disableControl and the way back from a video reward.
	/// </summary>
	public static void setEnabled (UIButton[] buttons, bool isEnabled) {
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].isEnabled = isEnabled;
		}
	}

	public void showSale () {
		sale.SetActiveRecursively(true);
	}

	public void hideSale () {
		sale.SetActiveRecursively(false);
	}

	public void showSetting () {
		setting.SetActiveRecursively(true);
	}

	public void hideSetting () {
		setting.SetActiveRecursively(false);
	}
}
