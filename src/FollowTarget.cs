using UnityEngine;

/// <summary>
/// Keeps its object on the target, the active pony, once CharactersManager has set it.
/// </summary>
public class FollowTarget : MonoBehaviour {

	public Transform target;
	
	void LateUpdate () {
		if (target) {
			transform.position = target.position;
		}
	}
}
