using UnityEngine;

/// <summary>
/// The race: a flat road, 6 bikes on the grid (the player's slot from TrackData, the others ridden
/// by AIControl), the minimap with its markers, and the race's controllers.
/// </summary>
public static class RaceScene
{
	public static void Build()
	{
		int road = LayerMask.NameToLayer("Road");
		int moto = LayerMask.NameToLayer("Moto");
		int playerMoto = LayerMask.NameToLayer("PlayerMoto");
		bool[] isAI = TrackData.allTrack[GlobalData.currentTrackID].isAI;

		SceneKit.MainCamera(new Vector3(0, 300, 0), new Vector3(90, 0, 0));
		// The road's top is at y 0 and holds every track.
		SceneKit.Box("Road", null, new Vector3(0, -0.5f, 0), new Vector3(600, 1, 600), null, road);
		SceneKit.Obj("GravityControl").AddComponent<GravityControl>();
		VersionMgr version = SceneKit.Obj("VersionMgr").AddComponent<VersionMgr>();
		version.allRoleTex = new Texture[GlobalData.motoColorNum];
		for (int i = 0; i < version.allRoleTex.Length; i++)
			version.allRoleTex[i] = new Texture2D(1, 1) { name = "player_0" + (i + 1) };
		SceneKit.Obj("AudioController").AddComponent<AudioController>();

		// Grid: slots 0-2 on the front row in the left, middle and right lanes, 3-5 behind them,
		// between waypoints 0 and 1 of every track.
		GameObject[] motos = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject bike = SceneKit.Obj("Moto" + i, null, new Vector3((i % 3 - 1) * 4, 0.1f, i < 3 ? 0 : -8), null, moto);
			bike.AddComponent<Rigidbody>();
			BoxCollider box = bike.AddComponent<BoxCollider>();
			box.center = new Vector3(0, 0.75f, 0);
			box.size = new Vector3(1, 1.5f, 2);
			bike.AddComponent<MotorController>();
			Transform boxCol = SceneKit.Obj("boxCol", bike.transform, bike.transform.position + new Vector3(0, 0.75f, 0)).transform;
			SceneKit.Obj("Body", bike.transform, bike.transform.position + new Vector3(0, 0.6f, 0)).AddComponent<MeshRenderer>();
			Transform swingarm = SceneKit.Obj("Swingarm", bike.transform, bike.transform.position + new Vector3(0, 0.5f, -0.2f)).transform;
			GameObject wheel = SceneKit.Obj("RearWheel", bike.transform, bike.transform.position + new Vector3(0, 0.35f, -0.8f));
			wheel.AddComponent<MeshRenderer>();
			wheel.AddComponent<RearFollowWheel>().target = swingarm;
			if (isAI[i])
			{
				AIControl ai = bike.AddComponent<AIControl>();
				ai.boxCol = boxCol;
				ai.currentRoad = (CurrentRoad)(i % 3);
				ai.roadLayer = 1 << road;
				ai.brakeLayer = 1 << moto;
				ai.motoLayer = 1 << moto;
			}
			else
			{
				AddRider(bike.transform, playerMoto);
			}
			motos[i] = bike;
		}

		GameObject arrow = SceneKit.Obj("Arrow", null, new Vector3(-10, 2, 110));
		arrow.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
		arrow.AddComponent<ArrowUVOffset>();

		// The minimap at a tenth of the world's size: world (x, z) shows at (1000 + x/10, 1000 + z/10).
		MiniMap map = SceneKit.Obj("MiniMap", null, new Vector3(1000, 100, 1000)).AddComponent<MiniMap>();
		map.mapPoint1 = SceneKit.Obj("MapPoint1", null, new Vector3(-300, 0, -300)).transform;
		map.mapPoint2 = SceneKit.Obj("MapPoint2", null, new Vector3(300, 0, 300)).transform;
		map.miniMapPoint1 = SceneKit.Obj("MiniMapPoint1", map.transform, new Vector3(970, 100, 970)).transform;
		map.miniMapPoint2 = SceneKit.Obj("MiniMapPoint2", map.transform, new Vector3(1030, 100, 1030)).transform;
		// Marker0 is the player's marker; MiniMap.init moves it to the player's slot.
		Transform[] markers = new Transform[6];
		for (int i = 0; i < 6; i++)
		{
			markers[i] = SceneKit.Obj("Marker" + i, map.transform, new Vector3(1000, 100, 1000)).transform;
			markers[i].gameObject.AddComponent<MeshRenderer>();
		}

		SceneKit.Obj("SceneLoader").AddComponent<SceneLoader>().motos = motos;
		SceneKit.Obj("GameController").AddComponent<GameController>().miniPoint = markers;
	}

	/// <summary>The player's rider: a skinned mesh on the PlayerMoto layer and its bones under a root with a rigidbody.</summary>
	static void AddRider(Transform bike, int layer)
	{
		GameObject rider = SceneKit.Obj("Rider", bike, bike.position + new Vector3(0, 1, -0.2f));
		GameObject bonesRoot = SceneKit.Obj("BonesRoot", rider.transform, rider.transform.position);
		bonesRoot.AddComponent<Rigidbody>();
		Transform spine = SceneKit.Obj("Spine", bonesRoot.transform, rider.transform.position + new Vector3(0, 0.4f, 0)).transform;
		Transform head = SceneKit.Obj("Head", spine, rider.transform.position + new Vector3(0, 0.8f, 0.1f)).transform;
		GameObject mesh = SceneKit.Obj("RiderMesh", rider.transform, rider.transform.position, null, layer);
		SkinnedMeshRenderer skin = mesh.AddComponent<SkinnedMeshRenderer>();
		skin.bones = new Transform[] { bonesRoot.transform, spine, head };
		skin.sharedMaterial = Resources.Load("materials/playerTex") as Material;
		PlayerControl player = rider.AddComponent<PlayerControl>();
		player.bonesRoot = bonesRoot.transform;
		player.playerMesh = mesh.transform;
	}
}
