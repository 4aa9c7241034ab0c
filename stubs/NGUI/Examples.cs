// Stand-in for the NGUI UI package: its example scripts Spin and LookAtTarget.
using UnityEngine;

/// <summary>Turns its transform by rotationsPerSecond (turns a second about each axis).</summary>
public class Spin : MonoBehaviour
{
	public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);

	void Update() { transform.localRotation = transform.localRotation * Quaternion.Euler(rotationsPerSecond * (Time.deltaTime * 360f)); }
}

/// <summary>Turns its transform toward the target each frame while one is set, speed setting how fast.</summary>
public class LookAtTarget : MonoBehaviour
{
	public Transform target;
	public float speed = 8f;

	void LateUpdate()
	{
		if (target == null) return;
		Vector3 dir = target.position - transform.position;
		if (dir.magnitude > 0.001f) transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), Mathf.Clamp01(speed * Time.deltaTime));
	}
}
