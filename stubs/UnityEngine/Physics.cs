// Stand-in for the Unity engine (UnityEngine): rays, raycasts against box colliders, layers,
// rigidbodies moved by their velocity, and cameras. Not Unity's code; written for this project's
// scripts. There is no gravity and there are no collisions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 _origin, _direction;

		public Ray(Vector3 origin, Vector3 direction) { _origin = origin; _direction = direction.normalized; }

		public Vector3 origin { get { return _origin; } }
		public Vector3 direction { get { return _direction; } }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string>();

		static LayerMask()
		{
			for (int i = 0; i < 32; i++) names.Add("");
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
		}

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { LayerMask m; m.value = value; return m; }

		/// <summary>The layer of that name; a name not yet known gets the next free layer from 8.</summary>
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			if (i >= 0) return i;
			for (i = 8; i < 32; i++)
			{
				if (names[i] == "")
				{
					names[i] = layerName;
					return i;
				}
			}
			return -1;
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>Distance along the ray where it enters this box, or -1 (also when it starts inside).</summary>
		internal float Intersect(Vector3 origin, Vector3 dir)
		{
			Transform t = transform;
			Quaternion inv = Quaternion.Inverse(t.rotation);
			Vector3 scale = t.lossyScale;
			// Box space: rotated with the object but not scaled, so distances stay true.
			Vector3 c = Vector3.Scale(center, scale);
			Vector3 half = Vector3.Scale(size, scale) / 2;
			Vector3 o = inv * (origin - t.position) - c;
			Vector3 d = inv * dir;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, hh = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dd[i]) < 1e-9f)
				{
					if (oo[i] < -hh[i] || oo[i] > hh[i]) return -1;
					continue;
				}
				float t1 = (-hh[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > enter) enter = t1;
				if (t2 < exit) exit = t2;
				if (enter > exit) return -1;
			}
			return enter < 0 ? -1 : enter;
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{ RaycastHit h; return Cast(origin, direction, out h, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{ RaycastHit h; return Cast(origin, direction, out h, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{ return Cast(origin, direction, out hitInfo, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{ return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{ return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }

		/// <summary>The nearest box collider of an active object on a layer in the mask.</summary>
		static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero) return false;
			float best = maxDistance;
			bool found = false;
			foreach (GameObject go in Engine.Objects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					float d = box.Intersect(origin, dir);
					if (d < 0 || d > best) continue;
					best = d;
					found = true;
					hitInfo.point = origin + dir * d;
					hitInfo.collider = box;
				}
			}
			return found;
		}
	}

	/// <summary>Moves its transform by velocity (and turns it by angularVelocity, rad/s) each fixed step.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		/// <summary>A force over one fixed step: velocity += force / mass * fixedDeltaTime.</summary>
		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }

		protected internal override void EngineFixedStep(float dt)
		{
			transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 0) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	/// <summary>A camera over the whole screen, looking along its transform's forward; scale is ignored.</summary>
	public class Camera : Behaviour
	{
		public float depth;
		public int cullingMask = -1;
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		/// <summary>The first active, enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		/// <summary>The active, enabled cameras.</summary>
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (GameObject go in Engine.Objects)
				{
					if (!go.activeInHierarchy) continue;
					foreach (Camera c in go.GetComponents<Camera>())
						if (c.enabled) list.Add(c);
				}
				return list.ToArray();
			}
		}

		// Half the view's height at distance 1 (perspective) or in world units (orthographic).
		float HalfHeight { get { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight * (orthographic ? 1 : p.z);
			return new Vector3(0.5f + p.x / (h * aspect) / 2, 0.5f + p.y / h / 2, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		/// <summary>A ray from the near plane through the screen point (pixels, from bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float vx = position.x / Screen.width * 2 - 1, vy = position.y / Screen.height * 2 - 1;
			Quaternion rot = transform.rotation;
			if (orthographic)
			{
				Vector3 o = new Vector3(vx * orthographicSize * aspect, vy * orthographicSize, nearClipPlane);
				return new Ray(transform.position + rot * o, rot * Vector3.forward);
			}
			float h = HalfHeight;
			Vector3 local = new Vector3(vx * h * aspect, vy * h, 1);
			return new Ray(transform.position + rot * (local * nearClipPlane), rot * local);
		}
	}
}
