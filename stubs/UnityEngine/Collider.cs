// Stand-in for the Unity engine (UnityEngine): colliders and rigid bodies. There is no physics
// simulation; they keep their settings (Physics.Raycast and the driver use the colliders).
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
	}
}
