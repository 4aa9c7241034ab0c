// Stand-in for the Unity engine (UnityEngine): colliders and rigid bodies. There is no physics
// simulation; they keep their settings (Physics.Raycast and the driver use the colliders).
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
	}

	public class MeshCollider : Collider
	{
		public bool convex;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1f;
		public float mass = 1f;
	}
}
