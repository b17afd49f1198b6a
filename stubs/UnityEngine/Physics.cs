// Stand-in for Unity's 2D colliders and physics queries: point tests in world space. The 3D raycast finds
// nothing, as the game has no 3D colliders.
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		/// <summary>
		/// The base collider never contains a point, so only box and polygon colliders can be hit,
		/// unlike Unity's colliders.
		/// </summary>
		public virtual bool OverlapPoint(Vector2 point) { return false; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		public override Bounds bounds
		{
			get
			{
				var s = transform.lossyScale;
				var c = transform.TransformPoint(offset);
				return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
			}
		}

		public override bool OverlapPoint(Vector2 point)
		{
			var b = bounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];


		Vector2[] World() { return points.Select(p => (Vector2)transform.TransformPoint(p + offset)).ToArray(); }

		public override Bounds bounds
		{
			get
			{
				var w = World();
				if (w.Length == 0) return base.bounds;
				var min = new Vector3(w.Min(p => p.x), w.Min(p => p.y), transform.position.z);
				var max = new Vector3(w.Max(p => p.x), w.Max(p => p.y), transform.position.z);
				return new Bounds((min + max) / 2, max - min);
			}
		}

		public override bool OverlapPoint(Vector2 point)
		{
			var w = World();
			bool inside = false;
			for (int i = 0, j = w.Length - 1; i < w.Length; j = i++)
				if ((w[i].y > point.y) != (w[j].y > point.y) &&
					point.x < (w[j].x - w[i].x) * (point.y - w[i].y) / (w[j].y - w[i].y) + w[i].x)
					inside = !inside;
			return inside;
		}
	}

	public static class Physics2D
	{
		/// <summary>The enabled collider under the point; of several, the one in front (lowest z), then the newest.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return Object.FindObjectsOfType<Collider2D>()
				.Where(c => c.enabled && c.OverlapPoint(point))
				.OrderBy(c => c.transform.position.z).ThenByDescending(c => c.serial)
				.FirstOrDefault();
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
	}

	public struct LayerMask
	{
		/// <summary>
		/// Any name other than "UI" gives 0 here; Unity gives -1 for a layer name that is not
		/// defined.
		/// </summary>
		public static int NameToLayer(string name) { return name == "UI" ? 5 : 0; }
	}
}
