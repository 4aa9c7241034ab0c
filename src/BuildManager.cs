/*
 * Runs the farm's build mode. Entering it shows the grid and hands the main camera to RTSCamera.
 * Build spawns a held preview copy of the chosen prefab under the grid, and Paint makes placed
 * copies of it, charging money and filling a BuildedItemData on each. In destroy mode, Update
 * raycasts under the mouse, and a left click removes the hit object for half its price back.
 * Placed items live as children of the grid object: SaveBuildedItems walks them into DataManager's
 * save data, and LoadBuildedItems rebuilds them from it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Manages the main building functionality
/// </summary>
public class BuildManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake to this component, so other scripts reach it without a reference.
	/// </summary>
	public static BuildManager instance;
	
	GFRectGrid gridScript;
	
	public GameObject grid;
	
	/// <summary>
	/// Indexes into the prefab arrays used by GetItemPrefabForCategoryAndItem. A currentItem of -1
	/// means no preview is held, which Update, Build and ExitBuildMode test.
	/// </summary>
	public int currentCategory = -1;
	public int currentItem = -1;
	public bool building = false;
	public bool paint = false;
	public bool destroy = false;
	/// <summary>
	/// Copied into each preview's controller by Build, so changing it affects only previews created
	/// afterwards.
	/// </summary>
	public bool destroyOnMouseUp = false;
	
	public GameObject currentItemPrefab;
	
	public GameObject pointsPrefab;
	public GameObject pointsParent;
	
	CameraFollow cf = null;
	CameraController cc = null;
	RTSCamera bc = null;
	
	/// <summary>
	/// The preview spawned by Build and its controller. RotateItem and BuildItem act through the
	/// controller, and Paint reads the price from it.
	/// </summary>
	GameObject currentGo = null;
	BuildedItemController currentItemController = null;
	
	// Items
	public GameObject[] decorations;
	public GameObject[] plants;
	public GameObject[] fences;
	public GameObject[] equipment;
	public GameObject[] stables;
	public GameObject[] sidewalks;
	
	// Use this for initialization
	void Awake() {
		instance = this;
		
		gridScript = grid.GetComponent<GFRectGrid>();
		
		// CameraFollow is looked up on the root of the main camera's hierarchy and the other two
		// on the camera object itself. Build mode switches between them.
		cf = Camera.main.transform.root.GetComponent<CameraFollow>();
		cc = Camera.main.gameObject.GetComponent<CameraController>();
		bc = Camera.main.gameObject.GetComponent<RTSCamera>();
	}

	// Update is called once per frame
	void Update() {
		// With no item held and destroy mode off, only the cursor changes: 6 while the RTS camera
		// rotates, 7 while it moves, otherwise 0.
		if (building && !destroy && currentItem == -1) {
			if (RTSCamera.Instance.rotating) {
				CursorManager.instance.SetCursor(6);
			} else if (RTSCamera.Instance.moving) {
				CursorManager.instance.SetCursor(7);
			} else {
				CursorManager.instance.SetCursor(0);
			}
		} else if (destroy) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// If the ray hits nothing, the cursor keeps whatever was set last.
			if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
				if (hit.transform.tag == "Object" || hit.transform.tag == "ActionObject") {
					if (RTSCamera.Instance.rotating) {
						CursorManager.instance.SetCursor(6);
					} else if (RTSCamera.Instance.moving) {
						CursorManager.instance.SetCursor(7);
					} else {
						CursorManager.instance.SetCursor(5);
					}
									
					// guiHit keeps a click on an interface element from also destroying the object
					// behind it.
					if (Input.GetMouseButtonDown(0) && !GUIManager.instance.guiHit) {
						DestroyItem(hit.transform.gameObject);
					}
				} else {
					if (RTSCamera.Instance.rotating) {
						CursorManager.instance.SetCursor(6);
					} else if (RTSCamera.Instance.moving) {
						CursorManager.instance.SetCursor(7);
					} else {
						CursorManager.instance.SetCursor(0);
					}
				}
				
				
			} 
		}
	}
	
	public void EnterBuildMode() {
		// Build mode cannot be entered while a tutorial is running.
		if (TutorialManager.instance && TutorialManager.instance.tutorial) {
			return;
		}
		
		HotKeyManager.instance.SwitchKeyState("buildMode", true);
		
		InterfaceManager.instance.HideActiveWindow();
		
		building = true;
		gridScript.renderGrid = true;
		
		// Only RTSCamera drives the camera while building; ExitBuildMode restores the other two.
		cf.enabled = false;
		cc.enabled = false;
		bc.enabled = true;
		
		CursorManager.instance.SetCursor(0);
	}
	
	public void ExitBuildMode() {
		// destroy current item
		if (currentItem != -1) {
			// Discards the unplaced preview so it is not among the grid's children when the save
			// runs.
			Destroy(currentGo);
			currentItemController = null;
			currentItem = -1;
			if (PWUtilities.IsMobile()) {
				GUIBuildManager.instance.ToogleItemBuildTools();
			}
		}
		
		currentCategory = -1;
		
		destroy = false;
		
		gridScript.renderGrid = false;
		bc.enabled = false;
		cf.enabled = true;
		cc.enabled = true;
		
		building = false;

		// The save waits for the end of the frame, so the Destroy above has completed before
		// SaveGame runs.
		StartCoroutine(WaitAndSave());
		
		HotKeyManager.instance.EnableAllKeys();
	}
	
	public void DestroyCurrentGo() {
		if (currentGo) {
			// Off the grid at once, as a save in the same frame reads the grid's children.
			currentGo.transform.parent = null;
			Destroy(currentGo);
		}
	}
	
	IEnumerator WaitAndSave() {
	    yield return new WaitForEndOfFrame();
    	DataManager.instance.SaveGame();
	}
	
	void SwitchCamera() {	
		if (building) {
			cf.enabled = false;
			cc.enabled = false;
			
			GameObject whichCamera = cc.gameObject;
			
			Hashtable hash = new Hashtable();
			
			// Tweens the camera to height 10 above the follow target, looking at it, then calls
			// ShowGrid on this object after one second.
			hash.Add("position", new Vector3(cf.targetTransform.position.x, 10, cf.targetTransform.position.z));
			hash.Add("looktarget", new Vector3(cf.targetTransform.position.x, cf.targetTransform.position.y, cf.targetTransform.position.z));
			hash.Add("time", 1.0f);
			hash.Add("islocal", true);
			hash.Add("oncomplete", "ShowGrid");
			hash.Add("oncompletetarget", this.gameObject);
			
			iTween.MoveTo(whichCamera, hash);
		} else {
			cf.enabled = true;
			cc.enabled = true;
		}
	}
	
	void ShowGrid() {
		gridScript.renderGrid = true;
	}
	
	public void Build(string category, string itemName, int price) {
		// destroy current item
		if (currentItem != -1) {
			Destroy(currentGo);
		} else {
			if (PWUtilities.IsMobile()) {
				GUIBuildManager.instance.ToogleItemBuildTools();
			}
		}
		// get the index of category and items
		string[] splitArray;
		// Only the text before the first underscore is parsed, so "3_x" gives 3. Text without a
		// leading integer makes int.Parse throw.
		splitArray = category.Split('_');
		currentCategory = int.Parse(splitArray[0]);
		splitArray = itemName.Split('_');
		currentItem = int.Parse(splitArray[0]);
		
		// get current item prefab
		currentItemPrefab = GetItemPrefabForCategoryAndItem(currentCategory, currentItem);
		
		currentGo = (GameObject)Instantiate(currentItemPrefab, new Vector3(1000, 1000, 1000), Quaternion.identity);
		// Strips Unity's "(Clone)" suffix, so "Fence(Clone)" becomes "Fence".
		currentGo.name = currentGo.name.Split('(')[0];
		
		BuildedItemController bic = currentGo.GetComponent<BuildedItemController>();
		
		// Parenting to the grid puts the preview among the grid's children, which is why
		// DestroyCurrentGo unparents it before destroying.
		currentGo.transform.parent = grid.transform;
		bic.grid = gridScript;
		bic.destroyOnMouseUp = destroyOnMouseUp;
		bic.price = price;
		
		bic.enabled = true;
		
		currentItemController = bic;
	}
	
	public GameObject Paint(Vector3 pos, Quaternion rot) {
		// Needs a preview from Build first, because the prefab, category, item and price all come
		// from it. The rotation goes onto objectToRotate, while the root stays unrotated.
		GameObject go = (GameObject)Instantiate(currentItemPrefab, pos, Quaternion.identity);
		int price = currentGo.GetComponent<BuildedItemController>().price;
		
		BuildedItemController bic = go.GetComponent<BuildedItemController>();
		bic.objectToRotate.transform.localRotation = rot;
		if (bic.particle) {
			bic.particle.SetActive(true);
		}
		
		BuildedItemData bid = go.GetComponent<BuildedItemData>();
		// Takes the next id, then advances the counter. A lastBuildedItemId of 41 gives this item
		// id 41 and leaves 42 for the next one.
		bid.id = DataManager.instance.gc.info.lastBuildedItemId;
		DataManager.instance.gc.info.lastBuildedItemId++;
		bid.name = go.name.Split('(')[0];
		bid.item = currentItem;
		
		bid.category = currentCategory;
		bid.price = price;
		bid.position = pos;
		bid.rotation = bic.objectToRotate.transform.localEulerAngles;
		
		// Equipment items 5, 6 and 8 keep per-type counts, which DestroyItem decrements by the
		// same rules.
		if (bid.category == 3) {
			if (bid.item == 5) {
				DataManager.instance.gc.info.composterCount++;
			} else if (bid.item == 6) {
				DataManager.instance.gc.info.wellCount++;
			} else if (bid.item == 8) {
				DataManager.instance.gc.info.windmillCount++;
			}
		}
		
		PlantGrowController pgc = go.GetComponent<PlantGrowController>();
		if (pgc) {
			pgc.Plant();
		}
		
		go.transform.parent = grid.transform;
		CreatePoints(go, price, false);
		
		// The full price is charged and also added to the running total spent on the farm.
		DataManager.instance.gc.info.money -= price;
		DataManager.instance.gc.info.moneySpendOnFarm += price;
		
		NavMeshObstacle nmo = go.GetComponent<NavMeshObstacle>();
		if (nmo) {
			nmo.enabled = true;
		}
		
		// In the tutorial scenario, building the listed items sets flags on the active pony's
		// data.
		if (TutorialManager.instance.IsTutorialScenario()) {
			if (bid.category == 4) {    // Stables
                DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutBuildedStable = 1;
			} else if (bid.category == 3) {
				if (bid.item == 5) {    // Composter
					DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutBuildedComposter = 1;
				} else if (bid.item == 6) { // Well
					DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutBuildedWell = 1;
				} else if (bid.item == 7) { // Shower
					DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutBuildedShower = 1;
				} else if (bid.item == 3) { // Tomatoes Growing
					DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].tutBuildedTomatoesGrowing = 1;
				}	
			}	
		}

		// Removing the controller leaves the placed copy static; only the preview keeps one.
		Destroy(bic);
		
		GameSoundsManager.instance.PlaySound("buildBuilding");
		
		return go;
	}
	
	public void CategoryChanged() {
		if (currentGo) {
			Destroy(currentGo);
			currentItemController = null;
			currentItem = -1;
		}
		
		destroy = false;
		
		// The tools toggle only while they are shown, so this closes them and never opens them.
		if (GUIBuildManager.instance.itemBuildTools && PWUtilities.IsMobile()) {
			GUIBuildManager.instance.ToogleItemBuildTools();
		}
	}
	
	public void EnterDestroyMode() {
		// Drops any held preview before switching to destroy mode.
		CategoryChanged();
		
		destroy = true;
	}
	
	public void EnterPaintMode() {
		// UIToggle.current is the NGUI toggle whose change is being dispatched, so this runs as
		// that toggle's callback, and paint follows its checked state.
		if (!UIToggle.current.value) {
			paint = false;
		} else {
			paint = true;
		}
	}
	
	void DestroyItem(GameObject go) {
		BuildedItemData bid = go.GetComponent<BuildedItemData>();
		if (bid.category == 3) {
			if (bid.item == 5) {
				DataManager.instance.gc.info.composterCount--;
			} else if (bid.item == 6) {
				DataManager.instance.gc.info.wellCount--;
			} else if (bid.item == 8) {
				DataManager.instance.gc.info.windmillCount--;
			}
		}
		
		// The refund is half the stored price with integer division, so 15 gives 7.
		int price = bid.price / 2;
		DataManager.instance.gc.info.money += price;
		
		CreatePoints(go, price, true);
		
		Destroy(go);
		GameSoundsManager.instance.PlaySound("destroyBuilding");
	}
	
	public void CreatePoints(GameObject target, int price, bool add) {
		// add is true for the refund in DestroyItem and false for the charge in Paint.
		GameObject go = NGUITools.AddChild(pointsParent, pointsPrefab);

        go.GetComponent<FloatingPoints>().SpawnPoints(target, price, add);
	}
	
	public void SaveBuildedItems() {
		int count = grid.transform.childCount;
		// One slot per grid child keeps indices in child order. A child without BuildedItemData
		// leaves its slot null.
		BuildedItem[] savedItems = new BuildedItem[count];
		
		for (int i = 0; i < count; i++) {
			BuildedItemData bid = grid.transform.GetChild(i).gameObject.GetComponent<BuildedItemData>();
			if (bid) {
				BuildedItem savedItem = new BuildedItem();
				savedItem.id = bid.id;
				savedItem.name = bid.name;
				savedItem.item = bid.item;
				savedItem.price = bid.price;
				savedItem.farmCapacity = bid.farmCapacity;
				savedItem.poniesInside = bid.poniesInside;
				savedItem.category = bid.category;
				savedItem.position = bid.position;
				savedItem.rotation = bid.rotation;
				
				// Growth state is saved only for items carrying a PlantGrowController.
				PlantGrowController pgc = grid.transform.GetChild(i).gameObject.GetComponent<PlantGrowController>();
				if (pgc) {
					savedItem.startGrowTime = pgc.startGrowTime;
					savedItem.planted = pgc.planted;
					savedItem.ripePlant = pgc.ripePlant;
				}
				
				savedItems[i] = savedItem;
			}
		}
		
		DataManager.instance.gc.buildedItems = savedItems;
	}
	
	public void LoadBuildedItems() {
		BuildedItem[] savedItems = DataManager.instance.gc.buildedItems;
		
		for (int i = 0, l = savedItems.Length; i < l; i++) {
			BuildedItem bid = savedItems[i];
			// Each entry is rebuilt from the same category and item lookup that Build uses, at its
			// stored position, and then gets its saved data back.
			GameObject go = (GameObject)Instantiate(GetItemPrefabForCategoryAndItem(bid.category, bid.item), bid.position, Quaternion.identity);
			
			BuildedItemData itemData = go.GetComponent<BuildedItemData>();
			itemData.id = bid.id;
			itemData.name = bid.name;
			itemData.item = bid.item;
			itemData.category = bid.category;
			itemData.price = bid.price;
			itemData.farmCapacity = bid.farmCapacity;
			itemData.poniesInside = bid.poniesInside;
			itemData.position = bid.position;
			itemData.rotation = bid.rotation;
			
			BuildedItemController bic = go.GetComponent<BuildedItemController>();
			bic.objectToRotate.transform.localEulerAngles = bid.rotation;
			if (bic.particle) {
				bic.particle.SetActive(true);
			}
			
			PlantGrowController pgc = go.GetComponent<PlantGrowController>();
			if (pgc) {
				pgc.startGrowTime = bid.startGrowTime;
				pgc.planted = bid.planted;
				pgc.ripePlant = bid.ripePlant;
				// Init runs after the saved growth fields are set, so it sees the restored state.
				pgc.Init();
			}
			
			go.transform.parent = grid.transform;
			
			NavMeshObstacle nmo = go.GetComponent<NavMeshObstacle>();
			if (nmo) {
				nmo.enabled = true;
			}
			
			// As in Paint, the controller is removed so loaded items are static.
			Destroy(bic);
		}
	}
	
	/// <summary>
	/// Categories 0 to 5 select an array. Any other category logs a message and returns null, while
	/// an item index outside its array throws.
	/// </summary>
	GameObject GetItemPrefabForCategoryAndItem(int category, int item) {	
		GameObject prefab = null;
		
		if (category == 0) { // Decorations
			prefab = decorations[item];
		} else if (category == 1) { // Plants
			prefab = plants[item];
		} else if (category == 2) { // Fences			
			prefab = fences[item];
		} else if (category == 3) { // Equipment
			prefab = equipment[item];
		} else if (category == 4) { // Stables	
			prefab = stables[item];
		} else if (category == 5) { // Sidewalks
			prefab = sidewalks[item];
		} else {
			Debug.Log("Wrong category or item");
			}
			
		return prefab;
	}
	
	/// <summary>
	/// Unlike CategoryChanged, this toggles the mobile tools without checking whether they are
	/// shown. It also clears the build GUI.
	/// </summary>
	public void DeselectItem() {
		currentItemController = null;
		Destroy(currentGo);
		currentItem = -1;
        GUIBuildManager.instance.Clear();
        if (PWUtilities.IsMobile())
        {
            GUIBuildManager.instance.ToogleItemBuildTools();
        }
	}
	
	public void RotateItem() {
		if (currentItemController != null) {
			// Turns a quarter turn about Y per call, so four calls bring the preview back to where
			// it started.
			currentItemController.objectToRotate.Rotate(0, 90, 0);
		}
	}
	
	public void BuildItem() {
		if (currentItemController != null) {
			currentItemController.BuildItem();
		}
	}
	
	public GameObject FindBuildedObject(int id) {
		GameObject found = null;
		
		// Returns the first grid child whose BuildedItemData id matches, or null if none does.
		foreach(Transform child in grid.transform) {
			if (id == child.gameObject.GetComponent<BuildedItemData>().id) {
				found = child.gameObject;
				break;
			}
		}
		
		return found;
	}
}
