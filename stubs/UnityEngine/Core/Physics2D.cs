// Stand-in for Unity's 2D physics (not Unity's code), plain: bodies move by their velocity each fixed step,
// no contact response; trigger messages between overlapping enabled colliders (circles by radius x scale,
// boxes and polygons by their bounds); OverlapCircle and CircleCast queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1;
		public float mass = 1;
		public float inertia;
		public float angularDrag = 0.05f;
		public float drag;
		bool hasMove, hasTurn;
		Vector2 movePosition;
		float moveRotation;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { transform.rotation = Quaternion.Euler(0, 0, value); }
		}

		public void MovePosition(Vector2 p) { hasMove = true; movePosition = p; }
		public void MoveRotation(float angle) { hasTurn = true; moveRotation = angle; }

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
		}

		public bool IsSleeping() { return false; }
		public void WakeUp() { }

		internal void Step(float dt)
		{
			if (hasMove) { position = movePosition; hasMove = false; }
			else {
				if (!isKinematic) velocity += Physics2D.gravity * gravityScale * dt;
				if (!isKinematic && drag > 0) velocity *= 1f / (1f + drag * dt);
				position += velocity * dt;
			}
			if (hasTurn) { rotation = moveRotation; hasTurn = false; }
			else if (angularVelocity != 0) {
				if (!isKinematic && angularDrag > 0) angularVelocity *= 1f / (1f + angularDrag * dt);
				rotation += angularVelocity * dt;
			}
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public Rigidbody2D attachedRigidbody
		{
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal Vector2 center { get { return transform.TransformPoint(offset); } }

		internal virtual Vector2 Extents()
		{
			Vector3 s = transform.lossyScale;
			return new Vector2(Math.Abs(s.x) * 0.5f, Math.Abs(s.y) * 0.5f);
		}

		/// <summary>The box around the collider, turned with its object.</summary>
		public Bounds bounds
		{
			get {
				Vector2 e = Extents();
				float a = transform.eulerAngles.z * Mathf.Deg2Rad;
				float c = Math.Abs((float)Math.Cos(a)), s = Math.Abs((float)Math.Sin(a));
				Vector2 center2 = center;
				return new Bounds(new Vector3(center2.x, center2.y, 0), new Vector3(2 * (c * e.x + s * e.y), 2 * (s * e.x + c * e.y), 0));
			}
		}

		internal virtual bool Overlaps(Vector2 point, float r)
		{
			Bounds b = bounds;
			float dx = Math.Max(Math.Abs(point.x - b.center.x) - b.extents.x, 0);
			float dy = Math.Max(Math.Abs(point.y - b.center.y) - b.extents.y, 0);
			return dx * dx + dy * dy <= r * r;
		}

		internal bool Overlaps(Collider2D other)
		{
			if (other is CircleCollider2D circle) return Overlaps(circle.center, circle.worldRadius);
			if (this is CircleCollider2D) return other.Overlaps(this);
			Bounds a = bounds, b = other.bounds;
			return Math.Abs(a.center.x - b.center.x) <= a.extents.x + b.extents.x && Math.Abs(a.center.y - b.center.y) <= a.extents.y + b.extents.y;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float worldRadius
		{
			get {
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			}
		}

		internal override Vector2 Extents() { return new Vector2(worldRadius, worldRadius); }

		internal override bool Overlaps(Vector2 point, float r)
		{
			float d = worldRadius + r;
			return (center - point).sqrMagnitude <= d * d;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override Vector2 Extents()
		{
			Vector3 s = transform.lossyScale;
			return new Vector2(Math.Abs(s.x * size.x) * 0.5f, Math.Abs(s.y * size.y) * 0.5f);
		}
	}

	public class PolygonCollider2D : Collider2D { }

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Reset() { touching = new HashSet<(Collider2D, Collider2D)>(); }

		static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in Engine.Snapshot()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is Collider2D col && col.enabled && !col.destroyed) list.Add(col);
			}
			return list;
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius)
		{
			foreach (Collider2D c in Colliders())
				if (c.Overlaps(point, radius)) return c;
			return null;
		}

		/// <summary>Sweeps a circle along the direction in small steps and reports the first collider it meets.</summary>
		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance)
		{
			Vector2 dir = direction.normalized;
			float step = Math.Max(radius * 0.25f, 0.01f);
			List<Collider2D> colliders = Colliders();
			for (float d = 0; d <= distance; d += step) {
				Vector2 p = origin + dir * d;
				foreach (Collider2D c in colliders)
					if (c.Overlaps(p, radius)) return new RaycastHit2D { collider = c, point = p, distance = d };
			}
			return new RaycastHit2D();
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.Snapshot()) {
				if (!go.activeInHierarchy) continue;
				Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
				if (rb != null) rb.Step(dt);
			}
			// sweep along x over the bounds, then test the pairs that meet
			List<Collider2D> colliders = Colliders();
			Bounds[] boxes = new Bounds[colliders.Count];
			for (int i = 0; i < boxes.Length; i++) boxes[i] = colliders[i].bounds;
			int[] order = new int[boxes.Length];
			for (int i = 0; i < order.Length; i++) order[i] = i;
			Array.Sort(order, (a, b) => boxes[a].min.x.CompareTo(boxes[b].min.x));
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < order.Length; i++) {
				Collider2D a = colliders[order[i]];
				for (int j = i + 1; j < order.Length && boxes[order[j]].min.x <= boxes[order[i]].max.x; j++) {
					Collider2D b = colliders[order[j]];
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
					if (a.Overlaps(b)) now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
				}
			}
			HashSet<(Collider2D, Collider2D)> before = touching;
			touching = now;
			foreach ((Collider2D, Collider2D) pair in now) Notify(pair, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach ((Collider2D, Collider2D) pair in before)
				if (!now.Contains(pair) && pair.Item1 && pair.Item2) Notify(pair, "OnTriggerExit2D");
		}

		static void Notify((Collider2D, Collider2D) pair, string message)
		{
			Deliver(pair.Item1, pair.Item2, message);
			Deliver(pair.Item2, pair.Item1, message);
		}

		static void Deliver(Collider2D to, Collider2D other, string message)
		{
			if (!to) return;
			Rigidbody2D rb = to.attachedRigidbody;
			Deliver(to.gameObject, other, message);
			if (rb != null && rb.gameObject != to.gameObject) Deliver(rb.gameObject, other, message);
		}

		static void Deliver(GameObject go, Collider2D other, string message)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Engine.Send(mb, message, other);
		}
	}
}
