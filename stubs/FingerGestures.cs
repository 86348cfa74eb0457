// Stand-in for FingerGestures (touch gestures for Unity): the event types the game's menus receive
// and the recognisers' work for one finger: picking the touched object by a ray through the
// cameras and sending the events. Not the library's code; written from this project's callers.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public class TapGesture
{
	public GameObject Selection;
	public Vector2 Position;
}

public class DragGesture
{
	public GameObject Selection;
	public Vector2 Position;
	public ContinuousGesturePhase Phase;
	public FingerGestures.Finger[] Fingers;
}

public class FingerDownEvent
{
	public GameObject Selection;
	public Vector2 Position;
	public FingerGestures.Finger Finger;
}

public class FingerUpEvent
{
	public GameObject Selection;
	public Vector2 Position;
	public FingerGestures.Finger Finger;
}

public static class FingerGestures
{
	public class Finger
	{
		public int Index;
	}

	static readonly Finger finger = new Finger { Index = 0 };

	/// <summary>A finger that touches the point and lets go.</summary>
	public static void Tap(Vector2 point)
	{
		GameObject gui = PickGui(point);
		GameObject main = Pick(Camera.main, point);
		Send("OnFingerDown", new FingerDownEvent { Selection = gui, Position = point, Finger = finger });
		Engine.Frame();
		Send("OnFingerUp", new FingerUpEvent { Selection = gui, Position = point, Finger = finger });
		Send("OnTap", new TapGesture { Selection = gui, Position = point });
		Send("OnTapMain", new TapGesture { Selection = main, Position = point });
		Engine.Frame();
	}

	/// <summary>A finger put down at one point, moved to another in a few steps, and let go there.</summary>
	public static void Drag(Vector2 from, Vector2 to)
	{
		GameObject gui = PickGui(from);
		Send("OnFingerDown", new FingerDownEvent { Selection = gui, Position = from, Finger = finger });
		Engine.Frame();
		const int steps = 5;
		for (int i = 1; i <= steps; i++)
		{
			Vector2 at = Vector2.Lerp(from, to, i / (float)steps);
			Send("OnDrag", new DragGesture { Selection = gui, Position = at, Phase = ContinuousGesturePhase.Updated, Fingers = new[] { finger } });
			Engine.Frame();
		}
		Send("OnFingerUp", new FingerUpEvent { Selection = PickGui(to), Position = to, Finger = finger });
		Engine.Frame();
	}

	/// <summary>The object under the point through the GUI cameras: every camera but the main one, top first.</summary>
	static GameObject PickGui(Vector2 point)
	{
		foreach (Camera cam in Camera.allCameras.Where(c => c != Camera.main).OrderByDescending(c => c.depth))
		{
			GameObject picked = Pick(cam, point);
			if (picked != null) return picked;
		}
		return null;
	}

	static GameObject Pick(Camera cam, Vector2 point)
	{
		RaycastHit hit;
		if (cam != null && Physics.Raycast(cam.ScreenPointToRay(point), out hit, cam.farClipPlane, cam.cullingMask))
			return hit.transform.gameObject;
		return null;
	}

	static void Send(string message, object gesture)
	{
		foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>().Where(b => b.enabled))
			{
				MethodInfo m = mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { gesture.GetType() }, null);
				if (m == null) continue;
				try { m.Invoke(mb, new[] { gesture }); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			}
	}
}
