using UnityEngine;

namespace ValrarioUnityMobilePackage
{
	/// <summary>
	/// One lever of an escape level: its state, its two clips, and the objects its event swaps.
	/// </summary>
	[System.Serializable]
	public class SwitchesType1
	{
		public Transform Switch;
		public bool SwitchOnOF;
		public AnimationClip SwitchOnAnim;
		public AnimationClip SwitchOffAnim;
		public bool HasEvent;
		public Transform SwitchEvent;
		public Transform SwitchAfterEvent;
		public bool HasAudio;
		public AudioSource SwitchSound;
	}
}
