// A plain stand-in for the Unity engine: vectors, maths, time, random numbers, input and the application.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 up => new Vector3 (0, 1, 0);

		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) => (this.x, this.y) = (x, y);
	}

	public static class Mathf
	{
		public static float Min (float a, float b) => Math.Min (a, b);
		public static float Sin (float f) => (float)Math.Sin (f);
		public static float Sign (float f) => f >= 0 ? 1 : -1;
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static float value => generator.NextSingle ();

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}
	}

	public enum KeyCode { Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input
	{
		internal static KeyCode[] held = {};

		public static bool GetKey (KeyCode key) => held.Contains (key);

		// -1, 0 or 1 from the arrow keys held; both directions held give 0.
		public static float GetAxis (string axisName) => axisName == "Horizontal"
			? Axis (KeyCode.LeftArrow, KeyCode.RightArrow) : Axis (KeyCode.DownArrow, KeyCode.UpArrow);

		/// <summary>
		/// Unity smooths keyboard axes over several frames and throws on an unknown axis name; here
		/// the value changes at once, and any name but "Horizontal" reads the up and down keys.
		/// </summary>
		static float Axis (KeyCode negative, KeyCode positive) => (GetKey (positive) ? 1 : 0) - (GetKey (negative) ? 1 : 0);
	}

	public static class Application
	{
		public static void Quit () => Engine.quit = true;
		public static void LoadLevel (string name) => Engine.levelToLoad = name;
	}
}
