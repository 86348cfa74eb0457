/*
 * Plays the tutorial room through host tap, drag and frame commands, then checks PMenuTutorial
 * state and object positions. The room runs in a fixed order: zoom to the table, take the card,
 * put its close-up into the menu, drag the icon onto the reader, and enter the code that opens the
 * door. Each test replays from a fresh boot the steps it needs. Objects are found by name among
 * all engine objects, and positions are compared to within 0.01. Pause, sound and the main-menu
 * button are checked from the pause panel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial room played by taps and drags through the scene the host builds.
/// </summary>
public class TutorialTests
{
	// The steps of the tutorial, in play order; each test plays the ones it needs.
	static readonly string[] TakeCard = { "tap ScalePlaneTable", "frames 60", "tap AccessCard" };
	/// <summary>
	/// Tapping the close-up puts the card into the menu and zooms back out.
	/// </summary>
	static readonly string[] CardToMenu = { "tap AccessCardShow", "frames 60" };
	/// <summary>
	/// Dropping the icon on the reader uses the card.
	/// </summary>
	static readonly string[] UseCard = { "drag AccessCardIcon CardReader" };

	/// <summary>
	/// Looked up on each access, so it returns whichever menu is present at that moment.
	/// </summary>
	static PMenuTutorial Menu { get { return Object.FindObjectOfType<PMenuTutorial>(); } }
	static Transform Cam { get { return Camera.main.transform; } }
	/// <summary>
	/// First throws when no object has the name, which fails the test.
	/// </summary>
	static Transform Find(string name) { return Engine.Objects.First(o => o.name == name).transform; }
	/// <summary>
	/// An item put in the menu lands 5 units along -z from Menu_Plane.
	/// </summary>
	static Vector3 InMenu { get { return Find("Menu_Plane").position - new Vector3(0, 0, 5); } }

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
	}

	/// <summary>
	/// Returns the camera's start position, which tests use to check zooming out.
	/// </summary>
	static Vector3 Boot()
	{
		TestHost.Boot("Tutorial");
		return Cam.position;
	}

	[Fact]
	public void ArrowStartsOnTheAccessCard()
	{
		Boot();
		Assert.Same(Find("AccessCardObj"), Menu.TutorialArrow.parent);
		Assert.True(Menu.TutorialArrow.animation.isPlaying);
		Assert.False(Menu.CardReader.animation.isPlaying);
	}

	[Fact]
	public void ScalePlaneZoomsInAndBackButtonZoomsOut()
	{
		Vector3 start = Boot();
		TestHost.Run("tap ScalePlaneTable", "frames 60");
		// The tap moves the camera onto the table plane in 60 frames and shows the back button.
		Near(Find("ScalePlaneTable").position, Cam.position);
		Assert.True(Menu.Scaling);
		Assert.True(Menu.BackButton.gameObject.activeSelf);

		TestHost.Run("tap BackButton", "frames 60");
		Near(start, Cam.position);
		Assert.False(Menu.Scaling);
		Assert.False(Menu.BackButton.gameObject.activeSelf);
	}

	[Fact]
	public void CardTakenWhileZoomedMovesArrowToReaderAndShowsCloseUp()
	{
		Boot();
		Vector3 card = Find("AccessCard").position;
		TestHost.Run(TakeCard);
		Assert.Same(Find("CardReaderObj"), Menu.TutorialArrow.parent);
		Assert.True(Menu.CardReader.animation.isPlaying);
		Assert.Equal("Drag Access card icon on cardreader", Menu.TutorialText.text);
		Assert.False(Menu.TutorialText.gameObject.activeSelf);
		// Taking the card moves the arrow to the reader and starts the reader's animation. It sets
		// the drag hint but keeps it hidden, lifts the card 100 units and shows its close-up with
		// its name.
		Near(card + new Vector3(0, 100, 0), Find("AccessCard").position);
		Assert.True(Menu.Showing);
		Assert.False(Menu.BackButton.gameObject.activeSelf);
		TextMesh name = Find("GadgetName").GetComponent<TextMesh>();
		Assert.True(name.gameObject.activeSelf);
		Assert.Equal("Access card", name.text);
	}

	[Fact]
	public void TapOnCloseUpPutsCardInMenuAndZoomsOut()
	{
		Vector3 start = Boot();
		TestHost.Run(TakeCard);
		TestHost.Run(CardToMenu);
		// The icon lands in its menu slot, the close-up and name are hidden, the hint text shows,
		// and the camera is back at its start.
		Near(InMenu, Find("AccessCardIcon").position);
		Assert.False(Menu.Showing);
		Assert.False(Find("AccessCardShow").gameObject.activeSelf);
		Assert.False(Find("GadgetName").gameObject.activeSelf);
		Assert.True(Menu.TutorialText.gameObject.activeSelf);
		Near(start, Cam.position);
		Assert.False(Menu.Scaling);
	}

	[Fact]
	public void CardDraggedOntoReaderIsUsed()
	{
		Boot();
		Vector3 code = Find("Code").position;
		TestHost.Run(TakeCard);
		TestHost.Run(CardToMenu);
		TestHost.Run(UseCard);
		// The used icon is sent above 900 and the reader above 90, the green reader is placed 0.5
		// below the reader object, and the arrow and hint are hidden.
		Assert.True(Find("AccessCardIcon").position.y > 900);
		Near(Find("CardReaderObj").position - new Vector3(0, 0.5f, 0), Find("CardReaderGreen").position);
		Assert.True(Menu.CardReader.position.y > 90);
		Assert.False(Menu.TutorialArrow.gameObject.activeSelf);
		Assert.False(Menu.TutorialText.gameObject.activeSelf);
		Assert.False(Menu.CardReader.animation.isPlaying);
		// The code lock, next in the list, comes down; the door's plane, hidden on the press,
		// comes back on the drop.
		Near(code - new Vector3(0, 100, 0), Find("Code").position);
		Assert.True(Find("ScalePlaneDoor").gameObject.activeSelf);
		Assert.False(Menu.MenuDragging);
	}

	[Fact]
	public void CardDroppedElsewhereSnapsBack()
	{
		Boot();
		TestHost.Run(TakeCard);
		TestHost.Run(CardToMenu);
		// On the table (a hit that is not the reader) and on nothing (no hit).
		foreach (string target in new[] { "Table", "PauseButton" })
		{
			TestHost.Run("drag AccessCardIcon " + target);
			// Either way the icon goes back to its menu slot, and the arrow and reader animation
			// keep running.
			Near(InMenu, Find("AccessCardIcon").position);
			Assert.True(Find("ScalePlaneDoor").gameObject.activeSelf);
			Assert.True(Menu.TutorialArrow.gameObject.activeSelf);
			Assert.True(Menu.CardReader.animation.isPlaying);
			Assert.False(Menu.MenuDragging);
		}
	}

	[Fact]
	public void CodeLockOpensTheDoorOnItsCode()
	{
		Boot();
		Vector3 plane = Find("CodePlane").position;
		Vector3 door = Find("DoorOpen").position;
		TestHost.Run(TakeCard);
		TestHost.Run(CardToMenu);
		TestHost.Run(UseCard);
		TestHost.Run("tap Code");
		Assert.True(Menu.Coding);
		// Tapping the lock drops its plane 1000 units and puts the code icon in the menu slot.
		Near(plane - new Vector3(0, 1000, 0), Find("CodePlane").position);
		Near(InMenu, Find("CodeIcon").position);

		// A digit steps up by one and wraps from 9 to 0.
		for (int i = 0; i < 10; i++) TestHost.Run("tap CodeText3");
		Assert.Equal("0", Find("CodeText3").GetComponent<TextMesh>().text);
		// These taps stop one short of the code, so the lock stays open for input; the next tap on
		// the third digit completes it.
		TestHost.Run("tap CodeText1", "tap CodeText1", "tap CodeText2", "tap CodeText3", "tap CodeText3");
		Assert.True(Menu.Coding);

		TestHost.Run("tap CodeText3");
		Assert.False(Menu.Coding);
		// On the right code the plane returns, the door drops 100 units, and the lock and its icon
		// are sent out of view.
		Near(plane, Find("CodePlane").position);
		Near(door - new Vector3(0, 100, 0), Find("DoorOpen").position);
		Assert.True(Find("Code").position.y > 190);
		Assert.True(Find("CodeIcon").position.y > 900);
	}

	[Fact]
	public void PauseStopsPlayUntilResume()
	{
		Vector3 start = Boot();
		TestHost.Run("tap PauseButton");
		Assert.True(Menu.SetPause);
		Assert.True(Menu.PauseObject.activeSelf);
		Assert.False(Menu.PauseButton.activeSelf);

		// While paused a tap on the room does nothing.
		TestHost.Run("tap ScalePlaneTable", "frames 60");
		Near(start, Cam.position);
		Assert.False(Menu.Scaling);

		TestHost.Run("tap ResumeButton");
		Assert.False(Menu.SetPause);
		Assert.False(Menu.PauseObject.activeSelf);
		Assert.True(Menu.PauseButton.activeSelf);
		// Resuming hides the pause panel, shows the pause button again and sets the camera moving.
		Assert.True(Menu.Cam.MovingCamera);
	}

	[Fact]
	public void SoundButtonTurnsTheLabel()
	{
		Boot();
		TestHost.Run("tap PauseButton", "tap SoundOffButton");
		// Each tap flips the label between off and on.
		Assert.Equal("sound:off", Menu.SoundText.text);
		TestHost.Run("tap SoundOffButton");
		Assert.Equal("sound:on", Menu.SoundText.text);
	}

	[Fact]
	public void MainMenuButtonAsksForMainWhichIsNotInThisBuild()
	{
		Boot();
		PMenuTutorial before = Menu;
		TestHost.Run("tap PauseButton", "tap PauseToMainMenuButton", "frames 5");
		// Asking for the main menu leaves Tutorial loaded with the same menu object, and pause is
		// cleared.
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Same(before, Menu);
		Assert.False(Menu.SetPause);
	}
}
