// Stand-in for the Unity engine's value types (UnityEngine), written for this project's scripts: only the
// members they use. System.Numerics does the quaternion and matrix math.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator * (float f, Vector3 a) { return a * f; }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return a + (b - a) * t;
		}

		internal N.Vector3 ToNumerics () { return new N.Vector3 (x, y, z); }
		internal static Vector3 From (N.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }

		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		internal N.Quaternion q;

		/// <summary>The rotation that turns the direction from into the direction to.</summary>
		public static Quaternion FromToRotation (Vector3 from, Vector3 to)
		{
			N.Vector3 f = N.Vector3.Normalize (from.ToNumerics ()), t = N.Vector3.Normalize (to.ToNumerics ());
			float dot = N.Vector3.Dot (f, t);
			N.Vector3 axis = N.Vector3.Cross (f, t);
			if (dot > 0.999999f)
				return new Quaternion { q = N.Quaternion.Identity };
			if (dot < -0.999999f) {
				axis = N.Vector3.Cross (f, N.Vector3.UnitX);
				if (axis.Length () < 1e-3f)
					axis = N.Vector3.Cross (f, N.Vector3.UnitY);
			}
			return new Quaternion { q = N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis), (float)Math.Acos (Math.Clamp (dot, -1f, 1f))) };
		}
	}

	/// <summary>The default matrix is all zero, as in Unity.</summary>
	public struct Matrix4x4
	{
		N.Matrix4x4 m;

		public static Matrix4x4 TRS (Vector3 position, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4 { m = N.Matrix4x4.CreateScale (scale.ToNumerics ()) * N.Matrix4x4.CreateFromQuaternion (rotation.q) * N.Matrix4x4.CreateTranslation (position.ToNumerics ()) };
		}

		public Matrix4x4 inverse {
			get {
				N.Matrix4x4.Invert (m, out N.Matrix4x4 result);
				return new Matrix4x4 { m = result };
			}
		}

		public Vector3 MultiplyVector (Vector3 v) { return Vector3.From (N.Vector3.TransformNormal (v.ToNumerics (), m)); }
	}

	public static class Mathf
	{
		public static float PingPong (float t, float length)
		{
			float r = t - (float)Math.Floor (t / (length * 2)) * length * 2;
			return length - Math.Abs (r - length);
		}

		public static bool Approximately (float a, float b)
		{
			return Math.Abs (b - a) < Math.Max (1e-6f * Math.Max (Math.Abs (a), Math.Abs (b)), float.Epsilon * 8);
		}

		public static float Round (float f) { return (float)Math.Round (f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		/// <summary>The upper bound is excluded.</summary>
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector3 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class GUIStyle
	{
	}

	public class HeaderAttribute : Attribute
	{
		/// <summary>
		/// This stub drops the header text; Unity's HeaderAttribute keeps it so that the Inspector
		/// can draw it above the field.
		/// </summary>
		public HeaderAttribute (string header)
		{
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
