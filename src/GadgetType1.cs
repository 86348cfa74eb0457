using UnityEngine;

namespace ValrarioUnityMobilePackage
{
	/// <summary>
	/// One gadget of an escape level: the item in the room, its menu icon, its target, its close-up,
	/// what appears after its use, and the plane the camera zooms to.
	/// </summary>
	[System.Serializable]
	public class GadgetType1
	{
		public Transform Gadget;
		public Transform Menu_Gadget;
		public Transform Event_Gadget;
		public Transform ShowGadet;
		public Transform Gadget_After_Event;
		public Transform Altenative_Event_Gadget;
		public Transform ScaleCameraPlane;
		public bool HasAnimation;
		public Animation GadgetAnimation;
		public bool HasSound;
		public AudioSource GadgetSound;
		public string Gadget_Name;
		public bool GadgetUsed;
	}
}
