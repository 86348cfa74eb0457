using UnityEngine;
using ValrarioUnityMobilePackage;

/// <summary>
/// The tutorial room: an access card on a table at the left, a card reader by the door at the
/// right, and the code lock ("Code") that comes down beside the door once the card is used. Each
/// scale plane stands where the zoomed camera stands, facing what it shows, so that from the
/// first view it covers that place and from the zoom it is behind the camera. The GUI (layer GUI,
/// around (5000,0,0)) holds the inventory bar, the buttons, the pause menu and the code plane,
/// which waits 1000 above its place.
/// </summary>
public static class TutorialScene
{
	public static void Build()
	{
		int gui = SceneKit.GuiLayer;

		Camera main = SceneKit.MainCamera(new Vector3(0, 1.6f, -6), Vector3.zero);
		Camera_MoveTutorial cam = main.gameObject.AddComponent<Camera_MoveTutorial>();
		SceneKit.GuiCamera(new Vector3(5000, 0, -10), 5).gameObject.AddComponent<GUISettings>();

		// The room. Only what is touched or hit has a collider.
		SceneKit.Box("Table", null, new Vector3(-3, 0.5f, 1.5f), new Vector3(2, 1, 1));
		Transform card = SceneKit.Box("AccessCard", null, new Vector3(-3, 1.05f, 1.5f), new Vector3(0.4f, 0.1f, 0.3f)).transform;
		Transform cardObj = SceneKit.Obj("AccessCardObj", null, new Vector3(-3, 1.6f, 1.5f)).transform;
		GameObject tablePlane = SceneKit.Box("ScalePlaneTable", null, new Vector3(-3, 1.9f, 0), new Vector3(2.4f, 2, 0.1f), "Scale");
		tablePlane.transform.eulerAngles = new Vector3(29.5f, 0, 0);

		SceneKit.Obj("Door", null, new Vector3(3, 1, 2.5f));
		Transform doorOpen = SceneKit.Obj("DoorOpen", null, new Vector3(3, 101, 2.5f)).transform;
		GameObject reader = SceneKit.Box("CardReader", null, new Vector3(4.2f, 1.3f, 2.4f), new Vector3(0.3f, 0.5f, 0.1f));
		SceneKit.Anim(reader, "ReaderBlink")["ReaderBlink"].wrapMode = WrapMode.Loop;
		Transform readerGreen = SceneKit.Obj("CardReaderGreen", null, new Vector3(4.2f, 101.3f, 2.4f)).transform;
		Transform readerObj = SceneKit.Obj("CardReaderObj", null, new Vector3(4.2f, 1.8f, 2.4f)).transform;
		GameObject doorPlane = SceneKit.Box("ScalePlaneDoor", null, new Vector3(3.8f, 1.5f, 0.8f), new Vector3(2.2f, 2.2f, 0.1f), "Scale");
		doorPlane.transform.eulerAngles = new Vector3(7, 14, 0);
		Transform codeLock = SceneKit.Box("Code", null, new Vector3(1.6f, 101, 2.4f), new Vector3(0.3f, 0.4f, 0.1f), "Code").transform;
		SceneKit.Text("CodeNote", null, new Vector3(-1, 2.5f, 2.5f), "213");

		GameObject arrow = SceneKit.Obj("TutorialArrow", null, cardObj.position);
		SceneKit.Anim(arrow, "ArrowMove")["ArrowMove"].wrapMode = WrapMode.Loop;

		// Close-ups start one unit in front of the camera and follow it; the tap that takes one
		// lands on what is behind it.
		GameObject cardShow = SceneKit.Obj("AccessCardShow", null, new Vector3(0, 1.6f, -5));
		SceneKit.Anim(cardShow, "ShowGadget");
		GameObject codeShow = SceneKit.Obj("CodeShow", null, new Vector3(0, 1.6f, -5));
		SceneKit.Anim(codeShow, "ShowGadget");

		// The GUI.
		Transform root = SceneKit.Obj("GUI", null, new Vector3(5000, 0, 0), null, gui).transform;
		Transform menuPlane = SceneKit.Box("Menu_Plane", root, new Vector3(5000, -4.2f, 0), new Vector3(15, 1.6f, 0.1f), null, gui).transform;
		Transform cardIcon = SceneKit.Box("AccessCardIcon", root, new Vector3(5000, 1000, -5), new Vector3(1, 1, 0.1f), null, gui).transform;
		Transform codeIcon = SceneKit.Box("CodeIcon", root, new Vector3(5000, 1000, -5), new Vector3(1, 1, 0.1f), null, gui).transform;
		GameObject pauseButton = SceneKit.Box("PauseButton", root, new Vector3(5006.5f, 4.2f, 0), new Vector3(1, 1, 0.1f), null, gui);
		GameObject backButton = SceneKit.Box("BackButton", root, new Vector3(4993.5f, 4.2f, 0), new Vector3(1, 1, 0.1f), null, gui);
		backButton.SetActive(false);
		GameObject pauseActive = SceneKit.Obj("PauseActiveButton", root, new Vector3(5006.5f, 4.2f, -0.5f), null, gui);
		pauseActive.SetActive(false);
		TextMesh tutorialText = SceneKit.Text("TutorialText", root, new Vector3(5000, 3, 0), "Tap the table, then the access card", null, gui);
		TextMesh gadgetName = SceneKit.Text("GadgetName", root, new Vector3(5000, -2.5f, -1), "", null, gui);
		gadgetName.gameObject.SetActive(false);

		GameObject pauseObject = SceneKit.Obj("PauseObject", root, new Vector3(5000, 0, -1), null, gui);
		Transform resume = SceneKit.Box("ResumeButton", pauseObject.transform, new Vector3(5000, 2, -1), new Vector3(3, 1, 0.1f), "PauseButtons", gui).transform;
		Transform toMain = SceneKit.Box("PauseToMainMenuButton", pauseObject.transform, new Vector3(5000, 0.5f, -1), new Vector3(3, 1, 0.1f), "PauseButtons", gui).transform;
		Transform restart = SceneKit.Box("RestartButton", pauseObject.transform, new Vector3(5000, -1, -1), new Vector3(3, 1, 0.1f), "PauseButtons", gui).transform;
		Transform soundOff = SceneKit.Box("SoundOffButton", pauseObject.transform, new Vector3(5000, -2.5f, -1), new Vector3(3, 1, 0.1f), "PauseButtons", gui).transform;
		TextMesh soundText = SceneKit.Text("SoundText", pauseObject.transform, new Vector3(5000, -2.5f, -1.1f), "sound:on", null, gui);
		GameObject activeButton = SceneKit.Obj("ActiveButton", pauseObject.transform, new Vector3(5000, 2, -1.5f), null, gui);
		activeButton.SetActive(false);
		pauseObject.SetActive(false);

		Transform codePlane = SceneKit.Obj("CodePlane", root, new Vector3(5000, 1000, -2), null, gui).transform;
		SceneKit.Box("CodeBack", codePlane, new Vector3(5000, 1000, -2), new Vector3(6, 3, 0.1f), null, gui);
		TextMesh[] codeText = new TextMesh[3];
		for (int i = 0; i < 3; i++)
		{
			codeText[i] = SceneKit.Text("CodeText" + (i + 1), codePlane, new Vector3(4998.5f + 1.5f * i, 1000, -2.5f), "0", "Code", gui);
			codeText[i].transform.localScale = new Vector3(1, 1.5f, 0.1f);
			codeText[i].gameObject.AddComponent<BoxCollider>();
		}

		// The menu, then the gadget list.
		PMenuTutorial menu = root.gameObject.AddComponent<PMenuTutorial>();
		GadgetsListTutorial list = SceneKit.Obj("GadgetsList").AddComponent<GadgetsListTutorial>();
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
		menu.ActiveButton = activeButton;
		menu.BackButton = backButton.transform;
		menu.SoundText = soundText;
		menu.TutorialText = tutorialText;
		menu.TutorialArrow = arrow.transform;
		menu.AccessCardObj = cardObj;
		menu.CardReaderObj = readerObj;
		menu.CardReader = reader.transform;

		list.Menu = menu;
		list.TakeGadgetAudio = list.gameObject.AddComponent<AudioSource>();
		list.TakeGadgetParticle = SceneKit.Obj("TakeGadgetParticle").AddComponent<ParticleSystem>();
		list.CodeClickAudio = codePlane.gameObject.AddComponent<AudioSource>();
		list.CodePlane = codePlane;
		list.CodeText = codeText;
		list.CodeNumber = "213";
		list.GadgetName = gadgetName;
		list.Gadget = new GadgetType1[]
		{
			new GadgetType1 { Gadget = card, Menu_Gadget = cardIcon, Event_Gadget = reader.transform, ShowGadet = cardShow.transform,
				Gadget_After_Event = readerGreen, ScaleCameraPlane = tablePlane.transform, Gadget_Name = "Access card" },
			new GadgetType1 { Gadget = codeLock, Menu_Gadget = codeIcon, Event_Gadget = codeLock, ShowGadet = codeShow.transform,
				Gadget_After_Event = doorOpen, ScaleCameraPlane = doorPlane.transform, Gadget_Name = "Code" },
		};
	}
}
