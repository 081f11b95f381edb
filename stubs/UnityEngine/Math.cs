// Stand-in for Unity's value types and randomness (Vector3, Quaternion, Ray, RaycastHit, Random):
// only what the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0f)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one => new Vector3 (1f, 1f, 1f);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		internal static Vector3 Divide (Vector3 a, Vector3 b) => new Vector3 (a.x / b.x, a.y / b.y, a.z / b.z);
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * t;

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	// Kept as Euler angles: the scripts only turn sprites about one axis.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion ();
		public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		public static Quaternion AngleAxis (float angle, Vector3 axis) => new Quaternion { eulerAngles = axis * angle };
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
		public Collider collider;
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();
		static int seedValue;

		public static int seed {
			get => seedValue;
			set {
				seedValue = value;
				generator = new System.Random (value);
			}
		}

		// min is included and max excluded, also when max is below min.
		public static int Range (int min, int max)
			=> min <= max ? min + generator.Next (max - min) : min - generator.Next (min - max);

		// Both bounds are included, in either order.
		public static float Range (float min, float max)
			=> min + (max - min) * (generator.Next (1000001) / 1000000f);
	}
}
