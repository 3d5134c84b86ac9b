// A plain stand-in for the Unity engine (not a rebuilt engine): vectors, rectangles, colours and the math the scripts call.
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

		public static implicit operator Vector3 (Vector2 vector) {
			return new Vector3 (vector.x, vector.y, 0);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public static Vector3 zero = new Vector3 (0, 0, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp01 (t);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	/// <summary>
	/// This Quaternion holds no values, unlike Unity's, which has x, y, z and w.
	/// </summary>
	public struct Quaternion {}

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

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public override string ToString () {
			// This prints "RGB(255, 255, 255)" with 0–255 channels and no alpha. Unity's Color
			// prints "RGBA(...)" with four channels between 0 and 1.
			return string.Format ("RGB({0}, {1}, {2})", Math.Round (r * 255), Math.Round (g * 255), Math.Round (b * 255));
		}
	}

	public static class Mathf {
		public static float Floor (float f) {
			return (float)Math.Floor (f);
		}

		public static float Round (float f) {
			return (float)Math.Round (f);
		}

		internal static float Clamp01 (float value) {
			return Math.Max (0, Math.Min (1, value));
		}

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp01 (t);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		// max is left out, as in Unity's Range for whole numbers.
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}
}
