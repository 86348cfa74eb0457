// Stand-in for the Unity engine (UnityEngine): objects, components, the behaviour life cycle, the
// frame loop, scenes, time, input, saved preferences and resources. Not Unity's code: written for
// this project's scripts, with only what they call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}


		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.Objects)
				if (go.activeInHierarchy && go.GetComponent<T>() is T found) return found;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		internal bool isAsset;

		/// <summary>
		/// Unity throws when a tag that is not defined in its tag manager is set; this stub keeps
		/// any string.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Unity 4's old flag: reads as activeInHierarchy, sets as SetActive.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			if (!value) Engine.DisableHierarchy(this);
			else if (activeInHierarchy) Engine.AwakeHierarchy(this);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transform.SelfAndDescendants()) t.gameObject.activeSelfValue = value;
			if (!value) Engine.DisableHierarchy(this);
			else if (activeInHierarchy) Engine.AwakeHierarchy(this);
		}


		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building && !isAsset && activeInHierarchy) Engine.AwakeComponent(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }


		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>()
		{
			foreach (Transform t in transform.SelfAndDescendants())
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found) return found;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = Engine.FindMethod(mb.GetType(), methodName);
				if (m == null) continue;
				received = true;
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Only names are compared here, so a path with '/' matches no object, while Unity's
		/// GameObject.Find follows such a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }
		public Collider collider { get { return gameObject.collider; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		internal bool awoken;


		/// <summary>Called each frame in the physics step, for components of active objects.</summary>
		protected internal virtual void EngineFixedStep(float dt) { }

		/// <summary>Called each frame after the coroutines, for components of active objects.</summary>
		protected internal virtual void EngineFrameStep(float dt) { }

		/// <summary>After Instantiate's field copy: gives the clone its own copies of mutable state.</summary>
		protected internal virtual void EngineCopyFrom(Component source) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		/// <summary>OnEnable was sent and OnDisable not yet.</summary>
		internal bool onEnableSent;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.PendingInvoke { target = this, method = methodName, due = Time.time + time, order = Engine.invokeOrder++ });
		}

		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == (object)this); }

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.target == (object)this && i.method == methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return Engine.invokes.Any(i => i.target == (object)this && i.method == methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this };
			c.stack.Push(routine);
			if (Engine.StepCoroutine(c)) Engine.coroutines.Add(c);
			return c;
		}


		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentValue;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToArray())
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Engine.DisableHierarchy(gameObject);
			if (newParent != null && gameObject.activeInHierarchy && !Engine.building) Engine.AwakeHierarchy(gameObject);
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		/// <summary>
		/// Only the names of direct children are matched here; Unity's Transform.Find also accepts
		/// a path such as "a/b" through nested children.
		/// </summary>
		public Transform Find(string childName)
		{
			return children.FirstOrDefault(c => c.gameObject.name == childName);
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 ps = parentValue == null ? Vector3.one : parentValue.lossyScale;
				return Vector3.Scale(ps, localScale);
			}
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}


		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}


		internal void Detach()
		{
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = null;
		}
	}

	/// <summary>
	/// Stand-in only: the frame loop that the host and the tests drive, one frame of 1/50 s a call.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static long invokeOrder;
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		internal class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public long order;
		}

		/// <summary>Live scene objects, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToArray(); } }

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		/// <summary>Turns an object into an asset outside the scene, as a prefab is.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				t.gameObject.isAsset = true;
				objects.Remove(t.gameObject);
			}
			return go;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1)
					.OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			methodCache[key] = m;
			return m;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m != null && m.GetParameters().Length == 0) Run(() => m.Invoke(mb, null));
		}

		static void Run(Action a)
		{
			try { a(); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
		}

		/// <summary>Awake once, then OnEnable each time the component goes live on an active object.</summary>
		internal static void AwakeComponent(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (!c.awoken) { c.awoken = true; if (mb != null) Call(mb, "Awake"); }
			if (mb != null && mb.enabled && !mb.onEnableSent && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.onEnableSent = true; Call(mb, "OnEnable"); }
		}

		/// <summary>OnDisable for the live components of the objects under go that are no longer active.</summary>
		internal static void DisableHierarchy(GameObject go)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
				if (!t.gameObject.activeInHierarchy)
					foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray()) Disable(mb);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.onEnableSent) return;
			mb.onEnableSent = false;
			Call(mb, "OnDisable");
		}

		internal static void AwakeHierarchy(GameObject go)
		{
			if (go.isAsset) return;
			foreach (Transform t in go.transform.SelfAndDescendants())
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components.ToArray()) AwakeComponent(c);
		}

		static IEnumerable<T> Live<T>() where T : Component
		{
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => !c.destroyed).ToArray();
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return Live<MonoBehaviour>().Where(mb => mb.enabled && mb.started && mb.gameObject.activeInHierarchy && !mb.destroyed);
		}

		/// <summary>Runs one frame of 1/50 s.</summary>
		public static void Frame()
		{
			Application.ApplyPendingLoad();
			Time.Advance(FrameTime);
			foreach (MonoBehaviour mb in Live<MonoBehaviour>().Where(x => x.enabled && !x.started))
			{
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
				AwakeComponent(mb);
				mb.started = true;
				Call(mb, "Start");
			}
			// LateUpdate is never sent in this stub, unlike Unity, which calls it after Update
			// each frame; OnGUI is also called once a frame here, where Unity calls it once for
			// each GUI event.
			foreach (MonoBehaviour mb in Running()) if (!mb.destroyed) Call(mb, "FixedUpdate");
			foreach (Component c in Live<Component>()) Run(() => c.EngineFixedStep(FrameTime));
			foreach (MonoBehaviour mb in Running()) if (!mb.destroyed) Call(mb, "Update");
			RunInvokes();
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !StepCoroutine(c)) coroutines.Remove(c);
			foreach (Component c in Live<Component>()) Run(() => c.EngineFrameStep(FrameTime));
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in Running()) if (!mb.destroyed) Call(mb, "OnGUI");
			RunDestroys();
			Application.ApplyPendingLoad();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		static void RunInvokes()
		{
			while (true)
			{
				PendingInvoke next = invokes.Where(i => i.due <= Time.time + 0.0001f).OrderBy(i => i.due).ThenBy(i => i.order).FirstOrDefault();
				if (next == null) return;
				invokes.Remove(next);
				if (next.target.destroyed) continue;
				MethodInfo m = FindMethod(next.target.GetType(), next.method);
				if (m == null) Debug.LogError("Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called.");
				else Run(() => m.Invoke(next.target, m.GetParameters().Length == 0 ? null : new object[] { null }));
			}
		}

		/// <summary>Moves a coroutine on unless it waits; false once it has ended.</summary>
		internal static bool StepCoroutine(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				// Only an unfinished AsyncOperation holds a coroutine here, and only a yielded
				// IEnumerator is run nested; any other yielded value waits one frame. That
				// includes the Coroutine that StartCoroutine returns, which Unity would wait on
				// until it ends.
				if (top.Current is AsyncOperation op && !op.isDone) return true;
				bool more = false;
				Run(() => more = top.MoveNext());
				if (!more) { c.stack.Pop(); continue; }
				if (top.Current is IEnumerator inner) { c.stack.Push(inner); continue; }
				return true;
			}
			return false;
		}

		static void RunDestroys()
		{
			foreach (var pending in destroyQueue.Where(p => p.Value <= Time.time + 0.0001f).ToArray())
			{
				destroyQueue.Remove(pending);
				DestroyNow(pending.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform t in go.transform.SelfAndDescendants().Reverse())
					foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c);
				foreach (Transform t in go.transform.SelfAndDescendants().ToArray()) t.gameObject.destroyed = true;
				go.transform.Detach();
			}
			else if (obj is Component comp)
			{
				if (comp is Transform) DestroyNow(comp.gameObject);
				else { DestroyComponent(comp); comp.gameObject.components.Remove(comp); }
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb && mb.awoken) { Disable(mb); Call(mb, "OnDestroy"); }
			c.destroyed = true;
			invokes.RemoveAll(i => i.target == (object)c);
			coroutines.RemoveAll(co => co.owner == (object)c);
		}

		/// <summary>Destroys the objects of the scene that are not kept on load.</summary>
		internal static void UnloadScene()
		{
			foreach (GameObject go in Objects.Where(o => o.transform.parent == null && !o.keepOnLoad)) DestroyNow(go);
			objects.RemoveAll(o => o.destroyed);
		}

		internal static void BuildScene(Action builder)
		{
			int first = objects.Count;
			building = true;
			try { builder(); }
			finally { building = false; }
			foreach (GameObject go in objects.Skip(first).ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) AwakeComponent(c);
		}

		/// <summary>Destroys everything, the kept objects too, and starts time again from 0.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects.Where(o => o.transform.parent == null)) DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			Time.Reset();
			Application.Reset();
			Input.acceleration = Vector3.zero;
			GUI.Reset();
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				foreach (FieldInfo f in AllFields(original.GetType(), typeof(Object))) f.SetValue(copy, f.GetValue(original));
				copy.name = original.name;
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject clone;
			try { clone = CloneObject(source, null, map); }
			finally { building = wasBuilding; }
			clone.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
				{
					Component to = (Component)pair.Value;
					foreach (FieldInfo f in AllFields(from.GetType(), typeof(Component))) f.SetValue(to, Remap(f.GetValue(from), map));
					to.EngineCopyFrom(from);
				}
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			if (!building && clone.activeInHierarchy) AwakeHierarchy(clone);
			return map[original];
		}

		static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.activeSelfValue = source.activeSelfValue;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform) CloneObject(child.gameObject, go.transform, map);
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		static IEnumerable<FieldInfo> AllFields(Type type, Type stop)
		{
			for (Type t = type; t != null && t != stop && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) yield return f;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			// deltaTime is always the fixed 0.02 s here, and realtimeSinceStartup grows only by
			// the frames run, not by the wall clock as in Unity.
			deltaTime = dt;
			time += dt;
			realtimeSinceStartup += dt;
			frameCount++;
		}

		internal static void Reset()
		{
			deltaTime = 0;
			time = 0;
			realtimeSinceStartup = 0;
			frameCount = 0;
		}
	}

	public static class Input
	{
		/// <summary>The device's tilt; the host sets it.</summary>
		public static Vector3 acceleration { get; set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Unity's Screen.width and height are read-only and report the real display; here they
		/// start at 960 by 640 and the host may set them.
		/// </summary>
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// These are fixed numbers in this stub; Unity reports the device's memory sizes in
		/// megabytes.
		/// </summary>
		public static int systemMemorySize { get { return 2048; } }
		public static int graphicsMemorySize { get { return 512; } }
	}

	public static class Debug
	{
		/// <summary>
		/// Always false in this stub; in Unity it is true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	public class AsyncOperation
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static int pendingLoad = -1;
		static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();

		public static int loadedLevel { get; private set; } = -1;
		public static string loadedLevelName { get; private set; } = "";

		/// <summary>Stand-in only: the host adds each scene's builder, in build order.</summary>
		public static void RegisterScene(string name, Action build)
		{
			scenes.RemoveAll(s => s.Key == name);
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		static int IndexOf(string name) { return scenes.FindIndex(s => s.Key == name); }

		public static void LoadLevel(string name)
		{
			int index = IndexOf(name);
			if (index < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else pendingLoad = index;
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= scenes.Count) Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else pendingLoad = index;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			if (IndexOf(name) < 0)
			{
				LoadLevel(name);
				op.isDone = true;
			}
			else asyncLoads.Add(op);
			return op;
		}

		public static void Quit()
		{
			// Only logs here; in Unity this closes the running player and is ignored in the
			// editor.
			Debug.Log("Application.Quit");
		}

		internal static void ApplyPendingLoad()
		{
			foreach (AsyncOperation op in asyncLoads.ToArray())
			{
				op.progress = Math.Min(0.9f, op.progress + 0.1f);
				if (op.progress >= 0.9f && Time.frameCount > 0 && pendingLoad < 0)
				{
					asyncLoads.Remove(op);
					op.progress = 1;
					op.isDone = true;
					pendingLoad = IndexOf(op.scene);
				}
			}
			if (pendingLoad < 0) return;
			int index = pendingLoad;
			pendingLoad = -1;
			asyncLoads.Clear();
			Engine.UnloadScene();
			loadedLevel = index;
			loadedLevelName = scenes[index].Key;
			Engine.BuildScene(scenes[index].Value);
		}

		internal static void Reset()
		{
			pendingLoad = -1;
			asyncLoads.Clear();
			loadedLevel = -1;
			loadedLevelName = "";
		}
	}

	/// <summary>Saved settings, kept in the file FilePath names so they survive between runs.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string filePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string env && env.Length > 0 ? env : "playerprefs.prefs";

		public static string FilePath
		{
			get { return filePath; }
			set { filePath = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(filePath))
					foreach (string line in File.ReadAllLines(filePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return values;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(filePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}

		static void Set(string key, string value)
		{
			// Each Set rewrites the whole file at once here, whereas Unity writes PlayerPrefs to
			// disk on Save or when the application quits.
			Values[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, "i" + value); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
		}


		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			return Values.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		/// <summary>Stand-in only: every saved key and value, as the host's `prefs` prints them.</summary>
		public static IEnumerable<KeyValuePair<string, string>> All()
		{
			return Values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => new KeyValuePair<string, string>(p.Key, p.Value.Substring(1)));
		}
	}

	/// <summary>Loads what the build output's Resources folder holds.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string stem = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem);
			if (file == null) return null;
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".txt":
				case ".bytes":
				case ".csv":
					return new TextAsset(File.ReadAllText(file)) { name = stem };
				// Images load as blank 1-by-1 textures and a .mat as a new empty material; unlike
				// Unity, the file's contents are never read.
				case ".png":
				case ".jpg":
					return new Texture2D(1, 1) { name = stem };
				case ".mat":
					return new Material { name = stem };
				case ".prefab":
					// A prefab loads as one empty object with no components or children, not the
					// saved hierarchy Unity would return.
					return Engine.MakeAsset(new GameObject(stem));
				default:
					return null;
			}
		}

		/// <summary>
		/// Does nothing in this stub; Unity frees the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object asset) { }

		/// <summary>
		/// Reports done at once and frees nothing, where Unity unloads the assets no longer
		/// referenced over the following frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1, isDone = true }; }
	}
}
