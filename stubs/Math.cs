// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Mathf, Random, Color, Ray, Plane): only what
// the game and the engine stand-in use. Unity's axes (left-handed, y up, z forward); angles in degrees.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }

		// Zero when too short to have a direction.
		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1e-5f ? new Vector3(x / m, y / m, z / m) : zero;
			}
		}

		// In place.
		public void Scale(Vector3 scale)
		{
			x *= scale.x;
			y *= scale.y;
			z *= scale.z;
		}

		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 Project(Vector3 vector, Vector3 onNormal)
		{
			float sqr = Dot(onNormal, onNormal);
			return sqr < 1e-12f ? zero : onNormal * (Dot(vector, onNormal) / sqr);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator *(float d, Vector3 a)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public override string ToString()
		{
			return "(" + F1(x) + ", " + F1(y) + ", " + F1(z) + ")";
		}

		// One decimal, invariant culture, "-0.0" written "0.0".
		private static string F1(float f)
		{
			string s = f.ToString("F1", CultureInfo.InvariantCulture);
			return s == "-0.0" ? "0.0" : s;
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			if (Vector3.Dot(n, n) == 0f)
			{
				return identity;
			}
			double half = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		// Turns about Z, then X, then Y (fixed axes).
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		// Inverse of Euler, each angle in [0, 360); at x = +-90 all of the y/z turn goes into y.
		public Vector3 eulerAngles
		{
			get
			{
				double qx = x, qy = y, qz = z, qw = w;
				double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
				if (n < 1e-12)
				{
					return Vector3.zero;
				}
				qx /= n; qy /= n; qz /= n; qw /= n;
				// Row 1 of R = Ry * Rx * Rz: (cx sz, cx cz, -sx).
				double r10 = 2.0 * (qx * qy + qw * qz);
				double r11 = 1.0 - 2.0 * (qx * qx + qz * qz);
				double r12 = 2.0 * (qy * qz - qw * qx);
				double cx = Math.Sqrt(r10 * r10 + r11 * r11);
				double ex = Math.Atan2(-r12, cx);
				double ez = cx < 1e-5 ? 0.0 : Math.Atan2(r10, r11);
				// Undo the z and x turns; the rest is the y turn (exact even near x = +-90).
				var (ax, ay, az, aw) = Mul(qx, qy, qz, qw, 0.0, 0.0, -Math.Sin(ez * 0.5), Math.Cos(ez * 0.5));
				(ax, ay, az, aw) = Mul(ax, ay, az, aw, -Math.Sin(ex * 0.5), 0.0, 0.0, Math.Cos(ex * 0.5));
				double ey = 2.0 * Math.Atan2(ay, aw);
				const double toDeg = 180.0 / Math.PI;
				return new Vector3(Wrap360(ex * toDeg), Wrap360(ey * toDeg), Wrap360(ez * toDeg));
			}
			set
			{
				this = Euler(value);
			}
		}

		private static (double, double, double, double) Mul(double ax, double ay, double az, double aw, double bx, double by, double bz, double bw)
		{
			return (aw * bx + ax * bw + ay * bz - az * by, aw * by - ax * bz + ay * bw + az * bx,
				aw * bz + ax * by - ay * bx + az * bw, aw * bw - ax * bx - ay * by - az * bz);
		}

		private static float Wrap360(double degrees)
		{
			// + 0.0 turns -0 into 0.
			double d = degrees % 360.0 + 0.0;
			float f = (float)(d < 0.0 ? d + 360.0 : d);
			return f >= 360f ? 0f : f;
		}

		// Turns +Z along forward and +Y as near to up as it can.
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			if (Vector3.Dot(f, f) == 0f)
			{
				return identity;
			}
			Vector3 r = Vector3.Cross(up, f);
			if (Vector3.Dot(r, r) < 1e-10f)
			{
				// up parallel to forward (or zero): any side will do.
				r = Vector3.Cross(Vector3.up, f);
				if (Vector3.Dot(r, r) < 1e-10f)
				{
					r = Vector3.Cross(Vector3.forward, f);
				}
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		public void SetLookRotation(Vector3 view, Vector3 up)
		{
			this = LookRotation(view, up);
		}

		// The rotation whose matrix has the columns r, u, f.
		private static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
		{
			double m00 = r.x, m01 = u.x, m02 = f.x;
			double m10 = r.y, m11 = u.y, m12 = f.y;
			double m20 = r.z, m21 = u.z, m22 = f.z;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0.0)
			{
				double s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			}
			else
			{
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			Quaternion q = new Quaternion((float)qx, (float)qy, (float)qz, (float)qw);
			float n = MathF.Sqrt(Dot(q, q));
			return n < 1e-12f ? identity : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = Dot(q, q);
			return n < 1e-20f ? identity : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		// a * b turns by b, then by a.
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v + w t + (q.xyz x t), where t = 2 (q.xyz x v)
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public static class Mathf
	{
		public const float PI = 3.14159265358979f;
		public const float Rad2Deg = 57.29578f;

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		// 1 for zero.
		public static float Sign(float f)
		{
			return f >= 0f ? 1f : -1f;
		}

		public static float Floor(float f)
		{
			return MathF.Floor(f);
		}

		// Halves to even.
		public static float Round(float f)
		{
			return MathF.Round(f);
		}

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		// Lerp the short way round, in degrees.
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = b - a;
			delta = Clamp(delta - MathF.Floor(delta / 360f) * 360f, 0f, 360f);
			if (delta > 180f)
			{
				delta -= 360f;
			}
			return a + delta * Clamp01(t);
		}
	}

	public static class Random
	{
		private static System.Random rng = new System.Random();

		public static float Range(float min, float max)
		{
			// Max itself never comes out, since NextDouble stays below 1; Unity's float Range
			// includes max.
			return min + (float)rng.NextDouble() * (max - min);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
	}

	public struct Ray
	{
		public readonly Vector3 origin;
		public readonly Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance)
		{
			return origin + direction * distance;
		}
	}

	public struct Plane
	{
		public readonly Vector3 normal;
		public readonly float distance;

		// Points p on it have Dot(normal, p) + distance == 0.
		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal = inNormal.normalized;
			distance = -Vector3.Dot(normal, inPoint);
		}

		// True when the ray meets it ahead; enter is 0 when parallel, negative when behind.
		public bool Raycast(Ray ray, out float enter)
		{
			float along = Vector3.Dot(ray.direction, normal);
			float toPlane = -Vector3.Dot(ray.origin, normal) - distance;
			enter = Mathf.Abs(along) < 8f * float.Epsilon ? 0f : toPlane / along;
			return enter > 0f;
		}
	}
}
