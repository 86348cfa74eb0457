using UnityEngine;
using ValrarioUnityMobilePackage;

/// <summary>
/// The prison level: a round cell block, every target on a ring of radius 12 round the centre
/// (angles from +z towards +x), the viewpoints on a ring of 6.5 (viewpoint 12, the start, at the
/// centre; the ones the map never sends to on a ring of 3), their arrows on the floor. Seventeen
/// gadgets are used in a chain, each on the last one's target: a gadget waits 100 units above the
/// spot 0.7 in front of that target (the spoon 200, since lever 39 lowers it too; the nail under
/// the mouse, as GadgetsList_Prison puts it back on a resumed run), and each target has its scale
/// plane 1.5 in front of it, facing the viewpoint the map shows the next gadget from. The menus'
/// GUI sits at (5000, 0, 0) on the GUI layer.
/// </summary>
public static class PrisonScene
{
	const float Ring = 12, Eye = 1.7f, MapScale = 0.28f;
	static readonly Vector3 Hidden = new Vector3(0, 100, 0);
	static readonly string[] GadgetNames = { "Magnet", "Key", "Cheese", "Nail", "SmallKey", "Lockpick", "Paper", "WetPaper", "Card",
		"WeightPlate", "SharpPlate", "Screwdriver", "Spoon", "RedWire", "BlueWire", "TitaniumKey", "Rope" };
	static readonly string[] ShownNames = { "magnet", "key", "cheese", "nail", "key", "lockpick", "paper", "wet paper", "card",
		"weight plate", "sharp plate", "screwdriver", "spoon", "red wire", "blue wire", "titanium key", "rope" };
	static readonly float[] TargetAngle = { 18, 36, 54, 72, 95, 145, 185, 165, 228, 248, 120, 205, 268, 312, 326, 350, 285 };
	// The viewpoint each target's scale plane faces: where the map shows the next gadget from.
	static readonly int[] PlaneView = { 12, 12, 12, 16, 14, 6, 22, 1, 7, 7, 14, 22, 7, 5, 2, 2, 7 };
	static readonly float[] ViewAngle = { 20, 155, 345, 306, 228, 325, 145, 255, 50, 80, 110, 140, 0, 170, 108, 200, 72, 230, 95, 260, 290, 320, 195 };
	static readonly float[] ViewRadius = { 3, 6.5f, 6.5f, 6.5f, 6.5f, 6.5f, 6.5f, 6.5f, 3, 3, 3, 3, 0, 3, 6.5f, 3, 6.5f, 3, 6.5f, 3, 3, 3, 6.5f };
	static readonly int[] SoundGadgets = { 1, 3, 4, 5, 8 };
	static int gui;
	static Transform guiRoot;

	public static void Build()
	{
		gui = SceneKit.GuiLayer;
		Vector3[] views = new Vector3[ViewAngle.Length];
		for (int i = 0; i < views.Length; i++) views[i] = Around(ViewAngle[i], ViewRadius[i], Eye);
		Vector3 magnetSpot = Around(0, Ring, 1);

		// Cameras, then the gadget list before the menu, so that its Start runs first.
		Camera main = SceneKit.MainCamera(views[12], Vector3.zero);
		main.name = "MainCamera";
		main.transform.LookAt(magnetSpot);
		Camera_Move_Prison move = main.gameObject.AddComponent<Camera_Move_Prison>();
		move.ScalePivot = SceneKit.Obj("ScalePivot", null, views[12]).transform;
		move.ElsePivot = SceneKit.Obj("ElsePivot", null, views[12]).transform;
		move.Tmp = SceneKit.Obj("Tmp", null, views[12]).transform;
		move.Tmp.rotation = main.transform.rotation;
		Camera guiCamera = SceneKit.GuiCamera(new Vector3(5000, 0, 0), 5);
		guiCamera.gameObject.AddComponent<GUISettings>();
		guiRoot = guiCamera.transform;
		GadgetsList_Prison list = SceneKit.Obj("GadgetsList").AddComponent<GadgetsList_Prison>();
		GameObject menuObject = SceneKit.Obj("PlayerMenu");
		Pleyer_Menu_Prison menu = menuObject.AddComponent<Pleyer_Menu_Prison>();
		menu.Cam = move;
		menu.GList = list;
		move.Menu = menu;
		list.Menu = menu;
		list.CameraMove = move;
		SceneKit.Obj("Hints").AddComponent<Hints>().Menu = menuObject;

		// GUI: buttons in the corners, the menu plane bottom right, the pause menu, the keypad.
		menu.Menu_Plane = GuiObj("Menu_Plane", guiRoot, 6, -3.8f, 10, true).transform;
		menu.PauseButton = Gui("PauseButton", guiRoot, 6.6f, 4.3f, 10, 0.8f);
		menu.HintButton = Gui("HintButton", guiRoot, -6.6f, 4.3f, 10, 0.8f);
		menu.BackButton = Gui("BackButton", guiRoot, -6.6f, -4.3f, 10, 0.8f).transform;
		menu.BackButton.gameObject.SetActive(false);
		list.PauseButton = menu.PauseButton.transform;
		menu.PauseActiveButton = GuiObj("PauseActiveButton", guiRoot, 0, 0, 10, false);
		menu.ActiveButton = GuiObj("ActiveButton", guiRoot, 0, 0, 10, false);
		menu.PauseObject = GuiObj("PauseObject", guiRoot, 0, 0, 0, true);
		Transform pause = menu.PauseObject.transform;
		menu.ResumeButton = Gui("ResumeButton", pause, 0, 3, 8, 0.8f, "PauseButtons").transform;
		menu.MainMenuButton = Gui("PauseToMainMenuButton", pause, 0, 1.2f, 8, 0.8f, "PauseButtons").transform;
		menu.RestartButton = Gui("RestartButton", pause, 0, -0.6f, 8, 0.8f, "PauseButtons").transform;
		menu.SounOffButton = Gui("SoundOffButton", pause, 0, -2.4f, 8, 0.8f, "PauseButtons").transform;
		menu.SoundText = SceneKit.Text("SoundText", pause, guiRoot.position + new Vector3(1, -2.4f, 8), "sound:on", null, gui);
		menu.PauseObject.SetActive(false);
		list.GadgetName = SceneKit.Text("GadgetName", guiRoot, guiRoot.position + new Vector3(0, 3.5f, 9), "", null, gui);
		list.GadgetName.gameObject.SetActive(false);
		list.HasHitanium = true;
		list.TitaniumMenu = GuiObj("TitaniumMenu", guiRoot, 0, 0, 0, true);
		string[] keys = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "C", "0", "Off" };
		for (int i = 0; i < keys.Length; i++)
			Gui(keys[i], list.TitaniumMenu.transform, -1.2f + i % 3 * 1.2f, 1.5f - i / 3 * 1.2f, 6, 1, "Numbers");
		list.Titaniumtext = SceneKit.Text("TitaniumText", list.TitaniumMenu.transform, guiRoot.position + new Vector3(0, 3, 6), "", null, gui);
		list.TitaniumCode = new string[] { "4712" };
		list.TitaniumMenu.SetActive(false);
		list.HasTitaniumActive = true;
		list.TitaniumActive = GuiObj("TitaniumActive", guiRoot, 0, 0, 6, false);
		GameObject gameOver = GuiObj("Panel-GameOver", guiRoot, 0, 0, 4, true);
		GameOverPanel gameOverPanel = gameOver.AddComponent<GameOverPanel>();
		gameOverPanel.Panel = SceneKit.Text("GameOverScreen", gameOver.transform, gameOver.transform.position, "Game over", null, gui).gameObject;
		gameOverPanel.Panel.SetActive(false);
		list.CongratulationScreen = SceneKit.Text("CongratulationScreen", guiRoot, guiRoot.position + new Vector3(0, 0, 4), "Congratulations! You escaped.", null, gui).gameObject;
		list.CongratulationScreen.SetActive(false);

		// The gadget chain. Targets first, since each gadget waits in front of the last target.
		Vector3[] targets = new Vector3[GadgetNames.Length];
		Vector3[] spots = new Vector3[GadgetNames.Length];
		Vector3[] faces = new Vector3[GadgetNames.Length];
		for (int i = 0; i < targets.Length; i++)
		{
			targets[i] = Around(TargetAngle[i], Ring, i == 16 ? 3.2f : 1);
			faces[i] = (views[PlaneView[i]] - targets[i]).normalized;
			spots[i] = i == 0 ? magnetSpot : targets[i - 1] + faces[i - 1] * 0.7f;
		}
		list.FirstGadgetPlane = SceneKit.Box("FirstGadgetPlane", null, magnetSpot - new Vector3(0, 0.3f, 0), new Vector3(1.2f, 0.2f, 0.8f)).transform;
		Plane("ScaleMagnet", null, magnetSpot, views[12]);
		GameObject mouse = SceneKit.Obj("Mouse", null, spots[3] - new Vector3(0.02358f, -100f, 0.84823f));
		list.ScalePlanesPilows = SceneKit.Obj("ScalePlanesPilows");
		list.Gadget = new GadgetType1[GadgetNames.Length];
		for (int i = 0; i < targets.Length; i++)
		{
			GadgetType1 g = new GadgetType1();
			Vector3 lift = i == 0 ? Vector3.zero : i == 12 ? Hidden * 2 : Hidden;
			g.Gadget = SceneKit.Box(GadgetNames[i], i == 3 ? mouse.transform : null, spots[i] + lift, Vector3.one * 0.3f).transform;
			g.Menu_Gadget = Gui("Menu_" + GadgetNames[i], guiRoot, 6, 1000, 5, 0.9f).transform;
			g.Event_Gadget = SceneKit.Box("Event" + i, null, targets[i], Vector3.one * 0.8f).transform;
			g.Gadget_After_Event = SceneKit.Box("AfterEvent" + i, null, targets[i] + Hidden, Vector3.one * 0.8f).transform;
			GameObject shown = SceneKit.Obj("Show" + GadgetNames[i], null, views[12] - Hidden / 2);
			SceneKit.Anim(shown, "show");
			g.ShowGadet = shown.transform;
			g.ScaleCameraPlane = Plane("ScalePlane" + i, i == 10 ? list.ScalePlanesPilows.transform : null, targets[i], views[PlaneView[i]]);
			g.Gadget_Name = ShownNames[i];
			g.HasSound = System.Array.IndexOf(SoundGadgets, i) >= 0;
			if (g.HasSound) g.GadgetSound = g.Event_Gadget.gameObject.AddComponent<AudioSource>();
			list.Gadget[i] = g;
		}
		list.Gadget[2].HasAnimation = true;
		list.Gadget[2].GadgetAnimation = SceneKit.Anim(mouse, "run");

		// The bed: the sharp plate cuts the duvet off the mattress (gadget 10's target) and the pillow.
		Vector3 bedFace = faces[10], bedSide = Vector3.Cross(Vector3.up, bedFace).normalized;
		GameObject bed = SceneKit.Obj("Bed", null, targets[10]);
		bed.transform.rotation = Quaternion.LookRotation(-bedFace);
		list.PillowCutAudio = bed.AddComponent<AudioSource>();
		GameObject duvet = SceneKit.Box("Duvet", null, targets[10] + bedFace * 0.8f, new Vector3(1, 1, 0.1f), "Duvet");
		duvet.transform.rotation = bed.transform.rotation;
		duvet.AddComponent<MeshRenderer>();
		GameObject pillow = SceneKit.Box("Pillow", bed.transform, targets[10] + bedSide * 1.1f - new Vector3(0, 0.2f, 0), new Vector3(0.6f, 0.3f, 0.4f), "Pillow");
		pillow.AddComponent<MeshRenderer>();
		Plane("ScalePillow", list.ScalePlanesPilows.transform, pillow.transform.position, views[14]);
		list.PilowPrefab = SceneKit.Prefab("PillowCut").transform;
		list.DuvetPrefab = SceneKit.Prefab("DuvetCut").transform;

		// The code bars (5-7-2-9-1 opens the code door) and the monitor lever 43 lowers.
		list.CodeBars = new Transform[5];
		list.CodeBarText = new TextMesh[5];
		for (int i = 0; i < 5; i++)
		{
			Vector3 bar = Around(300, Ring, 1.3f) + Tangent(300) * ((i - 2) * 0.4f);
			list.CodeBars[i] = SceneKit.Box("CodeBar" + i, null, bar, new Vector3(0.3f, 0.5f, 0.1f), "CodeBars").transform;
			list.CodeBarText[i] = SceneKit.Text("CodeBarDigit" + i, list.CodeBars[i], bar - Around(300, 0.06f, 0), "0");
		}
		GameObject codeDoor = SceneKit.Obj("CodeDoor", null, Around(318, 12.4f, 1.2f));
		list.CodeDoorAnimation = SceneKit.Anim(codeDoor, "open");
		list.CodeDoorAudio = codeDoor.AddComponent<AudioSource>();
		Vector3 monitor = Around(341, Ring, 1.5f), inward = -Around(341, 1, 0);
		GameObject monitorBlank = SceneKit.Obj("MonitorBlank", null, monitor);
		list.MonitorPasswording = SceneKit.Obj("MonitorPasswording", null, monitor + Hidden);
		SceneKit.Box("MonitorInsertCode", list.MonitorPasswording.transform, monitor + Hidden, new Vector3(1.2f, 0.8f, 0.1f)).transform.rotation = Quaternion.LookRotation(-inward);
		menu.PasswordTexts = new TextMesh[8];
		for (int i = 0; i < 8; i++)
			menu.PasswordTexts[i] = SceneKit.Text("PasswordLetter" + i, list.MonitorPasswording.transform, monitor + Hidden + inward * 0.06f + Tangent(341) * ((i - 3.5f) * 0.14f), "");
		menu.ArrMaterial = new Material[] { Letter("LetterWrong"), Letter("LetterElsewhere"), Letter("LetterRight") };
		menu.MyScin = new GUISkin();
		list.MonitorWithExitCode = SceneKit.Obj("MonitorWithExitCode", null, monitor);
		list.MonitorWithExitCode.SetActive(false);
		list.CodingExitPlane = SceneKit.Text("ExitCodePlane", null, monitor + inward * 0.1f + Hidden, list.TitaniumCode[0]).transform;

		// Levers: 4 and 9 are the doors the nail and the small key open, 39 lowers the spoon, 43 the
		// monitor; the other forty sit on the panel behind the magnet, each swapping a lamp.
		list.Switches = new SwitchesType1[44];
		AnimationClip on = new AnimationClip(), off = new AnimationClip();
		on.name = "LeverOn";
		off.name = "LeverOff";
		int slot = 0;
		for (int i = 0; i < list.Switches.Length; i++)
		{
			GameObject lever;
			if (i == 4 || i == 9)
			{
				lever = SceneKit.Box("Door" + i, null, Around(i == 4 ? 63 : 86, Ring, 1.2f), new Vector3(1, 2, 0.1f), "Switch");
				lever.transform.rotation = Quaternion.LookRotation(Around(i == 4 ? 63 : 86, 1, 0));
			}
			else if (i == 39 || i == 43)
				lever = SceneKit.Box("Lever" + i, null, Around(i == 39 ? 212 : 334, Ring, i == 39 ? 1.5f : 1.4f), new Vector3(0.25f, 0.25f, 0.25f), "Switch");
			else
			{
				lever = SceneKit.Box("Lever" + i, null, new Vector3(-2.7f + slot % 10 * 0.6f, 2.4f + slot / 10 * 0.4f, 14), new Vector3(0.25f, 0.25f, 0.25f), "Switch");
				slot++;
			}
			SceneKit.Anim(lever);
			SwitchesType1 s = new SwitchesType1();
			s.Switch = lever.transform;
			s.SwitchOnAnim = on;
			s.SwitchOffAnim = off;
			s.HasAudio = true;
			s.SwitchSound = lever.AddComponent<AudioSource>();
			s.HasEvent = i != 4 && i != 9 && i != 40;
			if (i == 39)
			{
				s.SwitchEvent = SceneKit.Obj("VentCover", null, spots[12]).transform;
				s.SwitchAfterEvent = list.Gadget[12].Gadget;
			}
			else if (i == 43)
			{
				s.SwitchEvent = monitorBlank.transform;
				s.SwitchAfterEvent = list.MonitorPasswording.transform;
			}
			else if (s.HasEvent)
			{
				s.SwitchEvent = SceneKit.Obj("LampOff" + i, null, lever.transform.position + new Vector3(0, 0, 0.3f)).transform;
				s.SwitchAfterEvent = SceneKit.Obj("LampOn" + i, null, lever.transform.position + new Vector3(0, 0, 0.3f) + Hidden).transform;
			}
			list.Switches[i] = s;
		}

		// The exit door under the window the rope climbs to: the ending turns the camera down to it.
		GameObject exitDoor = SceneKit.Obj("ExitDoor", null, Around(285, Ring, 1.2f));
		list.DoorAnimation = SceneKit.Anim(exitDoor, "open");
		list.EndAngle = Quaternion.LookRotation(exitDoor.transform.position - views[7]).eulerAngles;
		GameObject effects = SceneKit.Obj("TakeGadgetEffects");
		list.TakeGadgetAudio = effects.AddComponent<AudioSource>();
		list.TakeGadgetParticle = effects.AddComponent<ParticleSystem>();

		// Viewpoint arrows on the floor.
		menu.ArrPointofChangaPosition = views;
		menu.ArrOfArrows = new GameObject[views.Length];
		for (int i = 0; i < views.Length; i++)
			menu.ArrOfArrows[i] = SceneKit.Box("Arrow" + i, null, new Vector3(views[i].x, 0.05f, views[i].z), new Vector3(0.6f, 0.1f, 0.6f), "CameraChangePosition");

		// The map: a top view of the room with a marker for each viewpoint, gadget and target.
		menu.Map = GuiObj("Map", guiRoot, 0, 0, 0, true);
		Transform map = menu.Map.transform;
		Gui("MapResumeButton", map, -3.5f, 4.3f, 7, 0.8f, "PauseButtons");
		Gui("GoThereButton", map, 3.5f, 4.3f, 7, 0.8f, "PauseButtons");
		menu.MapNeedToFind = SceneKit.Text("MapNeedToFind", map, guiRoot.position + new Vector3(0, -4.3f, 7), "", null, gui);
		menu.MapNeedToFind.gameObject.SetActive(false);
		menu.MapPlayerPositions = new GameObject[views.Length];
		for (int i = 0; i < views.Length; i++) menu.MapPlayerPositions[i] = Marker("MapPosition" + i, map, views[i], true);
		menu.MapGadgets = new GameObject[targets.Length];
		menu.MapEvents = new GameObject[targets.Length];
		for (int i = 0; i < targets.Length; i++)
		{
			menu.MapGadgets[i] = Marker("MapGadget" + i, map, spots[i], false);
			menu.MapEvents[i] = Marker("MapEvent" + i, map, targets[i], false);
		}
		menu.MapCodeBar = Marker("MapCodeBar", map, Around(300, Ring, 0), false);
		menu.MapPassword = Marker("MapPassword", map, monitor, false);
		menu.MapArrow = Marker("MapArrow", map, views[12], true);
		menu.Map.SetActive(false);
	}

	static Vector3 Around(float angle, float radius, float y)
	{
		float a = angle * Mathf.Deg2Rad;
		return new Vector3(Mathf.Sin(a) * radius, y, Mathf.Cos(a) * radius);
	}

	static Vector3 Tangent(float angle)
	{
		float a = angle * Mathf.Deg2Rad;
		return new Vector3(Mathf.Cos(a), 0, -Mathf.Sin(a));
	}

	/// <summary>A scale plane 1.5 in front of what it shows, facing it from the viewpoint.</summary>
	static Transform Plane(string name, Transform parent, Vector3 shows, Vector3 from)
	{
		Vector3 face = (from - shows).normalized;
		GameObject plane = SceneKit.Box(name, parent, shows + face * 1.5f, new Vector3(0.8f, 0.8f, 0.05f), "Scale");
		plane.transform.rotation = Quaternion.LookRotation(-face);
		return plane.transform;
	}

	static Material Letter(string name)
	{
		return new Material(Shader.Find("Diffuse")) { name = name };
	}

	/// <summary>A GUI button at (x, y, z) from the GUI camera.</summary>
	static GameObject Gui(string name, Transform parent, float x, float y, float z, float size, string tag = null)
	{
		return SceneKit.Box(name, parent, guiRoot.position + new Vector3(x, y, z), new Vector3(size, size, 0.1f), tag, gui);
	}

	static GameObject GuiObj(string name, Transform parent, float x, float y, float z, bool active)
	{
		GameObject go = SceneKit.Obj(name, parent, guiRoot.position + new Vector3(x, y, z), null, gui);
		go.SetActive(active);
		return go;
	}

	/// <summary>A map marker at the room point's place on the map.</summary>
	static GameObject Marker(string name, Transform map, Vector3 room, bool active)
	{
		return GuiObj(name, map, room.x * MapScale, room.z * MapScale + 0.2f, 7.5f, active);
	}
}
