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

		public Vector3 origin { get { return _origin; } set { _origin = value; } }
		public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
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
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>Distance along the ray where it enters this box, or -1 (also when it starts inside).</summary>
		internal float Intersect(Vector3 origin, Vector3 dir, out Vector3 normal)
		{
			normal = Vector3.zero;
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
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dd[i]) < 1e-9f)
				{
					if (oo[i] < -hh[i] || oo[i] > hh[i]) return -1;
					continue;
				}
				float t1 = (-hh[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > enter) { enter = t1; axis = i; }
				if (t2 < exit) exit = t2;
				if (enter > exit) return -1;
			}
			if (axis < 0 || enter < 0) return -1;
			Vector3 n = Vector3.zero;
			if (axis == 0) n.x = -Math.Sign(dd[0]);
			else if (axis == 1) n.y = -Math.Sign(dd[1]);
			else n.z = -Math.Sign(dd[2]);
			normal = t.rotation * n;
			return enter;
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Vector3 origin, Vector3 direction)
		{ RaycastHit h; return Cast(origin, direction, out h, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{ RaycastHit h; return Cast(origin, direction, out h, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{ RaycastHit h; return Cast(origin, direction, out h, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{ return Cast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{ return Cast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{ return Cast(origin, direction, out hitInfo, maxDistance, layerMask); }
		public static bool Raycast(Ray ray)
		{ RaycastHit h; return Cast(ray.origin, ray.direction, out h, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float maxDistance)
		{ RaycastHit h; return Cast(ray.origin, ray.direction, out h, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float maxDistance, int layerMask)
		{ RaycastHit h; return Cast(ray.origin, ray.direction, out h, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{ return Cast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{ return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{ return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }

		/// <summary>The nearest enabled box collider of an active object on a layer in the mask.</summary>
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
					if (!box.enabled) continue;
					Vector3 normal;
					float d = box.Intersect(origin, dir, out normal);
					if (d < 0 || d > best) continue;
					best = d;
					found = true;
					hitInfo.distance = d;
					hitInfo.point = origin + dir * d;
					hitInfo.normal = normal;
					hitInfo.collider = box;
				}
			}
			return found;
		}
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	/// <summary>Moves its transform by velocity (and turns it by angularVelocity, rad/s) each fixed step.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public bool isKinematic;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}


		protected internal override void EngineFixedStep(float dt)
		{
			if (isKinematic) return;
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
