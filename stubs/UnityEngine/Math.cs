// Stand-in for the Unity engine: vectors, quaternions, colours, rects, matrices, Mathf, Random and AnimationCurve.
#pragma warning disable CS0660, CS0661
using System;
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
		public static Vector2 one => new Vector2(1f, 1f);
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static bool operator ==(Vector2 a, Vector2 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 1e-10f;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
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
		public Vector3(float x, float y) : this(x, y, 0f) { }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		public Vector3 normalized => Normalize(this);
		public void Normalize()
		{
			this = Normalize(this);
		}
		public static Vector3 Normalize(Vector3 v)
		{
			float m = v.magnitude;
			return m > 1e-5f ? v / m : zero;
		}
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		public static Vector4 Lerp(Vector4 a, Vector4 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector4(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
		}
		public static Vector4 operator +(Vector4 a, Vector4 b) => new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
		public static implicit operator Vector4(Vector2 v) => new Vector4(v.x, v.y, 0f, 0f);
		public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0f);
		public static implicit operator Vector3(Vector4 v) => new Vector3(v.x, v.y, v.z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, Vector3.forward);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float h = angle * Mathf.Deg2Rad * 0.5f;
			Vector3 v = axis.normalized * (float)Math.Sin(h);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(h));
		}
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			// A zero or tiny forward (magnitude 1e-5 or less, which Normalize turns into zero)
			// quietly returns identity here. Unity also returns identity but logs that the look
			// rotation viewing vector is zero.
			if (f.magnitude == 0f)
			{
				return identity;
			}
			Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
			if (r.magnitude == 0f)
			{
				r = new Vector3(1f, 0f, 0f);
			}
			Vector3 u = Vector3.Cross(f, r);
			// Quaternion from the rotation matrix whose columns are r, u, f.
			float tr = r.x + u.y + f.z;
			if (tr > 0f)
			{
				float s = (float)Math.Sqrt(tr + 1f) * 2f;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4f);
			}
			if (r.x > u.y && r.x > f.z)
			{
				float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
				return new Quaternion(s / 4f, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
				return new Quaternion((u.x + r.y) / s, s / 4f, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
			return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, t / 4f, (r.y - u.x) / t);
		}
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		// Angles in [0, 360), read back in Unity's z-x-y order.
		public Vector3 eulerAngles
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, this, Vector3.one);
				float cx = (float)Math.Sqrt(m[8] * m[8] + m[10] * m[10]);
				Vector3 e = new Vector3(Mathf.Atan2(-m[9], cx), Mathf.Atan2(m[8], m[10]), Mathf.Atan2(m[1], m[5]));
				if (cx < 1e-4f)
				{
					// Looking straight up or down: y and z turn about the same axis, so z is taken as 0.
					e = new Vector3(e.x, Mathf.Atan2(-m[2], m[0]), 0f);
				}
				e = e * Mathf.Rad2Deg;
				return new Vector3(Mathf.Repeat(e.x, 360f), Mathf.Repeat(e.y, 360f), Mathf.Repeat(e.z, 360f));
			}
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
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
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public static Color white => new Color(1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f);
		public static Color red => new Color(1f, 0f, 0f);
		public static Color yellow => new Color(1f, 0.92156863f, 0.015686275f);
		public static Color Lerp(Color a, Color b, float t) => (Color)Vector4.Lerp(a, b, t);
		public static Color operator +(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
		public static Color operator *(Color a, float d) => new Color(a.r * d, a.g * d, a.b * d, a.a * d);
		public static implicit operator Vector4(Color c) => new Vector4(c.r, c.g, c.b, c.a);
		public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		static byte ToByte(float f) => (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255f);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
		public Vector2 position => new Vector2(x, y);
		public Vector2 size => new Vector2(width, height);
		public Vector2 center => new Vector2(x + width / 2f, y + height / 2f);
	}

	// Elements are kept column-major, as Unity's single-index indexer reads them (index = row + column * 4).
	public struct Matrix4x4
	{
		float[] m_E;
		Matrix4x4(float[] e)
		{
			m_E = e;
		}
		public float this[int i] => m_E == null ? 0f : m_E[i];
		public static Matrix4x4 identity => new Matrix4x4(new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			float x = q.x, y = q.y, z = q.z, w = q.w;
			return new Matrix4x4(new float[]
			{
				(1f - 2f * (y * y + z * z)) * s.x, 2f * (x * y + w * z) * s.x, 2f * (x * z - w * y) * s.x, 0f,
				2f * (x * y - w * z) * s.y, (1f - 2f * (x * x + z * z)) * s.y, 2f * (y * z + w * x) * s.y, 0f,
				2f * (x * z + w * y) * s.z, 2f * (y * z - w * x) * s.z, (1f - 2f * (x * x + y * y)) * s.z, 0f,
				pos.x, pos.y, pos.z, 1f
			});
		}
		// Gauss-Jordan elimination; a singular matrix gives the zero matrix, as in Unity.
		public Matrix4x4 inverse
		{
			get
			{
				double[,] a = new double[4, 8];
				for (int r = 0; r < 4; r++)
				{
					for (int c = 0; c < 4; c++)
					{
						a[r, c] = this[r + c * 4];
					}
					a[r, r + 4] = 1;
				}
				for (int c = 0; c < 4; c++)
				{
					int p = c;
					for (int r = c + 1; r < 4; r++)
					{
						if (Math.Abs(a[r, c]) > Math.Abs(a[p, c]))
						{
							p = r;
						}
					}
					if (Math.Abs(a[p, c]) < 1e-12)
					{
						return new Matrix4x4(new float[16]);
					}
					for (int k = 0; k < 8; k++)
					{
						double t = a[c, k];
						a[c, k] = a[p, k];
						a[p, k] = t;
					}
					double d = a[c, c];
					for (int k = 0; k < 8; k++)
					{
						a[c, k] /= d;
					}
					for (int r = 0; r < 4; r++)
					{
						if (r != c)
						{
							double f = a[r, c];
							for (int k = 0; k < 8; k++)
							{
								a[r, k] -= f * a[c, k];
							}
						}
					}
				}
				float[] e = new float[16];
				for (int i = 0; i < 16; i++)
				{
					e[i] = (float)a[i % 4, i / 4 + 4];
				}
				return new Matrix4x4(e);
			}
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		Vector3 m_Extents;
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			m_Extents = size * 0.5f;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Log(float f) => (float)Math.Log(f);
		public static float Log10(float f) => (float)Math.Log10(f);
		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int i) => Math.Abs(i);
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		public static float Sign(float f) => f >= 0f ? 1f : -1f;
		public static float Floor(float f) => (float)Math.Floor(f);
		// Math.Round rounds halves to even, as Unity does.
		public static float Round(float f) => (float)Math.Round(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0f, length);
	}

	public static class Random
	{
		static readonly System.Random s_Rnd = new System.Random();
		/// <summary>
		/// NextDouble never yields 1, so value lies in [0, 1) in this stub. Unity's Random.value is
		/// inclusive and can return 1.
		/// </summary>
		public static float value => (float)s_Rnd.NextDouble();
		public static int Range(int min, int max) => min < max ? s_Rnd.Next(min, max) : min;
		/// <summary>
		/// Because value stays below 1, max itself is never returned here, whereas Unity's float
		/// Range includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (max - min) * value;
	}

	[Serializable]
	public class AnimationCurve
	{
		/// <summary>
		/// m_Keys is private and has no [SerializeField], so the stub's JsonUtility writes a curve
		/// as an empty object and leaves its keys untouched on read. Unity's serializer saves and
		/// restores the keys.
		/// </summary>
		Keyframe[] m_Keys;
		public AnimationCurve() : this(new Keyframe[0]) { }
		public AnimationCurve(params Keyframe[] keys)
		{
			m_Keys = keys;
		}
		public Keyframe[] keys => m_Keys;
		public int length => m_Keys.Length;
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
		{
			// When t0 equals t1, this divides by zero, giving an infinite or NaN slope on two
			// keys. Unity instead returns a curve with the single key at t0.
			float slope = (v1 - v0) / (t1 - t0);
			return new AnimationCurve(new Keyframe(t0, v0, 0f, slope), new Keyframe(t1, v1, slope, 0f));
		}
		// Hermite between the neighbouring keys with their tangents; held at the end values outside the keys.
		public float Evaluate(float t)
		{
			if (m_Keys.Length == 0)
			{
				return 0f;
			}
			if (t <= m_Keys[0].time)
			{
				return m_Keys[0].value;
			}
			for (int i = 1; i < m_Keys.Length; i++)
			{
				Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
				if (t < k1.time)
				{
					float dt = k1.time - k0.time;
					float s = (t - k0.time) / dt, s2 = s * s, s3 = s2 * s;
					return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
						+ (3f * s2 - 2f * s3) * k1.value + (s3 - s2) * dt * k1.inTangent;
				}
			}
			return m_Keys[m_Keys.Length - 1].value;
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}
}
