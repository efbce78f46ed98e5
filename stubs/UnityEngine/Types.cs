// Stand-in for the Unity engine's value types and services (not the engine itself): vectors,
// colours, time, input, random numbers, saved settings and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float _x, float _y)
		{
			x = _x;
			y = _y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y); }
		}

		public Vector2 normalized
		{
			get { return magnitude > 0 ? this / magnitude : zero; }
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}

		public Vector3(float _x, float _y) : this(_x, _y, 0)
		{
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized
		{
			get { return magnitude > 0 ? this / magnitude : zero; }
		}

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	/// <summary>A rotation kept as its Euler angles.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float _r, float _g, float _b, float _a)
		{
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int _seed) { generator = new System.Random(_seed); }
		public static int Range(int _min, int _max) { return _max > _min ? generator.Next(_min, _max) : _min; }
		/// <summary>
		/// NextDouble stays below 1, so the result never reaches _max and value never gives 1,
		/// unlike Unity, whose float Range and value can return their upper bound.
		/// </summary>
		public static float Range(float _min, float _max) { return _min + (float)generator.NextDouble() * (_max - _min); }
		public static float value { get { return (float)generator.NextDouble(); } }
	}

	public static class Time
	{
		internal static double now;
		public static float deltaTime;
		public static float timeScale = 1;

		public static float time { get { return (float)now; } }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> released = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();

		public static bool GetKeyUp(KeyCode _key) { return released.Contains(_key); }

		/// <summary>Stand-in only: the key reads as released during the next frame.</summary>
		public static void Release(KeyCode _key) { pending.Add(_key); }
	}

	public static class Debug
	{
		public static void Log(object _message) { Console.WriteLine(_message); }
	}

	public static class Application
	{
		public static int targetFrameRate;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size that tests overwrite, unlike Unity, where these are read-only and report
		/// the real screen.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values last only for the run, in this dictionary, unlike Unity, which keeps them on disk
		/// between runs.
		/// </summary>
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string _key, int _default = 0) { return values.TryGetValue(_key, out object v) ? (int)v : _default; }
		public static void SetInt(string _key, int _value) { values[_key] = _value; }
		public static string GetString(string _key, string _default = "") { return values.TryGetValue(_key, out object v) ? (string)v : _default; }
		public static void SetString(string _key, string _value) { values[_key] = _value; }
		public static bool HasKey(string _key) { return values.ContainsKey(_key); }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float _seconds) { seconds = _seconds; }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string _header) { }
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float _height) { }
	}
}
