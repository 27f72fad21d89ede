// Stand-in for the Unity engine (not Unity itself): vectors, colours, rectangles, rays and the
// maths helpers that the scripts call.
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;
		/// <summary>
		/// A settable static field here, so a write changes it for every later reader; in Unity,
		/// Vector3.up is a read-only property.
		/// </summary>
		public static Vector3 up = new Vector3 (0, 1, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Vector4 {
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4 (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;
		public static Color white = new Color (1, 1, 1);

		public Color (float r, float g, float b) : this (r, g, b, 1) {
		}

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>
	/// A ray from the camera, straight along +z.
	/// </summary>
	public struct Ray {
		public Vector3 origin;

		public Ray (Vector3 origin) {
			this.origin = origin;
		}
	}

	public struct RaycastHit {
		public Collider collider;

		public Transform transform {
			get { return collider.transform; }
		}
	}

	public class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180;
		public const float Rad2Deg = 180 / PI;

		public static float Sqrt (float f) { return (float)Math.Sqrt (f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Abs (float f) { return Math.Abs (f); }
	}

	public class Random {
		static System.Random generator = new System.Random ();

		/// <summary>
		/// max is exclusive.
		/// </summary>
		public static int Range (int min, int max) {
			return generator.Next (min, max);
		}

		/// <summary>
		/// NextDouble stays below 1, so max itself never comes back; Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range (float min, float max) {
			return min + (float)generator.NextDouble () * (max - min);
		}
	}
}
