/*
 * Drives the shop window: each category tab shows one content grid, and selecting an item fills
 * the info panel. A slider picks an amount, and its total price decides whether buying is allowed.
 * ItemSelected and OnAmountSliderValueChange both end in CheckIfCanBuy, which keeps total in step
 * with price and amount. BuyItem hands the item to BackpackManager and deducts that total.
 * Enabling the shop opens the first tab, and disabling it clears the tab selection.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour {

	public static ShopManager instance;
	public bool shop;
	public UIPanel panel;
	public UIScrollView scrollView;
	
	public UIToggle[] categoryTabs;
	public GameObject[] shopContent;
	
	[HideInInspector]
	public UIToggle currentItem;
	[HideInInspector]
	public int currentCategory;
	
	public UIButton buyButton;
	public GameObject itemInfo;
	public GameObject sliderParent;
	public UILabel itemName;
	public UILabel itemDescription;
	
	public UISlider slider;
	public UILabel amountValue;
	
	public UILabel buyPriceLabel;
	public UILabel buyTotalLabel;
	
	public UILabel sellPriceLabel;
	public UILabel sellTotalLabel;
	
	private int currentAmount;
	private int price;
	private int total;
	
	/// <summary>
	/// Upper bound of the amount slider; the lowest slider position still buys one.
	/// </summary>
	public int maxAmount = 50;
	// Use this for initialization
	void Awake () 
	{
		instance = this;
		shop = false;
	}
	
	// Use this for initialization
	void Start () 
	{
		 
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnEnable()
	{
		categoryTabs[0].value = true;
		RefreshTabContent(0);
	}
	
	void OnDisable()
	{
		// Allowing none lets the active tab be switched off, so the next OnEnable starts cleanly
		// from tab 0.
		categoryTabs[currentCategory].optionCanBeNone = true;
		categoryTabs[currentCategory].value = false;
		currentCategory = 0;
	}
	
	public void OnTabChange()
	{
		if(UIToggle.current && UIToggle.current.value)
		{
			// The tab index is the first character of the toggle's name, so a tab named "2..."
			// shows shopContent[2].
			int which = int.Parse(UIToggle.current.gameObject.name.Substring(0,1));
			if(which != currentCategory)
			{
				RefreshTabContent(which);
				currentCategory = which;
			}
		}
	}
	
	public void RefreshTabContent(int tabIndex)
	{
		// Any selected item is cleared first, so its info and prices do not stay visible over
		// another tab.
		DeselectCurrentObject();
		for(int i=0; i<shopContent.Length; i++)
		{
			if(i == tabIndex)
			{
				shopContent[i].SetActive(true);
			}	
			else
			{
				shopContent[i].SetActive(false);
			}
		}
		
		// Child scales are reset to one and the grid is repositioned, so the newly shown items are
		// laid out at full size.
		foreach(Transform t in shopContent[tabIndex].transform)
		{
			t.localScale = Vector3.one;
		}
		
		shopContent[tabIndex].GetComponent<UIGrid>().repositionNow = true;
		
	}
	
	public void ItemSelected()
	{
		if(UIToggle.current.value)
		{
			currentItem = UIToggle.current;
			itemInfo.SetActive(true);
			BackpackItemData itemData = currentItem.GetComponent<BackpackItemData>();
			itemName.text = Localization.Get(itemData.name);
			itemDescription.text = Localization.Get(itemData.description);
			
			buyPriceLabel.gameObject.SetActive(true);
			price = itemData.price;
			buyPriceLabel.text = Localization.Get("SHOP_PRICE")+" "+price;
			buyTotalLabel.gameObject.SetActive(true);
			
			sliderParent.SetActive(true);
			slider.value = 0.0f;
			
			CheckIfCanBuy();
		}
	}
	
	private void DeselectCurrentObject()
	{
		
		if(currentItem != null)
		{
			price = 0;
			total = 0;
			buyPriceLabel.gameObject.SetActive(false);
			buyTotalLabel.gameObject.SetActive(false);
			
			sliderParent.SetActive(false);
			
			itemInfo.SetActive(false);
			
			
			// optionCanBeNone lets the toggle turn off, and instantTween skips its animation so it
			// deselects at once.
			currentItem.optionCanBeNone = true;
			currentItem.instantTween = true;
			currentItem.value = false;
			currentItem.instantTween = false;
			currentItem = null;
		}
	}
	
	public void OnAmountSliderValueChange()
	{
		// Maps slider 0..1 onto 1..maxAmount. With 50, value 0 gives 1, value 1 gives 50, and 0.25
		// gives round(13.25) = 13.
		currentAmount = Mathf.RoundToInt(slider.value * (maxAmount-1) + 1);
		amountValue.text = currentAmount.ToString();
		
		CheckIfCanBuy();
	}
	
	private void CheckIfCanBuy()
	{
		total = price * currentAmount;
		buyTotalLabel.text = Localization.Get("SHOP_TOTAL")+" "+total;
		
		// Buying is enabled only when money covers the whole total; price 40 times amount 13 needs
		// at least 520.
		if(DataManager.instance.gc.info.money >= total)
		{
			buyButton.isEnabled = true;
		}
		else
		{
			buyButton.isEnabled = false;
		}
	}
	
	public void BuyItem()
	{
		BackpackManager.instance.AddItem(currentItem.GetComponent<BackpackItemData>().id, currentAmount);
		DataManager.instance.gc.info.money -= total;
		// Checking again after the deduction disables the button if the remaining money no longer
		// covers the same amount.
		CheckIfCanBuy();
	}
}
