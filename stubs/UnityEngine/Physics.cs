// A plain stand-in for the Unity engine: colliders, bodies, raycasts, animators, renderers and UI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	// An axis-aligned box of the given size around its object's position.
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size;
	}

	public class Rigidbody2D : Component
	{
		public Vector3 velocity;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
	}

	public static class Physics2D
	{
		// The nearest box along the ray, triggers included; distance 0 where the origin lies inside one.
		public static RaycastHit2D Raycast (Vector3 origin, Vector3 direction)
		{
			RaycastHit2D nearest = new RaycastHit2D { distance = float.PositiveInfinity };
			Vector3 unit = direction * (1 / direction.magnitude);
			foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D> ()) {
				Vector3 center = box.transform.position;
				float near = 0, far = float.PositiveInfinity;
				Slab (origin.x - center.x, unit.x, box.size.x / 2, ref near, ref far);
				Slab (origin.y - center.y, unit.y, box.size.y / 2, ref near, ref far);
				if (near <= far && near < nearest.distance) {
					nearest = new RaycastHit2D { collider = box, distance = near };
				}
			}
			return nearest;
		}

		// Narrows [near, far] to where the ray lies within the box along one axis.
		static void Slab (float offset, float direction, float half, ref float near, ref float far)
		{
			float t1 = (-half - offset) / direction, t2 = (half - offset) / direction;
			near = Math.Max (near, Math.Min (t1, t2));
			far = Math.Min (far, Math.Max (t1, t2));
		}
	}

	public class Animator : Component
	{
		Dictionary<string, int> integers = new Dictionary<string, int> ();

		public void SetInteger (string name, int value) => integers[name] = value;
		public int GetInteger (string name) => integers.GetValueOrDefault (name);
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Material
	{
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public void SetTextureOffset (string name, Vector2 value) => offsets[name] = value;
		public Vector2 GetTextureOffset (string name) => offsets.GetValueOrDefault (name);
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
	}

	public class Text : Behaviour
	{
		public string text;
	}
}
