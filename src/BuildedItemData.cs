using UnityEngine;

/// <summary>
/// Data of one object placed on the farm, copied to and from BuildedItem when saving and loading.
/// The saved name is the object's name.
/// </summary>
public class BuildedItemData : MonoBehaviour {
	/// <summary>
	/// Unique per farm, from GeneralInfo.lastBuildedItemId.
	/// </summary>
	public int id;
	public int category;
	public int item;
	public int price;
	/// <summary>
	/// How many ponies can sleep or shower in it at once, and how many do.
	/// </summary>
	public int farmCapacity;
	public int poniesInside;
	public Vector3 position;
	/// <summary>
	/// Euler angles of BuildedItemController.objectToRotate.
	/// </summary>
	public Vector3 rotation;
}
