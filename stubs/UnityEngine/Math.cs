// A plain stand-in for the game engine: vectors, colours, Mathf and a seeded Random.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

		public Vector2 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1e-5f ? new Vector2(x / m, y / m) : zero;
			}
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (a - b).magnitude;
		}

		// Moves at most maxDistanceDelta towards target, without overshooting it.
		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			Vector2 d = target - current;
			float m = d.magnitude;
			if( m == 0f || m <= maxDistanceDelta ) return target;
			return current + d * (maxDistanceDelta / m);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
		// Equal when closer than 1e-5.
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override bool Equals(object o) { return o is Vector2 v && x == v.x && y == v.y; }
		public override int GetHashCode() { return HashCode.Combine(x, y); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0f)
		{
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			if( m == 0f || m <= maxDistanceDelta ) return target;
			return current + d * (maxDistanceDelta / m);
		}

		// Component by component.
		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object o) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f); } }
		public static Color magenta { get { return new Color(1f, 0f, 1f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }

		public static Color operator *(Color c, float f) { return new Color(c.r * f, c.g * f, c.b * f, c.a * f); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)Math.PI / 180f;
		public const float Rad2Deg = 180f / (float)Math.PI;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Sin(float rad) { return (float)Math.Sin(rad); }
		public static float Cos(float rad) { return (float)Math.Cos(rad); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }

		// The shortest turn from current to target, in degrees, within [-180, 180].
		public static float DeltaAngle(float current, float target)
		{
			float d = (target - current) % 360f;
			if( d < 0f ) d += 360f;
			return d > 180f ? d - 360f : d;
		}
	}

	// One seeded generator, so a run repeats.
	public static class Random
	{
		/// <summary>
		/// This generator starts from the fixed seed 0, unlike Unity, which seeds its generator
		/// differently at each launch. As it is System.Random, a seed passed to InitState also
		/// gives other numbers than the same seed gives in Unity.
		/// </summary>
		static System.Random _rng = new System.Random(0);

		public static void InitState(int seed)
		{
			_rng = new System.Random(seed);
		}

		// max is excluded; with min > max the result lies in (max, min].
		public static int Range(int min, int max)
		{
			if( min < max ) return _rng.Next(min, max);
			return min == max ? min : max + 1 + _rng.Next(min - max);
		}

		public static float Range(float min, float max)
		{
			// NextDouble is below 1, so max is never returned here, unlike Unity, whose float
			// Range includes max.
			return min + (float)_rng.NextDouble() * (max - min);
		}
	}
}
