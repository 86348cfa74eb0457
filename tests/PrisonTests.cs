/*
 * Plays the prison level through TestHost commands, which are taps on named objects, drags from
 * one object onto another, typed text and frame counts, and checks the gadget list, the player
 * menu, the camera and the saved PlayerPrefs. A test starts either fresh with Fresh, which closes
 * the opening map, or with Resume. Resume writes the progress keys a game saves before booting:
 * the gadget number, whether it is used, a 44-character lever string and solved-puzzle flags.
 * Objects are found by name among all engine objects, and an object counts as lifted away when its
 * y position is above 50.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The prison level played by taps, drags and typed text through the scene the host builds; a
/// resumed run starts from the PlayerPrefs a game saves.
/// </summary>
public class PrisonTests
{
	/// <summary>
	/// Opens the map with the hint button, then presses go-there, giving each step frames to
	/// finish, so the camera reaches the current goal before a gadget is dragged onto it.
	/// </summary>
	static readonly string[] GoThere = { "tap HintButton", "frames 15", "tap GoThereButton", "frames 30" };

	/// <summary>
	/// Both are looked up again on each access, so they refer to the components of the scene most
	/// recently booted.
	/// </summary>
	static Pleyer_Menu_Prison Menu { get { return Object.FindObjectOfType<Pleyer_Menu_Prison>(); } }
	static GadgetsList_Prison List { get { return Object.FindObjectOfType<GadgetsList_Prison>(); } }
	static Transform Cam { get { return Camera.main.transform; } }
	/// <summary>
	/// Searches every engine object, so inactive objects such as a removed Magnet are found too,
	/// which GameObject.Find would not return.
	/// </summary>
	static Transform Find(string name) { return Engine.Objects.First(o => o.name == name).transform; }
	/// <summary>
	/// The tests treat a y above 50 as lifted out of the playing area, which is where taken and
	/// used items end up.
	/// </summary>
	static bool Up(string name) { return Find(name).position.y > 50; }
	/// <summary>
	/// Rest position of a gadget in the menu: five units in front of the menu plane along z.
	/// </summary>
	static Vector3 InMenu { get { return Menu.Menu_Plane.position - new Vector3(0, 0, 5); } }

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Positions match within 0.01 units, and the failure message shows both vectors.
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
	}

	/// <summary>A fresh start with the map closed.</summary>
	static void Fresh()
	{
		TestHost.Boot("Prison");
		// Ten frames let the opening map appear before its resume button is tapped.
		TestHost.Run("frames 10", "tap MapResumeButton");
	}

	/// <summary>A run resumed at the gadget given, used or only taken, with the keys given set to 1.</summary>
	static void Resume(int gadget, int used, string switches = null, params string[] keys)
	{
		PlayerPrefs.FilePath = TestHost.PrefsFile;
		PlayerPrefs.DeleteAll();
		// With FirstTaken set, the boot restores from these keys and does not open the map, as the
		// first test shows with Resume(0, 0).
		PlayerPrefs.SetInt("FirstTaken", 1);
		PlayerPrefs.SetInt("Gadget_number", gadget);
		PlayerPrefs.SetInt("Used", used);
		// Switches is written only when given, so null leaves every lever at its default.
		if (switches != null) PlayerPrefs.SetString("Switches", switches);
		foreach (string key in keys) PlayerPrefs.SetInt(key, 1);
		TestHost.Boot("Prison", true);
		TestHost.Run("frames 5");
	}

	static string Levers(params int[] on)
	{
		// Builds the 44-character lever string saved under Switches, one character per lever
		// index; Levers(0, 5) gives '1' at positions 0 and 5 and '0' at the other 42.
		return new string(Enumerable.Range(0, 44).Select(i => on.Contains(i) ? '1' : '0').ToArray());
	}

	[Fact]
	public void FreshStartOpensTheMapOnTheMagnet()
	{
		TestHost.Boot("Prison");
		TestHost.Run("frames 10");
		// A fresh boot pauses with the map open on gadget 0 and the camera held still.
		Assert.True(Menu.Map.activeSelf);
		Assert.True(Menu.MapGadgets[0].activeSelf);
		Assert.Equal("Need to find : magnet", Menu.MapNeedToFind.text);
		Assert.True(Menu.SetPause);
		Assert.False(Menu.Cam.MovingCamera);

		TestHost.Run("tap MapResumeButton");
		Assert.False(Menu.Map.activeSelf);
		Assert.False(Menu.MapGadgets[0].activeSelf);
		Assert.False(Menu.SetPause);
		Assert.True(Menu.Cam.MovingCamera);
		Assert.True(Menu.HintButton.activeSelf);

		Resume(0, 0);
		Assert.False(Menu.Map.activeSelf);
	}

	[Fact]
	public void GadgetIsTakenPutInTheMenuAndUsedOnItsTargetOrSnapsBack()
	{
		Fresh();
		Vector3 view = Cam.position;
		// Tapping a scale plane moves the camera onto it over 100 frames and shows the back button
		// in place of the hint button.
		TestHost.Run("tap ScaleMagnet", "frames 100");
		Near(Find("ScaleMagnet").position, Cam.position);
		Assert.True(Menu.Scaling);
		Assert.True(Menu.BackButton.gameObject.activeSelf);
		Assert.False(Menu.HintButton.activeSelf);

		// Taking the magnet lifts it, names it in the list and saves Gadget_number 0 and
		// FirstTaken 1.
		TestHost.Run("tap Magnet");
		Assert.True(Menu.Showing);
		Assert.True(Up("Magnet"));
		Assert.Equal("magnet", List.GadgetName.text);
		Assert.Equal(0, PlayerPrefs.GetInt("Gadget_number"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTaken"));

		// Tapping the gadget plane puts the gadget into the menu and returns the camera to its
		// view from before the zoom; Used stays 0 until the gadget is applied.
		TestHost.Run("tap FirstGadgetPlane", "frames 100");
		Assert.False(Menu.Showing);
		Near(InMenu, Find("Menu_Magnet").position);
		Assert.Equal(0, PlayerPrefs.GetInt("Used"));
		Assert.False(Menu.Scaling);
		Near(view, Cam.position);
		Assert.True(Menu.HintButton.activeSelf);

		// Dropped on a wrong object, the gadget snaps back to its menu slot. Dropped on its event
		// target, it is used and saved as Used 1, and both the gadget and the target are lifted
		// while AfterEvent0 and Key stay in place.
		TestHost.Run("drag Menu_Magnet Lever0");
		Near(InMenu, Find("Menu_Magnet").position);
		Assert.False(List.Gadget[0].GadgetUsed);
		Assert.True(Find("ScalePlane0").gameObject.activeSelf);

		TestHost.Run("drag Menu_Magnet Event0");
		Assert.True(List.Gadget[0].GadgetUsed);
		Assert.Equal(1, PlayerPrefs.GetInt("Used"));
		Assert.True(Up("Menu_Magnet"));
		Assert.True(Up("Event0"));
		Assert.False(Up("AfterEvent0"));
		Assert.False(Up("Key"));
		Assert.True(Find("ScalePlane0").gameObject.activeSelf);
	}

	[Fact]
	public void NailAndSmallKeyOpenTheirLeversDoors()
	{
		// Gadget 3 turns on lever 4 and gadget 4 turns on lever 9, each opening the door with the
		// same number.
		Resume(3, 0);
		TestHost.Run(GoThere);
		TestHost.Run("drag Menu_Nail Event3");
		Assert.True(List.Gadget[3].GadgetUsed);
		Assert.True(List.Switches[4].SwitchOnOF);
		Assert.True(Find("Door4").animation.IsPlaying("open"));

		Resume(4, 0);
		TestHost.Run(GoThere);
		TestHost.Run("drag Menu_SmallKey Event4");
		Assert.True(List.Switches[9].SwitchOnOF);
		Assert.True(Find("Door9").animation.IsPlaying("open"));
	}

	[Fact]
	public void ResumedRunRestoresGadgetsLeversCodeBarsAndPassword()
	{
		Resume(7, 1, Levers(0, 5), "CodeBarsOk", "PasswordBrocken");
		// Resuming at gadget 7, already used, removes the magnet and its target and lifts the
		// events of gadgets 1 and 3 to 7 while their AfterEvent objects stay; Card stays and
		// WeightPlate is lifted.
		Assert.Equal(7, Menu.Gadget_Number);
		Assert.False(Find("Magnet").gameObject.activeSelf);
		Assert.False(Find("Event0").gameObject.activeSelf);
		foreach (int i in new[] { 1, 3, 4, 5, 6, 7 })
		{
			Assert.True(Up("Event" + i));
			Assert.False(Up("AfterEvent" + i));
		}
		Assert.True(List.Gadget[7].GadgetUsed);
		Assert.False(Up("Card"));
		Assert.True(Up("WeightPlate"));

		// Each restored lever moves its own lamps.
		foreach (int i in new[] { 0, 5 })
		{
			Assert.True(List.Switches[i].SwitchOnOF);
			Assert.True(Up("LampOff" + i));
			Assert.False(Up("LampOn" + i));
		}
		// A lever left at '0' stays off, and its off-lamp stays down.
		Assert.False(List.Switches[1].SwitchOnOF);
		Assert.False(Up("LampOff1"));

		// The saved flags restore the code bars to their solved digits with the code door opening,
		// and the password monitor to its broken state showing the exit code.
		Assert.Equal("57291", string.Concat(List.CodeBarText.Select(t => t.text)));
		Assert.True(Menu.CodeBarsOpen);
		Assert.True(List.CodeDoorAnimation.isPlaying);
		Assert.True(Menu.PassworBrocken);
		Assert.True(List.MonitorWithExitCode.activeSelf);
		Assert.False(List.MonitorPasswording.activeSelf);
		Assert.False(Up("ExitCodePlane"));
	}

	[Fact]
	public void LeverOnOffIsSavedAndATapWhileItMovesChangesNothing()
	{
		Fresh();
		// The first tap turns lever 0 on and saves the string at once; a second tap while the
		// lever still moves is ignored.
		TestHost.Run("tap Lever0");
		Assert.True(List.Switches[0].SwitchOnOF);
		Assert.Equal(Levers(0), PlayerPrefs.GetString("Switches"));
		Assert.False(Up("LampOn0"));
		Assert.True(List.Switches[0].SwitchSound.isPlaying);

		TestHost.Run("tap Lever0");
		Assert.True(List.Switches[0].SwitchOnOF);
		Assert.Equal(Levers(0), PlayerPrefs.GetString("Switches"));
		Assert.False(Up("LampOn0"));

		// After 60 frames the lever takes taps again, so this tap turns it off, saves all zeros,
		// lifts LampOn0 and plays the close animation.
		TestHost.Run("frames 60", "tap Lever0");
		Assert.False(List.Switches[0].SwitchOnOF);
		Assert.Equal(Levers(), PlayerPrefs.GetString("Switches"));
		Assert.True(Up("LampOn0"));
		Assert.True(Find("Lever0").animation.IsPlaying("close"));
	}

	[Fact]
	public void CodeBars57291OpenTheCodeDoor()
	{
		Resume(13, 1);
		TestHost.Run(GoThere);
		// Eleven taps take the last digit past 9 back to 0, then to 1.
		int[] taps = { 5, 7, 2, 8, 11 };
		// Bars are tapped from last to first, taps[bar] times each, and every tap adds one to that
		// bar's digit starting from 0.
		for (int bar = 4; bar >= 0; bar--)
			for (int i = 0; i < taps[bar]; i++) TestHost.Run("tap CodeBar" + bar);
		// Bar 3 got 8 taps, one short of 9, so 57281 neither opens the door nor saves CodeBarsOk.
		Assert.Equal("57281", string.Concat(List.CodeBarText.Select(t => t.text)));
		Assert.False(Menu.CodeBarsOpen);
		Assert.False(PlayerPrefs.HasKey("CodeBarsOk"));

		// One more tap takes bar 3 to 9, making 57291, which opens the door within the same tap
		// and saves CodeBarsOk 1.
		TestHost.Run("tap CodeBar3");
		Assert.True(Menu.CodeBarsOpen);
		Assert.Equal(1, PlayerPrefs.GetInt("CodeBarsOk"));
		Assert.True(List.CodeDoorAnimation.isPlaying);
		Assert.True(List.CodeDoorAudio.isPlaying);
	}

	[Fact]
	public void PasswordFieldColoursLettersAndEscape3dShowsTheExitCode()
	{
		Resume(14, 1, Levers(43));
		Assert.False(Up("MonitorInsertCode"));
		TestHost.Run(GoThere);
		// Typing puts one letter on each password text and gives each letter a material of its
		// own; sxc gets ArrMaterial 1, 0 and 2 and leaves the password unbroken.
		TestHost.Run("tap MonitorInsertCode", "type sxc");
		Assert.Equal("sxc", string.Concat(Menu.PasswordTexts.Select(t => t.text)));
		Assert.Same(Menu.ArrMaterial[1], Menu.PasswordTexts[0].renderer.sharedMaterial);
		Assert.Same(Menu.ArrMaterial[0], Menu.PasswordTexts[1].renderer.sharedMaterial);
		Assert.Same(Menu.ArrMaterial[2], Menu.PasswordTexts[2].renderer.sharedMaterial);
		Assert.False(Menu.PassworBrocken);

		// A new resume clears the earlier typing before escape3d is typed.
		Resume(14, 1, Levers(43));
		TestHost.Run(GoThere);
		TestHost.Run("tap MonitorInsertCode", "type escape3d");
		// escape3d closes the text input, saves PasswordBrocken 1, swaps the monitors and puts the
		// first titanium code on the exit code plane.
		Assert.False(Menu.GUIStringOn);
		Assert.True(Menu.PassworBrocken);
		Assert.Equal(1, PlayerPrefs.GetInt("PasswordBrocken"));
		Assert.False(List.MonitorPasswording.activeSelf);
		Assert.True(List.MonitorWithExitCode.activeSelf);
		Assert.False(Up("ExitCodePlane"));
		Assert.Equal(List.TitaniumCode[0], Find("ExitCodePlane").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void MapNamesTheNextGoalAndGoThereMovesTheCameraThere()
	{
		Resume(5, 0);
		// With gadget 5 not yet used, the map marks event 5 and names the lockpick task.
		TestHost.Run("tap HintButton", "frames 15");
		Assert.True(Menu.Map.activeSelf);
		Assert.True(Menu.MapEvents[5].activeSelf);
		Assert.Equal("use the lockpick to open some door", Menu.MapNeedToFind.text);

		// Go-there moves the camera and its scale pivot to viewpoint 1, turns it to face Event5
		// and match Cam.Tmp, hides arrow 1 and shows arrow 12.
		TestHost.Run("tap GoThereButton", "frames 30");
		Assert.False(Menu.Map.activeSelf);
		Near(Menu.ArrPointofChangaPosition[1], Cam.position);
		Near(Cam.position, Menu.Cam.ScalePivot.position);
		Assert.True(Vector3.Angle(Cam.forward, Find("Event5").position - Cam.position) < 0.5f);
		Assert.True(Quaternion.Angle(Cam.rotation, Menu.Cam.Tmp.rotation) < 0.5f);
		Assert.False(Menu.ArrOfArrows[1].activeSelf);
		Assert.True(Menu.ArrOfArrows[12].activeSelf);

		// A used gadget names the next one, after the code bars for gadget 13.
		Resume(13, 1);
		TestHost.Run("tap HintButton", "frames 15");
		Assert.True(Menu.MapCodeBar.activeSelf);
		Assert.Equal("Need to find :  numbers", Menu.MapNeedToFind.text);
		// Once CodeBarsOk is saved, the next goal moves on to gadget 14.
		Resume(13, 1, null, "CodeBarsOk");
		TestHost.Run("tap HintButton", "frames 15");
		Assert.True(Menu.MapGadgets[14].activeSelf);
		Assert.Equal("Need to find : blue wire", Menu.MapNeedToFind.text);
	}

	[Fact]
	public void ViewpointArrowMovesTheCameraKeepingItsRotation()
	{
		Fresh();
		Quaternion rotation = Cam.rotation;
		// A viewpoint arrow moves the camera and its pivot to the matching point without turning
		// it, and swaps that arrow for arrow 12.
		TestHost.Run("tap Arrow2");
		Near(Menu.ArrPointofChangaPosition[2], Cam.position);
		Near(Cam.position, Menu.Cam.ScalePivot.position);
		Assert.True(Quaternion.Angle(rotation, Cam.rotation) < 0.1f);
		Assert.False(Menu.ArrOfArrows[2].activeSelf);
		Assert.True(Menu.ArrOfArrows[12].activeSelf);
	}

	[Fact]
	public void PauseMenuResumesAndTurnsTheSoundOffAndOn()
	{
		Fresh();
		TestHost.Run("tap PauseButton");
		Assert.True(Menu.SetPause);
		Assert.True(Menu.PauseObject.activeSelf);
		Assert.False(Menu.PauseButton.activeSelf);
		Assert.False(Menu.HintButton.activeSelf);

		// Each tap toggles both the label and the listener volume, between 0 and 1.
		TestHost.Run("tap SoundOffButton");
		Assert.Equal("sound:off", Menu.SoundText.text);
		Assert.Equal(0, AudioListener.volume);
		TestHost.Run("tap SoundOffButton");
		Assert.Equal("sound:on", Menu.SoundText.text);
		Assert.Equal(1, AudioListener.volume);

		TestHost.Run("tap ResumeButton");
		Assert.False(Menu.SetPause);
		Assert.False(Menu.PauseObject.activeSelf);
		Assert.True(Menu.PauseButton.activeSelf);
		Assert.True(Menu.HintButton.activeSelf);
	}

	[Fact]
	public void RestartWipesTheProgressAndReloadsTheLevel()
	{
		Resume(7, 1, Levers(0), "CodeBarsOk", "PasswordBrocken");
		// Restart deletes the saved progress keys, so Used reads as 0, and reloads the level
		// unpaused at gadget 0 with the first items back in place.
		TestHost.Run("tap PauseButton", "tap RestartButton", "frames 5");
		foreach (string key in new[] { "Switches", "Gadget_number", "CodeBarsOk", "PasswordBrocken" })
			Assert.False(PlayerPrefs.HasKey(key), key);
		Assert.Equal(0, PlayerPrefs.GetInt("Used"));
		Assert.Equal(0, Menu.Gadget_Number);
		Assert.False(Menu.SetPause);
		Assert.True(Find("Magnet").gameObject.activeSelf);
		Assert.True(Up("Card"));
		Assert.False(List.Switches[0].SwitchOnOF);
	}

	[Fact]
	public void MainMenuLeavesUpToGadget10AndShowsTheGameOverPanelPast()
	{
		// At gadget 10 the main-menu button leaves the same Prison scene and menu component in
		// place with no game-over panel; at 11 the panel shows within the same tap.
		Resume(10, 0);
		Pleyer_Menu_Prison menu = Menu;
		TestHost.Run("tap PauseButton", "tap PauseToMainMenuButton", "frames 2");
		Assert.Equal("Prison", Application.loadedLevelName);
		Assert.Same(menu, Menu);
		Assert.False(Find("GameOverScreen").gameObject.activeSelf);

		Resume(11, 0);
		TestHost.Run("tap PauseButton", "tap PauseToMainMenuButton");
		Assert.True(Find("GameOverScreen").gameObject.activeSelf);
	}

	[Fact]
	public void SharpPlateCutsThePillowAndTheDuvet()
	{
		Resume(10, 0);
		TestHost.Run(GoThere);
		Vector3 duvet = Find("Duvet").position;
		// The first use of the sharp plate cuts the pillow: its renderer turns off, a cut copy is
		// parented under it and the plate returns to the menu.
		TestHost.Run("drag Menu_SharpPlate Pillow");
		Transform pillow = Find("Pillow");
		Assert.False(pillow.renderer.enabled);
		Assert.Equal("PillowCut(Clone)", pillow.GetChild(0).name);
		Assert.True(List.PillowCutAudio.isPlaying);
		Near(InMenu, Find("Menu_SharpPlate").position);
		Assert.True(List.ScalePlanesPilows.activeSelf);

		// The first drop on Event10 replaces the duvet with a cut copy at the same spot but does
		// not use the gadget; the second drop uses it.
		TestHost.Run("drag Menu_SharpPlate Event10");
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Duvet");
		Near(duvet, Find("DuvetCut(Clone)").position);
		Assert.False(List.Gadget[10].GadgetUsed);

		TestHost.Run("drag Menu_SharpPlate Event10");
		Assert.True(List.Gadget[10].GadgetUsed);
		Assert.False(Up("Screwdriver"));
	}

	[Fact]
	public void TitaniumKeypadTakesItsCodeAndUsesTheKey()
	{
		Resume(14, 1, null, "PasswordBrocken");
		TestHost.Run(GoThere);
		// Taking the titanium key opens its keypad and hides the gadget view. Each digit shows as
		// it is typed, and after C the digits 4712 give Right !, which uses gadget 15 and lifts
		// the key while the rope stays.
		TestHost.Run("tap ScalePlane14", "frames 100", "tap TitaniumKey", "frames 15");
		Assert.True(List.TitaniumMenu.activeSelf);
		Assert.True(Menu.SetTitan);
		Assert.False(Menu.Showing);
		Assert.False(Up("TitaniumKey"));

		TestHost.Run("tap 1");
		Assert.Equal("1", List.Titaniumtext.text);
		TestHost.Run("tap C", "tap 4", "tap 7", "tap 1", "tap 2");
		Assert.Equal("Right !", List.Titaniumtext.text);
		Assert.True(List.Gadget[15].GadgetUsed);
		Assert.True(Up("TitaniumKey"));
		Assert.False(Up("Rope"));

		// Thirty frames later the keypad closes, and the back button then returns the camera to
		// viewpoint 2.
		TestHost.Run("frames 30");
		Assert.False(List.TitaniumMenu.activeSelf);
		Assert.False(Menu.SetTitan);
		Assert.True(Menu.BackButton.gameObject.activeSelf);

		TestHost.Run("tap BackButton", "frames 100");
		Assert.False(Menu.Scaling);
		Near(Menu.ArrPointofChangaPosition[2], Cam.position);
		Assert.True(Menu.HintButton.activeSelf);
	}

	[Fact]
	public void LastGadgetPlaysTheEnding()
	{
		Resume(16, 0);
		TestHost.Run(GoThere);
		// Using the rope pauses the game, freezes the camera and saves WasInPrison 1.
		TestHost.Run("drag Menu_Rope Event16");
		Assert.True(Menu.SetPause);
		Assert.False(Menu.Cam.MovingCamera);
		Assert.Equal(1, PlayerPrefs.GetInt("WasInPrison"));

		TestHost.Run("frames 50");
		Assert.False(Menu.PauseButton.activeSelf);
		Assert.False(Menu.HintButton.activeSelf);
		int frames = 0;
		while (!List.DoorAnimation.isPlaying && frames++ < 100) TestHost.Run("frames 1");
		Assert.True(List.DoorAnimation.isPlaying);
		// The door opens once the camera faces it, within 1 degree.
		Assert.True(Quaternion.Angle(Quaternion.Euler(List.EndAngle), Cam.rotation) < 1);

		// Gadget_number is deleted within 100 frames, and the congratulation screen shows within
		// 150 more.
		TestHost.Run("frames 100");
		Assert.False(PlayerPrefs.HasKey("Gadget_number"));
		Assert.False(List.CongratulationScreen.activeSelf);
		TestHost.Run("frames 150");
		Assert.True(List.CongratulationScreen.activeSelf);

		// Resumed on the last gadget used: the ending again, and once seen, the next level.
		Resume(16, 1);
		// A resumed, used last gadget puts the camera at viewpoint 7 and plays the ending again;
		// with WasInPrison saved, the level at index 9 loads instead.
		Near(Menu.ArrPointofChangaPosition[7], Cam.position);
		TestHost.Run("frames 300");
		Assert.True(List.CongratulationScreen.activeSelf);
		Resume(16, 1, null, "WasInPrison");
		TestHost.Run("frames 300");
		Assert.Equal(9, Application.loadedLevel);
	}
}
