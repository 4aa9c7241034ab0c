using UnityEngine;

/// <summary>
/// Keeps the camera aimed at its target: the active pony, or the building it sleeps or showers in.
/// CameraFollow moves the camera's rig after the same target; this turns the camera itself.
/// </summary>
public class CameraController : MonoBehaviour {

	public GameObject target;
	
	void LateUpdate () {
		if (target) {
			transform.LookAt(target.transform);
		}
	}
}
