// Stand-in for Unity's engine (plain, not Unity rebuilt): 2D colliders, all treated as axis-aligned boxes in world space.
using System;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		/// <summary>Centre and half size of the box in world space (rotation ignored).</summary>
		internal virtual void box(out Vector2 centre, out Vector2 half) { centre = transform.position; half = Vector2.zero; }

		/// <summary>The Rigidbody2D on this object or the nearest parent, or null.</summary>
		internal Rigidbody2D attachedBody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body != null) return body;
				}
				return null;
			}
		}

		/// <summary>The world position of a centre offset (scaled by lossyScale).</summary>
		internal Vector2 worldCentre(Vector2 center)
		{
			return transform.position + Vector3.Scale(center, transform.lossyScale);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 center;

		internal override void box(out Vector2 centre, out Vector2 half)
		{
			Vector3 s = transform.lossyScale;
			centre = worldCentre(center);
			half = new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f);
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public Vector2 center;

		/// <summary>The square around the circle, scaled by the larger of x and y scale.</summary>
		internal override void box(out Vector2 centre, out Vector2 half)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			centre = worldCentre(center);
			half = new Vector2(r, r);
		}
	}
}
