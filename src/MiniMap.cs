/*
 * Places six minimap markers from the motos' world positions. init puts the marker of the first
 * non-AI slot at index 0 of GameController's shared marker array, links each marker to a moto and
 * derives a scale and offset from two reference pairs. setPointPos then repositions the markers
 * each frame once the AI motos have loaded, and hides any that are knocked out.
 */
using UnityEngine;

public class MiniMap : MonoBehaviour {
	public static MiniMap instance;

	/// <summary>
	/// World x and z map to the minimap as k * position + b; only scaling and an offset are used,
	/// with no rotation.
	/// </summary>
	float k;Vector3 b;
	public Transform miniMapPoint1;
	public Transform miniMapPoint2;
	public Transform mapPoint1;
	public Transform mapPoint2;
	Transform[] moto;
	Transform[] miniPoint;
	
	void Awake () {
		instance = this;
	}
	
	public void reset () {
		setPointPos();
		// All six markers are re-enabled after being positioned, including any that setPointPos
		// just hid.
		for (int i = 0; i < 6; i++) {
			miniPoint[i].gameObject.SetActiveRecursively(true);
		}
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	public void init () {
		for (int i = 0; i < GameController.instance.miniPoint.Length; i++) {
			// Swaps entries in GameController's own array, so the change is visible to every other
			// user of that array.
			if (!TrackData.allTrack[GameController.instance.trackID].isAI[i]) {
				Transform temp = GameController.instance.miniPoint[i];
				GameController.instance.miniPoint[i] = GameController.instance.miniPoint[0];
				GameController.instance.miniPoint[0] = temp;
				break;
			}
		}
		miniPoint = GameController.instance.miniPoint;
		
		moto = new Transform[6];
		for (int i = 0; i < 6; i++) {
			// Relies on SceneLoader.aiMoto holding at least six entries, in the same slot order as
			// the markers.
			moto[i] = SceneLoader.aiMoto[i].transform;
			miniPoint[i].gameObject.SetActiveRecursively(true);
		}
		
		float distance1 = Vector3.Distance(mapPoint1.position, mapPoint2.position);
		float distance2 = Vector3.Distance(miniMapPoint1.position, miniMapPoint2.position);
		
		// The scale is the ratio of the minimap distance to the world distance: 200 world units
		// against 2 minimap units gives k = 0.01.
		k = distance2/distance1;
		
		// The offset makes mapPoint1 land exactly on miniMapPoint1; its y is zeroed because each
		// marker keeps its own height.
		b = miniMapPoint1.position - k * mapPoint1.position;
		
		b = new Vector3(b.x, 0, b.z);
		
		setPointPos();
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	void OnDestroy () {
		instance = null;
	}
	
	float tempy = 0;
	void setPointPos () {
		for (int i = 0; i < miniPoint.Length; i++) {
			if (GameController.instance.hasKnockOut[i]) {
				if (miniPoint[i].gameObject.active) {
					miniPoint[i].gameObject.SetActiveRecursively(false);
				}
			} else {
				// The marker's current height is saved and restored, so only x and z follow the
				// moto.
				tempy = miniPoint[i].position.y;
				miniPoint[i].position = k * moto[i].position + b;
				miniPoint[i].position = new Vector3(miniPoint[i].position.x, tempy, miniPoint[i].position.z);
			}
		}
		GameFuncShow.Instance.GameShowUpdate();
	}

	// Update is called once per frame
	void Update () {
		if (GameController.instance.loadAI) {
			setPointPos ();
		}
	}
}
