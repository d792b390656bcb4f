// Stand-in for the Unity engine's math types, with the members src/ calls.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 right { get { return new Vector2 (1, 0); } }

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator - (Vector2 a) { return new Vector2 (-a.x, -a.y); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public static float Distance (Vector2 a, Vector2 b) {
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		/// <summary>The unsigned angle in degrees, 0 to 180.</summary>
		public static float Angle (Vector2 from, Vector2 to) {
			double cos = (from.x * to.x + from.y * to.y) / Math.Sqrt ((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
			return (float)(Math.Acos (Math.Clamp (cos, -1, 1)) * 180 / Math.PI);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 step = target - current;
			float distance = (float)Math.Sqrt (step.x * step.x + step.y * step.y + step.z * step.z);
			return distance <= maxDistanceDelta ? target : current + step * (maxDistanceDelta / distance);
		}
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public static class Mathf {
		public static int Max (int a, int b) { return Math.Max (a, b); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		/// <summary>
		/// A min above max throws here, as Math.Clamp does; Unity's Mathf.Clamp does not throw.
		/// </summary>
		public static float Clamp (float value, float min, float max) { return Math.Clamp (value, min, max); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range (int min, int max) { return random.Next (min, max); }
		/// <summary>
		/// Lies between 0 and 1 and is never 1 here; Unity's value can also be 1.
		/// </summary>
		public static float value { get { return (float)random.NextDouble (); } }
	}
}
