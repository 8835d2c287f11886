// A plain stand-in for the Unity engine's player loop: the frame, plain 2D physics and scene loading.
// It is not a Unity API: the host registers its scenes here and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Gravity pulls bodies down; drag damps their sideways velocity, so that what the scripts add levels off.
		public const float gravity = 250, drag = 10;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static string levelToLoad;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		// Every object goes, and the builder registered under the name makes the scene again.
		public static void Load (string name)
		{
			objects.Clear ();
			touching.Clear ();
			levelToLoad = null;
			scenes[name] ();
		}

		// A prefab: an object that takes no part in the scene, only copied by Instantiate.
		public static GameObject Prefab (string name)
		{
			GameObject prefab = new GameObject (name);
			objects.Remove (prefab);
			return prefab;
		}

		public static void Frame (params KeyCode[] keys)
		{
			Input.held = keys;
			Time.deltaTime = 0.02f;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour> ()) {
				if (!script.started) {
					script.started = true;
					Call (script, "Start");
				}
			}
			Run ("FixedUpdate");
			Step ();
			Run ("Update");
			if (levelToLoad != null) {
				Load (levelToLoad);
			}
		}

		static void Run (string method)
		{
			foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour> ()) {
				if (script.started) {
					Call (script, method);
				}
			}
		}

		static void Call (MonoBehaviour script, string method, params object[] args)
		{
			if (objects.Contains (script.gameObject)) {
				MethodInfo info = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				info?.Invoke (script, args);
			}
		}

		static void Step ()
		{
			float dt = Time.deltaTime;
			BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D> ();
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D> ()) {
				Vector3 velocity = body.velocity;
				velocity.x /= 1 + drag * dt;
				velocity.y -= gravity * dt;
				Vector3 from = body.transform.position;
				Vector3 to = from + velocity * dt;
				BoxCollider2D own = body.GetComponent<BoxCollider2D> ();
				if (own != null && velocity.y < 0) {
					float half = own.size.y / 2;
					// Moving down onto the top of a solid box stops the body on it.
					foreach (BoxCollider2D solid in boxes) {
						Vector3 center = solid.transform.position;
						float top = center.y + solid.size.y / 2;
						if (!solid.isTrigger && solid != own && from.y - half >= top - 0.01f && to.y - half < top
							&& Math.Abs (to.x - center.x) < (own.size.x + solid.size.x) / 2) {
							to.y = top + half;
							velocity.y = 0;
						}
					}
				}
				body.velocity = velocity;
				body.transform.position = to;
			}
			Enter (boxes);
		}

		// OnTriggerEnter2D on both objects of each pair that begins to overlap, where one is a trigger and one has a body.
		static void Enter (BoxCollider2D[] boxes)
		{
			bool[] moves = boxes.Select (box => box.GetComponent<Rigidbody2D> () != null).ToArray ();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < boxes.Length; i++) {
				for (int j = i + 1; j < boxes.Length; j++) {
					if ((boxes[i].isTrigger || boxes[j].isTrigger) && (moves[i] || moves[j]) && Overlap (boxes[i], boxes[j])) {
						now.Add ((boxes[i], boxes[j]));
					}
				}
			}
			foreach ((Collider2D a, Collider2D b) in now) {
				if (!touching.Contains ((a, b)) && objects.Contains (a.gameObject) && objects.Contains (b.gameObject)) {
					Notify (a.gameObject, b);
					Notify (b.gameObject, a);
				}
			}
			touching = now;
		}

		static void Notify (GameObject target, Collider2D other)
		{
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour> ().ToList ()) {
				Call (script, "OnTriggerEnter2D", other);
			}
		}

		static bool Overlap (BoxCollider2D a, BoxCollider2D b)
		{
			Vector3 d = a.transform.position - b.transform.position;
			return Math.Abs (d.x) < (a.size.x + b.size.x) / 2 && Math.Abs (d.y) < (a.size.y + b.size.y) / 2;
		}
	}
}
