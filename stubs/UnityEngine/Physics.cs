// Stand-in for Unity 4's physics, plain: box colliders around an object's position (3D for pointer hits and
// Physics.Raycast, 2D for triggers and Physics2D.Raycast) and a Rigidbody2D that falls unless kinematic.
// Not Unity's code; Engine.cs sends the trigger and mouse messages.
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;

		internal bool Holds(Vector3 point)
		{
			Vector3 c = transform.position;
			return enabled && !destroyed && go.activeInHierarchy && point.x >= c.x - size.x / 2 && point.x <= c.x + size.x / 2
				&& point.y >= c.y - size.y / 2 && point.y <= c.y + size.y / 2;
		}
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
		public Vector2 size = new Vector2(1, 1);

		internal bool Holds(Vector3 point)
		{
			Vector3 c = transform.position;
			return enabled && !destroyed && go.activeInHierarchy && point.x >= c.x - size.x / 2 && point.x <= c.x + size.x / 2
				&& point.y >= c.y - size.y / 2 && point.y <= c.y + size.y / 2;
		}

		internal bool Overlaps(Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
		}
	}

	public sealed class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float gravityScale = 1;
		public Vector2 velocity;

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity = velocity + force * (mode == ForceMode2D.Impulse ? 1 : 0.02f);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics
	{
		/// <summary>
		/// The ray's direction is ignored: the ray hits only when its origin lies inside an enabled
		/// collider's box in x and y, unlike Unity, which casts along the ray.
		/// </summary>
		public static bool Raycast(Ray ray) { return Under(ray.origin) != null; }

		internal static GameObject Under(Vector3 point)
		{
			return Engine.Live().Reverse().FirstOrDefault(o => o.components.OfType<Collider>().Any(c => c.Holds(point)));
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// The direction is ignored here too, and only a collider that contains the origin is
		/// reported.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			GameObject hit = Engine.Live().Reverse().FirstOrDefault(o => o.components.OfType<Collider2D>().Any(c => c.Holds(origin)));
			return new RaycastHit2D { collider = hit == null ? null : hit.components.OfType<Collider2D>().First(c => c.Holds(origin)) };
		}

		internal static void Simulate()
		{
			foreach (Rigidbody2D body in Engine.Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
			{
				if (body.isKinematic || body.destroyed) continue;
				body.velocity = body.velocity + new Vector2(0, -9.81f * body.gravityScale * Time.deltaTime);
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
		}
	}
}
