using UnityEngine;

/// <summary>
/// While IsfirstEnter is false the menu runs its own init once the fake loading is over.
/// </summary>
public class UIStart : MonoBehaviour {
	public static bool IsfirstEnter = false;
}
