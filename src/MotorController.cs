using UnityEngine;

/// <summary>
/// Drives one bike through its Rigidbody on the flat track: speed in km/h toward currentMaxSpeed,
/// turning within maxSteerAngle and steerRatio, leaning into turns, and the cursors along its lane
/// of waypoints. An AI bike takes its inputs from its AIControl; the player's bike steers by tilt.
/// </summary>
public class MotorController : MonoBehaviour {
	public float motoMaxSpeed = 200;
	public float maxSteerAngle = 30;
	public float steerRatio = 1;
	/// <summary>
	/// km/h gained per second at full accel, and lost per second braking or above currentMaxSpeed.
	/// </summary>
	public float accelSpeed = 40;
	public float brakeSpeed = 80;
	/// <summary>
	/// Heading change in degrees per second for each degree of steering angle.
	/// </summary>
	public float turnSpeed = 3;

	[HideInInspector]
	public float speed;
	[HideInInspector]
	public float currentMaxSpeed;
	[HideInInspector]
	public int currentLoadID;
	[HideInInspector]
	public bool isWrongDirection;
	[HideInInspector]
	public int previousTargetCursor = 0;
	[HideInInspector]
	public int currentTargetCursor = 1;
	[HideInInspector]
	public int laps = 0;
	[HideInInspector]
	public Vector3[] mWayPoints, lWayPoints, rWayPoints;
	[HideInInspector]
	public int wayPointsCount;
	[HideInInspector]
	public bool[] isBendRoad;

	AIControl aiCtrl;
	Transform myTransform;
	Rigidbody myRigidbody;
	float steer, accel;
	bool isBrake;

	/// <summary>
	/// Takes the bike's grid slot and loads its track's three lanes; a point with a max speed in the
	/// middle lane's file is a bend.
	/// </summary>
	public void init (int loadID, int trackID) {
		currentLoadID = loadID;
		myTransform = transform;
		myRigidbody = rigidbody;
		aiCtrl = GetComponent<AIControl>();
		string fileName = "track" + trackID + "_";
		mWayPoints = AIWayPointReader.getWayPoints(fileName + "m");
		lWayPoints = AIWayPointReader.getWayPoints(fileName + "l");
		rWayPoints = AIWayPointReader.getWayPoints(fileName + "r");
		float[] maxSpeeds = AIWayPointReader.getMaxSpeed(fileName + "m");
		AIWayPointReader.releaseOriginData();
		wayPointsCount = mWayPoints.Length;
		isBendRoad = new bool[wayPointsCount];
		for (int i = 0; i < wayPointsCount; i++) {
			isBendRoad[i] = maxSpeeds[i] > 0;
		}
		currentMaxSpeed = motoMaxSpeed;
	}

	void FixedUpdate () {
		if (!GameController.instance.startRace) {
			return;
		}
		if (aiCtrl != null) {
			steer = aiCtrl.steer;
			accel = aiCtrl.accel;
			isBrake = aiCtrl.isBrake;
		} else {
			steer = GlobalData.isGravityControl ? GravityControl.instance.inputRatio : 0;
			accel = 1;
			isBrake = false;
		}

		// Speed comes from the rigidbody, so a bike stopped from outside starts again from 0.
		speed = myRigidbody.velocity.magnitude * 3.6f;
		if (isBrake) {
			speed = Mathf.Max(0, speed - brakeSpeed * Time.deltaTime);
		} else if (speed < currentMaxSpeed) {
			speed = Mathf.Min(currentMaxSpeed, speed + accel * accelSpeed * Time.deltaTime);
		} else {
			speed = Mathf.Max(currentMaxSpeed, speed - brakeSpeed * Time.deltaTime);
		}

		// The steering angle is steer * maxSteerAngle * steerRatio; a standing bike does not turn.
		float heading = myTransform.eulerAngles.y;
		heading += steer * maxSteerAngle * steerRatio * turnSpeed * Mathf.Clamp01(speed / 20) * Time.deltaTime;
		// Leans into the turn (negative z to the right), more the faster it goes.
		float lean = -steer * maxSteerAngle * Mathf.Clamp01(speed / motoMaxSpeed);
		myTransform.eulerAngles = new Vector3(0, heading, lean);
		myRigidbody.velocity = Quaternion.Euler(0, heading, 0) * Vector3.forward * (speed / 3.6f);
		myRigidbody.angularVelocity = Vector3.zero;

		updateCursor();
	}

	/// <summary>
	/// The target is passed once the bike is beyond the line through it across the lane; point 0
	/// passed again is a lap.
	/// </summary>
	void updateCursor () {
		Vector3[] lane = mWayPoints;
		if (aiCtrl != null && aiCtrl.currentRoad == CurrentRoad.Left) {
			lane = lWayPoints;
		} else if (aiCtrl != null && aiCtrl.currentRoad == CurrentRoad.Right) {
			lane = rWayPoints;
		}
		Vector3 segment = lane[currentTargetCursor] - lane[previousTargetCursor];
		segment.y = 0;
		Vector3 past = myTransform.position - lane[currentTargetCursor];
		past.y = 0;
		if (Vector3.Dot(past, segment) > 0) {
			previousTargetCursor = currentTargetCursor;
			currentTargetCursor++;
			if (currentTargetCursor >= wayPointsCount) {
				currentTargetCursor = 0;
			}
			if (previousTargetCursor == 0) {
				laps++;
			}
			segment = lane[currentTargetCursor] - lane[previousTargetCursor];
			segment.y = 0;
		}
		isWrongDirection = Vector3.Dot(myTransform.forward, segment) < 0;
	}
}
