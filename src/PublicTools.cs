/*
 * Static helpers; isFloatEqual counts 1.005 and 1.0 as equal.
 */
using UnityEngine;

public class PublicTools : MonoBehaviour
{
    public static bool isFloatEqual(float a,float b)
    {
        return Mathf.Abs(a-b)<0.01f;
    }
	
	public static Vector2 vector3ToVector2ExceptY(Vector3 temp)
	{
		return new  Vector2(temp.x, temp.z);
	}
}
