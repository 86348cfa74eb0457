/*
 * Turns the device's sideways tilt into a steering value in the range -1 to 1 each frame. Other
 * code reads it through a static instance that is set in Awake and cleared on destroy.
 */
using UnityEngine;

public class GravityControl : MonoBehaviour {
	public static GravityControl instance;
	public float inputRatio;

	float accelerometerUpdateInterval = 1.0f / 60.0f;
	float lowPassKernelWidthInSeconds = 1.0f;
	float lowPassFilterFactor;
	Vector3 lowPassValue = Vector3.zero;
	
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	Vector3 lowPassFilterAccelerometer () {
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, lowPassFilterFactor);
		return lowPassValue;
	}

	void OnDestroy () {
		instance = null;
	}
	// Use this for initialization
	void Start () {
		// With a 1/60 s interval and a 1 s kernel, the factor is about 0.0167.
		lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds; 
		lowPassValue = Input.acceleration;
	}
	
	// Update is called once per frame
	void Update () {
		// The raw x tilt is scaled by 1.4 and then clamped, so 0.5 gives 0.7 and 0.8 gives 1.12,
		// which is clamped to 1.
		inputRatio = Input.acceleration.x;
		inputRatio *= 1.4f;
		if (Mathf.Abs(inputRatio) > 1) {
			if (inputRatio > 0) {
				inputRatio = 1;
			} else {
				inputRatio = -1;
			}
		}
		GameFuncShow.Instance.FuncShowLogic();
	}
}
