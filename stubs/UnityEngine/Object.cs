// A plain stand-in for the Unity engine: its objects, components and transforms.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// A copy of the original's object, with its components and their field values.
		public static T Instantiate<T> (T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.components = source.components.Select (c => {
				Component clone = (Component)c.MemberwiseClone ();
				clone.gameObject = copy;
				return clone;
			}).ToList ();
			copy.transform = copy.GetComponent<Transform> ();
			if (original is GameObject) {
				return copy as T;
			}
			return copy.components[source.components.IndexOf (original as Component)] as T;
		}

		/// <summary>
		/// This takes the object out at once, where Unity destroys it only after the current frame;
		/// a component passed here removes nothing, where Unity would destroy that component.
		/// </summary>
		public static void Destroy (Object obj) => Engine.objects.Remove (obj as GameObject);

		public static T[] FindObjectsOfType<T> () where T : Object => Engine.objects.SelectMany (o => o.components).OfType<T> ().ToArray ();
	}

	public class GameObject : Object
	{
		public string tag;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name);
		public static GameObject FindWithTag (string tag) => Engine.objects.FirstOrDefault (o => o.tag == tag);
		public static GameObject FindGameObjectWithTag (string tag) => FindWithTag (tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public void Translate (Vector3 translation) => position += translation;
	}
}
