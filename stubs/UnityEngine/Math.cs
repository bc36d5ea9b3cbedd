// Stand-in for Unity: the value types and Mathf the scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) : this(x, y, 0) { }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude < 1e-5f ? zero : this * (1 / magnitude);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		/// <summary>
		/// Equals uses the same tolerance as ==, unlike Unity, where Equals compares the components
		/// exactly.
		/// </summary>
		public override bool Equals (object theOther) => theOther is Vector3 theVector && this == theVector;
		public override int GetHashCode () => (x, y, z).GetHashCode();
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion
	{
		/// <summary>
		/// An empty value with no components here; Unity's identity is (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public static int Clamp (int value, int min, int max) => Math.Clamp(value, min, max);
		public static float Clamp01 (float value) => Math.Clamp(value, 0f, 1f);
		public static float Log (float f, float p) => (float)Math.Log(f, p);
		public static float Pow (float f, float p) => (float)Math.Pow(f, p);
		public static int RoundToInt (float f) => (int)Math.Round(f, MidpointRounding.ToEven);
		public static int FloorToInt (float f) => (int)Math.Floor(f);
		public static int Min (int a, int b) => Math.Min(a, b);
		public static int Max (int a, int b) => Math.Max(a, b);
		public static float Max (float a, float b) => Math.Max(a, b);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01(t);
	}
}
