// A plain stand-in for the Unity engine's 2D physics, not the engine: bodies, circle and box
// colliders, contact messages and queries, with only the members that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1;
		public float mass = 1;
		public bool isKinematic;
		Vector2 force;
		float torque;

		// As the engine's default force mode: the force acts over the next step.
		public void AddForce(Vector2 f) => force += f;
		public void AddTorque(float t) => torque += t;

		internal void Step(float dt)
		{
			if (dt == 0) return;
			if (!isKinematic)
			{
				velocity += (force / mass + Physics2D.gravity * gravityScale) * dt;
				angularVelocity += torque / mass * dt;
			}
			force = Vector2.zero;
			torque = 0;
			transform.position += (Vector3)(velocity * dt);
			transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal Vector2 Center => transform.position;
		internal Vector2 Scale => new Vector2(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
		/// <summary>How far the point lies outside the collider; 0 inside.</summary>
		internal abstract float Distance(Vector2 p);
		internal abstract Vector2 Extents { get; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float Radius => radius * Math.Max(Scale.x, Scale.y);
		internal override Vector2 Extents => new Vector2(Radius, Radius);
		internal override float Distance(Vector2 p) => Math.Max(0, Vector2.Distance(p, Center) - Radius);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Extents => new Vector2(size.x * Scale.x, size.y * Scale.y) / 2;
		internal Vector2 Closest(Vector2 p) => new Vector2(
			Mathf.Clamp(p.x, Center.x - Extents.x, Center.x + Extents.x), Mathf.Clamp(p.y, Center.y - Extents.y, Center.y + Extents.y));
		internal override float Distance(Vector2 p) => Vector2.Distance(p, Closest(p));
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static IEnumerable<Collider2D> Colliders(int mask) => Engine.Live<Collider2D>().Where(c => c.enabled && (mask & 1 << c.gameObject.layer) != 0);

		public static Collider2D OverlapPoint(Vector2 point, int layerMask = -1) => Colliders(layerMask).FirstOrDefault(c => c.Distance(point) <= 0);
		public static Collider2D OverlapCircle(Vector2 point, float radius) => Colliders(-1).FirstOrDefault(c => c.Distance(point) <= radius);

		// Marches along the line by each collider's distance, so it cannot step over one.
		public static bool Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			float length = Vector2.Distance(start, end);
			Vector2 direction = (end - start).normalized;
			foreach (Collider2D c in Colliders(layerMask))
				for (float t = 0, d; t <= length; t += Math.Max(d, 1e-3f))
					if ((d = c.Distance(start + direction * t)) <= 1e-4f) return true;
			return false;
		}

		// How far a must move to leave b; zero when they do not overlap.
		static Vector2 Push(Collider2D a, Collider2D b)
		{
			if (a is BoxCollider2D && b is CircleCollider2D) return -Push(b, a);
			Vector2 d = a.Center - b.Center;
			float gap = b.Distance(a.Center);
			if (a is CircleCollider2D ca && gap > 0)
			{
				Vector2 outward = b is BoxCollider2D box ? a.Center - box.Closest(a.Center) : d;
				return gap < ca.Radius ? outward.normalized * (ca.Radius - gap) : Vector2.zero;
			}
			if (a is CircleCollider2D c && b is CircleCollider2D cb)
				return (d.magnitude > 1e-5f ? d.normalized : Vector2.up) * (c.Radius + cb.Radius - d.magnitude);
			// Two boxes, or a circle whose centre is inside a box: out along the shallower axis.
			float px = a.Extents.x + b.Extents.x - Math.Abs(d.x), py = a.Extents.y + b.Extents.y - Math.Abs(d.y);
			if (px <= 0 || py <= 0) return Vector2.zero;
			return px < py ? new Vector2(d.x < 0 ? -px : px, 0) : new Vector2(0, d.y < 0 ? -py : py);
		}

		// Moves the bodies, then sends a message for each new overlap and pushes dynamic bodies out of static colliders.
		internal static void Step(float dt)
		{
			foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>()) body.Step(dt);
			List<Collider2D> colliders = Engine.Live<Collider2D>().Where(c => c.enabled).ToList();
			List<Rigidbody2D> bodies = colliders.Select(c => c.GetComponent<Rigidbody2D>()).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = bodies[i], rb = bodies[j];
					if (ra == null && rb == null) continue;
					Vector2 push = Push(a, b);
					if (push.magnitude == 0) continue;
					now.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					if (!touching.Contains((a, b)))
					{
						if (trigger)
						{
							a.gameObject.Send("OnTriggerEnter2D", b);
							b.gameObject.Send("OnTriggerEnter2D", a);
						}
						else
						{
							a.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
							b.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
						}
					}
					if (trigger) continue;
					if (rb == null && !ra.isKinematic) Separate(ra, push);
					else if (ra == null && !rb.isKinematic) Separate(rb, -push);
				}
			touching = now;
		}

		// Out of the collider, losing the speed toward it.
		static void Separate(Rigidbody2D body, Vector2 push)
		{
			body.transform.position += (Vector3)push;
			Vector2 n = push.normalized;
			float toward = Vector2.Dot(body.velocity, n);
			if (toward < 0) body.velocity -= n * toward;
		}
	}
}
