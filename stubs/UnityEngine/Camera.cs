// Stand-in for the Unity engine (not Unity's code): Camera, Ray, colliders and the ray test.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

		/// <summary>The first enabled Camera on an object active in hierarchy, in creation order.</summary>
		public static Camera main
		{
			// Unlike Unity, which gives the first enabled camera tagged MainCamera, this stub
			// reads no tag, so the first enabled Camera on an active object wins.
			get
			{
				foreach (GameObject go in EngineStandIn.objects)
					if (go.activeInHierarchy)
						foreach (Component c in go.components)
							if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}

		/// <summary>Orthographic projection only.</summary>
		public Ray ScreenPointToRay(Vector3 screen)
		{
			Quaternion rot = transform.rotation;
			Vector3 right = rot * Vector3.right, up = rot * Vector3.up, forward = rot * Vector3.forward;
			float nx = (screen.x / Screen.width - 0.5f) * 2f, ny = (screen.y / Screen.height - 0.5f) * 2f;
			// Unity starts this ray on the camera's near clip plane; this stub starts it in the
			// plane through the camera's own position.
			return new Ray(transform.position + right * (nx * orthographicSize * aspect) + up * (ny * orthographicSize), forward);
		}
	}

	public struct Ray
	{
		Vector3 dir;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 origin { get; set; }
		public Vector3 direction { get { return dir; } }
		public Vector3 GetPoint(float distance) { return origin + dir * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity); }

		/// <summary>Each BoxCollider on an active object, hit from outside, sorted by distance.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in EngineStandIn.objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (!(c is BoxCollider box)) continue;
					Transform t = go.transform;
					Vector3 scale = t.lossyScale;
					if (scale.x == 0 || scale.y == 0 || scale.z == 0) continue;
					float distance;
					if (Slab(t.InverseTransformPoint(ray.origin), t.InverseTransformVector(ray.direction), box, out distance) && distance <= maxDistance)
						hits.Add(new RaycastHit { collider = box, point = ray.GetPoint(distance), distance = distance });
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		/// <summary>Local-space slab test; t is in world units because the world ray direction is normalized.</summary>
		static bool Slab(Vector3 o, Vector3 d, BoxCollider box, out float distance)
		{
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				float half = Math.Abs(box.size[i]) / 2f, lo = box.center[i] - half, hi = box.center[i] + half;
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo || o[i] > hi) return false;
					continue;
				}
				float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
				if (tMin > tMax) return false;
			}
			if (tMin < 0) return false;
			distance = tMin;
			return true;
		}
	}
}
