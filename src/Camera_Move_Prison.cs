using UnityEngine;

/// <summary>
/// On the prison's main camera: zooms to a tapped scale plane and back to the viewpoint it left,
/// and jumps between viewpoints. ScalePivot holds the current viewpoint and Tmp its rotation.
/// Nothing moves while MovingCamera is false, so the map and the scripted ending are not fought.
/// </summary>
public class Camera_Move_Prison : MonoBehaviour
{
	public Pleyer_Menu_Prison Menu;// player menu script
	public Transform ScalePlane;// plane the camera zooms to
	public Transform ScalePivot;// position of the current viewpoint
	public Transform ElsePivot;// position of the viewpoint to change to
	public Transform Tmp;// rotation of the current viewpoint
	public float Speed=5;// zoom speed

	public bool ScalingCamera;// zooming in
	public bool UscalingCamera;// zooming out
	public bool MovingCamera=true;// camera may move

	public void CameraChangePosition()//moves the camera to ElsePivot, which becomes the current viewpoint
	{
		transform.position=ElsePivot.position;
		ScalePivot.position=ElsePivot.position;
		Tmp.rotation=transform.rotation;
	}

	bool MoveTo(Vector3 Pos,Quaternion Rot)//one smooth step, true on arrival
	{
		transform.position=Vector3.Lerp(transform.position,Pos,Time.deltaTime*Speed);
		transform.rotation=Quaternion.Lerp(transform.rotation,Rot,Time.deltaTime*Speed);
		if(Vector3.Distance(transform.position,Pos)<0.01f&&Quaternion.Angle(transform.rotation,Rot)<0.5f)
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
			if(MoveTo(ScalePlane.position,ScalePlane.rotation))
			{
				ScalingCamera=false;
				Menu.Scaling=true;
				Menu.BackButton.gameObject.SetActive(true);
				Menu.HintButton.SetActive(false);
			}
		}
		else if(UscalingCamera)
		{
			if(MoveTo(ScalePivot.position,Tmp.rotation))
			{
				UscalingCamera=false;
				Menu.Scaling=false;
				Menu.HintButton.SetActive(true);
			}
		}
	}
}
