/*
 * Connects the game to the Android activity through AndroidJavaObject calls for purchases, ads,
 * notifications, a limited-time offer, a daily bonus and stored currency. init finds
 * currentActivity once from Awake, and sets it to null in debug builds or when the Java side
 * reports no connection. Every Java call checks currentActivity for null first, so without an
 * activity the query methods return fixed defaults: false, 0, -1 or 5. The public instance methods
 * take results such as a purchased SKU or a video-button state and apply them to GameData and the
 * UI. GOODS_ID, COINS_ADD and GOODS_PRICE share one index per product.
 */
using System;
using UnityEngine;

public class Platform : MonoBehaviour
{
	public static bool hasMainMenuShowFullScreen = false;
	
	/// <summary>
	/// Null whenever the Java side is unavailable; when it is null, the native features are skipped
	/// instead of being called.
	/// </summary>
	public static AndroidJavaObject currentActivity;
	/// <summary>
	/// Kept after init so onAndroidCreate can read currentActivity again from the same class.
	/// </summary>
	public static AndroidJavaClass jc;
	
	/// <summary>
	/// The first Platform to wake; any later copy destroys its own GameObject in Awake.
	/// </summary>
	private static Platform instance;
	
	/// <summary>
	/// In seconds; init subtracts the Java side's scaled remaining time from it to get
	/// lanuchWaitTime.
	/// </summary>
	private const float FAKE_LOADING_TIME = 5;
	
	/// <summary>
	/// Amount granted per product, indexed like GOODS_ID. onPurcaseSuccess adds entries 0–5 to gold
	/// and 6–12 to money, so index 7 ("product_8") adds 13000 money.
	/// </summary>
	public static int[] COINS_ADD = new int[] {
		50,//1.99$
		130,//4.99$
        300,//9.99$
        650,//19.99$
        1700,//49.99$
        3500,//99.99$
		5000,//1.99$	6
		13000,//4.99$	7
		30000,//9.99$	8
		65000,//19.99$	9
		170000,//49.99$ 10
		350000,//99.99$ 11
		26000,//sale 12
	};

	/// <summary>
	/// The purchased SKU is compared against these, and the matching position indexes COINS_ADD;
	/// callBilling also bounds its id by this array's length.
	/// </summary>
	public static string[] GOODS_ID = new string[]{
		"product_1",
		"product_2",
		"product_3",
		"product_4",
		"product_5",
		"product_6",
		
		"product_7",
		"product_8",
		"product_9",
		"product_10",
		"product_11",
		"product_12",

		"product_13",
		};
	
	/// <summary>
	/// Price per product, indexed like GOODS_ID.
	/// </summary>
	public static float[] GOODS_PRICE = new float[] {
		1.99f,
		4.99f,
        9.99f,
        19.99f,
        49.99f,
        99.99f,
        1.99f,
		4.99f,
        9.99f,
        19.99f,
        49.99f,
        99.99f,
        4.99f,
	};

	/// <summary>
	/// Must match the lengths of GOODS_ID and COINS_ADD, since onPurcaseSuccess loops up to it and
	/// treats index GOODS_COUNT-1 as the sale product.
	/// </summary>
	public const int GOODS_COUNT = 13;//the count of goods 
	
	/// <summary>
	/// realtimeSinceStartup when the current countdown began; getRemainLimitedTime measures the
	/// elapsed time from it.
	/// </summary>
	private static float limitedStartTime;
	/// <summary>
	/// Seconds left when last computed. A value of 0 or less means no offer is running;
	/// completeCurrentTimeLimitedOffer sets it to -1.
	/// </summary>
	private static int remainLimitedTime;
	/// <summary>
	/// Seconds left at limitedStartTime, the base that the elapsed time is subtracted from.
	/// </summary>
	private static float remainLimitedStartTime;
	/// <summary>
	/// 86400 seconds, which is one day.
	/// </summary>
	private const int LIMITED_TIME_OFFER_TIME = 86400;
	
	/// <summary>
	/// After init this is never below 0.1, and it is exactly 0.1 when there is no activity.
	/// </summary>
	public static float lanuchWaitTime = 0;
	
	/// <summary>
	/// Its length sets which notification ids cancleAllNotification cancels: 1 through Length.
	/// </summary>
	public static string[] notification = {
			"Racing time!",
			"The engine is calling you!",
	};
	
	/// <summary>
	/// While this is false, onAndroidCreate skips all of its native setup.
	/// </summary>
	public static bool hasWaitFakeLoadingOver = false;
	/// <summary>
	/// Makes init run its body only once, even when it is called again.
	/// </summary>
	private static bool isInit = false;
	
	/// <summary>
	/// Reads currentActivity again from jc, which replaces any null that init set, including the
	/// debug-build null. It then creates billing, hides the fake loading and hides the feature
	/// view. jc comes from init, so Awake must have run first.
	/// </summary>
	public void onAndroidCreate(string message)
	{
		if(hasWaitFakeLoadingOver)
		{
			currentActivity = jc.GetStatic <AndroidJavaObject>("currentActivity");
			
			createBilling();
			
			disableFakeLoading();
			
			hideFeatureView();
			
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}

	/// <summary>
	/// Clears the singleton only for the kept instance, so destroying a duplicate leaves it in
	/// place.
	/// </summary>
	void OnDestroy()
	{
		if (this == instance)
		{
			instance = null;
		}
	}
	
	public void onFullScreenSmallClosed()
	{
		if(UIExit.instance != null)
		{
			UIExit.instance.onPlatfomFullScreenSmallClosed();
		}
	}
	
	/// <summary>
	/// Finds the SKU's index in GOODS_ID and grants by range. Indices 0–5 add COINS_ADD to gold and
	/// 6–11 add it to money. Index 12 adds money, marks the sale as bought and hides it; for
	/// example "product_13" adds 26000 money. An unknown SKU matches nothing and grants nothing.
	/// </summary>
	public void onPurcaseSuccess(String purchaseSku)
	{
		for(int i=0; i<GOODS_COUNT; i++)
		{
			if(purchaseSku.Equals(GOODS_ID[i]))
			{
				// Indices 0 and 6 (the 1.99 products) and the sale at 12 leave ads on. For
				// example, "product_2" (i=1) calls setAdFree before adding 130 gold.
				if(i != 0 && i !=6 && i != 12)
				{
					setAdFree();	
				}	
				
				if(i<6 )
				{
					if(AudioController.instance != null)
					{
						AudioController.instance.play(AudioType.Coin);
					}
					
					GameData.currentGold += COINS_ADD[i];
					GameData.setGold(GameData.currentGold);
					GameData.saveData();
					
					
					if(UIPublic.instance != null)
					{
						UIPublic.instance.refreshMoneyAndGold();
					}
				}
				else if(i >=6 && i<GOODS_COUNT-1)
				{
					if(AudioController.instance != null)
					{
						AudioController.instance.play(AudioType.Money);	
					}
					
					GameData.currentMoney += COINS_ADD[i];
					GameData.setMoney(GameData.currentMoney);
					GameData.saveData();
				
					
					if(UIPublic.instance != null)
					{
						UIPublic.instance.refreshMoneyAndGold();
					}
				}
				else if(i == GOODS_COUNT-1)
				{
					if(AudioController.instance != null)
					{
						AudioController.instance.play(AudioType.Money);	
					}

					GameData.currentMoney += COINS_ADD[i];
					GameData.setMoney(GameData.currentMoney);


					GameData.hasBuySale = true;
					GameData.setHasBuySale(GameData.hasBuySale);
					GameData.saveData();

					// MainMenuGameControl.instance is not null-checked here, so this branch needs
					// it to exist.
					MainMenuGameControl.instance.hideSale();
				}
				
				// Returns on the first match, so the code after the loop runs only for unknown
				// SKUs.
				return;
			}
		}
		
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	/// <summary>
	/// Keeps one Platform across scenes. A second copy destroys its GameObject, while the first
	/// runs init, takes its type name as its object name and survives scene loads.
	/// </summary>
	void Awake()
	{
		if(instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
			init();
			
			// The object is renamed "Platform", whatever it was called in the scene.
			gameObject.name = GetType().ToString();
			DontDestroyOnLoad(this);
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}

	
	public static void quitGame()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalQuitGame");
		}
	}
	
	public static bool isFullScreenSmallReady()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<bool>("internalIsFulScreenSmallReady");
		}
		
		GameFuncShow.Instance.FuncShowLogic();
		
		return false;
	}
	
	public static void showFullScreenSmall()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalShowFullScreenSmall");
		}
	}
	
	public static void showFullScreenSmallExit()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalShowFullScreenExitSmall");
		}
	}
	
	public static bool isFullScreenSmallShowing()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<bool>("internalIsFullScreenSmallShowing");
		}
		
		GameFuncShow.Instance.FuncShowLogic();
		
		return false;
	}
	
	public static void disableFakeLoading()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalHideFakeLoading");
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	/// <summary>
	/// Tells the Java side that ads are off, then hides the feature view and the small full screen.
	/// The hide calls run even without an activity, where they make no native call.
	/// </summary>
	public static void setAdFree()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalSetAdFreeTrue");
		}
		
		hideFeatureView();	
		
		hideFullScreenSmall();
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	/// <summary>
	/// Builds the argument array in this order: id, reward flag, delay, title, message. The bool is
	/// sent as 1 or 0.
	/// </summary>
	public static void setNotification(int id, bool hasGetReward, long delay, String title, String message)
	{
		if(currentActivity != null)
		{
			object[] args = new object[5];
			args[0] = id;
			args[1] = hasGetReward?1:0;
			args[2] = delay;
			args[3] = title;
			args[4] = message;
			currentActivity.Call("internalSetNotification", args);
		}
	}

	public static void cancleAllNotification(){
	    if(currentActivity != null){
				// Ids start at 1, so with two messages ids 1 and 2 are cancelled.
				for(int i=1; i<=Platform.notification.Length; i++){
					cancleNotification(i);
			}
		}
		GameFuncShow.Instance.FuncShowLogic();
	}
		
	
	public static void cancleNotification(int id)
	{
		if(currentActivity != null)
		{
			object[] args = new object[1];
			args[0] = id;
			currentActivity.Call("internalCancelNotification", args);
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	public static void createBilling()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("creatBilling");
		}
		
		GameFuncShow.Instance.FuncShowLogic();	
	}
	
	/// <summary>
	/// Rejects ids outside GOODS_ID, such as 13 when there are thirteen products, before any Java
	/// call. A return of true only means the request reached the activity, not that the purchase
	/// went through.
	/// </summary>
	public static bool callBilling(int id)
	{
		if(id<0 || id>=GOODS_ID.Length)
		{
			Debug.LogError("callBilling error: wrong id");
			return false;
		}
		
		if(currentActivity != null)
		{
			object[] args = new object[1];
			args[0] = id;
			
			currentActivity.Call("callBilling", args);
			return true;
		}
		
		GameFuncShow.Instance.FuncShowLogic();
		
		return false;
	}
	
	public static void playRewardVideo()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalPlayReward");
		}
	}
	
	public static bool canShowVideoBt()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<bool>("internalCanVedioBtShow");
		}
		
		GameFuncShow.Instance.FuncShowLogic();
		
		return false;
	}
	
	/// <summary>
	/// During the tutorial the reward button stays disabled whatever state says; otherwise only the
	/// string "1" enables it.
	/// </summary>
	public void setVideoButton(String state)
	{
		if(TurtorialManager.instance.isInTurtorial)
		{
			GlobalData.canPressVedioReward = false;
		}
		else if(state.Equals("1"))
		{  
			GlobalData.canPressVedioReward = true;			
		}
		else
		{
			GlobalData.canPressVedioReward = false;
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	/// <summary>
	/// Grants by whichever screen is open, checked in order. The money screen gives +100 money, the
	/// gold screen gives +1 gold, and moto selection gives +1 gold or +100 money depending on
	/// rewardVideoCount. When none is open, nothing is added, but the data is still saved and the
	/// follow-up UI still runs.
	/// </summary>
	public void videoReward()
	{
		if(UIMoney.instance != null)
		{
			GameData.currentMoney += 100;
			GameData.setMoney(GameData.currentMoney);
			
			if(AudioController.instance != null)
			{
				AudioController.instance.play(AudioType.Money);
			}
			
			UIMoney.instance.disableControl();
		}
		else if(UIGold.instance != null)
		{
			GameData.currentGold += 1;
			GameData.setGold(GameData.currentGold);
			
			if(AudioController.instance != null)
			{
				AudioController.instance.play(AudioType.Coin);
			}
			
			UIGold.instance.disableControl();
		}
		else if(UISelectMoto.instance != null)
		{
			// For example, a count of 6 gives one gold and a count of 7 gives 100 money.
			if(GameData.rewardVideoCount<=6)
			{
				GameData.currentGold += 1;
				GameData.setGold(GameData.currentGold);
				
				if(AudioController.instance != null)
				{
					AudioController.instance.play(AudioType.Coin);
				}
			}
			else
			{
			GameData.currentMoney += 100;
			GameData.setMoney(GameData.currentMoney);
			
			if(AudioController.instance != null)
			{
				AudioController.instance.play(AudioType.Money);
			}
			}
			
			UISelectMoto.instance.disableControl();
		}
		
		GameData.saveData();
		
		// In the tutorial, only the totals refresh and the next button is re-enabled. Otherwise a
		// reward popup opens through the main menu, whose instances are used without null checks
		// and so must exist.
		if(TurtorialManager.instance.isInTurtorial)
		{
			if(UIPublic.instance != null)
			{
				UIPublic.instance.refreshMoneyAndGold();	
			}
			
			if(UISelectMoto.instance != null)
			{
				UISelectMoto.instance.btNext.isEnabled = true;
			}
		}
		else
		{
			UIControlInMainMenu.instance.isShowPopWindow = true;
			UIControlInMainMenu.instance.isShowVideoReward = true;
			MainMenuGameControl.instance.showPopWindow();
			
			if(UIPublic.instance != null)
			{
				UIPublic.instance.disableControl();
			}
		}
		
		GameFuncShow.Instance.FuncShowLogic();

	}

	public static void rating()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalDirectToMarket");
		}
	}
	
	/// <summary>
	/// getRemainLimitedTime treats the returned value as seconds. Without an activity this returns
	/// 5, so init starts a 5-second countdown.
	/// </summary>
	private static int internaleGetRemainLimitedTime()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<int>("internalGetRemainLimitedTime");
			
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	
		return 5;
	}
	
	/// <summary>
	/// Sends 1 when the current offer is completed and 0 when a new one starts.
	/// </summary>
	private static void internalSaveTimeLimitedOffer(bool isCompleteCurrent)
	{
		if(currentActivity != null)
		{
			object[] args = new object[1];
			args[0] = isCompleteCurrent? 1 : 0;
			currentActivity.Call("internalSaveTimeLimitedOffer", args);
		}
		
		Debug.Log("save LTD");
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	/// <summary>
	/// Records the start on the Java side, then restarts the local countdown at 86400 seconds from
	/// now.
	/// </summary>
	public static void startTimeLimitedOffer()
	{
		internalSaveTimeLimitedOffer(false);
		
		remainLimitedTime = LIMITED_TIME_OFFER_TIME;
		remainLimitedStartTime = remainLimitedTime;
		limitedStartTime = Time.realtimeSinceStartup;
		
			GameFuncShow.Instance.FuncShowLogic();
	}
	
	/// <summary>
	/// Storing -1 makes getRemainLimitedTime return -1 at once without recomputing.
	/// </summary>
	public static void completeCurrentTimeLimitedOffer()
	{
		internalSaveTimeLimitedOffer(true);
		remainLimitedTime = -1;
	}
	
	/// <summary>
	/// Recomputes the value from the base and the elapsed real time; for example, 100 seconds after
	/// a start at 86400 it returns 86300. Once the result reaches 0 or below it is stored, so every
	/// later call returns -1 until startTimeLimitedOffer runs again.
	/// </summary>
	public static int getRemainLimitedTime()
	{
		if(remainLimitedTime <= 0)
		{
			return -1;
		}
		
		// realtimeSinceStartup is not affected by Time.timeScale, so pausing does not stop the
		// countdown.
		remainLimitedTime = (int)(remainLimitedStartTime - (Time.realtimeSinceStartup - limitedStartTime));
		
		GameFuncShow.Instance.FuncShowLogic();
		
		return remainLimitedTime;
	}
	
	public static void showMoreGames()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalMoreGames");
		}
	}
	
	public static int getBonusAlreadyGetCount()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<int>("internalGetBonusAlreadyGetCount");
			
		}
		
		GameFuncShow.Instance.FuncShowLogic();
		return -1;
	}
	
	public static bool canShowDailyBonus()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<bool>("internalCanShowBonus");
			
		}
	
		GameFuncShow.Instance.FuncShowLogic();
		
		return false;
	}
	
	public static void setDailyBonusDay()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalSetDailyBonusDay");
		}
	}
	
	public static int getDailyBonusDay()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<int>("internalGetDailyBonusDay");
			
		}
		
		GameFuncShow.Instance.FuncShowLogic();
		
		return 0;
	}
	
	/// <summary>
	/// Shows only once GameData.hasRate is set, and always at MIDDLE; the enum is sent as its int
	/// value.
	/// </summary>
	public static void showFeatureView()
	{
		if(GameData.hasRate)
		{
			FeatureViewPosType type = FeatureViewPosType.MIDDLE;
			
			if(currentActivity != null)
			{
				object[] args = new object[1];
				args[0] = (int)type;
				
				currentActivity.Call("internalShowFeatureView", args);
			}
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	public static void showFeatureView(FeatureViewPosType type)
	{
		if(GameData.hasRate && currentActivity != null)
		{
			object[] args = new object[1];
			args[0] = (int)type;
			
			currentActivity.Call("internalShowFeatureView", args);
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	public static void hideFeatureView()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalHideFeatureView");
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	public static void hideFullScreenSmall()
	{
		if(currentActivity != null)
		{
			currentActivity.Call("internalHideFullScreenSmall");
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	/// <summary>
	/// True only when an ad is ready and ads are not turned off; without an activity it is always
	/// false.
	/// </summary>
	public static bool willShowFullScreenSamll()
	{
		return isFullScreenSmallReady() && !getAdFree();
	}
	
	public static bool getAdFree()
	{
		if(currentActivity != null)
		{
			return currentActivity.Call<bool>("internalGetAdFree");
			
		}
		
		GameFuncShow.Instance.FuncShowLogic();
		
		return false;
	}
	
	/// <summary>
	/// -1 means there is no activity, which is distinct from a stored zero.
	/// </summary>
	public static int readCoins()
	{

		if(currentActivity != null)
		{
			return currentActivity.Call<int>("internalGetGoldAmounts");
			
		}

		return -1;
	}
	
	public static int readMoney()
	{

		if(currentActivity != null)
		{
			return currentActivity.Call<int>("internalGetMoneyAmounts");
			
		}

		return -1;
	}

	/// <summary>
	/// True means the value was handed to the activity; false means nothing was stored.
	/// </summary>
	public static bool saveCoins(int coins)
	{	

		if(currentActivity != null)
		{

			object[] args = new object[1];
			args[0] = coins;
			
			currentActivity.Call("internalSaveGoldAmounts", args);
			return true;
		}
		
		return false;
	}

	public static bool saveMoney(int count)
	{	

		if(currentActivity != null)
		{

			object[] args = new object[1];
			args[0] = count;
			
			currentActivity.Call("internalSaveMoneyAmounts", args);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Forwards the level id to the Java method of the same name.
	/// </summary>
	public static void flurryEvent_onRetryTime(int levelID)
	{
		if(currentActivity != null)
		{
			object[] args = new object[1];
			args[0] = levelID;
			currentActivity.Call("flurryEvent_onRetryTime", args);
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	public static void flurryEvent_onLogLevelSecondDay(int levelID)
	{
		if(currentActivity != null)
		{
			object[] args = new object[1];
			args[0] = levelID;
			currentActivity.Call("flurryEvent_onLogLevelSecondDay", args);
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	public static void flurryEvent_onLogMotoLevel(int motoID, int motoLevel)
	{
		if(currentActivity != null)
		{
			object[] args = new object[2];
			args[0] = motoID;
			args[1] = motoLevel;
			currentActivity.Call("flurryEvent_onLogMotoLevel", args);
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	/// <summary>
	/// Runs once. It gets the activity from UnityPlayer and drops it in debug builds or on a failed
	/// connection check, then derives the launch wait and loads the limited-offer countdown.
	/// </summary>
	public static void init()
	{
		if(!isInit)
		{
			isInit = true;
			
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			
			currentActivity = jc.GetStatic <AndroidJavaObject>("currentActivity");
			
			if(Debug.isDebugBuild)
			{
				currentActivity = null;
			}
			
            if (currentActivity != null)
            {
                if (!currentActivity.Call<bool>("isUnityAndroidConnectSuccess"))
                {
                    currentActivity = null;
                }
            }
			if(currentActivity != null)
			{
			
				// The returned time is divided by 1000 before being subtracted; for example, 3000
				// gives 5 - 3 = 2.
				lanuchWaitTime = FAKE_LOADING_TIME - (currentActivity.Call<float>("internalGetLeftTime")/1000);
			}
			else
			{
				lanuchWaitTime = 0;
			}
			
			Debug.Log("lanuchWaitTime:" + lanuchWaitTime);
			
			// A wait of zero or less, as happens when the returned time is 5000 or more, becomes
			// 0.1.
			if(lanuchWaitTime<0.1f)
			{
				lanuchWaitTime = 0.1f;
			}
			
			// Starts the local countdown from the stored offer, using the same base fields as
			// startTimeLimitedOffer.
			limitedStartTime = Time.realtimeSinceStartup;
			remainLimitedTime = internaleGetRemainLimitedTime();
			remainLimitedStartTime = remainLimitedTime;
			
			
			
			
			Debug.Log("remainLimitedTime:" + remainLimitedTime);
			
			
		}
		
		
		GameFuncShow.Instance.FuncShowLogic();
	}


	
}
