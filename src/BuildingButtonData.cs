using UnityEngine;

/// <summary>
/// Data of one service button in a building panel, read by BuildingManager.ItemSelected.
/// </summary>
public class BuildingButtonData : MonoBehaviour {
	/// <summary>
	/// Localization keys.
	/// </summary>
	public string nameKey;
	public string description;
	/// <summary>
	/// When set, the service name is shown with the description.
	/// </summary>
	public bool addNameToDescription;
	/// <summary>
	/// "add" or "sub", applied to both stats.
	/// </summary>
	public string actionType;
	public PWGlobal.StatType statType;
	public int statAmount;
	public PWGlobal.StatType statType2;
	public int statAmount2;
	public bool isHospital;
	/// <summary>
	/// The illness the service cures, NONE for none.
	/// </summary>
	public PWGlobal.IllnessType cure;
	public int price;
	/// <summary>
	/// Duration in game minutes.
	/// </summary>
	public float time;
}
