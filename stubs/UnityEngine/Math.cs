// A plain stand-in for the engine's math types, written here from their documented behaviour.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		/// <summary>
		/// Any nonzero length is normalized here, however small; Unity returns zero for lengths
		/// below 1e-5.
		/// </summary>
		public Vector3 normalized => magnitude == 0 ? zero : this / magnitude;
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

		// Turns the direction by the fraction t of the angle between them, and the length by t.
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float lengthA = a.magnitude, lengthB = b.magnitude;
			Vector3 u = a.normalized, v = b.normalized;
			double angle = Math.Acos(Mathf.Clamp(u.x * v.x + u.y * v.y + u.z * v.z, -1, 1));
			if (lengthA == 0 || lengthB == 0 || Math.Sin(angle) < 1e-5)
				return Lerp(a, b, t);
			Vector3 direction = (u * (float)Math.Sin((1 - t) * angle) + v * (float)Math.Sin(t * angle)) / (float)Math.Sin(angle);
			return direction * (lengthA + (lengthB - lengthA) * t);
		}

		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360;
			Vector3 v = axis.normalized * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		// Rotates about z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion Euler (Vector3 euler) => Euler(euler.x, euler.y, euler.z);
		public static Quaternion Inverse (Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		public Vector3 eulerAngles
		{
			get
			{
				float sinX = Mathf.Clamp(2 * (w * x - y * z), -1, 1);
				double ex = Math.Asin(sinX);
				double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
		}

		static float Wrap (double radians) => (float)((radians * 180 / Math.PI % 360 + 360) % 360);

		public void SetLookRotation (Vector3 view)
		{
			Vector3 f = view.normalized;
			this = Euler((float)(-Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
		}
	}

	public struct Matrix4x4
	{
		/// <summary>
		/// A default or new() Matrix4x4 here holds no array, so reading an element throws, where
		/// Unity's default is all zeros; the indexer also has no setter, unlike Unity's.
		/// </summary>
		float[] m;
		public float this[int row, int column] => m[row * 4 + column];
		public static Matrix4x4 identity => TRS(Vector3.zero, Quaternion.identity, Vector3.one);

		public static Matrix4x4 TRS (Vector3 position, Quaternion rotation, Vector3 scale)
		{
			Vector3[] columns = { rotation * Vector3.right * scale.x, rotation * Vector3.up * scale.y, rotation * Vector3.forward * scale.z, position };
			Matrix4x4 result = new Matrix4x4 { m = new float[16] };
			for (int c = 0; c < 4; c++)
			{
				result.m[c] = columns[c].x;
				result.m[4 + c] = columns[c].y;
				result.m[8 + c] = columns[c].z;
			}
			result.m[15] = 1;
			return result;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color Lerp (Color p, Color q, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(p.r + (q.r - p.r) * t, p.g + (q.g - p.g) * t, p.b + (q.b - p.b) * t, p.a + (q.a - p.a) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01 (float value) => Clamp(value, 0, 1);
		public static float Abs (float f) => Math.Abs(f);
		public static float Pow (float f, float p) => (float)Math.Pow(f, p);

		// A critically damped spring toward target along the shorter way round, its offset capped
		// at maxSpeed * smoothTime; it stops at the target instead of passing it.
		public static float SmoothDampAngle (float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			// Every argument is required here; Unity has overloads that leave out maxSpeed and
			// deltaTime.
			float omega = 2 / Math.Max(smoothTime, 0.0001f);
			float offset = Clamp(((current - target) % 360 + 540) % 360 - 180, -maxSpeed * smoothTime, maxSpeed * smoothTime);
			float goal = current - offset;
			// The exact exponential is used here; Unity approximates it with a short polynomial,
			// so values differ slightly.
			float decay = (float)Math.Exp(-omega * deltaTime);
			float slope = currentVelocity + omega * offset;
			float next = (offset + slope * deltaTime) * decay;
			currentVelocity = (currentVelocity - omega * slope * deltaTime) * decay;
			if (next * offset < 0)
			{
				next = 0;
				currentVelocity = 0;
			}
			return goal + next;
		}
	}
}
