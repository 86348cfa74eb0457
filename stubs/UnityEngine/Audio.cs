// Stand-in for the Unity engine (UnityEngine): audio sources, the listener's volume and particle
// systems. Not Unity's code; written for this project's scripts. Nothing is heard or drawn: a
// source plays from Play until Stop, a particle system from Play on.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }

		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class ParticleSystem : Component
	{
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
	}
}
