// Plain stand-in for the Unity engine's value types and small helpers: Vector3, Quaternion, Color,
// Space, Mathf, Random, PlayerPrefs (kept in memory), WaitForSeconds and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 forward {
			get { return new Vector3(0, 0, 1); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion(0, 0, 0, 1); }
		}

		/// <summary>
		/// Degrees about Z, then X, then Y, as Unity turns them.
		/// </summary>
		public static Quaternion Euler (Vector3 e) {
			return Axis(0, e.y, 0) * Axis(e.x, 0, 0) * Axis(0, 0, e.z);
		}

		static Quaternion Axis (float x, float y, float z) {
			double half = (x + y + z) * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(x != 0 ? s : 0, y != 0 ? s : 0, z != 0 ? s : 0, (float)Math.Cos(half));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public enum Space {
		World,
		Self
	}

	public static class Mathf {
		public static int FloorToInt (float f) {
			return (int)Math.Floor(f);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static float Range (float min, float max) {
			// The result can equal min but never max here, because NextDouble stays below 1.
			// Unity's float Random.Range can also return max.
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Only ints are kept here. Unity's PlayerPrefs also stores floats and strings.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key) {
			return ints.ContainsKey(key) ? ints[key] : 0;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute {
	}

	public class SerializeField : Attribute {
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) {
		}
	}
}
