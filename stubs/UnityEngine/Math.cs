// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Color, Mathf, Random):
// only the members that the game calls, with Unity's conventions (degrees, Euler order z, x, y).
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 left => new Vector2(-1, 0);
		public float magnitude => Mathf.Sqrt(x * x + y * y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
		public static float Angle(Vector2 a, Vector2 b)
		{
			float m = a.magnitude * b.magnitude;
			return m == 0 ? 0 : (float)System.Math.Acos(Mathf.Clamp((a.x * b.x + a.y * b.y) / m, -1, 1)) * Mathf.Rad2Deg;
		}
		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			Vector2 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : new Vector2(current.x + d.x / m * maxDistanceDelta, current.y + d.y / m * maxDistanceDelta);
		}
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude == 0 ? zero : this * (1 / magnitude);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		// Component-wise a / b, where a zero scale gives zero rather than infinity.
		internal static Vector3 Unscale(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		public override string ToString() => $"({x:0.#}, {y:0.#})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		static Quaternion Axis(float degrees, float ax, float ay, float az)
		{
			float h = degrees * Mathf.Deg2Rad / 2, s = (float)System.Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)System.Math.Cos(h));
		}
		public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public Vector3 eulerAngles
		{
			get
			{
				float ex = (float)System.Math.Asin(Mathf.Clamp(-2 * (y * z - w * x), -1, 1));
				float ey = Mathf.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float ez = Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
		}
		static float Wrap(float radians) => ((radians * Mathf.Rad2Deg) % 360 + 360) % 360;
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(System.Math.PI / 180), Rad2Deg = (float)(180 / System.Math.PI);
		public static int CeilToInt(float f) => (int)System.Math.Ceiling(f);
		public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
		public static float Abs(float f) => System.Math.Abs(f);
		public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		// Unity's int Range leaves max out; the float one may return max.
		public static int Range(int min, int max) => min >= max ? min : random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}
}
