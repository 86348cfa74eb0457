using UnityEngine;

/// <summary>
/// The racing menu: the garage with the shown moto and its rider in front of the main camera, the
/// NGUI panels on the GUI layer far away, and the menu's controllers. The home page is on as the
/// scene holds it; the other panels are off until the menu turns them on.
/// </summary>
public static class MainMenuScene
{
	public static void Build()
	{
		int gui = SceneKit.GuiLayer;
		SceneKit.Obj("Platform").AddComponent<Platform>();

		GameObject audio = SceneKit.Obj("AudioController");
		AudioController audioController = audio.AddComponent<AudioController>();
		// One source per slot up to AudioController.AudioCount, each on its own child.
		for (int i = 0; i < AudioController.AudioCount; i++)
			audioController.audioSources[i] = SceneKit.Obj("Audio" + i, audio.transform).AddComponent<AudioSource>();

		// Pitched 10° down at the garage.
		Camera mainCamera = SceneKit.MainCamera(new Vector3(-2, 1.5f, -6), new Vector3(10, 0, 0));
		Garage garage = SceneKit.Obj("Garage").AddComponent<Garage>();
		garage.motoShowPlatform = SceneKit.Obj("MotoShowPlatform", garage.transform).transform;

		MainMenuGameControl control = SceneKit.Obj("MainMenuGameControl").AddComponent<MainMenuGameControl>();
		control.garage = garage;
		control.mainCamera = mainCamera;
		// The normal camera position is where the camera was built.
		control.cameraNormalPos = mainCamera.transform.position;
		control.cameraRefitPos = new Vector3(0, 1.5f, -4);

		// Positions are world positions, so the player stands 0.8 above the origin whatever its
		// parent.
		GameObject player = SceneKit.Obj("PlayerInMenu", garage.motoShowPlatform, new Vector3(0, 0.8f, 0));
		PlayerControlInMenu playerControl = player.AddComponent<PlayerControlInMenu>();
		// At the same world point as the player, so its local offset is zero.
		GameObject body = SceneKit.Obj("PlayerBody", player.transform, new Vector3(0, 0.8f, 0));
		body.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "player" };
		playerControl.playerBody = body;
		playerControl.materialCtrl = body.AddComponent<PlayerMaterialInMenu>();

		MotoShowManager motoShow = SceneKit.Obj("MotoShowManager", garage.motoShowPlatform).AddComponent<MotoShowManager>();
		// One shown moto per player moto, each with a renderer.
		for (int i = 0; i < GlobalData.playerMotoNum; i++)
		{
			motoShow.motos[i] = SceneKit.Obj("ShowMoto" + i, motoShow.transform);
			motoShow.motos[i].AddComponent<MeshRenderer>();
		}

		// The GUI: a root far from the garage, seen only by the GUI camera.
		SceneKit.GuiCamera(new Vector3(5000, 0, -10), 1);
		// At the GUI camera's x and y. With orthographic size 1 the view is 2 high, so a y of 0.9
		// is near the top edge.
		GameObject root = SceneKit.Obj("UI Root", null, new Vector3(5000, 0, 0), null, gui);
		control.thisRoot = root.AddComponent<UIRoot>();
		UIControlInMainMenu ui = root.AddComponent<UIControlInMainMenu>();
		// Only the home page starts on.
		ui.homePage = Panel("HomePage", root, true);
		ui.secondary = Panel("Secondary", root, false);
		ui.selectTrack = Panel("SelectTrack", root, false);
		ui.selectMoto = Panel("SelectMoto", root, false);
		ui.achievement = Panel("Achievement", root, false);
		ui.createName = Panel("CreateName", root, false);
		ui.dailyBonus = Panel("DailyBonus", root, false);
		ui.gold = Panel("Gold", root, false);
		ui.money = Panel("Money", root, false);
		ui.popWindow = Panel("PopWindow", root, false);
		ui.sale = Panel("Sale", root, false);
		ui.setting = Panel("Setting", root, false);

		UIMoney uiMoney = ui.money.AddComponent<UIMoney>();
		uiMoney.buttons = new[] { Button("BuyMoney", ui.money), Button("MoneyVideo", ui.money), Button("MoneyClose", ui.money) };
		UIGold uiGold = ui.gold.AddComponent<UIGold>();
		uiGold.buttons = new[] { Button("BuyGold", ui.gold), Button("GoldVideo", ui.gold), Button("GoldClose", ui.gold) };
		UISelectMoto selectMoto = ui.selectMoto.AddComponent<UISelectMoto>();
		selectMoto.btNext = Button("BtNext", ui.selectMoto);
		// btNext also heads the buttons list.
		selectMoto.buttons = new[] { selectMoto.btNext, Button("MotoVideo", ui.selectMoto), Button("MotoBack", ui.selectMoto) };

		// A child of the root rather than of a panel, so the money and gold labels stay whichever
		// panel is on.
		UIPublic uiPublic = SceneKit.Obj("UIPublic", root.transform, root.transform.position, null, gui).AddComponent<UIPublic>();
		uiPublic.moneyLabel = SceneKit.Obj("MoneyLabel", uiPublic.transform, new Vector3(5000, 0.9f, 0), null, gui).AddComponent<UILabel>();
		uiPublic.goldLabel = SceneKit.Obj("GoldLabel", uiPublic.transform, new Vector3(5000.5f, 0.9f, 0), null, gui).AddComponent<UILabel>();
		uiPublic.buttons = new[] { Button("AddMoney", uiPublic.gameObject), Button("AddGold", uiPublic.gameObject) };

		SceneKit.Obj("TurtorialManager").AddComponent<TurtorialManager>();
	}

	static GameObject Panel(string name, GameObject root, bool active)
	{
		GameObject panel = SceneKit.Obj(name, root.transform, root.transform.position, null, SceneKit.GuiLayer);
		panel.SetActive(active);
		return panel;
	}

	static UIButton Button(string name, GameObject panel)
	{
		return SceneKit.Obj(name, panel.transform, panel.transform.position, null, SceneKit.GuiLayer).AddComponent<UIButton>();
	}
}

/// <summary>
/// The loading screen: the progress label, the turning spinner, the rules line and the track preview.
/// </summary>
public static class LoadingScene
{
	public static void Build()
	{
		int gui = SceneKit.GuiLayer;
		SceneKit.GuiCamera(new Vector3(5000, 0, -10), 1);
		GameObject root = SceneKit.Obj("UI Root", null, new Vector3(5000, 0, 0), null, gui);
		root.AddComponent<UIRoot>();
		Loading loading = SceneKit.Obj("Loading", root.transform, root.transform.position, null, gui).AddComponent<Loading>();
		// The progress label sits 0.8 below the centre, with the spinner 0.5 to its left.
		loading.progressTXT = SceneKit.Obj("ProgressLabel", root.transform, new Vector3(5000, -0.8f, 0), null, gui).AddComponent<UILabel>();
		loading.circleSprite = SceneKit.Obj("Circle", root.transform, new Vector3(4999.5f, -0.8f, 0), null, gui).transform;
		loading.rotateSpeed = 360;
		loading.description = SceneKit.Obj("Description", root.transform, new Vector3(5000, -0.5f, 0), null, gui).AddComponent<UILabel>();
		loading.currentTrack = SceneKit.Obj("TrackTexture", root.transform, new Vector3(5000, 0.3f, 0), null, gui).AddComponent<UITexture>();
	}
}
