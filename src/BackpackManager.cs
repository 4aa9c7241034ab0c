/*
 * Runs the backpack window, which lists the items of one category tab at a time and works in three
 * modes: plain use, selling in the shop (inShop) and giving a present or ring (present). Saved
 * items live in DataManager.instance.gc.backpack.backpackItems. Each item's widget carries
 * indexInArray, its position in that list, and AddItem, RemoveItem, SaveBackpack and LoadBackpack
 * keep the two in step. Selecting a widget runs ItemSelected, which stores currentItem, maxAmount
 * and price. The amount slider sets currentAmount, and the action button then sells, gives or uses
 * that amount.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BackpackManager : MonoBehaviour {

	public static BackpackManager instance;

	public bool backpack;
	public UIPanel panel;
	public UIScrollView scrollView;
	public GameObject exitButton;
	public GameObject exitPresentButton;
	public UIButton useButton;
	public UILabel useButtonLabel;

	public UIToggle[] categoryTabs;
	public GameObject[] backpackContent;
	public UIDragDropContainer dragDropContainer;
	public GameObject[] itemPrefabs;

	[HideInInspector]
	public UIToggle currentItem;
	[HideInInspector]
	public int currentCategory;

	public GameObject itemInfo;
	public GameObject sliderParent;
	public UILabel itemName;
	public UILabel itemDescription;
	public UISlider slider;
	public UILabel amountValue;

	public Vector3 positionInShop;
	public Vector3 positionGift = new Vector3(-60,0,0);
	/// <summary>
	/// inShop and present choose what OnActionButtonPressed does; inShop is checked first.
	/// </summary>
	private bool inShop;
	/// <summary>
	/// Half of the selected item's price, by integer division: a price of 15 gives 7.
	/// </summary>
	private int price;
	private int total;

	private bool present;
	/// <summary>
	/// Holds "present" or "ring" while giving; ItemSelected and GiveItem compare against these two
	/// values.
	/// </summary>
	private string giftType;

	void Awake () {
		instance = this;
		backpack = false;
		scaleTween = panel.gameObject.GetComponent<TweenScale>();
	}

	void Start () {

	}

	void Update () {

	}

	public void OnTabChange(){
		if(UIToggle.current && UIToggle.current.value){
			// The tab index is the first character of the tab object's name, so a name starting
			// with "2" gives tab 2; only single digits can be read.
			int id = int.Parse(UIToggle.current.gameObject.name.Substring(0,1));
			if(id != currentCategory){
				RefreshTabContent(id);
				// Items dropped into the drag-drop container now go into the visible tab's
				// content.
				dragDropContainer.reparentTarget = backpackContent[id].transform;
				currentCategory = id;
			}
		}
	}

	public void RefreshTabContent(int tabIndex){
		// Any selection is dropped first, because the selected item may belong to a tab that is
		// about to be hidden.
		DeselectCurrentObject();

		for(int i=0; i<backpackContent.Length; i++){
			if(i == tabIndex){
				backpackContent[i].SetActive(true);
			}else{
				backpackContent[i].SetActive(false);
			}
		}

		foreach(Transform child in backpackContent[tabIndex].transform){
			child.localScale = Vector3.one;
		}

		scrollView.ResetPosition();
		backpackContent[tabIndex].GetComponent<UIGrid>().repositionNow = true;	
	}

	public void ShowInShop(bool state){

		if(state){
			useButtonLabel.text = Localization.Get("SELL");
			// Shop and gift modes place the panel and set its scale directly, without the scale
			// tween used by ToogleBackpack, and always open on a fixed tab.
			panel.transform.localPosition = positionInShop;
			panel.transform.localScale = Vector3.one;
			exitButton.SetActive(false);
	
			categoryTabs[0].value = true;
			currentCategory = 0;
			RefreshTabContent(0);
			inShop = true;
		}else{
			exitButton.SetActive(true);
			panel.transform.localScale = Vector3.zero;
			panel.transform.localPosition = Vector3.zero;
			inShop = false;
		}
	}

	public void ShowGivePresent(bool state, string type){
		giftType = type;
		if(state){
			panel.transform.localPosition = positionGift;
			panel.transform.localScale = Vector3.one;
			// Tabs 0, 1 and 3 stop taking clicks, so only tab 2 can be shown while a gift is
			// chosen.
			categoryTabs[0].collider.enabled = false;
			categoryTabs[1].collider.enabled = false;
			categoryTabs[3].collider.enabled = false;
			exitButton.SetActive(false);
			exitPresentButton.SetActive(true);
			useButtonLabel.text = Localization.Get("GIVE");
			
			categoryTabs[2].value = true;
			currentCategory = 2;
			RefreshTabContent(2);
			
			present = true;

		}else{
			categoryTabs[0].collider.enabled = true;
			categoryTabs[1].collider.enabled = true;
			categoryTabs[3].collider.enabled = true;
			exitPresentButton.SetActive(false);
			exitButton.SetActive(true);
			panel.transform.localScale = Vector3.zero;
			panel.transform.localPosition = Vector3.zero;

			present = false;
		}
	}

	public void ExitGivePresent(){
		ShowGivePresent(false, string.Empty);
		DialogManager.instance.EndAction();
	}

	#region TWEEN
	private TweenScale scaleTween;
	private bool tween;
	
	public void ToogleBackpack () {
		// Calls are ignored until TweenScaleFinished reports that the previous toggle is done.
		if(!tween) {
			scaleTween.Toggle ();
			tween = true;

			// Only on opening: the window starts on tab 0 with the "USE" label, replacing any
			// "SELL" or "GIVE" text left by the other modes.
			if(!backpack){
				categoryTabs[0].value = true;
				currentCategory = 0;
				RefreshTabContent(0);
				useButtonLabel.text = Localization.Get("USE");
			}

		}
	}
	
	public void TweenScaleFinished() {
		// backpack flips when the tween ends, so it is true only once the window is fully open.
		backpack = !backpack;
		tween = false;
		
		if(backpack){
			InterfaceManager.instance.EndTransition();
			scrollView.enabled = true;
		}else{
			InterfaceManager.instance.FinishedHidingWindow();
		}
	}
	#endregion

	#region ITEM MANAGEMENT
	public void AddItem(int id, int amount){

		int category = 0;

		// If the list is null, nothing is added and category stays 0, so at most tab 0 is
		// refreshed.
		if(DataManager.instance.gc.backpack.backpackItems != null){

			int index = DataManager.instance.gc.backpack.backpackItems.FindIndex(item => item.id == id);
			
			if(index >= 0){
				BackpackItem backpackItem = DataManager.instance.gc.backpack.backpackItems[index];
				backpackItem.quantity += amount;
				
				// The widget for an existing item is found by matching its indexInArray against
				// the list index.
				foreach(Transform child in backpackContent[backpackItem.category].transform){
					BackpackItemData itemData = child.GetComponent<BackpackItemData>();
					if(index == itemData.indexInArray){
						itemData.quantity += amount;
						itemData.RefreshLabel();
					}
				}
				category = backpackItem.category;
			}else{
				// itemPrefabs is indexed by item id, and each prefab's category decides which
				// tab's content gets the new widget.
				int cat = (int)itemPrefabs[id].GetComponent<BackpackItemData>().category;
				GameObject newGameObject = NGUITools.AddChild(backpackContent[cat], itemPrefabs[id]);
				// Strips the "(Clone)" suffix that Unity adds to instantiated objects, leaving the
				// prefab's name.
				newGameObject.name = newGameObject.name.Split('(')[0];
				
				newGameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(instance, "ItemSelected"));
				
				BackpackItemData newItemData = newGameObject.GetComponent<BackpackItemData>();
				newItemData.id = id;
				newItemData.quantity = amount;
				newItemData.RefreshLabel();
				
				BackpackItem backpackItem = new BackpackItem();
				backpackItem.id = id;
				backpackItem.category = cat;
				backpackItem.quantity = amount;
				backpackItem.price = newItemData.price;
				// Read before Add, so it equals the new entry's position: with 4 items in the
				// list, the new one gets index 4.
				newItemData.indexInArray = DataManager.instance.gc.backpack.backpackItems.Count;
				DataManager.instance.gc.backpack.backpackItems.Add(backpackItem);
				category = cat;
			}
		}
		
		// The visible tab is laid out again only if the item landed in it.
		if(currentCategory == category){
			RefreshTabContent(category);
		}
	}

	public void RemoveItem(){

		BackpackItemData itemData = currentItem.GetComponent<BackpackItemData>();
		int index = itemData.indexInArray;
		int category = (int)itemData.category;
		// Removing an entry shifts every later entry down by one, so the loop below lowers each
		// widget's indexInArray that is above the removed one. Removing index 2 turns 3 into 2 and
		// 4 into 3.
		DataManager.instance.gc.backpack.backpackItems.RemoveAt(index);
		
		for(int i=0; i<backpackContent.Length; i++){
			foreach(Transform child in backpackContent[i].transform){
				BackpackItemData childItemData = child.GetComponent<BackpackItemData>();
				if(childItemData.indexInArray > index){
					childItemData.indexInArray --;
				}
			}
		}

		// Unity destroys the object after the current frame's update, so callers can still read
		// this item's fields after RemoveItem returns.
		Destroy(currentItem.gameObject);
		DeselectCurrentObject();
		backpackContent[category].GetComponent<UIGrid>().repositionNow = true;
	}

	public void ItemSelected(){

		// Toggle changes fire when an item is switched on and when it is switched off; only
		// switching on selects it.
		if(UIToggle.current.value){

			currentItem = UIToggle.current;
			itemInfo.SetActive(true);
			
			BackpackItemData itemData = currentItem.GetComponent<BackpackItemData>();
			itemName.text = Localization.Get(itemData.name);
			itemDescription.text = Localization.Get(itemData.description);
			
			if(inShop){
				ShopManager.instance.sellPriceLabel.gameObject.SetActive(true);
				price = itemData.price / 2;
				ShopManager.instance.sellPriceLabel.text = Localization.Get("SHOP_PRICE") + " " + price;
				ShopManager.instance.sellTotalLabel.gameObject.SetActive(true);
				total = price;
				ShopManager.instance.sellTotalLabel.text = Localization.Get("SHOP_TOTAL") + " " + total;
			}else if(present){

				// A "present" accepts item ids 40 to 51 and a "ring" accepts ids 52 to 59; any
				// other item leaves the button disabled.
				if(giftType == "present"){
					if(itemData.id >= 40 && itemData.id <= 51){
						useButton.isEnabled = true;
						
					}else{
						useButton.isEnabled = false;
					}
				}else if(giftType == "ring"){
					if(itemData.id >= 52 && itemData.id <= 59){
						useButton.isEnabled = true;
						
					}else{
						useButton.isEnabled = false;
					}
				}
				
			}else{
				// In plain use, the button is enabled only for items with at least one stat type
				// other than NONE.
				if(itemData.statType == PWGlobal.StatType.NONE && itemData.statType2 == PWGlobal.StatType.NONE){
					useButton.isEnabled = false;
				}else{
					useButton.isEnabled = true;
				}
			}
			
			// The slider appears only outside gift mode and only for stacks of more than one;
			// otherwise currentAmount is fixed at 1. In the slider case, currentAmount comes from
			// OnAmountSliderValueChange.
			if(itemData.quantity > 1 && giftType != "ring" && giftType != "present"){
				maxAmount = itemData.quantity;
				sliderParent.SetActive(true);
				slider.value = 0;
			}else{
				maxAmount = itemData.quantity;
				currentAmount = 1;
			}
			// Recomputed in every mode, so price always belongs to the selected item.
			price = itemData.price / 2;
		}
	}
	#endregion	

	#region ITEM OPERATIONS
	public void OnActionButtonPressed(){

		if(currentItem != null){
			if(inShop){
				SellItem();
			}else if(present){
				GiveItem();
			}else{
				UseItem();
			}
		}
	}

	public void GiveItem(){

		int amount = currentAmount;
		BackpackItemData item = currentItem.GetComponent<BackpackItemData>();

		// When the chosen amount equals the whole stack, the widget and its list entry are
		// removed. Otherwise the stack shrinks, the slider resets, and the slider is hidden once
		// one item is left.
		if(maxAmount - currentAmount == 0){
			RemoveItem();
		}else{
			item.quantity -= currentAmount;
			item.RefreshLabel();
			maxAmount -= currentAmount;
			slider.value = 0;
			if(maxAmount == 1){
				sliderParent.SetActive(false);
			}
		}

		if(giftType == "present"){
			GameSoundsManager.instance.PlaySound("givePresent");
			ShowGivePresent(false, string.Empty);

			// Friendship rises by a tenth of the price per item, by integer division: a price of
			// 125 given once adds 12.
			DialogManager.instance.ModifyFriendshipLevel((item.price / 10) * amount);
			DialogManager.instance.ShowDialogBubble("present");
		}else if(giftType == "ring"){
			DialogManager.instance.Married();
		}
		
	}
	
	public void UseItem(){
		int statGain = 0;
		int statGain2 = 0;

		BackpackItemData item = currentItem.GetComponent<BackpackItemData>();
		
		if(maxAmount - currentAmount == 0){
			// Gains scale with the amount used: three items with a statAmount of 5 give 15.
			statGain = currentAmount * item.statAmount;
			statGain2 = currentAmount * item.statAmount2;
			RemoveItem();
			
		}else{
			statGain = currentAmount * item.statAmount;
			statGain2 = currentAmount * item.statAmount2;
			item.quantity -= currentAmount;
			item.RefreshLabel();
			maxAmount -= currentAmount;
			slider.value = 0;
			if(maxAmount == 1){
				sliderParent.SetActive(false);
			}
		}
		
		if(item.category == PWGlobal.ItemCategory.FOOD){
			GameSoundsManager.instance.PlaySound("backpackEat");
		}else if(item.id >= 65 && item.id < 75){
			GameSoundsManager.instance.PlaySound("brush");
		}else{
			GameSoundsManager.instance.PlaySound("backpackUse");
		}
		
		// FUN items close the backpack and hand off to PlayToyManager instead of changing stats
		// here.
		if(item.statType == PWGlobal.StatType.FUN){
			ToogleBackpack();
			PlayToyManager.instance.PlayWithToy(item.id);
		}else{
			
			string message =  string.Empty;
			
			if(item.statType != PWGlobal.StatType.NONE){
				LocationManager.instance.ChangeStat(item.statType, "add", statGain);
				// Produces text such as "+15 " followed by the localized stat name; a second stat
				// is appended after a comma.
				message = "+" + statGain + " " + Localization.Get("STAT_" + item.statType);
			}
			
			if(item.statType2 != PWGlobal.StatType.NONE){
				LocationManager.instance.ChangeStat(item.statType2, "add", statGain2);
				message += ", +" + statGain2 + " " + Localization.Get("STAT_" + item.statType2);
			}

			if(message != string.Empty){
				InterfaceManager.instance.ShowFloatingMessage(message);
			}
		}
	}

	public void SellItem(){
		GameSoundsManager.instance.PlaySound("backpackSell");
		// Pays half the price for each item sold.
		DataManager.instance.gc.info.money += price * currentAmount;
		
		// With an item priced 15, price is 7, so selling 3 adds 21 to the money above.
		BackpackItemData item = currentItem.GetComponent<BackpackItemData>();
		
		if(maxAmount - currentAmount == 0){
			RemoveItem();
		}else{
			item.quantity -= currentAmount;
			item.RefreshLabel();
			maxAmount -= currentAmount;
			slider.value = 0;
			if(maxAmount == 1){
				sliderParent.SetActive(false);
			}
		}
	}

	private void DeselectCurrentObject(){
		if(currentItem != null){
			if(inShop){
				price = 0;
				total = 0;
				ShopManager.instance.sellPriceLabel.gameObject.SetActive(false);
				ShopManager.instance.sellTotalLabel.gameObject.SetActive(false);
			}
			
			sliderParent.SetActive(false);
			itemInfo.SetActive(false);
			// optionCanBeNone lets the toggle switch off without another toggle in its group being
			// on, and instantTween makes that change without animation before it is reset.
			currentItem.optionCanBeNone = true;
			currentItem.instantTween = true;
			currentItem.value = false;
			currentItem.instantTween = false;
			currentItem = null;
		}
	}

	/// <summary>
	/// maxAmount is the selected stack's size; currentAmount is how many the next action takes,
	/// from 1 up to maxAmount.
	/// </summary>
	private int maxAmount, currentAmount;
	
	public void OnAmountSliderValueChange(){

		// Maps the slider's 0 to 1 range onto 1 to maxAmount. With maxAmount 5, a value of 0.5
		// gives round(0.5*4+1) = 3, and a value of 1 gives 5.
		currentAmount = Mathf.RoundToInt(slider.value * (maxAmount-1) + 1);
		amountValue.text = currentAmount.ToString();
		
		if(inShop){
			// total is only for display; SellItem computes its own payment from price times
			// currentAmount.
			total = price * currentAmount;
			ShopManager.instance.sellTotalLabel.text = Localization.Get("SHOP_TOTAL") + " " + total;
		}
	}

	#endregion

	#region SAVE & LOAD
	/// <summary>
	/// Copies each widget's quantity and index back into the list entry that its indexInArray
	/// points to, so the saved list matches the window.
	/// </summary>
	public void SaveBackpack(){
		for(int i=0; i<backpackContent.Length; i++){
			foreach(Transform child in backpackContent[i].transform){
				BackpackItemData item = child.GetComponent<BackpackItemData>();
				DataManager.instance.gc.backpack.backpackItems[item.indexInArray].quantity = item.quantity;
				DataManager.instance.gc.backpack.backpackItems[item.indexInArray].indexInArray = item.indexInArray;
			}
		}
	}
	
	public void LoadBackpack(){
		List<BackpackItem> backpackItems = DataManager.instance.gc.backpack.backpackItems;
		
		for(int j=0; j<backpackItems.Count; j++){
			// Rebuilds one widget per saved entry in its category's tab, taking indexInArray from
			// the stored value that SaveBackpack wrote from the widgets.
			GameObject newGameObject = NGUITools.AddChild(backpackContent[backpackItems[j].category], itemPrefabs[backpackItems[j].id]);
			newGameObject.name = newGameObject.name.Split('(')[0];
			BackpackItemData itemData = newGameObject.GetComponent<BackpackItemData>();
			itemData.id = backpackItems[j].id;
			itemData.quantity = backpackItems[j].quantity;
			itemData.indexInArray = backpackItems[j].indexInArray;
			itemData.RefreshLabel();
			newGameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(instance, "ItemSelected"));
		}
	}

	#endregion
}
