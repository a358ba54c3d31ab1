// Stand-in for the Unity engine's built-in components and physics queries: plain state, no
// simulation. Physics.Raycast hits the nearest enabled BoxCollider of an active object (the box
// from position, center and size; rotation ignored) that does not hold the ray's origin.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct JointSpring { public float spring, damper; }

	public struct WheelFrictionCurve { public float extremumSlip, asymptoteSlip, asymptoteValue, stiffness; }

	public struct WheelHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.3f, mass = 20;
		public float motorTorque, brakeTorque, steerAngle, rpm;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;

		// Grounded when a ray down from the wheel's centre meets a box within radius plus suspension.
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			if (!Physics.Raycast(transform.position, -Vector3.up, out RaycastHit ray, radius + suspensionDistance)) return false;
			hit.point = ray.point;
			hit.collider = ray.collider;
			return true;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (GameObject g in GameObject.scene)
			{
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !g.activeInHierarchy) continue;
				Vector3 c = g.transform.position + box.center, h = box.size / 2;
				// A ray that starts inside a box does not hit it.
				if (Math.Abs(origin.x - c.x) < h.x && Math.Abs(origin.y - c.y) < h.y && Math.Abs(origin.z - c.z) < h.z) continue;
				float enter = Entry(origin.x, d.x, c.x - h.x, c.x + h.x, Entry(origin.y, d.y, c.y - h.y, c.y + h.y, Entry(origin.z, d.z, c.z - h.z, c.z + h.z, 0f)));
				if (enter >= 0 && enter <= maxDistance && enter < hitInfo.distance && Exits(origin, d, c, h, enter))
					hitInfo = new RaycastHit { collider = box, distance = enter, point = origin + d * enter };
			}
			return hitInfo.collider != null;
		}

		// The latest entry across one slab, or -1 when the ray misses it.
		static float Entry(float o, float d, float min, float max, float enter)
		{
			if (enter < 0) return -1;
			if (Math.Abs(d) < 1e-6f) return o >= min && o <= max ? enter : -1;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
			if (far < 0) return -1;
			return Math.Max(enter, near);
		}

		static bool Exits(Vector3 o, Vector3 d, Vector3 c, Vector3 h, float enter)
		{
			Vector3 p = o + d * enter;
			const float e = 1e-3f;
			return Math.Abs(p.x - c.x) <= h.x + e && Math.Abs(p.y - c.y) <= h.y + e && Math.Abs(p.z - c.z) <= h.z + e;
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		public AudioClip lastOneShot;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		Material[] slots = new Material[0];
		public Material[] materials
		{
			get { return (Material[])slots.Clone(); }
			set { slots = (Material[])value.Clone(); }
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public float minSize, maxSize;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class GUIStyle { }

	public class GUISkin : Object
	{
		public GUIStyle window = new GUIStyle();
	}

	public enum EventType { Repaint }

	// The host calls OnGUI once a frame, as the repaint event.
	public class Event
	{
		public static readonly Event current = new Event();
		public EventType type { get { return EventType.Repaint; } }
	}
}
