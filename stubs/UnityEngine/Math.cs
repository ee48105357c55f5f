// A plain stand-in for the Unity engine: vectors, colours, Mathf and Random as the game's scripts use them.
using System;

namespace UnityEngine {

	public struct Vector2 {

		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude => MathF.Sqrt(x * x + y * y);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

		public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);

		public static Vector2 operator /(Vector2 v, float f) => new Vector2(v.x / f, v.y / f);
	}

	public struct Vector3 {

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0) {
		}

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		/// <summary>
		/// A magnitude that is tiny but above zero is still divided by here; Unity gives the zero
		/// vector for any magnitude at or below 1e-5.
		/// </summary>
		public Vector3 normalized => magnitude > 0 ? this / magnitude : this;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

		public static Vector3 operator /(Vector3 v, float f) => new Vector3(v.x / f, v.y / f, v.z / f);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	}

	public struct Color {

		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {

		public static float Abs(float f) => Math.Abs(f);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		public static float Round(float f) => (float)Math.Round(f);

		public static float Pow(float f, float p) => MathF.Pow(f, p);

		public static float Cos(float f) => MathF.Cos(f);

		public static float Sin(float f) => MathF.Sin(f);

		/// <summary>
		/// Eases current toward target like a critically damped spring that settles in about
		/// smoothTime seconds; currentVelocity carries the spring's speed from frame to frame.
		/// </summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) {
			float omega = 2 / Math.Max(0.0001f, smoothTime), x = omega * Time.deltaTime;
			float decay = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target, temp = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			// Unlike Unity's SmoothDamp, this one has no maxSpeed limit and no check that keeps
			// the result from overshooting target.
			return target + (change + temp) * decay;
		}
	}

	public static class Random {

		static readonly System.Random source = new System.Random();

		/// <summary>
		/// The top is left out.
		/// </summary>
		public static int Range(int min, int max) => source.Next(min, max);

		/// <summary>
		/// Both ends are in.
		/// </summary>
		public static float Range(float min, float max) => min + (max - min) * (float)(source.Next() / (double)(int.MaxValue - 1));
	}
}
