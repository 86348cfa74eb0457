using UnityEngine;

/// <summary>
/// On the GUI camera: MyScreen is the size of its view in world units, which the menus use to
/// turn screen points into positions on the GUI.
/// </summary>
public class GUISettings : MonoBehaviour {
	public static Vector2 MyScreen;

	void Awake () {
		float height = camera.orthographicSize * 2;
		MyScreen = new Vector2(height * camera.aspect, height);
	}
}
