using UnityEngine;

public class RearFollowWheel : MonoBehaviour {
	
	public Transform target;
	
	
	Transform myTransform;
	Vector3 direction;
	Quaternion tempRot;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Both positions are local, so this only holds when both objects share a parent.
		// Coinciding positions give a zero direction and no meaningful rotation.
		direction = myTransform.localPosition - target.localPosition;
		tempRot= Quaternion.LookRotation(direction);
		myTransform.localRotation = tempRot;
		
		GameFuncShow.Instance.GameShowUpdate();
	}
}
