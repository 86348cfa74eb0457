/*
 * Scene component that exposes a platform transform; the main menu parents its reflection object
 * under this object's transform.
 */
using UnityEngine;

public class Garage : MonoBehaviour {
	public Transform motoShowPlatform;
	
}
