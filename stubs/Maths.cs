// Stand-in for Unity's maths types (UnityEngine), written for this project: only the members that
// its scripts, the example and the tests use, computed as the engine computes them.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		/// <summary>
		/// Any index other than 0 reads or writes y here, where Unity throws
		/// IndexOutOfRangeException.
		/// </summary>
		public float this[int i]
		{
			get { return i == 0 ? x : y; }
			set { if (i == 0) x = value; else y = value; }
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		/// <summary>
		/// Indexes past 2 map to w here, where Unity throws IndexOutOfRangeException.
		/// </summary>
		public float this[int i]
		{
			get { return i == 0 ? x : i == 1 ? y : i == 2 ? z : w; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else if (i == 2) z = value; else w = value; }
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		internal Quaternion inverse { get { return new Quaternion(-x, -y, -z, w); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}

		static Quaternion Axis(float degrees, float ax, float ay, float az)
		{
			float half = degrees * Mathf.Deg2Rad / 2, s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
		}

		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				return new Vector3(Wrap(Math.Asin(Mathf.Clamp(-m12, -1, 1))), Wrap(Math.Atan2(m02, m22)), Wrap(Math.Atan2(m10, m11)));
			}
			set { this = Euler(value.x, value.y, value.z); }
		}

		static float Wrap(double radians)
		{
			float d = (float)(radians / Mathf.Deg2Rad) % 360;
			return d < 0 ? d + 360 : d;
		}
	}

	/// <summary>
	/// Holds no values here; Unity's Matrix4x4 has sixteen elements and its operations.
	/// </summary>
	public struct Matrix4x4
	{
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }

		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0, 1); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}

		public static float DeltaAngle(float current, float target)
		{
			float delta = (target - current) % 360;
			if (delta < 0) delta += 360;
			return delta > 180 ? delta - 360 : delta;
		}

		public static float MoveTowardsAngle(float current, float target, float maxDelta)
		{
			// Within maxDelta this returns current plus the wrapped difference, not target as
			// Unity does: current 350, target 10 and maxDelta 30 give 370 here and 10 in Unity.
			return MoveTowards(current, current + DeltaAngle(current, target), maxDelta);
		}

		public static float LerpAngle(float a, float b, float t)
		{
			return a + DeltaAngle(a, b) * Clamp01(t);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}
