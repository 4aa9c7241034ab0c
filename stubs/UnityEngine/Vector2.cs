// Stand-in for the Unity engine (UnityEngine): Vector2, a 2D vector value.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static bool operator ==(Vector2 a, Vector2 b) { Vector2 d = a - b; return d.x * d.x + d.y * d.y < 9.99999944E-11f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override bool Equals(object o) { return o is Vector2 && ((Vector2)o).x.Equals(x) && ((Vector2)o).y.Equals(y); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}
}
