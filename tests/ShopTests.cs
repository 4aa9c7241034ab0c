/*
 * Each test walks a new game into the shop and buys through the shop's tabs and item list. It then
 * checks the money, the backpack entries that Carried looks up by id, and the labels on screen.
 * Selling and giving go through the backpack's use button, whose label reads USE, SELL or GIVE
 * depending on where the backpack was opened.
 */
using System;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	const string Shop = "UI/Building/BuildingPanel/Shop";
	const string Backpack = "UI/Backpack/Panel";

	/// <summary>A new game, out through the farm's exit to the city, and in at the shop's door.</summary>
	void NewGameInTheShop()
	{
		NewGame();
		ToTheCity();
		Enter("Buildings/Shop/Door");
		Wait(2);
	}

	/// <summary>In the shop: the item's tab, the item, Buy.</summary>
	static void Buy(int tab, string item)
	{
		// A tab's object name is its digit followed by its category, so tab 3 gives "3Hygiene",
		// the same name the backpack's tabs use; the two arrays' order must match the tab numbers.
		Click(Shop + "/Tabs/" + "0123"[tab] + new[] { "Food", "Toys", "Gifts", "Hygiene" }[tab]);
		Click(Shop + "/Scroll/Content/" + tab + "/" + item);
	}

	static void LeaveTheBuilding()
	{
		Click("UI/Building/BuildingPanel/ExitButton");
		Wait(2);
	}

	static BackpackItem Carried(int id)
	{
		// Gives null once no entry with that id is left, which is how the sell and gift tests see
		// the last item gone.
		return DataManager.instance.gc.backpack.backpackItems.Find(i => i.id == id);
	}

	[Fact]
	public void BuyBrushesThenUseOneAfterContinue()
	{
		NewGameInTheShop();
		Buy(3, "ITEM_65");
		Assert.Equal("SHOP_PRICE 30", Label(Shop + "/ItemInfo/Price"));
		// Three on the amount slider.
		Find(Shop + "/ItemInfo/Amount/Slider").GetComponent<UISlider>().value = 2f / 49f;
		// At 30 each, three brushes make 90, the amount then taken from the 10000 a new game
		// starts with.
		Assert.Equal("SHOP_TOTAL 90", Label(Shop + "/ItemInfo/Total"));
		Click(Shop + "/ItemInfo/BuyButton");
		Assert.Equal(10000 - 90, DataManager.instance.gc.info.money);
		Assert.Equal(3, Carried(65).quantity);
		LeaveTheBuilding();

		// Quit (which saves), then Continue: the brushes are still in the backpack.
		Application.Quit();
		Host.Step(3);
		ContinueFirstProfile(PWGlobal.Location["CITY"]);
		StepUntil(() => !LoadingManager.instance.loading, 30f, "city");
		// Read after the reload, so the +5 below is measured from the loaded value.
		int beauty = DataManager.instance.gc.ponies[0].beauty;

		Host.PressKey(KeyCode.B);
		Wait(1);
		Click(Backpack + "/Tabs/3Hygiene");
		Click(Backpack + "/Scroll/Content/3/ITEM_65");
		Assert.Equal("3", Label(Backpack + "/Scroll/Content/3/ITEM_65/Amount"));
		Assert.Equal("USE", Label(Backpack + "/ItemInfo/UseButton/Label"));
		Click(Backpack + "/ItemInfo/UseButton");
		Assert.Equal(beauty + 5, DataManager.instance.gc.ponies[0].beauty);
		Assert.Equal("2", Label(Backpack + "/Scroll/Content/3/ITEM_65/Amount"));
		// The stats text appears at once and is gone 1.5 s later.
		Assert.Contains(Resources.FindObjectsOfTypeAll<UILabel>(), l => l.text == "+10 STAT_LOOK, +5 STAT_BEAUTY");
		Wait(1.5f);
		Assert.DoesNotContain(Resources.FindObjectsOfTypeAll<UILabel>(), l => l.text == "+10 STAT_LOOK, +5 STAT_BEAUTY");
		AssertNoErrors();
	}

	[Fact]
	public void SellAPresentForHalfItsPrice()
	{
		NewGameInTheShop();
		// One present, the amount slider left where it is.
		Buy(2, "ITEM_40");
		Click(Shop + "/ItemInfo/BuyButton");
		Assert.Equal(10000 - 100, DataManager.instance.gc.info.money);
		Assert.Equal(1, Carried(40).quantity);

		Click(Backpack + "/Tabs/2Gifts");
		Click(Backpack + "/Scroll/Content/2/ITEM_40");
		Assert.Equal("SELL", Label(Backpack + "/ItemInfo/UseButton/Label"));
		// A present bought for 100 sells for 50, shown on the shop's sell panel while the item is
		// picked in the backpack.
		Assert.Equal("SHOP_PRICE 50", Label(Shop + "/Sell/Price"));
		Assert.Equal("SHOP_TOTAL 50", Label(Shop + "/Sell/Total"));
		Click(Backpack + "/ItemInfo/UseButton");
		Assert.Equal(10000 - 100 + 50, DataManager.instance.gc.info.money);
		Assert.Null(Carried(40));
		Assert.Null(Host.Find(Backpack + "/Scroll/Content/2/ITEM_40"));
		AssertNoErrors();
	}

	[Fact]
	public void APresentRaisesFriendship()
	{
		NewGameInTheShop();
		Buy(2, "ITEM_41");
		Click(Shop + "/ItemInfo/BuyButton");
		LeaveTheBuilding();

		// A pony long befriended, met again: a joke, then the fun lines.
		PonyAI ai = DataManager.instance.gc.poniesAI.poniesAICity[0];
		ai.friendshipLevel = 600;
		TalkTo(0);
		Click("UI/Dialog/FirstContact/TalkButton");
		Say(0, "Joke");
		// Taken after the joke, so the check below counts only the present's 10.
		int level = ai.friendshipLevel;
		Click("UI/Dialog/Categories/2_Fun");
		Click("UI/Dialog/Content/Scroll/2/2-GivePresent");

		Assert.Equal("GIVE", Label(Backpack + "/ItemInfo/UseButton/Label"));
		Click(Backpack + "/Scroll/Content/2/ITEM_41");
		Click(Backpack + "/ItemInfo/UseButton");
		Assert.Equal(level + 10, ai.friendshipLevel);
		Assert.Equal(1, ai.gotPresentToday);
		Assert.Null(Carried(41));
		AssertNoErrors();
	}
}
