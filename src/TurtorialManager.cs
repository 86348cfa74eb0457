/*
 * Holds one isInTurtorial flag, reached through instance while the component exists.
 */
using UnityEngine;

public class TurtorialManager : MonoBehaviour {
	public bool isInTurtorial;

	public static TurtorialManager instance;

	void Awake () {
		instance = this;
	}

	void OnDestroy () {
		instance = null;
	}
}
