using UnityEngine;

/// <summary>
/// The tutorial's main camera zooms to ScalePlane and back to where the zoom began, for
/// PMenuTutorial.
/// </summary>
public class Camera_MoveTutorial : MonoBehaviour
{
	public PMenuTutorial Menu;// player menu script
	public GameObject ScalePlane;// plane the camera zooms to
	public bool ScalingCamera;// zooming to ScalePlane
	public bool UscalingCamera;// zooming back to where the zoom began
	public bool MovingCamera=true;// nothing moves while false
	public float Speed=8;// how fast the camera eases to its target

	bool Zoomed;// StartPosition holds where the zoom began
	Vector3 StartPosition;
	Quaternion StartRotation;

	bool MoveTo(Vector3 Pos,Quaternion Rot)//eases toward Pos and Rot, true on arrival
	{
		transform.position=Vector3.Lerp(transform.position,Pos,Time.deltaTime*Speed);
		transform.rotation=Quaternion.Lerp(transform.rotation,Rot,Time.deltaTime*Speed);
		// Arrival is judged on position only; the rotation is snapped when the position is within
		// 0.01.
		if(Vector3.Distance(transform.position,Pos)<0.01f)
		{
			transform.position=Pos;
			transform.rotation=Rot;
			return true;
		}
		return false;
	}
	void Update()
	{
		if(!MovingCamera)
		{
			return;
		}

		if(ScalingCamera)
		{
			// Taken once per zoom, so a zoom asked for mid-zoom still returns to the first start.
			if(!Zoomed)
			{
				Zoomed=true;
				StartPosition=transform.position;
				StartRotation=transform.rotation;
			}
			if(MoveTo(ScalePlane.transform.position,ScalePlane.transform.rotation))
			{
				ScalingCamera=false;
				Menu.Scaling=true;
				Menu.BackButton.gameObject.SetActive(true);
			}
		}
		else if(UscalingCamera)
		{
			if(MoveTo(StartPosition,StartRotation))
			{
				UscalingCamera=false;
				Zoomed=false;
				Menu.Scaling=false;
				Menu.BackButton.gameObject.SetActive(false);
			}
		}
	}
}
