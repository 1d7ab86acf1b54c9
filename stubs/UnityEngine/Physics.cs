// A stand-in for the Unity engine, not its own code: plain 2D bodies and box colliders.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1;

		// Mass 1: a force changes the speed by force times one physics step.
		public void AddForce(Vector2 force) => velocity += force * Engine.FrameTime;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal virtual Vector2 Size => new Vector2(1, 1);

		// The box it fills: centre = position + offset times scale, size times |scale|; a zero scale
		// fills none.
		internal bool Box(out Vector2 centre, out Vector2 half)
		{
			Vector3 scale = transform.lossyScale;
			centre = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
			half = new Vector2(Size.x * Math.Abs(scale.x), Size.y * Math.Abs(scale.y)) / 2;
			return scale.x != 0 && scale.y != 0;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 Size => size;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 Size => new Vector2(radius * 2, radius * 2);
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		// The first collider on a layer of the mask that the segment from start to end crosses.
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) => new RaycastHit2D
		{
			collider = Engine.SceneObjects().Where(go => (layerMask & 1 << go.layer) != 0).SelectMany(go => go.components.OfType<Collider2D>())
				.FirstOrDefault(c => c.enabled && c.Box(out Vector2 centre, out Vector2 half) && Crosses(start - centre, end - centre, half))
		};

		// Whether the segment a-b meets the box of these half sizes around the origin.
		static bool Crosses(Vector2 a, Vector2 b, Vector2 half)
		{
			float from = 0, to = 1;
			return Clip(a.x, b.x - a.x, half.x, ref from, ref to) && Clip(a.y, b.y - a.y, half.y, ref from, ref to);
		}

		static bool Clip(float start, float delta, float half, ref float from, ref float to)
		{
			if (delta == 0) return Math.Abs(start) <= half;
			float t1 = (-half - start) / delta, t2 = (half - start) / delta;
			from = Math.Max(from, Math.Min(t1, t2));
			to = Math.Min(to, Math.Max(t1, t2));
			return from <= to;
		}
	}
}
