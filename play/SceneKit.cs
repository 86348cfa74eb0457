using UnityEngine;

/// <summary>
/// What the scene builders share: objects placed as a scene file holds them.
/// </summary>
public static class SceneKit
{
	public static int GuiLayer { get { return LayerMask.NameToLayer("GUI"); } }

	public static GameObject Obj(string name, Transform parent = null, Vector3 pos = default(Vector3), string tag = null, int layer = 0)
	{
		GameObject go = new GameObject(name);
		go.layer = layer;
		if (tag != null) go.tag = tag;
		go.transform.parent = parent;
		go.transform.position = pos;
		return go;
	}

	/// <summary>An object of the given size with a box collider, so that touches and rays find it.</summary>
	public static GameObject Box(string name, Transform parent, Vector3 pos, Vector3 size, string tag = null, int layer = 0)
	{
		GameObject go = Obj(name, parent, pos, tag, layer);
		go.transform.localScale = size;
		go.AddComponent<BoxCollider>();
		return go;
	}

	public static TextMesh Text(string name, Transform parent, Vector3 pos, string text, string tag = null, int layer = 0)
	{
		GameObject go = Obj(name, parent, pos, tag, layer);
		go.AddComponent<MeshRenderer>();
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	public static Camera MainCamera(Vector3 pos, Vector3 euler)
	{
		GameObject go = Obj("MainCamera", null, pos, "MainCamera");
		go.transform.eulerAngles = euler;
		Camera cam = go.AddComponent<Camera>();
		cam.cullingMask = ~(1 << GuiLayer);
		return cam;
	}

	public static Camera GuiCamera(Vector3 pos, float orthographicSize)
	{
		GameObject go = Obj("GUI Camera", null, pos, null, GuiLayer);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = orthographicSize;
		cam.depth = 1;
		cam.cullingMask = 1 << GuiLayer;
		return cam;
	}

	/// <summary>An animation with a one-second clip for each name; the first is the one Play() plays.</summary>
	public static Animation Anim(GameObject go, params string[] clipNames)
	{
		Animation anim = go.AddComponent<Animation>();
		foreach (string clipName in clipNames)
		{
			AnimationClip clip = new AnimationClip();
			clip.name = clipName;
			anim.AddClip(clip, clipName);
			if (anim.clip == null) anim.clip = clip;
		}
		return anim;
	}

	/// <summary>An object kept outside the scene, as a prefab asset is; Instantiate puts copies in.</summary>
	public static GameObject Prefab(string name)
	{
		return Engine.MakeAsset(new GameObject(name));
	}
}
