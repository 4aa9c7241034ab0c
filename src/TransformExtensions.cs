using UnityEngine;

public static class TransformExtensions {
	/// <summary>
	/// Sets only the x of the local position.
	/// </summary>
	public static void SetLocalX(this Transform transform, float x){
		Vector3 position = transform.localPosition;
		position.x = x;
		transform.localPosition = position;
	}
}
