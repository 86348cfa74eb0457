// Stand-in for the Unity engine (UnityEngine): renderers, materials, textures, text assets, text
// meshes and legacy animation. Not Unity's code; written for this project's scripts. Nothing is
// drawn and nothing is animated visually: animation states only keep and advance their time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool instanced;

		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }

		/// <summary>As in Unity, reading it gives this renderer its own copy of the shared material once.</summary>
		public Material material
		{
			get
			{
				if (!instanced && shared != null)
				{
					shared = new Material(shared);
					instanced = true;
				}
				return shared;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
	}

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Vector2 mainTextureOffset;

		internal Material() { }

		public Material(Shader shader) { }

		public Material(Material source)
		{
			name = source.name;
			textures = new Dictionary<string, Texture>(source.textures);
			mainTextureOffset = source.mainTextureOffset;
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			textures.TryGetValue(propertyName, out t);
			return t;
		}
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public AnimationClip() { length = 1; }

		public float length { get; internal set; }
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1;
		public float weight;
		public bool enabled;
		public WrapMode wrapMode;

		public float length { get { return clip != null ? clip.length : 0; } }

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	/// <summary>
	/// Legacy animation: one state per added clip. A playing (enabled) state's time advances by
	/// deltaTime * speed each frame; once past its length it stops and rewinds, unless it loops.
	/// </summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.name == name) return s;
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		/// <summary>Adds a state for the clip; a state of that name already there takes the new clip.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null)
			{
				Debug.LogError("Animation.AddClip: the clip is null");
				return;
			}
			AnimationState s = this[newName];
			if (s == null)
			{
				s = new AnimationState();
				s.name = newName;
				s.wrapMode = clip.wrapMode;
				states.Add(s);
			}
			s.clip = clip;
		}

		/// <summary>Plays the state of `clip`, or the first state when `clip` is not set.</summary>
		public bool Play()
		{
			AnimationState s = null;
			if (clip != null)
			{
				foreach (AnimationState st in states)
					if (st.clip == clip) { s = st; break; }
				if (s == null)
				{
					AddClip(clip, clip.name);
					s = this[clip.name];
				}
			}
			else if (states.Count > 0)
				s = states[0];
			if (s == null) return false;
			PlayState(s);
			return true;
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			PlayState(s);
			return true;
		}

		// Stops the other states; a state already playing goes on from where it is.
		void PlayState(AnimationState s)
		{
			foreach (AnimationState other in states)
				if (other != s) StopState(other);
			s.enabled = true;
			s.weight = 1;
		}

		static void StopState(AnimationState s)
		{
			s.enabled = false;
			s.time = 0;
		}

		public void Stop()
		{
			foreach (AnimationState s in states) StopState(s);
		}


		protected internal override void EngineFrameStep(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip != null ? s.clip.wrapMode : WrapMode.Default;
				if ((mode == WrapMode.Default || mode == WrapMode.Once) && s.time >= s.length) StopState(s);
			}
		}

		protected internal override void EngineCopyFrom(Component source)
		{
			states = new List<AnimationState>();
			foreach (AnimationState s in ((Animation)source).states)
				states.Add(s.Copy());
		}
	}
}
