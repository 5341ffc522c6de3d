// Stand-in for the Unity engine's maths (see README): y up, z forward, x right; System.Numerics does the work.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	/// <summary>
	/// No == operator here, so comparing two vectors with == does not compile, whereas Unity's
	/// Vector3 == treats nearly equal vectors as equal.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 numerics { get { return new N.Vector3(x, y, z); } }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return numerics.Length(); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.numerics + b.numerics); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.numerics - b.numerics); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.numerics * d); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	/// <summary>
	/// Like Vector3, this has no == operator, unlike Unity's Quaternion, whose == treats nearly
	/// equal rotations as equal.
	/// </summary>
	public struct Quaternion
	{
		const float Degree = (float)(Math.PI / 180);
		public float x, y, z, w;
		internal Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		internal N.Quaternion numerics { get { return new N.Quaternion(x, y, z, w); } }
		/// <summary>
		/// Internal here, so scripts cannot use Quaternion.identity, unlike Unity, where it is
		/// public.
		/// </summary>
		internal static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }
		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(N.Quaternion.Inverse(q.numerics)); }

		/// <summary>Degrees, turning about z, then x, then y.</summary>
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Degree, x * Degree, z * Degree)); }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.numerics * b.numerics); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return new Vector3(N.Vector3.Transform(v.numerics, q.numerics)); }
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return new Quaternion(N.Quaternion.Slerp(a.numerics, b.numerics, Mathf.Clamp(t, 0, 1))); }

		/// <summary>Up is (0,1,0): a turn about y, then a pitch about x, no roll.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			double flat = Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
			return Euler((float)Math.Atan2(-forward.y, flat) / Degree, (float)Math.Atan2(forward.x, forward.z) / Degree, 0);
		}

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			if (fromDirection.magnitude == 0 || toDirection.magnitude == 0)
				return identity;
			N.Vector3 from = N.Vector3.Normalize(fromDirection.numerics), to = N.Vector3.Normalize(toDirection.numerics);
			float dot = N.Vector3.Dot(from, to);
			if (dot < -0.99999f)
				return new Quaternion(new N.Quaternion(N.Vector3.Normalize(N.Vector3.Cross(from, Math.Abs(from.X) < 0.9f ? N.Vector3.UnitX : N.Vector3.UnitY)), 0));
			return new Quaternion(N.Quaternion.Normalize(new N.Quaternion(N.Vector3.Cross(from, to), 1 + dot)));
		}

		/// <summary>Degrees from 0 to 360, the inverse of Euler.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				double pitch = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
				double yaw = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double roll = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				Func<double, float> wrap = angle => (float)((angle / Degree % 360 + 360) % 360);
				return new Vector3(wrap(pitch), wrap(yaw), wrap(roll));
			}
		}
	}

	public struct Matrix4x4
	{
		N.Matrix4x4 matrix;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4 { matrix = N.Matrix4x4.CreateScale(s.numerics) * N.Matrix4x4.CreateFromQuaternion(q.numerics) * N.Matrix4x4.CreateTranslation(pos.numerics) };
		}

		public Matrix4x4 inverse { get { N.Matrix4x4.Invert(matrix, out N.Matrix4x4 result); return new Matrix4x4 { matrix = result }; } }
		public Vector3 MultiplyVector(Vector3 vector) { return new Vector3(N.Vector3.TransformNormal(vector.numerics, matrix)); }
	}

	public static class Mathf
	{
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Floor(float f) { return (float)Math.Floor(f); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}
}
