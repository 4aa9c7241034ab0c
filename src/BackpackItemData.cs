using UnityEngine;

/// <summary>
/// Data of one item in the backpack or the shop. The localization key of its name is the object's
/// name, which is why the "(Clone)" suffix is cut off after instantiating.
/// </summary>
public class BackpackItemData : MonoBehaviour {
	/// <summary>
	/// The item id, which is also its slot in BackpackManager.itemPrefabs.
	/// </summary>
	public int id;
	public PWGlobal.ItemCategory category;
	public string description;
	public int price;
	public int quantity;
	/// <summary>
	/// Position of the item's saved entry in Backpack.backpackItems.
	/// </summary>
	public int indexInArray;
	public PWGlobal.StatType statType;
	public int statAmount;
	public PWGlobal.StatType statType2;
	public int statAmount2;

	/// <summary>
	/// Shows the quantity on the item's label.
	/// </summary>
	public void RefreshLabel(){
		GetComponentInChildren<UILabel>().text = quantity + "";
	}
}
