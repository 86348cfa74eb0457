using UnityEngine;

/// <summary>
/// Holds the riders' textures, one per colour index, as the scene sets them.
/// </summary>
public class VersionMgr : MonoBehaviour {
	public static VersionMgr instance;
	public Texture[] allRoleTex;

	void Awake () {
		instance = this;
	}

	void OnDestroy () {
		instance = null;
	}
}
