// Stand-in for Unity's physics, plain: bodies keep a velocity that forces change and drag slows; boxes that
// overlap as world axis-aligned boxes send trigger and collision messages; rays hit boxes; wheels push, brake
// and turn their body while a ray finds ground under them. No gravity, no collision response. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public float drag;

		public void AddForce(Vector3 force)
		{
			velocity += force / mass * Time.fixedDeltaTime;
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			AddForce(force);
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = transform.TransformPoint(center + new Vector3(
					(i & 1) == 0 ? -size.x / 2 : size.x / 2,
					(i & 2) == 0 ? -size.y / 2 : size.y / 2,
					(i & 4) == 0 ? -size.z / 2 : size.z / 2));
				min = new Vector3(Mathf.Min(min.x, corner.x), Mathf.Min(min.y, corner.y), Mathf.Min(min.z, corner.z));
				max = new Vector3(Mathf.Max(max.x, corner.x), Mathf.Max(max.y, corner.y), Mathf.Max(max.z, corner.z));
			}
		}
	}

	public struct WheelHit
	{
		public Vector3 point;
		public Collider collider;
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm;
		private float sidewaysSpeed;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			RaycastHit ray;
			if (!Physics.Cast(transform.TransformPoint(center), -transform.up, out ray, suspensionDistance + radius, -1, attachedRigidbody))
			{
				return false;
			}
			hit.point = ray.point;
			hit.collider = ray.collider;
			hit.sidewaysSlip = sidewaysSpeed;
			return true;
		}

		internal void Drive(Rigidbody body, float dt)
		{
			WheelHit hit;
			if (!GetGroundHit(out hit))
			{
				return;
			}
			Transform bodyTransform = body.transform;
			Vector3 forward = bodyTransform.forward;
			float forwardSpeed = Vector3.Dot(body.velocity, forward);
			body.velocity += forward * (motorTorque / radius / body.mass * dt);
			float after = Vector3.Dot(body.velocity, forward);
			float slow = Mathf.Min(Mathf.Abs(after), brakeTorque / radius / body.mass * dt);
			body.velocity -= forward * (Mathf.Sign(after) * slow);
			bool rear = bodyTransform.InverseTransformPoint(transform.position).z < 0;
			float turn = steerAngle * forwardSpeed * dt * 0.1f * (rear ? -1 : 1);
			bodyTransform.Rotate(Vector3.up, turn);
			body.velocity = Quaternion.AngleAxis(turn, Vector3.up) * body.velocity;
			rpm = Vector3.Dot(body.velocity, forward) / (2 * Mathf.PI * radius) * 60;
			sidewaysSpeed = Vector3.Dot(body.velocity, bodyTransform.right);
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		public static void IgnoreCollision(Collider a, Collider b)
		{
			ignored.Add((a, b));
			ignored.Add((b, a));
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			return Cast(ray.origin, ray.direction, out hit, distance, layerMask, null);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			return Cast(origin, direction, out hit, float.PositiveInfinity, -1, null);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			return Cast(origin, direction, out hit, distance, -1, null);
		}

		// Nearest non-trigger box in the mask that the ray enters from outside; the body's own boxes are skipped.
		internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask, Rigidbody skip)
		{
			hit = new RaycastHit();
			hit.distance = float.PositiveInfinity;
			Vector3 d = direction.normalized;
			foreach (BoxCollider box in Boxes())
			{
				if (box.isTrigger || (layerMask & (1 << box.gameObject.layer)) == 0 || (skip != null && box.attachedRigidbody == skip))
				{
					continue;
				}
				box.Bounds(out Vector3 min, out Vector3 max);
				float enter = float.NegativeInfinity;
				float exit = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
					float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
					if (Mathf.Abs(v) < 1e-6f)
					{
						if (o < lo || o > hi)
						{
							exit = float.NegativeInfinity;
						}
						continue;
					}
					float t1 = (lo - o) / v;
					float t2 = (hi - o) / v;
					enter = Mathf.Max(enter, Mathf.Min(t1, t2));
					exit = Mathf.Min(exit, Mathf.Max(t1, t2));
				}
				if (enter >= 0 && enter <= exit && enter <= distance && enter < hit.distance)
				{
					hit.distance = enter;
					hit.point = origin + d * enter;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}

		private static List<BoxCollider> Boxes()
		{
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject g in Engine.objects)
			{
				if (g.activeInHierarchy)
				{
					foreach (Component c in g.components)
					{
						if (c is BoxCollider box && box.enabled)
						{
							boxes.Add(box);
						}
					}
				}
			}
			return boxes;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in (Rigidbody[])Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				foreach (WheelCollider wheel in body.GetComponentsInChildren<WheelCollider>())
				{
					if (wheel.enabled)
					{
						wheel.Drive(body, dt);
					}
				}
				body.velocity *= Mathf.Max(0, 1 - body.drag * dt);
				body.transform.position += body.velocity * dt;
			}
			// Each box's world bounds and body, found once a step.
			List<BoxCollider> boxes = Boxes();
			Dictionary<BoxCollider, (Vector3 min, Vector3 max, Rigidbody body)> found = new Dictionary<BoxCollider, (Vector3, Vector3, Rigidbody)>();
			foreach (BoxCollider box in boxes)
			{
				box.Bounds(out Vector3 min, out Vector3 max);
				found[box] = (min, max, box.attachedRigidbody);
			}
			foreach ((BoxCollider, BoxCollider) pair in new List<(BoxCollider, BoxCollider)>(touching))
			{
				if (!found.ContainsKey(pair.Item1) || !found.ContainsKey(pair.Item2) || !Overlap(found[pair.Item1], found[pair.Item2], out _))
				{
					touching.Remove(pair);
					Tell(pair.Item1, pair.Item2, false);
				}
			}
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i];
					BoxCollider b = boxes[j];
					Rigidbody ra = found[a].body;
					Rigidbody rb = found[b].body;
					if ((ra == null && rb == null) || ra == rb || ignored.Contains((a, b)) || touching.Contains((a, b)) || touching.Contains((b, a)))
					{
						continue;
					}
					if (Overlap(found[a], found[b], out Vector3 point))
					{
						touching.Add((a, b));
						Tell(a, b, true, point);
					}
				}
			}
		}

		private static bool Overlap((Vector3 min, Vector3 max, Rigidbody) a, (Vector3 min, Vector3 max, Rigidbody) b, out Vector3 point)
		{
			Vector3 lo = new Vector3(Mathf.Max(a.min.x, b.min.x), Mathf.Max(a.min.y, b.min.y), Mathf.Max(a.min.z, b.min.z));
			Vector3 hi = new Vector3(Mathf.Min(a.max.x, b.max.x), Mathf.Min(a.max.y, b.max.y), Mathf.Min(a.max.z, b.max.z));
			point = (lo + hi) * 0.5f;
			return lo.x < hi.x && lo.y < hi.y && lo.z < hi.z;
		}

		private static void Tell(BoxCollider a, BoxCollider b, bool enter, Vector3 point = default(Vector3))
		{
			bool trigger = a.isTrigger || b.isTrigger;
			string message = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter" : "Exit");
			Tell(a, b, message, trigger, point);
			Tell(b, a, message, trigger, point);
		}

		private static void Tell(BoxCollider self, BoxCollider other, string message, bool trigger, Vector3 point)
		{
			object arg = other;
			if (!trigger)
			{
				arg = new Collision { gameObject = other.gameObject, collider = other, contacts = new[] { new ContactPoint { point = point } } };
			}
			self.gameObject.SendMessage(message, arg);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject)
			{
				body.gameObject.SendMessage(message, arg);
			}
		}
	}
}
