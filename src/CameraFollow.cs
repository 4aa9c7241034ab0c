/*
 * Each frame, places this object above the target's X and Z at the fixed cameraTransformY height,
 * optionally copying the target's facing.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public Transform targetTransform;
	public float mDelta=10;
	public float mSpeed=10;
	public bool faceForward;
	
	public float cameraTransformY;
	
	private void  Awake (){
		thisTransform = transform;
	}
	
	/// <summary>
	/// LateUpdate runs after every Update, so the target's final position for this frame is
	/// followed.
	/// </summary>
	private void  LateUpdate (){
		thisTransform.position = new Vector3(targetTransform.position.x, cameraTransformY, targetTransform.position.z);
		if(faceForward)
		{
			thisTransform.forward = targetTransform.forward;
		}
	}
	
	private Transform thisTransform;
}
