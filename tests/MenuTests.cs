/*
 * Drives the main menu, the loading screen, audio, billing and video rewards through scenes that
 * TestHost boots, then checks static game state, PlayerPrefs and which GameObjects are active.
 * Every test begins with StartMenu, which resets the static flags a previous test leaves behind,
 * points PlayerPrefs at the host's prefs file, seeds it and boots MainMenu. TestHost.Run then
 * advances frames or sends commands such as loadLevel calls and component messages, and the
 * asserts read GlobalData, GameData, PlayerPrefs and GameObject.Find. The tests share static
 * state, so each relies on StartMenu rather than on test order.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu and the loading screen, through the scenes as the host builds them.
/// </summary>
public class MenuTests
{
	/// <summary>Starts the menu as a new run of the game: the per-run flags cleared, the saved keys given set.</summary>
	static void StartMenu(bool keepPrefs, params (string key, int value)[] saved)
	{
		// These statics persist across tests in the same process, so each is set back to its start
		// value to make the boot behave like a new run of the game.
		MainMenuGameControl.hasGlobalInit = false;
		Platform.hasWaitFakeLoadingOver = false;
		GlobalData.gameState = GameState.NULL;
		GlobalData.previousState = GameState.NULL;
		// The path is set before DeleteAll, so both the wipe and the seeded keys act on the host's
		// file; with keepPrefs true the file keeps whatever an earlier boot saved.
		PlayerPrefs.FilePath = TestHost.PrefsFile;
		if (!keepPrefs) PlayerPrefs.DeleteAll();
		// Seeded keys are written after the wipe, so with keepPrefs false they are the only saved
		// values the boot sees.
		foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
		TestHost.Boot("MainMenu", true);
	}

	/// <summary>
	/// Shorthand for a clean start that wipes the prefs file before seeding the given keys.
	/// </summary>
	static void StartMenu(params (string key, int value)[] saved) { StartMenu(false, saved); }

	static bool Active(string name) { return GameObject.Find(name) != null; }

	/// <summary>
	/// In the audio test, play(AudioType.Menu) shows on source 0, Coin on source 1 and Money on
	/// source 2.
	/// </summary>
	static bool Playing(int index) { return AudioController.instance.audioSources[index].isPlaying; }

	/// <summary>
	/// Packs the local date into one comparable integer: month 3 and day 9 add 309 to the year
	/// times 10000, so the day takes the last two digits and the month the two before them.
	/// </summary>
	static int Today()
	{
		DateTime now = DateTime.Now;
		return now.Year * 10000 + now.Month * 100 + now.Day;
	}

	[Fact]
	public void StartUpLoadsDataResetsTheDayShowsTheMotoThenTheHomePageAfterTheFakeLoading()
	{
		// A currentDate of 1 can never be today, so startup takes the new-day path, which the
		// asserts below check: hasgetbonus cleared, rewardvideo reset to 0 and currentDate set to
		// Today(); currentPlayerMoto 2 selects the moto whose body texture is player_03.
		StartMenu(("currentDate", 1), ("hasgetbonus", 1), ("rewardvideo", 3), ("currentPlayerMoto", 2));

		// The level and achievement tables are already loaded during the boot, before any frame
		// runs.
		Assert.Equal(40, LevelData.levels.Length);
		Assert.Equal(3, AchievementData.achievementItems[0].num);
		Assert.Equal(3, GlobalData.motoDefaultColorIndex[3]);
		// The current colour comes from the saved moto's default entry, so moto 2 takes
		// motoDefaultColorIndex[2].
		Assert.Equal(GlobalData.motoDefaultColorIndex[2], GlobalData.currentColorIndex);
		Assert.Equal("player_03", PlayerControlInMenu.instance.playerBody.renderer.material.mainTexture.name);
		Assert.False(GameData.hasGetDailyBonus);
		Assert.Equal(0, PlayerPrefs.GetInt("rewardvideo", -1));
		Assert.Equal(Today(), PlayerPrefs.GetInt("currentDate"));
		Assert.False(GameData.isFirstPlay);
		// startSaleTime is in whole seconds (ticks divided by 10^7), and it must have been stamped
		// during this boot, within 5 seconds.
		Assert.InRange(DateTime.Now.Ticks / 10000000 - GameData.startSaleTime, 0, 5);
		Assert.True(Active("ShowMoto2"));
		Assert.False(Active("ShowMoto0"));
		// The reflection object is an instance created under Garage, which is why the name carries
		// the (Clone) suffix.
		Assert.NotNull(GameObject.Find("Garage").transform.Find("Reflect(Clone)"));

		// Until the fake loading ends, the state stays NULL and the menu music is silent; 40
		// frames is enough for the home page to take over.
		Assert.Equal(GameState.NULL, GlobalData.gameState);
		Assert.False(Playing(0));
		TestHost.Run("frames 40");
		Assert.Equal(GameState.HomePage, GlobalData.gameState);
		Assert.True(Active("HomePage"));
		Assert.True(Playing(0));
		// No hascreatename key was seeded, so the name prompt shows; DailyBonus stays hidden
		// because haspasstutorial0 is unset, as the next theory shows.
		Assert.True(Active("CreateName"));
		Assert.False(Active("DailyBonus"));
		Assert.Equal(GameData.currentMoney.ToString(), GameObject.Find("MoneyLabel").GetComponent<UILabel>().text);
		Assert.Equal(GameData.currentGold.ToString(), GameObject.Find("GoldLabel").GetComponent<UILabel>().text);
	}

	/// <summary>
	/// The bonus shows only when tutorial 0 is passed and the bonus has not been taken. currentDate
	/// is seeded as today so startup keeps hasgetbonus instead of clearing it, and hascreatename 1
	/// keeps the name prompt from showing.
	/// </summary>
	[Theory]
	[InlineData(0, 0, false)]
	[InlineData(1, 0, true)]
	[InlineData(1, 1, false)]
	public void DailyBonusOnlyAfterTutorialZeroWhileNotTakenToday(int passedTutorial, int taken, bool shown)
	{
		StartMenu(("currentDate", Today()), ("haspasstutorial0", passedTutorial), ("hasgetbonus", taken), ("hascreatename", 1));
		TestHost.Run("frames 40");

		Assert.Equal(shown, Active("DailyBonus"));
		Assert.False(Active("CreateName"));
	}

	[Fact]
	public void SetStateShowsOnePageAndThePopUpsTurnOnAndOff()
	{
		StartMenu();
		TestHost.Run("frames 40");
		MainMenuGameControl menu = MainMenuGameControl.instance;
		UIControlInMainMenu ui = UIControlInMainMenu.instance;

		menu.showGold();
		menu.showMoney();
		// setState records the page being left in previousState and hides the gold and money
		// panels that were opened just before.
		menu.setState(GameState.CareerUI);
		Assert.True(Active("Secondary"));
		Assert.False(Active("HomePage"));
		Assert.Equal(GameState.HomePage, GlobalData.previousState);
		Assert.False(ui.isShowGold || ui.isShowMoney);
		Assert.False(Active("Gold") || Active("Money"));

		// With false, previousState is left as it was, so it still reads HomePage; the next plain
		// setState then records QuickStart as the page left.
		menu.setState(GameState.QuickStart, false);
		Assert.True(Active("SelectTrack"));
		Assert.Equal(GameState.HomePage, GlobalData.previousState);
		menu.setState(GameState.SelectMoto);
		Assert.True(Active("SelectMoto"));
		Assert.False(Active("SelectTrack") || Active("Secondary"));
		Assert.Equal(GameState.QuickStart, GlobalData.previousState);

		menu.showAchievement();
		Assert.True(Active("Achievement") && ui.isShowAchievement);
		menu.showPopWindow();
		Assert.True(Active("PopWindow") && ui.isShowPopWindow);
		menu.hidePopWindow();
		Assert.False(Active("PopWindow") || ui.isShowPopWindow);
		// Going back to HomePage also closes the achievement panel opened on SelectMoto.
		menu.setState(GameState.HomePage);
		Assert.False(Active("Achievement"));
		// Each pop-up is a (name, show, hide) triple; show must activate the object found by that
		// name and hide must deactivate it again.
		foreach (var (name, show, hide) in new (string, Action, Action)[] {
			("DailyBonus", menu.showDailyBonus, menu.hideDailyBonus),
			("Sale", menu.showSale, menu.hideSale),
			("Setting", menu.showSetting, menu.hideSetting) })
		{
			show();
			Assert.True(Active(name));
			hide();
			Assert.False(Active(name));
		}
	}

	[Fact]
	public void ComingBackFromARaceRestoresTheSavedPageAndPlaysTheMenuMusic()
	{
		StartMenu();
		// The command reaches setState through the scene's MainMenuGameControl; the previousState
		// at that point is kept to compare after the round trip.
		TestHost.Run("frames 60", "send MainMenuGameControl setState QuickStart");
		GameState previous = GlobalData.previousState;
		// Both loads pass through the Loading scene, and 100 frames each is enough for the target
		// scene to arrive.
		TestHost.Run("call Loading.loadLevel Race", "frames 100", "call Loading.loadLevel MainMenu", "frames 100");

		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Active("SelectTrack"));
		Assert.False(Active("HomePage"));
		Assert.True(Playing((int)AudioType.Menu));
		// The return restores the page that was left, SelectTrack rather than HomePage, and leaves
		// previousState unchanged.
		Assert.Equal(previous, GlobalData.previousState);
	}

	[Fact]
	public void GameDataIsReadBackInANewRunAndMoneyFallsBackToPlayerPrefs()
	{
		// A wiped prefs file gives the starting balance of 10000 money and 0 gold.
		StartMenu();
		Assert.Equal(10000, GameData.currentMoney);
		Assert.Equal(0, GameData.currentGold);
		GameData.currentMoney = 1234;
		GameData.currentGold = 7;
		GameData.playerName = "Ann";
		GameData.hasCreateName = true;
		GameData.isLevelUnlock[4] = true;
		GameData.motoLevel[3] = 4;
		// saveAllData writes to PlayerPrefs in the same call, so money and gold can be read back
		// at once under their keys.
		GameData.saveAllData();
		Assert.Equal(1234, PlayerPrefs.GetInt("money"));
		Assert.Equal(7, PlayerPrefs.GetInt("gold"));

		// The in-memory values are spoiled here, so the asserts after the second boot can only
		// pass if those values are read back from the file.
		GameData.currentMoney = 0;
		GameData.playerName = "";
		GameData.isLevelUnlock[4] = false;
		// keepPrefs true skips DeleteAll, so this boot reads what saveAllData wrote; the saved
		// hasCreateName keeps the name prompt hidden.
		StartMenu(true);
		TestHost.Run("frames 40");

		Assert.Equal(1234, GameData.currentMoney);
		Assert.Equal(7, GameData.currentGold);
		Assert.Equal("Ann", GameData.playerName);
		Assert.True(GameData.isLevelUnlock[4]);
		Assert.Equal(4, GameData.motoLevel[3]);
		Assert.False(Active("CreateName"));
	}

	[Fact]
	public void LevelAndAchievementRowsAreParsedByTheirColumns()
	{
		StartMenu();

		LevelStruct normal = LevelData.getLevel(1);
		// Each race type fills only its own column: normal uses lapsInNormal 3, knock-out uses
		// timePerKnockOut 30 and time trail uses lapsInTimeTrail 2, with the other two columns
		// left at 0.
		Assert.Equal((0, 0, 3, 0, 0, 500, 1), (normal.trackID, normal.raceType, normal.lapsInNormal, normal.timePerKnockOut, normal.lapsInTimeTrail, normal.rewardMoney, normal.difficulty));
		LevelStruct knockOut = LevelData.getLevel(2);
		Assert.Equal((1, 0, 30, 0), (knockOut.raceType, knockOut.lapsInNormal, knockOut.timePerKnockOut, knockOut.lapsInTimeTrail));
		LevelStruct timeTrail = LevelData.getLevel(3);
		Assert.Equal((2, 0, 0, 2), (timeTrail.raceType, timeTrail.lapsInNormal, timeTrail.timePerKnockOut, timeTrail.lapsInTimeTrail));
		// levels[39] carries levelID 40, so level ids run one above the array index.
		Assert.Equal((40, 3, 3), (LevelData.levels[39].levelID, LevelData.levels[39].trackID, LevelData.levels[39].difficulty));

		AchievementStruct races = AchievementData.achievementItems[0];
		// num is the number of tiers. Item 0 has three tiers, with targets and rewards in matching
		// order, and item 3 (id 4) has a single tier.
		Assert.Equal(new[] { 5, 20, 50 }, races.achieveValue);
		Assert.Equal(new[] { 500, 1000, 2000 }, races.reward);
		Assert.Equal("Complete races", races.content);
		AchievementStruct colours = AchievementData.achievementItems[3];
		Assert.Equal((4, 1), (colours.id, colours.num));
		Assert.Equal(new[] { 4 }, colours.achieveValue);
		Assert.Equal(new[] { 10 }, colours.reward);
	}

	[Theory]
	[InlineData(PlayMethod.Normal, RaceType.Normal, "Obtain Top 3 to unlock the next level")]
	[InlineData(PlayMethod.KnockOut, RaceType.Normal, "Make sure you are not the last one at then end of timing")]
	[InlineData(PlayMethod.TimeTrail, RaceType.Normal, "Arrive the Checkpoint before time up")]
	[InlineData(PlayMethod.Normal, RaceType.KnockOut, null)]
	public void LoadingScreenShowsTheTrackPreviewAndTheRulesByPlayMethod(PlayMethod method, RaceType raceType, string rules)
	{
		StartMenu();
		// Track 3 gives the br01 preview at 377 by 211, whichever play method is chosen.
		GlobalData.currentTrackID = 3;
		GlobalData.currentPlayMethod = method;
		GlobalData.currentRaceType = raceType;
		// One frame after loadLevel the Loading scene is up and Race is not yet loaded, so the
		// preview and rules can still be read.
		TestHost.Run("call Loading.loadLevel Race", "frames 1");

		Assert.Equal("Loading", Application.loadedLevelName);
		UITexture track = GameObject.Find("TrackTexture").GetComponent<UITexture>();
		Assert.Equal(("br01", 377, 211), (track.mainTexture.name, track.width, track.height));
		Assert.True(Loading.showTrack);
		// The rules text depends on the play method when the race type is Normal; a KnockOut race
		// type hides the Description label.
		Assert.Equal(rules != null, Active("Description"));
		if (rules != null) Assert.Equal(rules, GameObject.Find("Description").GetComponent<UILabel>().text);
	}

	[Fact]
	public void LoadingBackToTheMenuShowsNoPreviewAndRisesToTheNextScene()
	{
		StartMenu();
		// Loading the menu itself shows neither the track preview nor the rules.
		TestHost.Run("frames 40", "call Loading.loadLevel MainMenu", "frames 1");

		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.False(Active("TrackTexture") || Active("Description"));
		int last = -1;
		// On each frame while Loading is up, progress must rise and the label must show it as a
		// percent; the loop ends when the next scene replaces Loading, and the last value seen
		// must be between 50 and 100.
		while (Application.loadedLevelName == "Loading")
		{
			Assert.True(Loading.progress > last);
			Assert.Equal(Loading.progress + "%", GameObject.Find("ProgressLabel").GetComponent<UILabel>().text);
			last = Loading.progress;
			TestHost.Run("frames 1");
		}
		Assert.InRange(last, 50, 100);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(MainMenuGameControl.instance);
	}

	[Fact]
	public void AudioFollowsTheSoundAndMusicSettings()
	{
		// ismusicon 0 keeps the menu music off at start; the flags set on GameData below take
		// effect on the next play call.
		StartMenu(("ismusicon", 0));
		TestHost.Run("frames 40");
		Assert.False(Playing(0));

		AudioController.instance.play(AudioType.Coin);
		Assert.True(Playing(1));
		GameData.isSoundOn = false;
		GameData.isMusicOn = true;
		// With sound off, Money on source 2 stays silent, while Menu on source 0 plays because
		// music is on.
		AudioController.instance.play(AudioType.Money);
		AudioController.instance.play(AudioType.Menu);
		Assert.False(Playing(2));
		Assert.True(Playing(0));
		// stopAll also stops the coin sound that started before the flags changed.
		AudioController.instance.stopAll();
		Assert.False(Playing(0) || Playing(1));
	}

	[Fact]
	public void PurchasesAreCreditedOnlyThroughOnPurcaseSuccessAndBillingIsUnpaid()
	{
		StartMenu();
		TestHost.Run("frames 40");
		// callBilling returns false for product 0 and for GOODS_COUNT, and neither call changes
		// the starting balances.
		Assert.False(Platform.callBilling(0));
		Assert.False(Platform.callBilling(Platform.GOODS_COUNT));
		Assert.Equal((10000, 0), (GameData.currentMoney, GameData.currentGold));

		// Sent as a command, product_3 credits no gold; the direct calls below update PlayerPrefs
		// and the labels within the same call, with no frame run between.
		TestHost.Run("send Platform onPurcaseSuccess product_3");
		Assert.Equal(0, GameData.currentGold);
		Assert.Equal(0, PlayerPrefs.GetInt("gold"));

		Platform billing = GameObject.Find("Platform").GetComponent<Platform>();
		billing.onPurcaseSuccess("product_1");
		// product_1 credits 50 gold, saves it, updates the label and plays the coin sound.
		Assert.Equal(50, PlayerPrefs.GetInt("gold"));
		Assert.Equal("50", GameObject.Find("GoldLabel").GetComponent<UILabel>().text);
		Assert.True(Playing((int)AudioType.Coin));
		// product_7 adds 5000 to the starting 10000 money; an unknown id then changes neither
		// balance.
		billing.onPurcaseSuccess("product_7");
		Assert.Equal(15000, PlayerPrefs.GetInt("money"));
		Assert.Equal("15000", GameObject.Find("MoneyLabel").GetComponent<UILabel>().text);
		billing.onPurcaseSuccess("unknown_product");
		Assert.Equal((15000, 50), (GameData.currentMoney, GameData.currentGold));

		// With the Sale panel open, product_13 adds 26000 (15000 to 41000), marks the sale bought
		// in memory and under hasbuysale, and closes the panel.
		MainMenuGameControl.instance.showSale();
		billing.onPurcaseSuccess("product_13");
		Assert.Equal(41000, PlayerPrefs.GetInt("money"));
		Assert.True(GameData.hasBuySale);
		Assert.Equal(1, PlayerPrefs.GetInt("hasbuysale"));
		Assert.False(Active("Sale"));
	}

	[Fact]
	public void VideoRewardPaysThePanelShownAndOpensThePopWindowOutsideTheTutorial()
	{
		StartMenu();
		TestHost.Run("frames 40");
		// While the money panel shows, a reward pays 100 money (10000 to 10100), disables the
		// money-panel and public buttons and opens the pop window flagged as a video reward.
		MainMenuGameControl.instance.showMoney();
		TestHost.Run("send Platform videoReward");
		Assert.Equal(10100, PlayerPrefs.GetInt("money"));
		Assert.All(UIMoney.instance.buttons, b => Assert.False(b.isEnabled));
		Assert.All(UIPublic.instance.buttons, b => Assert.False(b.isEnabled));
		Assert.True(Active("PopWindow"));
		Assert.True(UIControlInMainMenu.instance.isShowVideoReward);

		// Closing the pop window refreshes the money label, enables the buttons again and clears
		// the video-reward flag.
		TestHost.Run("send MainMenuGameControl hidePopWindow");
		Assert.Equal("10100", GameObject.Find("MoneyLabel").GetComponent<UILabel>().text);
		Assert.All(UIMoney.instance.buttons, b => Assert.True(b.isEnabled));
		Assert.All(UIPublic.instance.buttons, b => Assert.True(b.isEnabled));
		Assert.False(UIControlInMainMenu.instance.isShowVideoReward);

		// setState hides the panels, so showGold afterwards leaves the gold panel as the one
		// shown, and the reward then pays 1 gold instead of money.
		MainMenuGameControl.instance.setState(GameState.CareerUI);
		MainMenuGameControl.instance.showGold();
		TestHost.Run("send Platform videoReward");
		Assert.Equal((10100, 1), (GameData.currentMoney, GameData.currentGold));
	}

	[Fact]
	public void VideoRewardInTheTutorialGivesGoldOnTheMotoPageThenMoneyAfterSixVideos()
	{
		StartMenu();
		TestHost.Run("frames 40");
		// Inside the tutorial on SelectMoto, a reward pays 1 gold, enables btNext but not
		// buttons[1], and opens no pop window.
		TurtorialManager.instance.isInTurtorial = true;
		MainMenuGameControl.instance.setState(GameState.SelectMoto);
		TestHost.Run("send Platform videoReward");

		Assert.Equal(1, GameData.currentGold);
		Assert.Equal("1", GameObject.Find("GoldLabel").GetComponent<UILabel>().text);
		Assert.True(UISelectMoto.instance.btNext.isEnabled);
		Assert.False(UISelectMoto.instance.buttons[1].isEnabled);
		Assert.False(Active("PopWindow"));

		// A rewardVideoCount of 7 is past six videos, so the tutorial reward switches to 100 money
		// and gold stays at 1.
		GameData.rewardVideoCount = 7;
		TestHost.Run("send Platform videoReward");
		Assert.Equal((10100, 1), (GameData.currentMoney, GameData.currentGold));

		// setVideoButton 1 leaves canPressVedioReward false inside the tutorial and sets it true
		// outside.
		TestHost.Run("send Platform setVideoButton 1");
		Assert.False(GlobalData.canPressVedioReward);
		TurtorialManager.instance.isInTurtorial = false;
		TestHost.Run("send Platform setVideoButton 1");
		Assert.True(GlobalData.canPressVedioReward);
	}

	[Fact]
	public void LimitedTimeOfferCountsDownInRealTimeUntilCompleted()
	{
		StartMenu();
		// The offer starts at 86400 seconds and counts down as frames run; completing it makes the
		// remaining time read -1.
		Platform.startTimeLimitedOffer();
		Assert.Equal(86400, Platform.getRemainLimitedTime());
		TestHost.Run("frames 101");
		Assert.Equal(86397, Platform.getRemainLimitedTime());
		Platform.completeCurrentTimeLimitedOffer();
		Assert.Equal(-1, Platform.getRemainLimitedTime());
	}

	[Fact]
	public void PlayAnimationWhenPauseRunsAStateInRealTimeAndCallsItsEnd()
	{
		StartMenu();
		GameObject go = GameObject.Find("UI Root");
		// Adding the component must register it as the static instance.
		PlayAnimationWhenPause player = go.AddComponent<PlayAnimationWhenPause>();
		Assert.Same(player, PlayAnimationWhenPause.instance);
		Animation anim = SceneKit.Anim(go, "open", "spin");
		anim.enabled = false; // game time stands still, as while paused
		AnimationState open = anim["open"];
		AnimationState spin = anim["spin"];
		// Only spin loops; open plays once, so it can run out and call back.
		spin.wrapMode = WrapMode.Loop;
		TestHost.Run("frames 1");

		AnimationState ended = null;
		// open is started twice, first with a callback and then without one, and spin once. After
		// 25 frames open's time is about 0.5 even though the Animation is disabled. The second
		// call does not drop the callback, which still fires when open ends.
		player.playAnimation(open, s => ended = s);
		player.playAnimation(open);
		player.playAnimation(spin);
		TestHost.Run("frames 25");
		Assert.InRange(open.time, 0.49f, 0.51f);
		Assert.True(open.enabled);
		Assert.Null(ended);

		TestHost.Run("frames 30");
		Assert.Same(open, ended);
		// Once open has run out, its callback receives the state and its time, enabled flag and
		// weight are reset to 0, false and 0, while the looping spin keeps going past 1 second
		// until stopAnimation disables it.
		Assert.Equal((0f, false, 0f), (open.time, open.enabled, open.weight));
		Assert.True(spin.enabled && spin.time > 1);
		player.stopAnimation(spin);
		Assert.False(spin.enabled);
	}
}
