using UnityEngine;

/// <summary>
/// Holds the race's 6 bikes in grid-slot order, as the scene sets them, for the scripts that
/// look them up by slot.
/// </summary>
public class SceneLoader : MonoBehaviour {
	public static GameObject[] aiMoto;
	public GameObject[] motos;

	void Awake () {
		aiMoto = motos;
	}

	void OnDestroy () {
		aiMoto = null;
	}
}
