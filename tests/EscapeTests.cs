/*
 * Plays Level_A1, and the levels reached from it, as text steps given to TestHost after
 * TestHost.Boot, then checks the result through Pleyer_Menu, GadgetsList, the main camera and
 * objects looked up by name. The step arrays cut Level_A1's solution into pieces that only work in
 * their listed order, since each needs the state the one before leaves; a test plays as many
 * pieces as it needs and then probes one mechanic. Most checks are positions compared with a
 * tolerance, and objects taken or used are recognised by where they have moved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The escape levels (Level_A1 … Level_A5) played by taps and drags through the scene the host builds.
/// </summary>
public class EscapeTests
{
	// The steps of Level_A1, in play order; each test plays the ones it needs.
	static readonly string[] TakeScrewdriver = { "tap TablePlane", "frames 60", "tap Screwdriver", "tap Table", "frames 60" };
	static readonly string[] OpenVent = { "drag ScrewdriverIcon Vent" };
	static readonly string[] OpenKeypad = { "tap VentPlane", "frames 60", "tap TitaniumKey", "frames 15" };
	/// <summary>
	/// Taps the code 1, 2, 3, 4, which shows "Right !"; after 30 frames the keypad closes and the
	/// back button returns.
	/// </summary>
	static readonly string[] EnterTitanium = { "tap 1", "tap 2", "tap 3", "tap 4", "frames 30", "tap BackButton", "frames 60" };
	/// <summary>
	/// Each tap adds one to a digit that starts at 0, so one, two and three taps set the code to 1,
	/// 2, 3.
	/// </summary>
	static readonly string[] OpenChest = { "tap Code", "tap CodeText1", "tap CodeText2", "tap CodeText2", "tap CodeText3", "tap CodeText3", "tap CodeText3" };
	static readonly string[] TakeCrowbar = { "tap ChestPlane", "frames 60", "tap Crowbar", "tap ChestOpen", "frames 60", "tap ArrowRight" };
	static readonly string[] OpenDoor = { "drag CrowbarIcon Grate", "tap GratePlane", "frames 60", "tap Lever", "tap Drawer",
		"tap DoorKey", "tap DrawerOpen", "frames 60", "drag DoorKeyIcon DoorLock" };

	/// <summary>
	/// Looked up on every use rather than cached, so after a level load these reach the new scene's
	/// objects.
	/// </summary>
	static Pleyer_Menu Menu { get { return Object.FindObjectOfType<Pleyer_Menu>(); } }
	static GadgetsList List { get { return Object.FindObjectOfType<GadgetsList>(); } }
	static Transform Cam { get { return Camera.main.transform; } }
	/// <summary>
	/// Also finds inactive objects, which the check on ScrewdriverShow relies on; First throws when
	/// no object has the name, failing the test.
	/// </summary>
	static Transform Find(string name) { return Engine.Objects.First(o => o.name == name).transform; }

	static void Near(Vector3 expected, Vector3 actual)
	{
		// The message prints one decimal, so two positions can print alike yet differ by more than
		// 0.01.
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
	}

	static void Play(params string[][] steps)
	{
		foreach (string[] step in steps) TestHost.Run(step);
	}

	/// <summary>
	/// Where an icon rests in the gadget menu: Menu_Plane's position moved 5 back along z.
	/// </summary>
	static Vector3 InMenu { get { return Find("Menu_Plane").position - new Vector3(0, 0, 5); } }

	[Fact]
	public void ScalePlaneZoomsInAndBackButtonZoomsOut()
	{
		TestHost.Boot("Level_A1");
		Vector3 start = Cam.position;
		TestHost.Run("tap TablePlane", "frames 60");
		Near(Find("TablePlane").position, Cam.position);
		Assert.True(Menu.Scaling);
		Assert.True(Menu.BackButton.gameObject.activeSelf);
		// While zoomed, the hint button is hidden and the back button shown.
		Assert.False(Menu.HintButton.activeSelf);

		TestHost.Run("tap BackButton", "frames 60");
		Near(start, Cam.position);
		Assert.False(Menu.Scaling);
		Assert.False(Menu.BackButton.gameObject.activeSelf);
		Assert.True(Menu.HintButton.activeSelf);
	}

	[Fact]
	public void GadgetTakenWhileZoomedShowsCloseUpThenGoesToMenu()
	{
		TestHost.Boot("Level_A1");
		TestHost.Run("tap TablePlane", "frames 60", "tap Screwdriver");
		Assert.True(Menu.Showing);
		// The taken screwdriver is expected at y 101, lifted by 100 in y, while its close-up
		// plays.
		Near(new Vector3(-3, 101, 4.5f), Find("Screwdriver").position);
		Assert.True(Find("ScrewdriverShow").animation.isPlaying);
		Assert.True(List.GadgetName.gameObject.activeSelf);
		Assert.Equal("Screwdriver", List.GadgetName.text);

		TestHost.Run("tap Table");
		Assert.False(Menu.Showing);
		Assert.False(List.GadgetName.gameObject.activeSelf);
		Assert.False(Find("ScrewdriverShow").gameObject.activeSelf);
		Assert.True(List.TakeGadgetAudio.isPlaying);
		Near(InMenu, Find("ScrewdriverIcon").position);
		TestHost.Run("frames 60");
		Assert.False(Menu.Scaling);
	}

	[Fact]
	public void DraggedGadgetIsUsedOnItsTargetAndSnapsBackElsewhere()
	{
		TestHost.Boot("Level_A1");
		Play(TakeScrewdriver);
		// A drop on something other than the gadget's target sends the icon back to the menu and
		// leaves the vent closed.
		TestHost.Run("drag ScrewdriverIcon NorthWall");
		Near(InMenu, Find("ScrewdriverIcon").position);
		Assert.True(Find("VentPlane").gameObject.activeSelf);

		TestHost.Run("drag ScrewdriverIcon Vent");
		// A used icon is expected far out of view, above y 900.
		Assert.True(Find("ScrewdriverIcon").position.y > 900);
		Near(new Vector3(-1, 102.5f, 5), Find("Vent").position);
		Near(new Vector3(-1, 2.5f, 5.05f), Find("VentOpen").position);
		Near(new Vector3(-1, 2.4f, 4.9f), Find("TitaniumKey").position);
		Assert.True(Find("VentPlane").gameObject.activeSelf);
	}

	[Fact]
	public void CodeDigitsWrapAndTheRightCodeOpensTheChest()
	{
		TestHost.Boot("Level_A1");
		Play(TakeScrewdriver, OpenVent, OpenKeypad, EnterTitanium);
		Vector3 plane = List.CodePlane.position;
		TestHost.Run("tap Code");
		Assert.True(Menu.Coding);
		Assert.False(Menu.PauseButton.activeSelf);
		// While coding, the code plane moves 1000 down in y.
		Near(plane - new Vector3(0, 1000, 0), List.CodePlane.position);

		// Nine taps from 0 give "9"; the tenth wraps the digit to "0".
		for (int i = 0; i < 9; i++) TestHost.Run("tap CodeText1");
		Assert.Equal("9", List.CodeText[0].text);
		Assert.True(List.CodeClickAudio.isPlaying);
		TestHost.Run("tap CodeText1");
		Assert.Equal("0", List.CodeText[0].text);

		// "tap Code" is left out because coding is already on; the first digit is back at 0, so
		// the rest still set 1, 2, 3.
		Play(OpenChest.Skip(1).ToArray());
		Assert.False(Menu.Coding);
		Assert.True(Menu.PauseButton.activeSelf);
		Near(plane, List.CodePlane.position);
		Near(new Vector3(1, 200.6f, 4.9f), Find("Code").position);
		Near(new Vector3(1, 0.6f, 4.9f), Find("ChestOpen").position);
		Near(new Vector3(1, 0.85f, 4.9f), Find("Crowbar").position);
	}

	[Fact]
	public void LeverTurnsOnAndOffMovingItsEvent()
	{
		TestHost.Boot("Level_A1");
		// ArrowRight turns the camera away from its first position, toward the grate.
		TestHost.Run("tap ArrowRight");
		Assert.False(Menu.Cam.FirstPos);
		TestHost.Run("tap GratePlane", "frames 60", "tap Lever");
		Assert.True(List.Switches[0].SwitchOnOF);
		Assert.True(List.Switches[0].SwitchSound.isPlaying);
		Assert.True(Find("Lever").animation.IsPlaying("open"));
		Near(new Vector3(4.8f, 101, 1), Find("Bars").position);
		Near(new Vector3(4.8f, 1.9f, 1), Find("BarsOpen").position);

		// A tap while the lever still moves changes nothing.
		TestHost.Run("tap Lever");
		Assert.True(List.Switches[0].SwitchOnOF);

		// Once the 60 frames let the open animation end, the next tap turns the lever off and
		// moves the bars back.
		TestHost.Run("frames 60", "tap Lever");
		Assert.False(List.Switches[0].SwitchOnOF);
		Assert.True(Find("Lever").animation.IsPlaying("close"));
		Near(new Vector3(4.8f, 1, 1), Find("Bars").position);
		Near(new Vector3(4.8f, 101.9f, 1), Find("BarsOpen").position);
	}

	[Fact]
	public void PauseMenuResumesTogglesSoundAndStaysForMainMenu()
	{
		TestHost.Boot("Level_A1");
		// AudioListener.volume is static, so it is set first to give the sound label a known
		// start.
		AudioListener.volume = 1;
		TestHost.Run("tap PauseButton");
		Assert.True(Menu.SetPause);
		Assert.True(Menu.PauseObject.activeSelf);
		Assert.False(Menu.HintButton.activeSelf);
		Assert.Equal("sound:on", Menu.SoundText.text);

		TestHost.Run("tap SoundOffButton");
		Assert.Equal("sound:off", Menu.SoundText.text);
		Assert.Equal(0, AudioListener.volume);
		TestHost.Run("tap ResumeButton");
		Assert.False(Menu.SetPause);
		Assert.False(Menu.PauseObject.activeSelf);
		Assert.True(Menu.PauseButton.activeSelf);
		Assert.True(Menu.HintButton.activeSelf);

		// Pausing again reads the label from the volume.
		TestHost.Run("tap PauseButton");
		Assert.Equal("sound:off", Menu.SoundText.text);
		TestHost.Run("tap SoundOffButton");
		Assert.Equal("sound:on", Menu.SoundText.text);
		Assert.Equal(1, AudioListener.volume);

		// "main" is not in this build: the level stays, unpaused.
		Pleyer_Menu before = Menu;
		// The 5 frames give any load time to happen; Assert.Same then shows the scene was not
		// reloaded.
		TestHost.Run("tap PauseToMainMenuButton", "frames 5");
		Assert.Equal("Level_A1", Application.loadedLevelName);
		Assert.Same(before, Menu);
		Assert.False(Menu.SetPause);
	}

	[Fact]
	public void HintButtonZoomsToTheNextStepAndPointsTheArrowThere()
	{
		TestHost.Boot("Level_A1");
		TestHost.Run("tap HintButton", "frames 60");
		Near(Find("TablePlane").position, Cam.position);
		AssertArrowOn(Find("Screwdriver").position + new Vector3(0, 0.2f, 0));

		// Once the first gadget is taken, the hint goes where it is used, and points at what follows.
		TestHost.Run("tap BackButton", "frames 60");
		Play(TakeScrewdriver);
		TestHost.Run("tap HintButton", "frames 60");
		Near(Find("VentPlane").position, Cam.position);
		// -99.8 combines a drop of 100 in y with the same 0.2 lift as the screwdriver hint: a key
		// at y 102.4 gives a target at y 2.6.
		AssertArrowOn(Find("TitaniumKey").position + new Vector3(0, -99.8f, 0));
	}

	static void AssertArrowOn(Vector3 world)
	{
		Assert.True(Menu.HintArrow.activeSelf);
		Assert.False(Menu.Cam.hint);
		// The arrow is drawn by the other camera, so both points are turned into screen pixels and
		// must lie within 1 pixel; the conversion to Vector2 drops depth.
		Camera gui = Camera.allCameras.First(c => c != Camera.main);
		Vector3 arrow = gui.WorldToScreenPoint(Menu.HintArrow.transform.position);
		Vector3 target = Camera.main.WorldToScreenPoint(world);
		Assert.True(Vector2.Distance(arrow, target) < 1, "arrow at " + arrow + ", target at " + target);
	}

	[Fact]
	public void TitaniumKeypadTakesItsCodeWithTheHighlightInFront()
	{
		TestHost.Boot("Level_A1");
		Play(TakeScrewdriver, OpenVent, OpenKeypad);
		Assert.True(Menu.SetTitan);
		Assert.True(List.TitaniumMenu.activeSelf);

		TestHost.Run("tap 5");
		Assert.Equal("5", List.Titaniumtext.text);
		// The highlight moves to 0.5 in front of the tapped key along z, but is inactive after the
		// tap.
		Near(Find("5").position - new Vector3(0, 0, 0.5f), List.TitaniumActive.transform.position);
		Assert.False(List.TitaniumActive.activeSelf);
		// C clears the entry before the right code is typed.
		TestHost.Run("tap C", "tap 1", "tap 2", "tap 3", "tap 4");
		Assert.Equal("Right !", List.Titaniumtext.text);
		Near(new Vector3(-1, 102.4f, 4.9f), Find("TitaniumKey").position);
		Near(new Vector3(1, 102.5f, 5), Find("Safe").position);
		Near(new Vector3(1, 0.6f, 4.9f), Find("Code").position);

		TestHost.Run("frames 30");
		Assert.False(Menu.SetTitan);
		Assert.False(List.TitaniumMenu.activeSelf);
		Assert.True(Menu.BackButton.gameObject.activeSelf);
	}

	[Fact]
	public void TitaniumLevel5LoadsLevelA5AndItsFlagStartsLevelA2WithTheCrowbar()
	{
		TestHost.Boot("Level_A1");
		Play(TakeScrewdriver, OpenVent, OpenKeypad);
		TestHost.Run("tap Level5");
		Assert.False(Menu.PauseButton.activeSelf);
		Assert.True(List.TitaniumLoad.activeSelf);
		Assert.False(List.TitaniumMenu.activeSelf);
		// Level5 stores OpenedLevel as 16 at once; the load of Level_A5 follows within 50 frames.
		Assert.Equal(16, PlayerPrefs.GetInt("OpenedLevel"));
		TestHost.Run("frames 50");
		Assert.Equal("Level_A5", Application.loadedLevelName);

		TestHost.Run("load Level_A2");
		Near(new Vector3(-3, 101, 4.5f), Find("Screwdriver").position);
		// Level_A2 starts with three gadgets, the screwdriver already taken and the crowbar icon
		// in the menu.
		Assert.Equal(3, Menu.Gadget_Number);
		Near(InMenu, Find("CrowbarIcon").position);
	}

	[Fact]
	public void AlternativeTargetTakesTheItemAndLoadsLevelA3()
	{
		TestHost.Boot("Level_A1");
		// Stored before Level_A2 is loaded, so that level reads it from its start.
		PlayerPrefs.SetInt("BreackLeves", 1);
		TestHost.Run("load Level_A2", "tap ArrowRight", "drag CrowbarIcon Window");
		Assert.True(Find("CrowbarIcon").position.y > 900);
		Assert.True(List.LoadingText.gameObject.activeSelf);
		Near(new Vector3(4.7f, 1, 1), Find("Grate").position);
		TestHost.Run("frames 50");
		Assert.Equal("Level_A3", Application.loadedLevelName);
	}

	[Fact]
	public void LevelA1PlayedThroughOpensTheDoorToLevelA2()
	{
		TestHost.Boot("Level_A1");
		Play(TakeScrewdriver, OpenVent, OpenKeypad, EnterTitanium, OpenChest, TakeCrowbar, OpenDoor);
		Assert.True(Find("DoorKeyIcon").position.y > 900);
		Near(new Vector3(4.95f, 1.6f, -2.3f), Find("Door").position);
		Assert.True(Find("Door").GetComponent<AudioSource>().isPlaying);
		// The open door loads Level_A2 on the tap itself, with no frames run.
		TestHost.Run("tap Door");
		Assert.Equal("Level_A2", Application.loadedLevelName);
	}
}
