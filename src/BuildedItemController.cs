using UnityEngine;

/// <summary>
/// On the preview of the item being built: it follows the pointer over the farm, snapped to the
/// grid, shows by the cursor whether the item fits there and can be paid, and builds a copy
/// there on a click through BuildManager.Paint. In paint mode it keeps building on every free cell
/// the held button passes over. Placed copies lose this controller.
/// </summary>
public class BuildedItemController : MonoBehaviour {

	public GFRectGrid grid;
	public bool destroyOnMouseUp;
	public int price;
	public Transform objectToRotate;
	public GameObject particle;
	
	bool fits;
	bool canPay;
	
	void Update () {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (!Physics.Raycast(ray, out hit, Mathf.Infinity)) {
			return;
		}
		
		// Snapped to the nearest grid point, on the grid's plane.
		Vector3 point = grid.NearestVertexW(hit.point);
		transform.position = new Vector3(point.x, grid.transform.position.y, point.z);
		
		fits = !IsCellTaken();
		canPay = DataManager.instance.gc.info.money >= price;
		
		if (!fits) {
			CursorManager.instance.SetCursor((int)PWGlobal.CursorType.CANT_BUILD);
		} else if (!canPay) {
			CursorManager.instance.SetCursor((int)PWGlobal.CursorType.CANT_BUILD_NO_MONEY);
		} else {
			CursorManager.instance.SetCursor((int)PWGlobal.CursorType.BUILD);
		}
		
		// Clicks over the GUI are left to the buttons.
		if (GUIManager.instance.guiHit) {
			return;
		}
		
		if (Input.GetMouseButtonDown(0) || (BuildManager.instance.paint && Input.GetMouseButton(0))) {
			BuildItem();
		}
		
		if (destroyOnMouseUp && Input.GetMouseButtonUp(0)) {
			BuildManager.instance.DeselectItem();
		}
	}
	
	/// <summary>
	/// Builds a copy where the preview stands, if it fits there and can be paid.
	/// </summary>
	public void BuildItem () {
		if (fits && canPay) {
			BuildManager.instance.Paint(transform.position, objectToRotate.localRotation);
			// The cell is taken now, so a held button in paint mode does not build there again.
			fits = false;
		}
	}
	
	/// <summary>
	/// A cell is taken when another item on the grid stands on it.
	/// </summary>
	bool IsCellTaken () {
		foreach (Transform child in grid.transform) {
			if (child != transform && child.position.x == transform.position.x && child.position.z == transform.position.z) {
				return true;
			}
		}
		return false;
	}
}
