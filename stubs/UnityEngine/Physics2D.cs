// Stand-in for Unity's engine (plain, not Unity rebuilt): a plain 2D physics of axis-aligned boxes, its queries and
// its trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics2D
	{
		/// <summary>Shapes closer than this touch: a body resting on the ground stays in contact.</summary>
		private const float Skin = 0.01f;
		private const float Gravity = -9.81f;
		/// <summary>Unity's default friction: a body resting on a surface loses this share of g in sideways speed.</summary>
		private const float Friction = 0.4f;

		/// <summary>A collider with its attached body (on its object or a parent), or null.</summary>
		private struct Shape
		{
			public Collider2D collider;
			public Rigidbody2D body;
		}

		private struct Pair
		{
			public Shape a;
			public Shape b;
		}

		/// <summary>Pairs in contact at the last step, by the instance ids of their colliders.</summary>
		private static Dictionary<long, Pair> _collisions = new Dictionary<long, Pair>();
		private static Dictionary<long, Pair> _triggers = new Dictionary<long, Pair>();

		/// <summary>Forgets every contact (the host's Reset calls it).</summary>
		internal static void Reset()
		{
			_collisions.Clear();
			_triggers.Clear();
		}

		#region step
		/// <summary>One fixed step: moves the dynamic bodies, pushes them out of the solid colliders that have no
		/// dynamic body, then sends the collision and trigger messages.</summary>
		internal static void Simulate(float dt)
		{
			List<Shape> shapes = new List<Shape>();
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			foreach (GameObject go in EngineHost.LiveObjects)
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
				if (rb != null && !rb.isKinematic) bodies.Add(rb);
				foreach (Collider2D c in go.GetComponents<Collider2D>())
					if (c.enabled) shapes.Add(new Shape { collider = c, body = c.attachedBody });
			}
			Dictionary<long, Pair> touching = new Dictionary<long, Pair>();
			foreach (Rigidbody2D rb in bodies)
			{
				rb.velocity = rb.velocity + new Vector2(0f, Gravity * rb.gravityScale * dt);
				rb.position = rb.position + rb.velocity * dt;
				foreach (Shape own in shapes)
				{
					if (own.body != rb || own.collider.isTrigger) continue;
					// the deepest overlap first, so a seam between two ground boxes does not stop the body
					for (int i = 0; i < 4; i++)
					{
						Collider2D deepest = null;
						float most = 0f;
						foreach (Shape other in shapes)
						{
							if (!solid(other)) continue;
							float area = overlapArea(own.collider, other.collider);
							if (area > most) { most = area; deepest = other.collider; }
						}
						if (deepest == null) break;
						pushOut(rb, own.collider, deepest, Friction * -Gravity * rb.gravityScale * dt);
					}
				}
				foreach (Shape own in shapes)
					if (own.body == rb && !own.collider.isTrigger)
						foreach (Shape other in shapes)
							if (solid(other) && penetration(own.collider, other.collider) > -Skin)
								touching[key(own.collider, other.collider)] = new Pair { a = own, b = other };
			}
			// two dynamic bodies: each is moved half way out of the other
			foreach (Shape a in shapes)
				foreach (Shape b in shapes)
					if (dynamicPair(a, b) && a.collider.GetInstanceID() < b.collider.GetInstanceID() && penetration(a.collider, b.collider) > -Skin)
					{
						separate(a, b);
						touching[key(a.collider, b.collider)] = new Pair { a = a, b = b };
					}
			foreach (KeyValuePair<long, Pair> pair in touching)
			{
				string message = _collisions.ContainsKey(pair.Key) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
				send(pair.Value.a, message, new Collision2D(pair.Value.b.collider, pair.Value.b.body));
				send(pair.Value.b, message, new Collision2D(pair.Value.a.collider, pair.Value.a.body));
			}
			_collisions = touching;

			Dictionary<long, Pair> overlapping = new Dictionary<long, Pair>();
			foreach (Shape a in shapes)
			{
				if (a.body == null) continue;
				foreach (Shape b in shapes)
					if ((a.collider.isTrigger || b.collider.isTrigger) && a.body != b.body && penetration(a.collider, b.collider) > -Skin)
						overlapping[key(a.collider, b.collider)] = new Pair { a = a, b = b };
			}
			foreach (KeyValuePair<long, Pair> pair in overlapping)
				if (!_triggers.ContainsKey(pair.Key)) sendTrigger(pair.Value, "OnTriggerEnter2D");
			foreach (KeyValuePair<long, Pair> pair in _triggers)
				if (!overlapping.ContainsKey(pair.Key) && live(pair.Value.a.collider) && live(pair.Value.b.collider))
					sendTrigger(pair.Value, "OnTriggerExit2D");
			_triggers = overlapping;
		}

		private static long key(Collider2D a, Collider2D b)
		{
			long i = a.GetInstanceID(), j = b.GetInstanceID();
			return i < j ? (i << 32) | j : (j << 32) | i;
		}

		/// <summary>A non-trigger collider without a dynamic body: bodies are pushed out of it.</summary>
		private static bool solid(Shape s) { return !s.collider.isTrigger && (s.body == null || s.body.isKinematic); }

		private static bool dynamicPair(Shape a, Shape b)
		{
			return a.body != null && b.body != null && a.body != b.body && !a.body.isKinematic && !b.body.isKinematic
				&& !a.collider.isTrigger && !b.collider.isTrigger;
		}

		/// <summary>Moves two overlapping dynamic bodies apart along the axis of least penetration, half each.</summary>
		private static void separate(Shape a, Shape b)
		{
			float px, py;
			Vector2 d;
			overlap(a.collider, b.collider, out px, out py, out d);
			if (px <= 0f || py <= 0f) return;
			Vector2 move = px < py ? new Vector2((d.x > 0f ? -px : px) / 2f, 0f) : new Vector2(0f, (d.y > 0f ? -py : py) / 2f);
			a.body.position = a.body.position + move;
			b.body.position = b.body.position - move;
		}

		private static bool live(Collider2D c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		/// <summary>How far the two boxes overlap along x and y (negative when apart); d goes from a's centre to b's.</summary>
		private static void overlap(Collider2D a, Collider2D b, out float px, out float py, out Vector2 d)
		{
			Vector2 ca, ha, cb, hb;
			a.box(out ca, out ha);
			b.box(out cb, out hb);
			d = cb - ca;
			px = ha.x + hb.x - Math.Abs(d.x);
			py = ha.y + hb.y - Math.Abs(d.y);
		}

		/// <summary>The smaller overlap of the two boxes along x and y; negative when apart.</summary>
		private static float penetration(Collider2D a, Collider2D b)
		{
			float px, py;
			Vector2 d;
			overlap(a, b, out px, out py, out d);
			return Math.Min(px, py);
		}

		/// <summary>The area where the two boxes overlap, 0 when apart.</summary>
		private static float overlapArea(Collider2D a, Collider2D b)
		{
			float px, py;
			Vector2 d;
			overlap(a, b, out px, out py, out d);
			return px > 0f && py > 0f ? px * py : 0f;
		}

		/// <summary>Moves the body so that own no longer overlaps solid, along the axis of least penetration,
		/// and zeroes the velocity into the contact; resting on top, the sideways speed drops by friction.</summary>
		private static void pushOut(Rigidbody2D rb, Collider2D own, Collider2D solid, float friction)
		{
			float px, py;
			Vector2 d, v = rb.velocity;
			overlap(own, solid, out px, out py, out d);
			if (px < py)
			{
				float side = d.x > 0f ? -1f : 1f;
				rb.position = rb.position + new Vector2(side * px, 0f);
				if (v.x * side < 0f) v.x = 0f;
			}
			else
			{
				float side = d.y > 0f ? -1f : 1f;
				rb.position = rb.position + new Vector2(0f, side * py);
				if (v.y * side < 0f) v.y = 0f;
				if (side > 0f) v.x = Math.Sign(v.x) * Math.Max(0f, Math.Abs(v.x) - friction);
			}
			rb.velocity = v;
		}

		/// <summary>Sends to the collider's object and, if different, to its body's object.</summary>
		private static void send(Shape to, string message, object arg)
		{
			EngineHost.Send(to.collider.gameObject, message, arg);
			if (to.body != null && to.body.gameObject != to.collider.gameObject) EngineHost.Send(to.body.gameObject, message, arg);
		}

		private static void sendTrigger(Pair pair, string message)
		{
			send(pair.a, message, pair.b.collider);
			send(pair.b, message, pair.a.collider);
		}
		#endregion

		#region queries
		/// <summary>Enabled colliders on active objects whose layer is in the mask.</summary>
		private static IEnumerable<Collider2D> masked(int layerMask)
		{
			foreach (GameObject go in EngineHost.LiveObjects)
				if ((layerMask & (1 << go.layer)) != 0 && go.activeInHierarchy)
					foreach (Collider2D c in go.GetComponents<Collider2D>())
						if (c.enabled) yield return c;
		}

		/// <summary>The collider nearest to point among those within radius of it.</summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1)
		{
			Collider2D nearest = null;
			float best = float.MaxValue;
			foreach (Collider2D c in masked(layerMask))
			{
				Vector2 centre, half;
				c.box(out centre, out half);
				float dx = Math.Max(Math.Abs(point.x - centre.x) - half.x, 0f), dy = Math.Max(Math.Abs(point.y - centre.y) - half.y, 0f);
				float d = (float)Math.Sqrt(dx * dx + dy * dy);
				if (d <= radius && d < best)
				{
					best = d;
					nearest = c;
				}
			}
			return nearest;
		}

		/// <summary>The first collider the segment start..end crosses; depth limits the collider's z.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1,
			float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
		{
			Vector2 d = end - start;
			RaycastHit2D hit = new RaycastHit2D();
			float best = float.MaxValue;
			foreach (Collider2D c in masked(layerMask))
			{
				float z = c.transform.position.z, t;
				Vector2 normal;
				if (z < minDepth || z > maxDepth || !cross(c, start, d, out t, out normal) || t >= best) continue;
				best = t;
				hit = new RaycastHit2D(c, start + d * t, normal);
			}
			return hit;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return Linecast(origin, origin + direction / direction.magnitude * distance, layerMask);
		}

		/// <summary>Where p + d*t (t in 0..1) first enters the collider's box, with the face normal; a start inside
		/// hits at t = 0 with the normal against d.</summary>
		private static bool cross(Collider2D c, Vector2 p, Vector2 d, out float t, out Vector2 normal)
		{
			Vector2 centre, half;
			c.box(out centre, out half);
			float tmin = 0f, tmax = 1f;
			normal = d.magnitude > 0f ? -d / d.magnitude : Vector2.zero;
			t = 0f;
			for (int axis = 0; axis < 2; axis++)
			{
				float pa = axis == 0 ? p.x : p.y, da = axis == 0 ? d.x : d.y;
				float lo = (axis == 0 ? centre.x - half.x : centre.y - half.y), hi = (axis == 0 ? centre.x + half.x : centre.y + half.y);
				if (Math.Abs(da) < 1E-09f)
				{
					if (pa < lo || pa > hi) return false;
					continue;
				}
				float t1 = (lo - pa) / da, t2 = (hi - pa) / da;
				float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
				if (near > tmin)
				{
					tmin = near;
					float n = da > 0f ? -1f : 1f;
					normal = axis == 0 ? new Vector2(n, 0f) : new Vector2(0f, n);
				}
				tmax = Math.Min(tmax, far);
				if (tmin > tmax) return false;
			}
			t = tmin;
			return true;
		}
		#endregion
	}

	/// <summary>The result of a Linecast or Raycast: true when something was hit.</summary>
	public struct RaycastHit2D
	{
		private readonly Collider2D _collider;
		private readonly Vector2 _point;
		private readonly Vector2 _normal;

		internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal)
		{
			_collider = collider;
			_point = point;
			_normal = normal;
		}

		public Vector2 point { get { return _point; } }
		public Vector2 normal { get { return _normal; } }

		/// <summary>The attached body's transform, else the collider's, as Unity gives.</summary>
		public Transform transform
		{
			get
			{
				if (_collider == null) return null;
				Rigidbody2D body = _collider.attachedBody;
				return body != null ? body.transform : _collider.transform;
			}
		}

		public static implicit operator bool(RaycastHit2D hit) { return hit._collider != null; }
	}

	/// <summary>What OnCollisionEnter2D/Stay2D receive: the other collider and its object.</summary>
	public class Collision2D
	{
		private readonly Collider2D _collider;
		private readonly Rigidbody2D _rigidbody;

		internal Collision2D(Collider2D collider, Rigidbody2D rigidbody)
		{
			_collider = collider;
			_rigidbody = rigidbody;
		}

		/// <summary>The object of the other's body, else of its collider, as Unity gives.</summary>
		public GameObject gameObject { get { return _rigidbody != null ? _rigidbody.gameObject : _collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}
}
