// A plain stand-in for the game engine: 2D colliders as plain shapes in world space (boxes stay
// axis-aligned), and point queries over the scene. Trigger messages are sent by Engine.Step.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }

		// Enabled, and on an object that is active in the scene.
		internal bool Live
		{
			get { return enabled && gameObject.activeInHierarchy; }
		}

		internal Vector2 Centre
		{
			get
			{
				Vector3 p = transform.position;
				Vector3 s = transform.lossyScale;
				return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
			}
		}

		internal virtual bool Contains(Vector2 p)
		{
			return false;
		}

		public bool OverlapPoint(Vector2 point)
		{
			return Live && Contains(point);
		}

		public bool IsTouching(Collider2D other)
		{
			return other != null && other != this && Live && other.Live && Overlaps(this, other);
		}

		internal static bool Overlaps(Collider2D a, Collider2D b)
		{
			if( a is BoxCollider2D ba && b is BoxCollider2D bb )
			{
				Vector2 d = ba.Centre - bb.Centre;
				Vector2 ha = ba.HalfSize, hb = bb.HalfSize;
				return Mathf.Abs(d.x) < ha.x + hb.x && Mathf.Abs(d.y) < ha.y + hb.y;
			}
			if( a is CircleCollider2D ca && b is CircleCollider2D cb )
			{
				float r = ca.WorldRadius + cb.WorldRadius;
				return (ca.Centre - cb.Centre).sqrMagnitude < r * r;
			}
			BoxCollider2D box = a as BoxCollider2D ?? b as BoxCollider2D;
			CircleCollider2D circle = a as CircleCollider2D ?? b as CircleCollider2D;
			if( box != null && circle != null )
			{
				Vector2 c = circle.Centre, bc = box.Centre, h = box.HalfSize;
				Vector2 near = new Vector2(Mathf.Clamp(c.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(c.y, bc.y - h.y, bc.y + h.y));
				float r = circle.WorldRadius;
				return box.Contains(c) || (c - near).sqrMagnitude < r * r;
			}
			return false;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		internal Vector2 HalfSize
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Vector2(size.x * 0.5f * Mathf.Abs(s.x), size.y * 0.5f * Mathf.Abs(s.y));
			}
		}

		internal override bool Contains(Vector2 p)
		{
			Vector2 d = p - Centre;
			Vector2 h = HalfSize;
			return Mathf.Abs(d.x) <= h.x && Mathf.Abs(d.y) <= h.y;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
			}
		}

		internal override bool Contains(Vector2 p)
		{
			float r = WorldRadius;
			return (p - Centre).sqrMagnitude <= r * r;
		}
	}

	public static class Physics2D
	{
		// The live collider under the point whose object's layer is in the mask, lowest z first
		// (scene order among equals).
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = -1)
		{
			List<Collider2D> hits = new List<Collider2D>();
			foreach( GameObject go in Engine.AllObjects() )
			{
				if( (layerMask & (1 << go.layer)) == 0 ) continue;
				foreach( Collider2D c in go.GetComponents<Collider2D>() )
				{
					if( c.OverlapPoint(point) ) hits.Add(c);
				}
			}
			return hits.OrderBy(c => c.transform.position.z).FirstOrDefault();
		}
	}
}
