using UnityEngine;
using ValrarioUnityMobilePackage;

/// <summary>
/// An escape level (Level_A1 … Level_A5): a room seen from two viewpoints, the first looking at the
/// north wall (z 5), the second at the east wall (x 5). Six gadgets are used in a chain: the
/// screwdriver opens the vent, the titanium key's keypad code opens the safe, the coded chest gives
/// the crowbar, the crowbar breaks the grate (or the window, its alternative target), the drawer
/// behind it opens by itself once the lever has lifted the bars, and its key opens the exit door.
/// Each gadget but the first waits 100 units above its place; the menus' GUI sits far off at
/// (5000, 0, 0) on the GUI layer.
/// </summary>
public static class EscapeScene
{
	/// <summary>
	/// Set at the start of Build and read by the Gui helpers, so they may only be called after
	/// guiRoot is assigned.
	/// </summary>
	static int guiLayer;
	static Transform guiRoot;

	public static void Build()
	{
		guiLayer = SceneKit.GuiLayer;
		// Pieces not yet in play wait this far above their place.
		Vector3 hidden = new Vector3(0, 100, 0);
		// A 90° turn about y makes forward +x, towards the east wall.
		Vector3 right = new Vector3(0, 90, 0);

		// Room.
		Camera main = SceneKit.MainCamera(new Vector3(0, 1.6f, -4), Vector3.zero);
		SceneKit.Box("NorthWall", null, new Vector3(0, 2, 5.2f), new Vector3(20, 8, 0.2f));
		SceneKit.Box("EastWall", null, new Vector3(5.2f, 2, 0), new Vector3(0.2f, 8, 20));
		SceneKit.Box("Table", null, new Vector3(-3, 0.45f, 4.5f), new Vector3(1.5f, 0.9f, 1));
		// ArrowRight is on the north wall, seen from the first viewpoint. ArrowBack is on the east
		// wall, seen from the second.
		SceneKit.Box("ArrowRight", null, new Vector3(3.5f, 1.6f, 4), new Vector3(0.4f, 0.4f, 0.05f), "CameraChangePosition");
		SceneKit.Box("ArrowBack", null, new Vector3(4.9f, 2.4f, -3.6f), new Vector3(0.05f, 0.4f, 0.4f), "CameraChangePosition");

		// Scale planes: where the camera goes to look closely, in front of what it looks at.
		Transform tablePlane = Plane("TablePlane", new Vector3(-3, 1.2f, 3), Vector3.zero, 1);
		Transform ventPlane = Plane("VentPlane", new Vector3(-1, 2.5f, 3.5f), Vector3.zero, 1);
		Transform safePlane = Plane("SafePlane", new Vector3(1, 2.5f, 3.5f), Vector3.zero, 1);
		// Tilted 40° about x so the camera looks down at the chest, which sits low.
		Transform chestPlane = Plane("ChestPlane", new Vector3(1, 1.8f, 3.6f), new Vector3(40, 0, 0), 1);
		Transform gratePlane = Plane("GratePlane", new Vector3(3.4f, 1.2f, 0.5f), right, 1);
		// Size 0.5 gives a 0.8 × 0.5 plane instead of 1.6 × 1.
		Transform doorPlane = Plane("DoorPlane", new Vector3(3.9f, 1, -1.5f), right, 0.5f);

		Transform vent = Item("Vent", new Vector3(-1, 2.5f, 5), new Vector3(0.8f, 0.5f, 0.1f));
		Transform ventOpen = Item("VentOpen", new Vector3(-1, 2.5f, 5.05f) + hidden, new Vector3(0.8f, 0.5f, 0.05f));
		Transform safe = Item("Safe", new Vector3(1, 2.5f, 5), new Vector3(0.8f, 0.6f, 0.1f));
		Transform safeOpen = Item("SafeOpen", new Vector3(1, 2.5f, 5.05f) + hidden, new Vector3(0.8f, 0.6f, 0.05f));
		Transform chestOpen = Item("ChestOpen", new Vector3(1, 0.6f, 4.9f) + hidden, new Vector3(0.8f, 0.4f, 0.3f));
		Transform grate = Item("Grate", new Vector3(4.7f, 1, 1), new Vector3(0.05f, 0.8f, 0.8f));
		Transform grateOpen = Item("GrateOpen", new Vector3(4.7f, 0.3f, 1) + hidden, new Vector3(0.05f, 0.1f, 0.8f));
		Transform bars = Item("Bars", new Vector3(4.8f, 1, 1), new Vector3(0.05f, 0.8f, 0.8f));
		Transform barsOpen = Item("BarsOpen", new Vector3(4.8f, 1.9f, 1) + hidden, new Vector3(0.05f, 0.2f, 0.8f));
		Transform drawerOpen = Item("DrawerOpen", new Vector3(4.95f, 1, 1) + hidden, new Vector3(0.05f, 0.5f, 0.6f));
		Transform window = Item("Window", new Vector3(4.9f, 2.2f, 2.5f), new Vector3(0.05f, 0.8f, 0.8f));
		Transform doorLock = Item("DoorLock", new Vector3(4.9f, 1, -1.5f), new Vector3(0.1f, 0.3f, 0.2f));
		// The door is the door key's after-event piece, so it stays 100 up until the lock is used.
		Transform door = Item("Door", new Vector3(4.95f, 1.6f, -2.3f) + hidden, new Vector3(0.1f, 2.2f, 1.2f), "LevelChanging");
		AudioSource doorSound = door.gameObject.AddComponent<AudioSource>();
		GameObject lever = SceneKit.Box("Lever", null, new Vector3(4.9f, 1.2f, 0), new Vector3(0.1f, 0.5f, 0.2f), "Switch");
		SceneKit.Anim(lever);

		Transform screwdriver = Item("Screwdriver", new Vector3(-3, 1, 4.5f), new Vector3(0.5f, 0.1f, 0.1f));
		Transform titaniumKey = Item("TitaniumKey", new Vector3(-1, 2.4f, 4.9f) + hidden, new Vector3(0.3f, 0.1f, 0.1f));
		// The code is its own target (see Gadget below) and sits where the open chest appears.
		Transform code = Item("Code", new Vector3(1, 0.6f, 4.9f) + hidden, new Vector3(0.8f, 0.4f, 0.3f), "Code");
		Transform crowbar = Item("Crowbar", new Vector3(1, 0.85f, 4.9f) + hidden, new Vector3(0.5f, 0.08f, 0.08f));
		// Like the code, the drawer is its own target.
		Transform drawer = Item("Drawer", new Vector3(4.9f, 1, 1) + hidden, new Vector3(0.05f, 0.5f, 0.6f), "SelfOpen");
		Transform doorKey = Item("DoorKey", new Vector3(4.85f, 1, 1) + hidden, new Vector3(0.05f, 0.1f, 0.3f));

		// GUI: an orthographic camera 10 units high, 15 wide; the root at its centre.
		Camera guiCamera = SceneKit.GuiCamera(new Vector3(5000, 0, -10), 5);
		guiCamera.gameObject.AddComponent<GUISettings>();
		// The root shares the GUI camera's x and y, so GUI offsets are from the screen centre.
		// PauseButton at (6.8, 4.3) sits near the top right of the 15 × 10 view.
		guiRoot = SceneKit.Obj("GUI", null, new Vector3(5000, 0, 0), null, guiLayer).transform;
		// 15 wide, so it spans the whole bottom edge.
		Transform menuPlane = Gui("Menu_Plane", guiRoot, 0, -4.3f, 0, new Vector3(15, 1.4f, 0.1f));
		GameObject pauseButton = Gui("PauseButton", guiRoot, 6.8f, 4.3f).gameObject;
		GameObject hintButton = Gui("HintButton", guiRoot, 5.5f, 4.3f).gameObject;
		Transform backButton = Gui("BackButton", guiRoot, -6.8f, 4.3f);
		backButton.gameObject.SetActive(false);
		GameObject pauseActive = GuiObj("PauseActiveButton", guiRoot, 0, 0, false);
		GameObject active = GuiObj("ActiveButton", guiRoot, 0, 0, false);
		GameObject pauseObject = GuiObj("PauseObject", guiRoot, 0, 0, true);
		Vector3 wide = new Vector3(4, 1, 0.1f);
		Transform resume = Gui("ResumeButton", pauseObject.transform, 0, 2, -1, wide, "PauseButtons");
		Transform soundOff = Gui("SoundOffButton", pauseObject.transform, 0, 0.5f, -1, wide, "PauseButtons");
		Transform restart = Gui("RestartButton", pauseObject.transform, 0, -1, -1, wide, "PauseButtons");
		Transform toMain = Gui("PauseToMainMenuButton", pauseObject.transform, 0, -2.5f, -1, wide, "PauseButtons");
		TextMesh soundText = GuiText("SoundText", pauseObject.transform, 0, 0.5f, "sound:on");
		// Turned off only after its children are built, so they start hidden with it.
		pauseObject.SetActive(false);
		GameObject ha = GuiObj("HA", guiRoot, 0, 0, true);
		GameObject hintArrow = GuiObj("HintArrow", guiRoot, 0, 0, false);
		TextMesh gadgetName = GuiText("GadgetName", guiRoot, 0, 3.5f, "");
		gadgetName.gameObject.SetActive(false);
		TextMesh loadingText = GuiText("LoadingText", guiRoot, 0, 0, "Loading...");
		loadingText.gameObject.SetActive(false);

		// The code plane waits 1000 units up; its three digits are tapped to the code.
		GameObject codePlane = GuiObj("CodePlane", guiRoot, 0, 1000, true);
		// The digits' world y is 2.5 below the plane's. Bringing the plane down 1000 shows them at
		// y −2.5, at x −2, 0 and 2.
		TextMesh[] codeText = new TextMesh[3];
		for (int i = 0; i < 3; i++)
		{
			codeText[i] = GuiText("CodeText" + (i + 1), codePlane.transform, -2 + 2 * i, 997.5f, "0", "Code");
			// Text has no collider of its own. The box lets a tap find each digit.
			Collide(codeText[i].gameObject, new Vector3(1.5f, 1.5f, 0.1f));
		}

		// The titanium keypad: its keys tagged "Numbers", and the five level choices.
		GameObject titaniumMenu = GuiObj("TitaniumMenu", guiRoot, 0, 0, true);
		string[] keys = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "C", "0", "Off" };
		// Three columns and four rows. "C" (i 9) lands at (4, −1) and "Off" (i 11) at (6.4, −1).
		for (int i = 0; i < keys.Length; i++)
			Gui(keys[i], titaniumMenu.transform, 4 + 1.2f * (i % 3), 2 - (i / 3), -1, new Vector3(1, 0.9f, 0.1f), "Numbers");
		// Level1 at y 3 down to Level5 at y −1.
		for (int i = 1; i <= 5; i++)
			Gui("Level" + i, titaniumMenu.transform, -5.5f, 4 - i, -1, new Vector3(2.5f, 0.8f, 0.1f));
		TextMesh titaniumText = GuiText("Titaniumtext", titaniumMenu.transform, 5.2f, 3.2f, "");
		titaniumMenu.SetActive(false);
		GameObject titaniumActive = GuiObj("TitaniumActive", guiRoot, 0, 0, false);
		GameObject titaniumLoad = GuiText("TitaniumLoad", guiRoot, 0, -1, "Loading...").gameObject;
		titaniumLoad.SetActive(false);

		// Scripts, in the order they start.
		Camera_Move cam = main.gameObject.AddComponent<Camera_Move>();
		// The first viewpoint is where the camera was built. The second is the room centre facing
		// east.
		cam.FirstPosition = main.transform.position;
		cam.FirstAngle = Vector3.zero;
		cam.SecondPosition = new Vector3(0, 1.6f, 0);
		cam.SecondAngle = right;

		GameObject menuObject = SceneKit.Obj("PlayerMenu");
		Pleyer_Menu menu = menuObject.AddComponent<Pleyer_Menu>();
		GadgetsList list = SceneKit.Obj("GadgetsList").AddComponent<GadgetsList>();
		cam.Menu = menu;
		menu.Cam = cam;
		menu.GList = list;
		menu.Menu_Plane = menuPlane;
		menu.PauseButton = pauseButton;
		menu.PauseObject = pauseObject;
		menu.PauseActiveButton = pauseActive;
		menu.ResumeButton = resume;
		menu.MainMenuButton = toMain;
		menu.RestartButton = restart;
		menu.SounOffButton = soundOff;
		menu.ActiveButton = active;
		menu.HintButton = hintButton;
		menu.BackButton = backButton;
		menu.SoundText = soundText;
		menu.HintArrow = hintArrow;
		menu.HA = ha;

		list.Menu = menu;
		list.Gadget = new GadgetType1[]
		{
			Gadget(screwdriver, "Screwdriver", vent, ventOpen, ventPlane),
			Gadget(titaniumKey, "Titanium key", safe, safeOpen, safePlane),
			Gadget(code, "Code", code, chestOpen, chestPlane),
			Gadget(crowbar, "Crowbar", grate, grateOpen, gratePlane),
			Gadget(drawer, "Drawer", drawer, drawerOpen, gratePlane),
			Gadget(doorKey, "Door key", doorLock, door, doorPlane),
		};
		// Index 3 is the crowbar; the window is its other target.
		list.Gadget[3].Altenative_Event_Gadget = window;
		// Index 5 is the door key, which plays the door's sound.
		list.Gadget[5].HasSound = true;
		list.Gadget[5].GadgetSound = doorSound;
		list.Switches = new SwitchesType1[]
		{
			new SwitchesType1
			{
				Switch = lever.transform,
				SwitchOnAnim = new AnimationClip { name = "LeverOn" },
				SwitchOffAnim = new AnimationClip { name = "LeverOff" },
				HasEvent = true,
				SwitchEvent = bars,
				SwitchAfterEvent = barsOpen,
				HasAudio = true,
				SwitchSound = lever.AddComponent<AudioSource>(),
			},
		};
		list.FirstGadgetPlane = tablePlane;
		list.AlternativeScalePlane = gratePlane;
		list.MoreScalePlane = ventPlane;
		list.OneMoreScalePlane = chestPlane;
		list.SecondMoreScalePlane = doorPlane;
		list.TakeGadgetAudio = SceneKit.Obj("TakeGadgetAudio").AddComponent<AudioSource>();
		list.TakeGadgetParticle = SceneKit.Obj("TakeGadgetParticle").AddComponent<ParticleSystem>();
		list.CodeText = codeText;
		// Three characters, one for each digit text.
		list.CodeNumber = "123";
		list.CodePlane = codePlane.transform;
		list.CodeClickAudio = codePlane.AddComponent<AudioSource>();
		list.GadgetName = gadgetName;
		list.LoadingText = loadingText.transform;
		list.HasHitanium = true;
		list.TitaniumMenu = titaniumMenu;
		list.TitaniumLoad = titaniumLoad;
		list.HasTitaniumActive = true;
		list.TitaniumActive = titaniumActive;
		list.Titaniumtext = titaniumText;
		list.TitaniumCode = new string[] { "1234" };

		SceneKit.Obj("Hints").AddComponent<Hints>().Menu = menuObject;
	}

	static Transform Plane(string name, Vector3 pos, Vector3 euler, float size)
	{
		// A 1.6 × 1 plane times size, tagged "Scale".
		GameObject go = SceneKit.Box(name, null, pos, new Vector3(1.6f, 1, 0.02f) * size, "Scale");
		go.transform.eulerAngles = euler;
		return go.transform;
	}

	static Transform Item(string name, Vector3 pos, Vector3 size, string tag = null)
	{
		return SceneKit.Box(name, null, pos, size, tag).transform;
	}

	/// <summary>
	/// A gadget with its menu icon (1000 up until it is taken) and its close-up, which starts in front
	/// of the camera and follows it.
	/// </summary>
	static GadgetType1 Gadget(Transform item, string title, Transform target, Transform after, Transform plane)
	{
		// Icons wait at y 1000, above the 10-unit view, and 5 nearer the GUI camera than the root.
		Transform icon = Gui(item.name + "Icon", guiRoot, 0, 1000, -5, new Vector3(1, 1, 0.1f));
		// Camera.main finds the camera tagged MainCamera, so this must run after
		// SceneKit.MainCamera. The close-up starts one unit ahead of the first viewpoint.
		GameObject show = SceneKit.Obj(item.name + "Show", null, Camera.main.transform.TransformPoint(new Vector3(0, 0, 1)));
		SceneKit.Anim(show, "Show");
		return new GadgetType1
		{
			Gadget = item,
			Menu_Gadget = icon,
			Event_Gadget = target,
			ShowGadet = show.transform,
			Gadget_After_Event = after,
			ScaleCameraPlane = plane,
			Gadget_Name = title,
		};
	}

	static Transform Gui(string name, Transform parent, float x, float y)
	{
		return Gui(name, parent, x, y, -1, new Vector3(1, 1, 0.1f));
	}

	static Transform Gui(string name, Transform parent, float x, float y, float z, Vector3 size, string tag = null)
	{
		// Offsets are from the GUI root in world space, whatever the parent.
		return SceneKit.Box(name, parent, guiRoot.position + new Vector3(x, y, z), size, tag, guiLayer).transform;
	}

	static GameObject GuiObj(string name, Transform parent, float x, float y, bool activeAtStart)
	{
		// A z of −1 sits between the root and the GUI camera at z −10. Text at −1.5 sits nearer
		// still.
		GameObject go = SceneKit.Obj(name, parent, guiRoot.position + new Vector3(x, y, -1), null, guiLayer);
		go.SetActive(activeAtStart);
		return go;
	}

	static TextMesh GuiText(string name, Transform parent, float x, float y, string text, string tag = null)
	{
		return SceneKit.Text(name, parent, guiRoot.position + new Vector3(x, y, -1.5f), text, tag, guiLayer);
	}

	static void Collide(GameObject go, Vector3 size)
	{
		go.transform.localScale = size;
		go.AddComponent<BoxCollider>();
	}
}
