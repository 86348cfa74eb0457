using UnityEngine;

/// <summary>
/// Shows one moto model in the garage, the one with the given id, and hides the others.
/// </summary>
public class MotoShowManager : MonoBehaviour {
	public GameObject[] motos = new GameObject[GlobalData.playerMotoNum];

	public static MotoShowManager instance;

	void Awake () {
		instance = this;
	}

	void OnDestroy () {
		instance = null;
	}

	public void showMoto (int id) {
		for (int i = 0; i < motos.Length; i++) {
			motos[i].SetActiveRecursively(i == id);
		}
	}
}
