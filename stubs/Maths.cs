// Stand-in for the Unity engine's maths types: vectors, rotations, colours, rectangles, Mathf and Random.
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

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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

		public static Vector3 zero => new Vector3(0f, 0f, 0f);

		/// <summary>
		/// Any index other than 0 or 1 gives z in this stub, unlike Unity, which throws for an
		/// index outside 0..2.
		/// </summary>
		public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

		public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);

		public Vector3 normalized => magnitude > 1E-05f ? this / magnitude : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		/// <summary>
		/// An exact comparison in this stub, unlike Unity, whose == counts vectors less than about
		/// 1e-5 apart as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;

		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals(object other) => other is Vector3 v && this == v;

		public override int GetHashCode() => (x, y, z).GetHashCode();

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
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

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		/// <summary>
		/// As the engine does: z degrees about z, then x about x, then y about y.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) => AxisAngle(0f, 1f, 0f, y) * AxisAngle(1f, 0f, 0f, x) * AxisAngle(0f, 0f, 1f, z);

		private static Quaternion AxisAngle(float ax, float ay, float az, float degrees)
		{
			float half = degrees * Mathf.Deg2Rad / 2f;
			float sin = System.MathF.Sin(half);
			return new Quaternion(ax * sin, ay * sin, az * sin, System.MathF.Cos(half));
		}

		public Vector3 eulerAngles => new Vector3(
			Degrees(System.MathF.Asin(Mathf.Clamp(-2f * (y * z - w * x), -1f, 1f))),
			Degrees(System.MathF.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y))),
			Degrees(System.MathF.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z))));

		private static float Degrees(float radians) => (radians * Mathf.Rad2Deg + 360f) % 360f;

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 t = new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x) * 2f;
			return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f ? -1f : 1f;
			Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float length = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}
	}

	/// <summary>
	/// An affine matrix kept as its four columns: the three scaled, rotated axes and the translation.
	/// </summary>
	public struct Matrix4x4
	{
		public Vector3 right;

		public Vector3 up;

		public Vector3 forward;

		public Vector3 translation;

		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) => new Matrix4x4
		{
			right = rotation * new Vector3(scale.x, 0f, 0f),
			up = rotation * new Vector3(0f, scale.y, 0f),
			forward = rotation * new Vector3(0f, 0f, scale.z),
			translation = position
		};
	}

	public struct Color
	{
		public float r;

		public float g;

		public float b;

		public float a;

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black => new Color(0f, 0f, 0f);

		public static Color red => new Color(1f, 0f, 0f);

		public static Color blue => new Color(0f, 0f, 1f);

		/// <summary>
		/// Prints values such as (0, 0, 0, 1) in this stub, unlike Unity, which prints RGBA with
		/// three decimals.
		/// </summary>
		public override string ToString() => $"({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect
	{
		public float xMin;

		public float yMin;

		public float xMax;

		public float yMax;

		public float width => xMax - xMin;

		public float height => yMax - yMin;

		public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) => new Rect { xMin = xmin, yMin = ymin, xMax = xmax, yMax = ymax };
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)System.Math.PI / 180f;

		public const float Rad2Deg = 180f / (float)System.Math.PI;

		public static float Abs(float f) => System.Math.Abs(f);

		public static float Tan(float f) => System.MathF.Tan(f);

		public static float Sqrt(float f) => System.MathF.Sqrt(f);

		public static float Pow(float f, float p) => System.MathF.Pow(f, p);

		public static float Min(float a, float b) => System.Math.Min(a, b);

		public static float Max(float a, float b) => System.Math.Max(a, b);

		public static int Min(int a, int b) => System.Math.Min(a, b);

		public static int Max(int a, int b) => System.Math.Max(a, b);

		/// <summary>
		/// System.Math.Clamp throws when min exceeds max, unlike Unity's Mathf.Clamp, which does
		/// not throw.
		/// </summary>
		public static float Clamp(float value, float min, float max) => System.Math.Clamp(value, min, max);

		public static float Clamp01(float value) => Clamp(value, 0f, 1f);
	}

	public static class Random
	{
		private static readonly System.Random _random = new System.Random();

		/// <summary>
		/// The maximum is exclusive here because NextDouble never reaches 1, unlike Unity's float
		/// Range, whose maximum is inclusive.
		/// </summary>
		public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);

		/// <summary>
		/// The maximum is exclusive.
		/// </summary>
		public static int Range(int min, int max) => max > min ? _random.Next(min, max) : min;
	}
}
