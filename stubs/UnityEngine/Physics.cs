// Stand-in for the Unity engine: 2D colliders as world boxes, Linecast and layers. There is no
// physics simulation.
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public Bounds bounds { get { return enabled ? WorldBounds() : new Bounds(Vector3.zero, Vector3.zero); } }

		internal abstract Bounds WorldBounds();

		internal Vector3 Centre(Vector2 offset)
		{
			return transform.position + Vector3.Scale(transform.lossyScale, offset);
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public Vector2 center;
		public float radius = 0.5f;

		/// <summary>
		/// Linecast tests this square, so circles are hit at their corners too, unlike Unity.
		/// </summary>
		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
			return new Bounds(Centre(center), new Vector3(2 * r, 2 * r, 0));
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = new Vector2(1, 1);

		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			return new Bounds(Centre(center), new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), 0));
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground" };

		public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
	}

	public static class Physics2D
	{
		/// <summary>
		/// Returns the first collider met in Engine.objects order, not the one nearest start as in
		/// Unity, and the hit carries only the collider.
		/// </summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					Collider2D col = c as Collider2D;
					if (col != null && col.enabled && Crosses(start, end, col.bounds)) return new RaycastHit2D { collider = col };
				}
			}
			return new RaycastHit2D();
		}

		// Clips the segment against the box, one axis at a time.
		static bool Crosses(Vector2 a, Vector2 b, Bounds box)
		{
			float t0 = 0, t1 = 1;
			return Clip(a.x, b.x - a.x, box.min.x, box.max.x, ref t0, ref t1) && Clip(a.y, b.y - a.y, box.min.y, box.max.y, ref t0, ref t1);
		}

		static bool Clip(float p, float d, float lo, float hi, ref float t0, ref float t1)
		{
			if (d == 0) return p >= lo && p <= hi;
			float ta = (lo - p) / d, tb = (hi - p) / d;
			if (ta > tb) { float s = ta; ta = tb; tb = s; }
			t0 = System.Math.Max(t0, ta);
			t1 = System.Math.Min(t1, tb);
			return t0 <= t1;
		}
	}
}
