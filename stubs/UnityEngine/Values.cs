// A stand-in for the Unity engine, not its own code: vectors, layers, time, input and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public override string ToString() => string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	// The scene is flat: only the turn about z is kept, in degrees.
	public struct Quaternion
	{
		internal float z;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { z = z };
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };
		int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };

		// "Default" is 0; each other name gets the next number from 8 at its first use.
		public static int NameToLayer(string layerName)
		{
			// Unknown names are added here, the first getting 8; Unity returns -1 for a name not
			// set up as a layer.
			if (!layers.ContainsKey(layerName)) layers[layerName] = layers.Count + 7;
			return layers[layerName];
		}
	}

	public static class Time
	{
		public static float deltaTime => Engine.FrameTime;
		/// <summary>
		/// Both are one engine frame, so fixed and frame steps match; in Unity fixedDeltaTime is a
		/// separate setting.
		/// </summary>
		public static float fixedDeltaTime => Engine.FrameTime;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		// Scenes are not written: the name of the level asked for is kept.
		public static string loadedLevelName { get; private set; }
		public static void LoadLevel(string name) => loadedLevelName = name;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static HashSet<string> next = new HashSet<string>(), held = next, before = next;

		// The keys held from the next frame on: "left", "right", "z", "x", "escape", "f9".
		public static void Hold(params string[] keys) => next = new HashSet<string>(keys);

		internal static void NextFrame()
		{
			before = held;
			held = next;
		}

		public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
		/// <summary>
		/// Any axis name reads right as 1 and left as -1; Unity reads the axis set up under that
		/// name.
		/// </summary>
		public static float GetAxisRaw(string axisName) => (held.Contains("right") ? 1 : 0) - (held.Contains("left") ? 1 : 0);
	}
}
