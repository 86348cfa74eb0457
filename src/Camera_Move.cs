using UnityEngine;

/// <summary>
/// The escape level's main camera: zooms smoothly to a scale plane and back for Pleyer_Menu, and
/// switches between its two viewpoints.
/// </summary>
public class Camera_Move : MonoBehaviour
{
	public Pleyer_Menu Menu;// player menu script
	public Transform ScalePlane;// plane the camera zooms to
	public bool ScalingCamera;// zooming to ScalePlane
	public bool UscalingCamera;// zooming back to where the zoom began
	public bool MovingCamera=true;// nothing moves while false
	public bool hint;// the zoom was asked by the hint button
	public bool showhint;// the hint is being shown
	public float Speed=8;// how fast the camera eases to its target

	public bool FirstPos=true;// camera is at its first viewpoint
	public Vector3 FirstPosition;// first viewpoint
	public Vector3 FirstAngle;
	public Vector3 SecondPosition;// second viewpoint
	public Vector3 SecondAngle;

	bool Zoomed;// StartPosition holds where the zoom began
	Vector3 StartPosition;
	Quaternion StartRotation;

	public void CameraChangePosition()//camera goes to the other viewpoint
	{
		// The flag flips first, so its new value names the viewpoint being moved to.
		FirstPos=!FirstPos;
		if(FirstPos)
		{
			transform.position=FirstPosition;
			transform.eulerAngles=FirstAngle;
		}
		else
		{
			transform.position=SecondPosition;
			transform.eulerAngles=SecondAngle;
		}
	}
	/// <summary>
	/// Each frame closes a deltaTime * Speed share of the gap; at Speed 8 and 60 fps that is about
	/// 13%. Arrival is judged on position only, and the rotation is snapped at that moment.
	/// </summary>
	bool MoveTo(Vector3 Pos,Quaternion Rot)//eases toward Pos and Rot, true on arrival
	{
		transform.position=Vector3.Lerp(transform.position,Pos,Time.deltaTime*Speed);
		transform.rotation=Quaternion.Lerp(transform.rotation,Rot,Time.deltaTime*Speed);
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
			// The start is captured only on the first zoom frame, and Zoomed is cleared only on
			// return. A second zoom before returning therefore keeps the first start.
			if(!Zoomed)
			{
				Zoomed=true;
				StartPosition=transform.position;
				StartRotation=transform.rotation;
			}
			if(MoveTo(ScalePlane.position,ScalePlane.rotation))
			{
				ScalingCamera=false;
				Menu.Scaling=true;
				Menu.BackButton.gameObject.SetActive(true);
				Menu.HintButton.SetActive(false);
				// The hint is shown only once the camera has arrived, not when the zoom begins.
				if(hint)
				{
					showhint=true;
					Menu.ShowHint();
				}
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
				Menu.HintButton.SetActive(true);
			}
		}
	}
}
