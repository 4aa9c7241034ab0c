// Stand-in for the Unity engine (UnityEngine): navigation. There is no navigation mesh; an agent
// walks its transform straight toward the destination at its speed each frame.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float acceleration = 8f;
		public float angularSpeed = 120f;
		public float radius = 0.5f;
		public float height = 2f;
		public float baseOffset;
		public int walkableMask = -1;
		public bool updatePosition = true;
		public bool updateRotation = true;
		Vector3 target;
		bool path;
		bool stopped;
		Vector3 v;

		public bool hasPath { get { return path; } }
		public Vector3 velocity { get { return v; } }

		/// <summary>Sets a new path; it also ends a Stop, as the game relies on (it never calls Resume).</summary>
		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			path = true;
			stopped = false;
			return true;
		}
		public void Stop() { stopped = true; v = Vector3.zero; }
		public void Stop(bool stopUpdates) { Stop(); }
		public void ResetPath() { path = false; v = Vector3.zero; }

		protected internal override void EngineUpdate()
		{
			if (!path || stopped || !updatePosition) { v = Vector3.zero; return; }
			float dt = Time.deltaTime;
			Vector3 from = transform.position;
			Vector3 to = Vector3.MoveTowards(from, target, speed * dt);
			transform.position = to;
			v = dt > 0f ? (to - from) / dt : Vector3.zero;
			Vector3 flat = new Vector3(to.x - from.x, 0f, to.z - from.z);
			if (updateRotation && flat.sqrMagnitude > 1E-10f) transform.rotation = Quaternion.LookRotation(flat);
			if (to == target) path = false;
		}
	}

	public class NavMeshObstacle : Behaviour
	{
		public float radius = 0.5f;
		public float height = 2f;
		public bool carving;
	}
}
