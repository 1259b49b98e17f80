// Stand-in for the Unity engine: vectors, quaternions and the small maths helpers the scripts call.
using System;

#pragma warning disable CS0660, CS0661
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public static Vector2 zero => new Vector2();
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float s) => new Vector3(a.x * s, a.y * s, a.z * s);
		// As in Unity, == is equality within 1e-5.
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		// Degrees between a and b; 0 when either is a zero vector.
		public static float Angle(Vector3 a, Vector3 b) {
			double m = (double)a.magnitude * b.magnitude;
			if (m < 1e-15) return 0;
			return (float)(Math.Acos(Math.Clamp((a.x * b.x + a.y * b.y + a.z * b.z) / m, -1, 1)) * 180 / Math.PI);
		}

		internal static Vector3 Rotate(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// Unity's order: z first, then x, then y (the heading).
		public static Quaternion Euler(float x, float y, float z) => Os(0, 1, 0, y) * Os(1, 0, 0, x) * Os(0, 0, 1, z);
		static Quaternion Os(float ox, float oy, float oz, float stopinje) {
			double pol = stopinje * Math.PI / 360;
			float s = (float)Math.Sin(pol);
			return new Quaternion(ox * s, oy * s, oz * s, (float)Math.Cos(pol));
		}

		// The scripts look with the world's up only, so the rotation is a heading and a pitch; a zero
		// direction gives identity.
		public static Quaternion LookRotation(Vector3 f) => LookRotation(f, Vector3.up);
		public static Quaternion LookRotation(Vector3 f, Vector3 up) =>
			Euler((float)(-Math.Atan2(f.y, Math.Sqrt(f.x * f.x + f.z * f.z)) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			double d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (d < 0) { d = -d; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
			double kot = Math.Acos(Math.Min(d, 1)), s = Math.Sin(kot);
			double ka = s < 1e-6 ? 1 - t : Math.Sin((1 - t) * kot) / s, kb = s < 1e-6 ? t : Math.Sin(t * kot) / s;
			return new Quaternion((float)(ka * a.x + kb * b.x), (float)(ka * a.y + kb * b.y), (float)(ka * a.z + kb * b.z), (float)(ka * a.w + kb * b.w));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.Rotate(q, v);
	}

	public static class Mathf {
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Random {
		static readonly System.Random nakljucje = new System.Random();
		public static int Range(int min, int max) => nakljucje.Next(min, max);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0, 0, 0, 1);
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
}
