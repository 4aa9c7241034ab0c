// Stand-in for the Unity engine (UnityEngine): Ray, RaycastHit and Physics.Raycast, which hits the
// object the host points at (when its layer is in the mask), at the point it names, else at that
// object's position.
namespace UnityEngine
{
	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Vector3 point { get; set; }
	}

	public static class Physics
	{
		// Every layer but Ignore Raycast (2).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, ~4); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			GameObject go = Host.pointed;
			if (go == null || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) return false;
			hitInfo.collider = go.collider;
			hitInfo.point = Host.Pointer;
			return true;
		}
	}
}
