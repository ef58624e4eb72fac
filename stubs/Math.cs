// Stand-in for Unity's Vector2, Vector3 and Quaternion: only the members the scripts call, in Unity's
// conventions (degrees, y up, z forward, Euler angles applied Z, then X, then Y). System.Numerics does
// the rotation arithmetic.
using System;
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;
		
		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
		
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 right { get { return new Vector2 (1, 0); } }
		
		public float magnitude { get { return MathF.Sqrt (x * x + y * y); } }
		
		public static float Dot (Vector2 a, Vector2 b)
		{
			return a.x * b.x + a.y * b.y;
		}
	}
	
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		
		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		
		public static float Distance (Vector3 a, Vector3 b)
		{
			return Numerics.Vector3.Distance (a.N, b.N);
		}
		
		internal Numerics.Vector3 N { get { return new Numerics.Vector3 (x, y, z); } }
		
		internal static Vector3 From (Numerics.Vector3 v)
		{
			return new Vector3 (v.X, v.Y, v.Z);
		}
		
		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}
	
	public struct Quaternion
	{
		internal Numerics.Quaternion N;
		
		public static Quaternion identity { get { return new Quaternion { N = Numerics.Quaternion.Identity }; } }
		
		public static Quaternion Euler (float x, float y, float z)
		{
			const float Radians = MathF.PI / 180;
			return new Quaternion { N = Numerics.Quaternion.CreateFromYawPitchRoll (y * Radians, x * Radians, z * Radians) };
		}
		
		public static Quaternion Euler (Vector3 euler)
		{
			return Euler (euler.x, euler.y, euler.z);
		}
		
		public static Quaternion Inverse (Quaternion q)
		{
			return new Quaternion { N = Numerics.Quaternion.Inverse (q.N) };
		}
		
		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion { N = a.N * b.N };
		}
		
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			return Vector3.From (Numerics.Vector3.Transform (v.N, q.N));
		}
		
		/// <summary>
		/// The Z-X-Y angles of the rotation, each in 0..360 degrees.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				float x = N.X, y = N.Y, z = N.Z, w = N.W;
				float pitch = MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1));
				float yaw = MathF.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float roll = MathF.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3 (Degrees (pitch), Degrees (yaw), Degrees (roll));
			}
		}
		
		static float Degrees (float radians)
		{
			float degrees = radians * 180 / MathF.PI;
			return degrees < 0 ? degrees + 360 : degrees;
		}
	}
}
