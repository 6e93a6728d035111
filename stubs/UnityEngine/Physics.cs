// Stand-in for the Unity engine's physics, without forces: bodies move only when the host moves them. Each step
// finds the overlapping collider boxes and sends the trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
	}

	public class WheelCollider : Component
	{
		public float motorTorque;
		public float steerAngle;
		public float brakeTorque;
	}

	/// <summary>An axis-aligned box: the object's position plus center, of the given size.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}

		internal float Min(int axis) { return Get(transform.position + center, axis) - Get(size, axis) / 2; }
		internal float Max(int axis) { return Get(transform.position + center, axis) + Get(size, axis) / 2; }
		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float near = 0, far = maxDistance;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = Get(ray.origin, axis), d = Get(ray.direction, axis);
				if (d == 0)
				{
					if (o < Min(axis) || o > Max(axis)) return false;
					continue;
				}
				float t1 = (Min(axis) - o) / d, t2 = (Max(axis) - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far) return false;
			hitInfo.distance = near;
			hitInfo.point = ray.origin + ray.direction * near;
			return true;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	static class Physics
	{
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Reset() { contacts.Clear(); }

		internal static void Step()
		{
			var live = new List<Collider>();
			foreach (GameObject go in Engine.objects)
				foreach (Component c in go.components)
				{
					var col = c as Collider;
					if (col != null && col.enabled && go.activeInHierarchy) live.Add(col);
				}
			var touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || !Overlap(a, b)) continue;
					touching.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					if (!contacts.Contains((a, b))) Notify(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
					if (trigger) Notify(a, b, "OnTriggerStay");
				}
			// Only trigger pairs get an exit message; this stub never sends OnCollisionStay or
			// OnCollisionExit, which Unity sends.
			foreach (var pair in contacts)
				if (!touching.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger))
					Notify(pair.Item1, pair.Item2, "OnTriggerExit");
			contacts = touching;
		}

		static bool Overlap(Collider a, Collider b)
		{
			for (int axis = 0; axis < 3; axis++)
				if (a.Max(axis) <= b.Min(axis) || b.Max(axis) <= a.Min(axis)) return false;
			return true;
		}

		static void Notify(Collider a, Collider b, string message)
		{
			Deliver(a, b, message);
			Deliver(b, a, message);
		}

		/// <summary>To the collider's object and, where different, its rigidbody's object.</summary>
		static void Deliver(Collider self, Collider other, string message)
		{
			Rigidbody otherBody = other.attachedRigidbody;
			object arg = other;
			if (message == "OnCollisionEnter")
				arg = new Collision { gameObject = otherBody != null ? otherBody.gameObject : other.gameObject };
			Rigidbody body = self.attachedRigidbody;
			Engine.Send(self.gameObject, message, arg);
			if (body != null && body.gameObject != self.gameObject) Engine.Send(body.gameObject, message, arg);
		}
	}
}
