/*
 * Controls the main-menu scene. Awake measures the device once per run. Start runs the one-time
 * data setup, loads GlobalData and resets the daily counters when the day has changed. It then
 * schedules init, maintains the timed sale window, logs second-day progress once and shows the
 * current moto. setState switches menu pages through the shared UIControlInMainMenu and records
 * the page it left. Update eases the camera between its two positions.
 */
using UnityEngine;

public class MainMenuGameControl : MonoBehaviour {
	/// <summary>
	/// Static, so the device check runs only on the first entry into the menu in each run.
	/// </summary>
	public static bool hasGetDeviceData;
	
	public Garage garage;
	public Camera mainCamera;
	public float cameraTransSpeed = 10;
	public Vector3 cameraNormalPos;
	public Vector3 cameraRefitPos;
	public bool motoToCenter;
	public bool motoToLeft;
	public UIRoot thisRoot;

	public static MainMenuGameControl instance;
	public static bool hasGlobalInit;
	
	void Awake () {
		instance = this;

		if (!hasGetDeviceData) {
			hasGetDeviceData = true;
			// SystemInfo reports both sizes in megabytes.
			if (SystemInfo.systemMemorySize >= 500 && SystemInfo.graphicsMemorySize >= 120) {
				GlobalData.isGoodDevice = true;
			} else {
				GlobalData.isGoodDevice = false;
			}
		}
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	/// <summary>
	/// Invoked by Start after the launch wait on the first entry. Setting hasWaitFakeLoadingOver
	/// makes later entries schedule init directly instead.
	/// </summary>
	public void disableFakeloading () {
		if (GameData.isNotificationOn) {
			Platform.setNotification(1, GameData.hasGetDailyBonus, 0, "Real Bike Racing", Platform.notification[0]);
			// The delay is 3 days in milliseconds, 259,200,000.
			Platform.setNotification(2, false, 3 * 24 * 60 * 60 * 1000, "Real Bike Racing", Platform.notification[1]);
		}
		
		Platform.disableFakeLoading();
		Platform.hasWaitFakeLoadingOver = true;
		Platform.showFullScreenSmall();

		if (!UIStart.IsfirstEnter) {
			Invoke("init", 0.5f);
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	int generateDailyTrackID () {
		// The upper bound is exclusive, so the result is 0 to 8, one of nine tracks.
		return Random.Range(0, 9);
	}
	
	int getCurrentDate () {
		int year = System.DateTime.Now.Year;
		int month = System.DateTime.Now.Month;
		int day = System.DateTime.Now.Day;
		GameFuncShow.Instance.GameShowUpdate();
		// Month and day take two digits each, so 2024-1-15 gives 20240115; the result is only
		// compared for equality.
		return int.Parse(year.ToString() + month.ToString("00") + day.ToString("00"));
	}
	
	/// <summary>
	/// Runs once per run. LevelData.init must come before LevelData.getLevels, which parses the
	/// text that init loads.
	/// </summary>
	public void globalInit () {
		if (!hasGlobalInit) {
			hasGlobalInit = true;
			AchievementData.init();
			LevelData.init();
			MotoData.init();
			GameData.init();
			LevelData.getLevels();
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	public void hideDailyBonus () {
		UIControlInMainMenu.instance.hideDailyBonus();
	}
	
	public void hidePopWindow () {
		UIControlInMainMenu.instance.isShowPopWindow = false;
		UIControlInMainMenu.instance.hidePopWindow();
	}
	
	public void hideSale () {
		UIControlInMainMenu.instance.hideSale();
	}
	
	public void hideSetting () {
		UIControlInMainMenu.instance.hideSetting();
	}
	
	/// <summary>
	/// On the first entry the state is still NULL: the home page opens, then the name prompt and
	/// daily bonus may appear. Later entries restore the saved page without overwriting
	/// previousState.
	/// </summary>
	public void init () {
		playMenu();
		if (GlobalData.gameState == GameState.NULL) {
			setState(GameState.HomePage);
			if (!GameData.hasCreateName) {
				showCreateName();
			}
			// The bonus shows only if it is due, a bonus day exists and tutorial 0 has been
			// passed.
			if (DailyTimeManger.Instance.CanShowBonus() && DailyTimeManger.Instance.getDailyBonusDay() != -1 && GameData.readHadPassTutorial(0)) {
				instance.showDailyBonus();
			}
		} else {
			setState(GlobalData.gameState, false);
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	/// <summary>
	/// On a new day the date is saved, so further calls that day return true.
	/// </summary>
	bool isToday () {
		int curDate = getCurrentDate();
		if (curDate == GameData.readCurrentDate()) {
			return true;
		}
		GameData.currentDate = curDate;
		GameData.setCurrentDate(curDate);
		GameFuncShow.Instance.GameShowUpdate();
		return false;
	}
	
	void loadGarageReflect () {
		GameObject tempGameObject = Instantiate(Resources.Load("gameResources/Reflect")) as GameObject;
		if (tempGameObject != null) {
			tempGameObject.transform.parent = garage.transform;
			tempGameObject.transform.localPosition = new Vector3(0.0f, -1.4f, 0.0f);
			// The negative y scale mirrors the object vertically below the garage.
			tempGameObject.transform.localScale = new Vector3(1, -1, 1);
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	void OnDestroy () {
		instance = null;
	}
	
	void playMenu () {
		AudioController.instance.play(AudioType.Menu);	
	}
	
	/// <summary>
	/// The single-argument form always records the page being left.
	/// </summary>
	public void setState (GameState state) {
		setState(state, true);
	}
	
	/// <summary>
	/// The page flags are cleared first, so a page that was open does not stay marked as shown
	/// after the switch.
	/// </summary>
	public void setState (GameState state, bool changePreviousState) {
		UIControlInMainMenu.instance.isShowGold = false;
		UIControlInMainMenu.instance.isShowMoney = false;
		UIControlInMainMenu.instance.isShowPopWindow = false;
		UIControlInMainMenu.instance.isShowAchievement = false;
		// A NULL state is turned into HomePage before it is copied, so previousState receives
		// HomePage instead.
		if (GlobalData.gameState == GameState.NULL) {
			GlobalData.gameState = GameState.HomePage;
		}
		
		if (changePreviousState) {
			GlobalData.previousState = GlobalData.gameState;
		}
		
		GlobalData.gameState = state;
		// States not listed here still change gameState but open no page.
		switch (state) {
			case GameState.HomePage:
				UIControlInMainMenu.instance.showHomePage();
				break;
			case GameState.CareerUI:
				UIControlInMainMenu.instance.showSecondary();
				break;
			case GameState.QuickStart:
				UIControlInMainMenu.instance.showSelectTrack();
				break;
			case GameState.SelectMoto:
				UIControlInMainMenu.instance.showSelectMoto();
				break;
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	public void showAchievement () {
		UIControlInMainMenu.instance.isShowAchievement = true;
		UIControlInMainMenu.instance.showAchievement();
	}
	
	public void showCreateName () {
		UIControlInMainMenu.instance.showCreateName();
	}
	
	public void showDailyBonus () {
		UIControlInMainMenu.instance.showDailyBonus();
	}
	
	public void showGold () {
		UIControlInMainMenu.instance.isShowGold = true;
		UIControlInMainMenu.instance.showGold();
	}
	
	public void showMoney () {
		UIControlInMainMenu.instance.isShowMoney = true;
		UIControlInMainMenu.instance.showMoney();
	}
	
	public void showPopWindow () {
		UIControlInMainMenu.instance.isShowPopWindow = true;
		UIControlInMainMenu.instance.showPopWindow();
	}
	
	public void showSale () {
		UIControlInMainMenu.instance.showSale();
	}
	
	public void showSetting () {
		UIControlInMainMenu.instance.showSetting();
	}
	
	void Start () {
		GameController.debugMode = false;
		mainCamera = Camera.main;
		// The reflection object is loaded only on devices that passed the Awake memory check.
		if (GlobalData.isGoodDevice) {
			loadGarageReflect();
		}
		// globalInit loads GameData, and GlobalData.init reads from it on the next line, so this
		// order must stay.
		globalInit();
		GlobalData.init();
		PlayerControlInMenu.instance.init();
		
		// On a new day the daily bonus and the reward-video count are reset and saved.
		if (!isToday()) {
			GameData.hasGetDailyBonus = false;
			GameData.setHasGetDailyBonus(GameData.hasGetDailyBonus);
			GameData.rewardVideoCount = 0;
			GameData.setRewardVideoCount(GameData.rewardVideoCount);
		}

		if (!Platform.hasWaitFakeLoadingOver) {
			Invoke ("disableFakeloading", Platform.lanuchWaitTime);
		} else {
			// A later entry, such as the return from a race: init restores the saved page.
			Invoke("init", 0.5f);
		}

		if (GameData.isFirstPlay) {
			// Ticks divided by 10,000,000 gives whole seconds, the unit used for every sale time.
			GameData.startSaleTime = System.DateTime.Now.Ticks / 10000000;
			GameData.setStartSaleTime(GameData.startSaleTime);
			GameData.isFirstPlay = false;
			GameData.setIsFirstPlay(GameData.isFirstPlay);
		}
		
		// A sale lasts 24 hours from startSaleTime. Outside that window, the loop moves
		// startSaleTime ahead in 48-hour steps until it is no earlier than now; for example, 50
		// hours after start it advances twice, to start + 96 h.
		if (!GameData.hasBuySale && !GameData.isOnSale) {
			if (System.DateTime.Now.Ticks / 10000000 > GameData.startSaleTime && System.DateTime.Now.Ticks / 10000000 < GameData.startSaleTime + 24 * 60 * 60) {
				GameData.isOnSale = true;
				GameData.setIsOnSale(true);
			} else {
				while (GameData.startSaleTime < System.DateTime.Now.Ticks / 10000000) {
					GameData.startSaleTime += 48 * 60 * 60;
				}
				GameData.setStartSaleTime(GameData.startSaleTime);
				if (System.DateTime.Now.Ticks / 10000000 > GameData.startSaleTime && System.DateTime.Now.Ticks / 10000000 < GameData.startSaleTime + 24 * 60 * 60) {
					GameData.isOnSale = true;
					GameData.setIsOnSale(true);
				}
			}
		}
		
		int temp = getCurrentDate();

		// The first play date is stored only once.
		if (!GameData.hasSetFirstDate) {
			temp = getCurrentDate();
			GameData.firstDate = temp;
			GameData.setFirstDate(GameData.firstDate);
			GameData.hasSetFirstDate = true;
			GameData.setHasSetFirstDate(GameData.hasSetFirstDate);
		}
		
		// Each loop stops at the first locked level or unbought moto and then steps back one. With
		// levels 0 to 4 unlocked, it logs 4. With all ten motos bought, count stops at 10 and
		// becomes 9, which keeps motoLevel in range.
		if (!GameData.hasLogSecondDayData && temp != GameData.firstDate) {
			int count = 0;
			for (count = 0; count < LevelData.levelTotalCount; count++) {
				if (!GameData.isLevelUnlock[count]) {
					break;
				}
			}
			if (count > 0) {
				count--;
			}
			Platform.flurryEvent_onLogLevelSecondDay(count);
			
			for (count = 0; count < GlobalData.playerMotoNum; count++) {
				if (!GameData.isMotoBuy[count]) {
					break;
				}
			}
			if (count > 0) {
				count--;
			}
			Platform.flurryEvent_onLogMotoLevel(count, GameData.motoLevel[count]);
			GameData.hasLogSecondDayData = true;
			GameData.setHasLogSecondDayData(GameData.hasLogSecondDayData);
		}
		
		// Runs after GlobalData.init, which sets the moto ID it shows.
		MotoShowManager.instance.showMoto(GlobalData.currentPlayerMotoID);
		GameData.saveData();
		AchievementData.getAchievementData();
		Platform.hideFeatureView();
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	// Update is called once per frame
	float timeFactor = 0;
	/// <summary>
	/// timeFactor grows by 0.05 each frame up to 1, so the move eases in over 20 frames. Each move
	/// ends within 0.1 units of its target.
	/// </summary>
	void Update () {
		if (motoToCenter) {
			mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, cameraRefitPos, Time.deltaTime * cameraTransSpeed * timeFactor);
			timeFactor += 0.05f;
			timeFactor = Mathf.Clamp01(timeFactor);
			if (Vector3.Distance(mainCamera.transform.position, cameraRefitPos) < 0.1f) {
				motoToCenter = false;
			}
		} else if (motoToLeft) {
			mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, cameraNormalPos, Time.deltaTime * cameraTransSpeed * timeFactor);
			timeFactor += 0.05f;
			timeFactor = Mathf.Clamp01(timeFactor);
			if (Vector3.Distance(mainCamera.transform.position, cameraNormalPos) < 0.1f) {
				motoToLeft = false;
			}
		}
		
		GameFuncShow.Instance.GameShowUpdate();
	}
}
