/*
 * Keeps the game's saved progress and settings in public static fields and mirrors each one to a
 * PlayerPrefs key, so other code reads the fields directly and calls a set method to change one.
 * Each value has a read method that loads its key into the field with a fallback default, and a
 * set method that updates the field and writes the key; booleans are stored as 1 or 0. init must
 * run first: it builds the per-moto, per-color, per-level and per-tutorial key strings, calls
 * every read method, flushes PlayerPrefs and then calls GameFuncShow.Instance.FuncShowLogic(). The
 * set methods never call PlayerPrefs.Save themselves; saveData only flushes, while saveAllData
 * writes every in-memory field back through its set method and then flushes once.
 */
using UnityEngine;
using System;

public class GameData : MonoBehaviour {

	/// <summary>
	/// Starts at 1 and is replaced by readHasMotoNum during init, whose stored default is also 1.
	/// </summary>
	public static int hasMotoNum=1;

    //特殊
    private static int buySaleSwitch = 0;
    private static string HAS_BUY_SALE = "hasbuysale";
    public static bool hasBuySale=false;

    /// <summary>
    /// Must run before any indexed read or set, because the key arrays for motos, colors, levels,
    /// tutorials and achievements stay null until they are filled here. Within each group the key
    /// strings are built before the matching read is called, and the order of the groups below
    /// keeps that rule.
    /// </summary>
    public static void init()
    {
        // moto upgrade
        for (int i = 0; i < 10; i++)
        {
            // Keys embed the moto index, so moto 3 uses "ismoto3upgrade" and
            // "moto3startUpgradeTime"; changing these formats leaves existing saved values under
            // keys that are no longer read.
            IS_MOTO_UPGRADE[i] = "ismoto" + i + "upgrade";
            isMotoUpgrade[i] = false;
            START_UPGRADE_TIME[i] = "moto" + i + "startUpgradeTime";
            startUpgradeTime[i] = 0;

            IS_MOTO_BUY[i] = "ismotobuy" + i;

            MOTO_COLOR_INDEX[i] = "motocolorindex" + i;
            // Seeds the in-memory color from GlobalData; readMotoColorIndex in the later loop
            // replaces it, using the same GlobalData value as its default, so an install with
            // nothing stored keeps this color.
            motoColorIndex[i] = GlobalData.motoDefaultColorIndex[i];
        }

        //moto color
        for (int i = 0; i < 5; i++)
        {
            IS_MOTO_COLOR_BUY[i] = "ismoto" + i + "colorbuy";
            motoColorBuySwitch[i] = 0;
            isMotoColorBuy[i] = false;
            // Loads the stored purchase flag for color i, defaulting to not bought.
            readIsMotoColorBuy(i);

            // Writes the color that GlobalData.motoDefaultColorIndex gives for index i as bought,
            // on every init; setIsMotoColorBuy does nothing for a color id outside 0..4.
            setIsMotoColorBuy(GlobalData.motoDefaultColorIndex[i], true);
        }

        // level
        for (int i = 0; i < 40; i++)
        {
            // LEVEL_RANK keys are one-based ("levelrank1" for index 0), while the unlock and
            // top-score keys are zero-based ("islevelunlock0", "level0topScore0"); the public
            // methods all take a one-based levelID and subtract 1 for both the key and the array.
            LEVEL_RANK[i] = "levelrank" + (i + 1);
            IS_LEVEL_UNLOCK[i] = "islevelunlock" + i;
            for (int j = 0; j < 3; j++)
            {
                LEVEL_SCORE_AND_NAME[i, j] = "level" + i + "topScore" + j;
            }
        }

        //tutorial
        for (int i = 0; i < 8; i++)
        {
            HAS_PASS_TUTORIAL[i] = "haspasstutorial" + i;
            hasPassTutorialSwitch[i] = 0;
            hasPassTutorial[i] = false;
        }


        //read level data
        for (int i = 0; i < 40; i++)
        {
            // Passes i + 1 because these readers take one-based ids; passing i would send level 0,
            // which they treat as out of range, and level 40 would never be read.
            readLevelRank(i + 1);
            readIsLevelUnlock(i + 1);
            for (int j = 1; j <= 3; j++)
            {
                // Rank ids are one-based too, so j runs 1..3 and reaches slots 0..2.
                readLevelTopNameAndScore(i + 1, j);
            }
        }

        //read moto upgrade
        for (int i = 0; i < 10; i++)
        {
            readIsMotoUpgrade(i);
            readStartUpgradeTime(i);
            readIsMotoBuy(i);
            readMotoColorIndex(i);

            // MOTO_LEVEL keys are built here, just before readMotoLevel needs them; motoLevel is
            // set to 1 first, the same value the read uses as its default.
            MOTO_LEVEL[i] = "motolevel" + i;
            motoLevel[i] = 1;
            readMotoLevel(i);
        }

        //read achievement
        for (int i = 0; i < 8; i++)
        {
            // Achievement keys are likewise built right before their reads;
            // nextAchievementGetIndex defaults to 0 and canGetAchievementIndex to -1.
            NEXT_ACHIEVEMENT_INDEX[i] = "nextachievementget" + i;
            CAN_GET_ACHIEVEMENT_INDEX[i] = "cangetachievement" + i;
            readNextAchievementGetIndex(i);
            readCanGetAchievementIndex(i);
        }

        //read tutorial
        for (int i = 0; i < 8; i++)
        {
            readHadPassTutorial(i);
        }
        readHasBuySale();

        readIsFirstPlay();
        readIsOnSale();
        readStartSaleTime();
        readIsGravity();

        //read cupnum
        readGoldCupNum();
        readBronzeCupNum();
        readSilverCupNum();

        //read other date and setting
        readCurrentPlayerMotoID();
        readCurrentTrackID();
        readCurrentDate();
        readMoney();
        readGold();
        readIsSoundOn();
        readIsMusicOn();
        readIsNotificationOn();
        readHasRate();

        //read new 
        readGameLength();
        readCompleteRaceNum();
        readRaceGetMoney();
        readHasMotoNum();
        readBuyColorNum();
        readUpgradeNum();
        readBestSpeed();
        readHasShowMoreGame();
        readPlayerName();
        readHasCrateName();
        readHasGetDailyBonus();
        readHasLogSecondDayData();
        readHasSetFirstDate();
        // Replaces the field initializer with the stored value, or 0 when nothing is stored.
        readFirstDate();
        readRewardVideoCount();

		// Flushes the color purchase flags written by setIsMotoColorBuy above; the read methods
		// themselves only call PlayerPrefs getters.
		saveData ();
        // Called only after every field has been loaded and flushed.
        GameFuncShow.Instance.FuncShowLogic();
    }

    /// <summary>
    /// Each key string is the PlayerPrefs name of its value; renaming one makes the read fall back
    /// to its default because the old name is no longer read.
    /// </summary>
    static string BEST_SPEED = "bestspeed";
    public static int bestSpeed = 0;

    public static int readBestSpeed()
    {
        bestSpeed = PlayerPrefs.GetInt(BEST_SPEED, 0);
        return bestSpeed;
    }

    static string UPGRADE_NUM = "upgradenum";
    public static int upgradeNum = 0;

    public static int readUpgradeNum()
    {
        upgradeNum = PlayerPrefs.GetInt(UPGRADE_NUM, 0);
        return upgradeNum;
    }

    static string BUY_MOTO_COLOR_NUM = "buycolornum";
    public static int buyColorNum=0;

    public static int readBuyColorNum()
    {
        buyColorNum = PlayerPrefs.GetInt(BUY_MOTO_COLOR_NUM, 0);
        return buyColorNum;
    }

    /// <summary>
    /// Eight entries each, indexed by achievement id 0..7; the key arrays are filled in init.
    /// </summary>
    static string[] NEXT_ACHIEVEMENT_INDEX = new string[8];
    public static int[] nextAchievementGetIndex = new int[8];
    static string[] CAN_GET_ACHIEVEMENT_INDEX = new string[8];
    public static int[] canGetAchievementIndex = new int[8];


    static string IS_SOUND_ON = "issoundon";
    static string IS_MUSIC_ON = "ismusicon";
    static string IS_NOTIFICATION_ON = "isnotification";
    static string IS_ON_SALE = "isonsale";
    static string IS_FIRST_PLAY = "isfirstplay";

    static string IS_GRAVITY = "isGravity";

    static string CURRENT_TRACK = "currentTrack";
    static string CURRENT_PLAYERMOTO = "currentPlayerMoto";
    static string CURRENT_DATE = "currentDate";


    static string MONEY = "money";
    /// <summary>
    /// Money and gold go through Platform first and use PlayerPrefs under these keys only as a
    /// fallback; see setMoney and readMoney.
    /// </summary>
    public static int currentMoney=0;
    static string GOLD = "gold";
    public static int currentGold=0;


    static string HAS_SHOW_MORE_GAME = "hasshowmoregame";

    static string GOLD_CUP_NUM = "goldCupnum";
    static string BRONZE_CUP_NUM = "bronzeCupNum";
    static string SILVER_CUP_NUM = "silverCupNum";

    public static int goldCupNum=0;
    public static int bronzeCupNum=0;
    public static int silverCupNum=0;

    static string[] IS_MOTO_BUY = new string[10];


    static string[] IS_MOTO_UPGRADE = new string[10];
    static string[] START_UPGRADE_TIME = new string[10];
    static string[] MOTO_LEVEL = new string[10];


    static string[] MOTO_COLOR_INDEX = new string[10];
    static string[] IS_MOTO_COLOR_BUY = new string[5];


    static string[] HAS_PASS_TUTORIAL = new string[8];


    static string FIRST_DATE = "firstdate";


    static string RACE_GET_MONEY = "raceGetmoney";
    public static int raceGetMoney = 0;

    static string COMPLETE_RACE_NUM = "completeraceNum";
    public static int completeRaceNum = 0;


    static string GAME_LENGTH = "gamelength";
    public static int gameLength = 0;


    /// <summary>
    /// Both initial values are replaced in init by readFirstDate and readCurrentDate, whose stored
    /// defaults differ from these initializers.
    /// </summary>
    public static int firstDate = 20160820;
    public static int currentDate = 20160425;


    /// <summary>
    /// Each Switch int holds the raw stored number next to the bool derived from it; the read
    /// methods compare it to 1, so any other stored number counts as false.
    /// </summary>
    static int soundSwitch = 1;
    public static bool isSoundOn = true;

    static int musicSwitch = 1;
    public static bool isMusicOn = true;

    static int notificationSwitch = 1;
    /// <summary>
    /// Starts false, but readIsNotificationOn defaults to 1, so with nothing stored the flag ends
    /// up true after init.
    /// </summary>
    public static bool isNotificationOn = false;
    static int onsaleSwitch = 1;
    public static bool isOnSale = true;
    static int gravitySwitch = 1;
    public static bool isGravityControl = true;
    static int firstPlaySwitch = 1;
    public static bool isFirstPlay = true;

    /// <summary>
    /// Moto arrays are indexed by moto id 0..9 and color arrays by color id 0..4; several accessors
    /// below do no range check, so an id outside these bounds throws IndexOutOfRangeException.
    /// </summary>
    public static bool[] isMotoUpgrade = new bool[10];
    static int[] motoUpgradeSwitch = new int[10];
    public static long[] startUpgradeTime = new long[10];
    public static int[] motoLevel = new int[10];
    public static bool[] isMotoBuy = new bool[10];
    static int[] motoBuySwitch = new int[10];
    public static int[] motoColorIndex = new int[10];
    public static bool[] isMotoColorBuy = new bool[5];
    static int[] motoColorBuySwitch = new int[5];
    public static int currentPlayerMoto = 0;
    public static int currentTrack = 0;


    static int[] hasPassTutorialSwitch = new int[8];
    public static bool[] hasPassTutorial = new bool[8];


    public static bool hasSetFirstDate = false;
    static int setFirstDateSwitch = 0;
    static string HAS_SET_FIRST_DATE = "haseetfirstdate";

    public static bool hasCreateName = false;
    static int createNameSwitch = 0;
    static string HAS_CREATE_NAME = "hascreatename";

    /// <summary>
    /// Kept as a long and stored as a string, because PlayerPrefs offers only int, float and string
    /// values.
    /// </summary>
    public static long startSaleTime = 0;
    static string START_SALE_TIME = "startSaleTime";

    public static long startRewardTime = 0;
    static string START_REWARD_TIME = "startrewardtime";

    static string HAS_RATE = "hasrate";
    static int rateSwitch = 0;
    public static bool hasRate = false;


    /// <summary>
    /// Same text as readPlayerName's default.
    /// </summary>
    public static string playerName = "Player";
    static string PLAYER_NAME = "playername";


    static int showMoreGameSwitch = 0;
    public static bool hasShowMoreGame = false;

    //daily bonus
    public static bool hasGetDailyBonus = false;
    static int getBonusSwitch = 0;
    static string HAS_GET_TODAY_BONUS = "hasgetbonus";

    public static bool hasLogSecondDayData = false;
    static int logSecondDaySwitch = 0;
    static string HAS_LOG_SECOND_DAY_DATA = "haslogsecondday";

    public static int rewardVideoCount = 0;
    static string REWARDVIDEO_COUNT = "rewardvideo";

    /// <summary>
    /// Writes every field back through its set method, so values changed directly on the public
    /// fields are persisted, then flushes once with PlayerPrefs.Save. Level top-score strings are
    /// not rewritten here; setLevelTopNameAndScore writes them as soon as it is called.
    /// </summary>
    public static void saveAllData()
    {
        setHasBuySale(hasBuySale);
        setFirstDate(firstDate);
        setHasSetFirstDate(hasSetFirstDate);
        setHasLogSecondDayData(hasLogSecondDayData);
        setHasGetDailyBonus(hasGetDailyBonus);
        setHasCreateName(hasCreateName);
        setPlayerName(playerName);
        setHasShowMoreGame(hasShowMoreGame);

        setBestSpeed(bestSpeed);
        setUpgradeNum(upgradeNum);
        setBuyColorNum(buyColorNum);
        setHasMotoNum(hasMotoNum);
        setRaceGetMoney(raceGetMoney);
        setCompleteRaceNum(completeRaceNum);
        setGameLength(gameLength);
        setHasRate(hasRate);
        setIsNotificationOn(isNotificationOn);
        setIsMusicOn(isMusicOn);
        setIsSoundOn(isSoundOn);

        setIsFirstPlay(isFirstPlay);


        setIsOnSale(isOnSale);
        setStartSaleTime(startSaleTime);

        setBronzeCupNum(bronzeCupNum);
        setSilverCupNum(silverCupNum);
        setGoldCupNum(goldCupNum);

        setMoney(currentMoney);
        setGold(currentGold);
        // setGravity writes the IS_GRAVITY key that readIsGravity reads.
        setGravity(isGravityControl);
        setCurrentPlayerMotoID(currentPlayerMoto);
        setCurrentTrackID(currentTrack);
        setCurrentDate(currentDate);

        setRewardVideoCount(rewardVideoCount);

        // Loop bounds must match the array sizes: 10 motos, 5 colors, 8 tutorials, 40 levels and 8
        // achievements.
        for (int i = 0; i < 10; i++)
        {
            setIsMotoUpgrade(i, isMotoUpgrade[i]);
            setStartUpgradeTime(i, startUpgradeTime[i]);
            setMotoLevel(i, motoLevel[i]);
            setIsMotoBuy(i, isMotoBuy[i]);

            setMotoColorIndex(i, motoColorIndex[i]);
        }
        for (int i = 0; i < 5; i++)
        {
            setIsMotoColorBuy(i, isMotoColorBuy[i]);
        }

        for (int i = 0; i < 8; i++)
        {
            setHasPassTutorial(i, hasPassTutorial[i]);
        }


        for (int i = 0; i < 40; i++)
        {
            // Passes i + 1 because setLevelRank and setIsLevelUnlock are one-based and silently
            // ignore ids outside 1..40.
            setLevelRank(i + 1, levelRank[i]);
            setIsLevelUnlock(i + 1, isLevelUnlock[i]);
        }

        for (int i = 0; i < 8; i++)
        {
            setNextAchievementGetIndex(i, nextAchievementGetIndex[i]);
            setCanGetAchievementIndex(i, canGetAchievementIndex[i]);
        }

        PlayerPrefs.Save();

        // Called only after the flush.
        GameFuncShow.Instance.FuncShowLogic();
    }

    /// <summary>
    /// Flushes PlayerPrefs without writing any field; values already passed to a set method get
    /// written out by this call or by saveAllData.
    /// </summary>
    public static void saveData()
    {
        PlayerPrefs.Save();
    }




    public static void setIsSoundOn(bool temp)
    {
        isSoundOn = temp;
        PlayerPrefs.SetInt(IS_SOUND_ON, temp ? 1 : 0);
    }

    public static bool readIsSoundOn()
    {
        // Defaults to 1, so sound is on when nothing is stored.
        soundSwitch = PlayerPrefs.GetInt(IS_SOUND_ON, 1);
        isSoundOn = soundSwitch == 1 ? true : false;
        return isSoundOn;

    }

    public static void setIsMusicOn(bool temp)
    {
        isMusicOn = temp;
        PlayerPrefs.SetInt(IS_MUSIC_ON, temp ? 1 : 0);
    }

    public static bool readIsMusicOn()
    {
        // Music defaults to on only when GlobalData.isGoodDevice is true; once setIsMusicOn has
        // stored a value, the stored value is used instead.
        musicSwitch = PlayerPrefs.GetInt(IS_MUSIC_ON, GlobalData.isGoodDevice?1:0); 
        isMusicOn = musicSwitch == 1 ? true : false;
        return isMusicOn;
    }


    public static void setIsNotificationOn(bool temp)
    {
        isNotificationOn = temp;
        PlayerPrefs.SetInt(IS_NOTIFICATION_ON, temp ? 1 : 0);
    }

    public static bool readIsNotificationOn()
    {
        notificationSwitch = PlayerPrefs.GetInt(IS_NOTIFICATION_ON, 1);
        isNotificationOn = notificationSwitch == 1 ? true : false;
        return isNotificationOn;
    }

    public static void setCurrentPlayerMotoID(int id)
    {
        // Ids outside 0..9 are ignored: neither the field nor the stored key changes, and nothing
        // tells the caller.
        if (id>=0 && id < 10)
        {
            currentPlayerMoto = id;
            PlayerPrefs.SetInt(CURRENT_PLAYERMOTO, currentPlayerMoto);
        }
    }

    public static int readCurrentPlayerMotoID()
    {
        currentPlayerMoto = PlayerPrefs.GetInt(CURRENT_PLAYERMOTO, 0);
        return currentPlayerMoto;
    }

    public static void setCurrentTrackID(int id)
    {
        // Accepts 0..8 only, one fewer id than motos; other values leave currentTrack and its key
        // unchanged.
        if (id>=0 && id<9)
        {
            currentTrack = id;
            PlayerPrefs.SetInt(CURRENT_TRACK, currentTrack);
        }
    }

    public static int readCurrentTrackID()
    {
        currentTrack = PlayerPrefs.GetInt(CURRENT_TRACK, 0);
        return currentTrack;
    }


    public static void setCurrentDate(int date)
    {
        currentDate = date;
        PlayerPrefs.SetInt(CURRENT_DATE, currentDate);
    }

    public static int readCurrentDate()
    {
        // Uses a fixed constant when nothing is stored, replacing the field initializer.
        currentDate = PlayerPrefs.GetInt(CURRENT_DATE, 20141210);
        return currentDate;
    }

    public static void setMoney(int money)
    {
        currentMoney = money;
        // Platform.saveMoney is tried first, and PlayerPrefs is written only when it returns
        // false, so after a successful Platform save the MONEY key can hold an older amount.
        if (!Platform.saveMoney(currentMoney))
            PlayerPrefs.SetInt(MONEY, currentMoney);
    }

    public static int readMoney()
    {
        currentMoney=Platform.readMoney();
        // A negative result from Platform.readMoney makes the PlayerPrefs key be used instead,
        // defaulting to 10000; for example, Platform returning -1 with no MONEY key gives 10000.
        if (currentMoney<0)
            currentMoney = PlayerPrefs.GetInt(MONEY, 10000);
        return currentMoney;
    }


    public static void setGold(int gold)
    {
        currentGold = gold;
        if (!Platform.saveCoins(currentGold))
            PlayerPrefs.SetInt(GOLD, currentGold);
    }

    public static int readGold()
    {
        currentGold = Platform.readCoins();
        // Same fallback as readMoney, but an unstored GOLD key gives 0.
        if (currentGold<0)
            currentGold = PlayerPrefs.GetInt(GOLD, 0);
        return currentGold;
    }


    public static void setIsLevelUnlock(int levelID, bool temp)
    {
        // levelID is one-based: levelID 1 writes isLevelUnlock[0] under "islevelunlock0"; ids
        // outside 1..40 are ignored.
        if (levelID >= 1 && levelID <= 40)
        {
            isLevelUnlock[levelID - 1] = temp;
            PlayerPrefs.SetInt(IS_LEVEL_UNLOCK[levelID - 1], temp ? 1 : 0);
        }
    }


    static string[] IS_LEVEL_UNLOCK = new string[40];
    public static bool[] isLevelUnlock = new bool[40];
    public static bool readIsLevelUnlock(int levelID)
    {
        if (levelID < 1 || levelID > 40)
            return false;
        // Only level 1 defaults to unlocked; every other level reads as locked until 1 is stored
        // for it.
        levelUnlockSwitch[levelID - 1] = PlayerPrefs.GetInt(IS_LEVEL_UNLOCK[levelID - 1], levelID == 1 ? 1 : 0);
        isLevelUnlock[levelID - 1] = levelUnlockSwitch[levelID - 1] == 1 ? true : false;
        return isLevelUnlock[levelID - 1];
    }

    /// <summary>
    /// Scans zero-based indices 0..38 and returns the first unlocked index whose next level is
    /// locked; after each pair that does not match, it returns 39 if index 39 is unlocked. Example:
    /// levels 1..3 unlocked, level 4 and level 40 locked gives 2. With every level locked, nothing
    /// matches and the result is -1.
    /// </summary>
    public static int getUnlockLevel()
    {
        for (int i = 0; i < 39; i++)
        {
            if (isLevelUnlock[i] && isLevelUnlock[i + 1] == false)
                return i;
            if (isLevelUnlock[39])
                return 39;
        }
        return -1;
    }


    static string[,] LEVEL_SCORE_AND_NAME = new string[40, 3];
    public static void setLevelTopNameAndScore(int levelID, int rankID, string temp)
    {
        // Both ids are one-based; if either is out of range, nothing is written. The string is
        // stored exactly as given.
        if (levelID >= 1 && levelID <= 40 && rankID >= 1 && rankID <= 3)
        {
            levelTop3ScoreAndName[levelID - 1, rankID - 1] = temp;
            PlayerPrefs.SetString(LEVEL_SCORE_AND_NAME[levelID - 1, rankID - 1], levelTop3ScoreAndName[levelID - 1, rankID - 1]);
        }
    }


    public static string[,] levelTop3ScoreAndName = new string[40, 3];

    public static string readLevelTopNameAndScore(int levelID, int rankID)
    {
        if (levelID < 1 || levelID > 40)
            return null;
        if (rankID < 1 || rankID > 3)
            return null;
        // Unstored slots read as a default string with three comma-separated fields; out-of-range
        // ids return null instead and leave the array untouched.
        string temp = PlayerPrefs.GetString(LEVEL_SCORE_AND_NAME[levelID - 1, rankID - 1],"d,N/A,N/A");
        levelTop3ScoreAndName[levelID - 1, rankID - 1] = temp;
        return temp;
    }


    static string[] LEVEL_RANK = new string[40];
    public static int[] levelUnlockSwitch = new int[40];
    public static int[] levelRank = new int[40];


    public static void setLevelRank(int levelID, int rank)
    {
        if (levelID >= 1 && levelID <= 40)
        {
            levelRank[levelID - 1] = rank;
            PlayerPrefs.SetInt(LEVEL_RANK[levelID - 1], levelRank[levelID - 1]);
        }
    }

    public static int readLevelRank(int levelID)
    {
        // Out-of-range ids and unstored levels both give 7, but only an in-range read updates
        // levelRank.
        if (levelID < 1 || levelID > 40)
            return 7;
        levelRank[levelID - 1] = PlayerPrefs.GetInt(LEVEL_RANK[levelID - 1],7);
        return levelRank[levelID - 1];
    }

    public static void setGravity(bool temp)
    {
        isGravityControl = temp;
        PlayerPrefs.SetInt(IS_GRAVITY, isGravityControl ? 1 : 0);
    }

    public static bool readIsGravity()
    {
        gravitySwitch = PlayerPrefs.GetInt(IS_GRAVITY, 1);
        isGravityControl = gravitySwitch == 1 ? true : false;
        return isGravityControl;

    }

    public static void setMotoColorIndex(int motoID, int colorID)
    {
        if (motoID >= 0 && motoID < 10)
        {
            // Both the moto id 0..9 and the color id 0..4 must be in range; otherwise neither the
            // field nor the key changes.
            if (colorID >= 0 && colorID < 5)
            {
                motoColorIndex[motoID] = colorID;
                PlayerPrefs.SetInt(MOTO_COLOR_INDEX[motoID], motoColorIndex[motoID]);
            }
        }
    }

    public static int readMotoColorIndex(int motoID)
    {
        // Out-of-range motos return 0 without touching motoColorIndex; an in-range moto with
        // nothing stored falls back to its GlobalData default color.
        if (motoID < 0 || motoID >= 10)
            return 0;
        motoColorIndex[motoID] = PlayerPrefs.GetInt(MOTO_COLOR_INDEX[motoID], GlobalData.motoDefaultColorIndex[motoID]);
        return motoColorIndex[motoID];
    }

    public static void setIsMotoUpgrade(int motoID, bool temp)
    {
        if (motoID >= 0 && motoID < 10)
        {
            isMotoUpgrade[motoID] = temp;
            PlayerPrefs.SetInt(IS_MOTO_UPGRADE[motoID], isMotoUpgrade[motoID] ? 1 : 0);
        }
    }

    public static bool readIsMotoUpgrade(int motoID)
    {
        if (motoID < 0 || motoID >= 10)
            return false;
        motoUpgradeSwitch[motoID] = PlayerPrefs.GetInt(IS_MOTO_UPGRADE[motoID],0);
        isMotoUpgrade[motoID] = motoUpgradeSwitch[motoID] == 1 ? true : false;
        return isMotoUpgrade[motoID];
    }

    public static long readStartUpgradeTime(int motoID)
    {
        // Stored as a string; a stored string that is not a whole number makes Int64.Parse throw.
        // motoID is not range-checked, so it must be 0..9.
        startUpgradeTime[motoID] = Int64.Parse(PlayerPrefs.GetString(START_UPGRADE_TIME[motoID], "0"));
        return startUpgradeTime[motoID];
    }

    public static void setStartUpgradeTime(int motoID, long temp)
    {
        startUpgradeTime[motoID] =temp;
        // Concatenating with "" turns the long into its decimal string, the form that
        // readStartUpgradeTime parses back.
        PlayerPrefs.SetString(START_UPGRADE_TIME[motoID], startUpgradeTime[motoID] + "");
    }


    public static void setStartSaleTime(long temp)
    {
        startSaleTime = temp;
        // Same decimal-string form that readStartSaleTime parses with Int64.Parse.
        PlayerPrefs.SetString(START_SALE_TIME, startSaleTime + "");
    }

    public static long readStartSaleTime()
    {
        startSaleTime = Int64.Parse(PlayerPrefs.GetString(START_SALE_TIME, "0"));
        return startSaleTime;
    }

    public static void setIsOnSale(bool temp)
    {
        isOnSale = temp;
        PlayerPrefs.SetInt(IS_ON_SALE, isOnSale ? 1 : 0);
    }

    public static bool readIsOnSale()
    {
        // Defaults to 1, so the sale flag reads as on until setIsOnSale stores false.
        onsaleSwitch = PlayerPrefs.GetInt(IS_ON_SALE, 1);
        isOnSale = onsaleSwitch == 1 ? true : false;
        return isOnSale;

    }

    public static void setGoldCupNum(int num)
    {
        goldCupNum = num;
        PlayerPrefs.SetInt(GOLD_CUP_NUM, goldCupNum);
    }

    public static int readGoldCupNum()
    {
        // Falls back to the value goldCupNum already holds, not a constant; during init that is 0
        // from the field initializer.
        goldCupNum = PlayerPrefs.GetInt(GOLD_CUP_NUM, goldCupNum);
        return goldCupNum;
    }

    public static void setBronzeCupNum(int num)
    {
        bronzeCupNum = num;
        PlayerPrefs.SetInt(BRONZE_CUP_NUM, bronzeCupNum);
    }

    public static int readBronzeCupNum()
    {
        bronzeCupNum = PlayerPrefs.GetInt(BRONZE_CUP_NUM, 0);
        return bronzeCupNum;
    }


    public static void setSilverCupNum(int num)
    {
        silverCupNum = num;
        PlayerPrefs.SetInt(SILVER_CUP_NUM, silverCupNum);
    }

    public static int readSilverCupNum()
    {
        silverCupNum = PlayerPrefs.GetInt(SILVER_CUP_NUM, 0);
        return silverCupNum;
    }

    public static void setIsMotoBuy(int motoID, bool temp)
    {
        // No range check: motoID must be 0..9.
        isMotoBuy[motoID] = temp;
        PlayerPrefs.SetInt(IS_MOTO_BUY[motoID], isMotoBuy[motoID] ? 1 : 0);
    }


    public static bool readIsMotoBuy(int motoID)
    {
        // Moto 0 defaults to owned and every other moto to not owned, so with nothing stored, moto
        // 0 reads as bought.
        motoBuySwitch[motoID] = PlayerPrefs.GetInt(IS_MOTO_BUY[motoID], motoID==0?1:0);
        isMotoBuy[motoID] = motoBuySwitch[motoID] == 1 ? true : false;
        return isMotoBuy[motoID];
    }



    public static void setIsMotoColorBuy(int colorID, bool temp)
    {
        if (colorID >= 0 && colorID < 5)
        {
            isMotoColorBuy[colorID] = temp;
            PlayerPrefs.SetInt(IS_MOTO_COLOR_BUY[colorID], isMotoColorBuy[colorID] ? 1 : 0);
        }
    }


    public static bool readIsMotoColorBuy(int colorID)
    {
        if (colorID < 0 || colorID >= 5)
            return false;
        // Unstored colors read as not bought; init then writes the default colors as bought.
        motoColorBuySwitch[colorID] = PlayerPrefs.GetInt(IS_MOTO_COLOR_BUY[colorID], 0);
        isMotoColorBuy[colorID] = motoColorBuySwitch[colorID] == 1 ? true : false;
        return isMotoColorBuy[colorID];
    }


    public static int readMotoLevel(int motoID)
    {
        // Defaults to level 1; there is no range check, so motoID must be 0..9.
        motoLevel[motoID] = PlayerPrefs.GetInt(MOTO_LEVEL[motoID], 1);
        return motoLevel[motoID];
    }

    public static void setMotoLevel(int motoID, int level)
    {
        motoLevel[motoID] = level;
        PlayerPrefs.SetInt(MOTO_LEVEL[motoID], motoLevel[motoID]);
    }

    public static void setNextAchievementGetIndex(int achievementID, int nextIndex)
    {
        // achievementID must be 0..7; nextIndex is stored unchecked.
        nextAchievementGetIndex[achievementID] = nextIndex;
        PlayerPrefs.SetInt(NEXT_ACHIEVEMENT_INDEX[achievementID], nextIndex);
    }

    public static int readNextAchievementGetIndex(int achievementID)
    {
        nextAchievementGetIndex[achievementID] = PlayerPrefs.GetInt(NEXT_ACHIEVEMENT_INDEX[achievementID], 0);
        return nextAchievementGetIndex[achievementID];
    }

    public static void setCanGetAchievementIndex(int achievementID, int canGetIndex)
    {
        canGetAchievementIndex[achievementID] = canGetIndex;
        PlayerPrefs.SetInt(CAN_GET_ACHIEVEMENT_INDEX[achievementID], canGetIndex);
    }

    public static int readCanGetAchievementIndex(int achievementID)
    {
        // Defaults to -1 when nothing is stored, unlike the 0 default of nextAchievementGetIndex.
        canGetAchievementIndex[achievementID] = PlayerPrefs.GetInt(CAN_GET_ACHIEVEMENT_INDEX[achievementID], -1);
        return canGetAchievementIndex[achievementID];
    }

    public static void setHasPassTutorial(int tutorialID, bool temp)
    {
        // tutorialID must be 0..7, matching the eight keys built in init.
        hasPassTutorial[tutorialID] = temp;
        PlayerPrefs.SetInt(HAS_PASS_TUTORIAL[tutorialID], temp ? 1 : 0);
    }

    public static bool readHadPassTutorial(int tutorialID)
    {
        hasPassTutorialSwitch[tutorialID] = PlayerPrefs.GetInt(HAS_PASS_TUTORIAL[tutorialID], 0);
        hasPassTutorial[tutorialID] = hasPassTutorialSwitch[tutorialID] == 1 ? true : false;
        return hasPassTutorial[tutorialID];
    }

    static string HAS_MOTO_NUM = "hasmotonum";
    public static void setHasMotoNum(int num)
    {
        hasMotoNum = num;
        PlayerPrefs.SetInt(HAS_MOTO_NUM, num);
    }

    public static int readHasMotoNum()
    {
        // Defaults to 1, the same value as the field initializer.
        hasMotoNum = PlayerPrefs.GetInt(HAS_MOTO_NUM, 1);
        return hasMotoNum;
    }

    public static void setHasBuySale(bool temp)
    {
        hasBuySale = temp;
        PlayerPrefs.SetInt(HAS_BUY_SALE, hasBuySale ? 1 : 0);
    }

    public static bool readHasBuySale()
    {
        buySaleSwitch= PlayerPrefs.GetInt(HAS_BUY_SALE, 0);
        hasBuySale = buySaleSwitch == 1 ? true : false;
        return hasBuySale;
    }

    public static void setFirstDate(int temp)
    {
        firstDate = temp;
        PlayerPrefs.SetInt(FIRST_DATE, firstDate);
    }

    public static int readFirstDate()
    {
        // Defaults to 0 and replaces the field initializer; the HAS_SET_FIRST_DATE flag is read by
        // a separate method.
        firstDate = PlayerPrefs.GetInt(FIRST_DATE,0);
        return firstDate;
    }

    public static void setHasSetFirstDate(bool temp)
    {
        hasSetFirstDate = temp;
        PlayerPrefs.SetInt(HAS_SET_FIRST_DATE, hasSetFirstDate ? 1 : 0);
    }

    public static bool readHasSetFirstDate()
    {
        setFirstDateSwitch = PlayerPrefs.GetInt(HAS_SET_FIRST_DATE, 0);
        hasSetFirstDate = setFirstDateSwitch == 1 ? true : false;
        return hasSetFirstDate;
    }


    public static void setHasCreateName(bool temp)
    {
        hasCreateName = temp;
        PlayerPrefs.SetInt(HAS_CREATE_NAME, hasCreateName ? 1 : 0);
    }

    public static bool readHasCrateName()
    {
        createNameSwitch = PlayerPrefs.GetInt(HAS_CREATE_NAME, 0);
        hasCreateName = createNameSwitch == 1 ? true : false;
        return hasCreateName;
    }

    public static void setRaceGetMoney(int num)
    {
        raceGetMoney = num;
        PlayerPrefs.SetInt(RACE_GET_MONEY, num);
    }

    public static int readRaceGetMoney()
    {
        raceGetMoney = PlayerPrefs.GetInt(RACE_GET_MONEY, 0);
        return raceGetMoney;
    }

    public static void setCompleteRaceNum(int num)
    {
        completeRaceNum = num;
        PlayerPrefs.SetInt(COMPLETE_RACE_NUM, num);
    }

    public static int readCompleteRaceNum()
    {
        completeRaceNum = PlayerPrefs.GetInt(COMPLETE_RACE_NUM, 0);
        return completeRaceNum;
    }

    public static void setGameLength(int tempMinute)
    {
        gameLength = tempMinute;
        PlayerPrefs.SetInt(GAME_LENGTH, gameLength);
    }

    public static int readGameLength()
    {
        gameLength = PlayerPrefs.GetInt(GAME_LENGTH, 0);
        return gameLength;
    }

    public static void setRewardVideoCount(int count)
    {
        rewardVideoCount = count;
        PlayerPrefs.SetInt(REWARDVIDEO_COUNT, rewardVideoCount);
    }

    public static int readRewardVideoCount()
    {
        rewardVideoCount = PlayerPrefs.GetInt(REWARDVIDEO_COUNT, 0);
        return rewardVideoCount;
    }



    public static void setHasShowMoreGame(bool temp)
    {
        hasShowMoreGame = temp;
        PlayerPrefs.SetInt(HAS_SHOW_MORE_GAME, hasShowMoreGame?1:0);
    }

    public static bool readHasShowMoreGame()
    {
        showMoreGameSwitch = PlayerPrefs.GetInt(HAS_SHOW_MORE_GAME, 0);
        hasShowMoreGame = showMoreGameSwitch == 1 ? true : false;
        return hasShowMoreGame;
    }

    public static void setBestSpeed(int speed)
    {
        bestSpeed = speed;
        PlayerPrefs.SetInt(BEST_SPEED, speed);
    }

    public static void setUpgradeNum(int num)
    {
        upgradeNum = num;
        PlayerPrefs.SetInt(UPGRADE_NUM, num);
    }

    public static void setBuyColorNum(int num)
    {
        buyColorNum = num;
        PlayerPrefs.SetInt(BUY_MOTO_COLOR_NUM, num);
    }

    public static void setHasGetDailyBonus(bool temp)
    {
        hasGetDailyBonus = temp;
        PlayerPrefs.SetInt(HAS_GET_TODAY_BONUS, hasGetDailyBonus ? 1 : 0);
    }

    public static bool readHasGetDailyBonus()
    {
        // Nothing here resets the flag; it stays true until setHasGetDailyBonus(false) is stored.
        getBonusSwitch=PlayerPrefs.GetInt(HAS_GET_TODAY_BONUS, 0);
        hasGetDailyBonus = getBonusSwitch == 1 ? true : false;
        return hasGetDailyBonus;
    }

    public static void setHasLogSecondDayData(bool temp)
    {
        hasLogSecondDayData = temp;
        PlayerPrefs.SetInt(HAS_LOG_SECOND_DAY_DATA, hasLogSecondDayData ? 1 : 0);
    }

    public static bool readHasLogSecondDayData()
    {
        logSecondDaySwitch = PlayerPrefs.GetInt(HAS_LOG_SECOND_DAY_DATA, 0);
        hasLogSecondDayData = logSecondDaySwitch == 1 ? true : false;
        return hasLogSecondDayData;
    }

    public static void setPlayerName(string nameStr)
    {
        playerName = nameStr;
        PlayerPrefs.SetString(PLAYER_NAME, playerName);
    }

    public static string readPlayerName()
    {
        // Defaults to "Player", the same text as the field initializer.
        playerName = PlayerPrefs.GetString(PLAYER_NAME, "Player");
        return playerName;
    }

    public static void setHasRate(bool temp)
    {
        hasRate = temp;
        PlayerPrefs.SetInt(HAS_RATE, hasRate ? 1 : 0);
    }

    public static bool readHasRate()
    {
        rateSwitch = PlayerPrefs.GetInt(HAS_RATE, 0);
        hasRate = rateSwitch == 1 ? true : false;
        return hasRate;
    }

    public static void setIsFirstPlay(bool temp)
    {
        isFirstPlay = temp;
        PlayerPrefs.SetInt(IS_FIRST_PLAY, isFirstPlay ? 1 : 0);
    }

    public static bool readIsFirstPlay()
    {
        firstPlaySwitch = PlayerPrefs.GetInt(IS_FIRST_PLAY, 1);
        // Assigns isFirstPlay and returns the assigned value in one expression; the default of 1
        // makes it true when nothing is stored.
        return isFirstPlay = firstPlaySwitch==1 ? true : false;
    }
}
