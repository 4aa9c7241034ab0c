using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MakeoverTests : GameTest
{
	const string Cost = "UI/FirstPanel/Cost/MoneyLabel";
	const string Door = "Buildings/MakeoverStudio/MakeoverStudioDoor";

	[Fact]
	public void PaidMakeoverSavesTheNewLookAndTheCityShowsItAtTheStudioDoor()
	{
		EnterStudio(1000);
		Pony before = DataManager.instance.gc.ponies[0];
		string look = before.customizedPonyLook;
		string oldHair = "pony_hair_" + before.hair;
		int hair = (before.hair + 1) % 5;
		float hue = (HSBColor.FromColor(before.furColor).h + 0.5f) % 1f;

		// Only looking at a tab costs nothing; a new hair and a new fur colour cost 250 + 100.
		Click("UI/FirstPanel/Options/hairColor");
		Assert.Equal("0", Label(Cost));
		Click("UI/FirstPanel/Parts/Hairs/" + hair);
		Click("UI/FirstPanel/Options/furColor");
		Find("UI/FirstPanel/ColorPicker/Slider").GetComponent<UISlider>().value = hue;
		Host.Step();
		Assert.Equal("350", Label(Cost));
		Click("UI/FirstPanel/Buttons/OkButton");
		Arrive("CITY");

		GameContainer gc = Saved();
		Pony pony = gc.ponies[0];
		Assert.Equal(hair, pony.hair);
		Assert.Equal(1, pony.eyes);
		AssertColor(new HSBColor(hue, 0.45f, 1f).ToColor(), pony.furColor);
		Assert.Equal(look.Replace(oldHair, "pony_hair_" + hair), pony.customizedPonyLook);
		Assert.Equal(650, gc.info.money);
		// The city's pony wears the new look at the studio's door.
		GameObject model = Find("Pony0");
		Assert.Equal(Find(Door + "/SpawnPoint").transform.position, model.transform.position);
		Material[] materials = model.renderer.materials;
		Assert.Contains(materials, m => m.name == "pony_hair_" + hair + " (Instance) (Instance)");
		AssertColor(pony.furColor, materials.Single(m => m.name.StartsWith("pony_fur_")).color);
		AssertNoErrors();
	}

	[Fact]
	public void CancelLeavesTheSavedLookAndShortMoneyKeepsOkOff()
	{
		EnterStudio(300);
		Pony before = DataManager.instance.gc.ponies[0];
		string look = before.customizedPonyLook;
		int hair = before.hair;
		Color fur = before.furColor;

		Click("UI/FirstPanel/Options/hairColor");
		Click("UI/FirstPanel/Parts/Hairs/" + (hair + 1) % 5);
		Click("UI/FirstPanel/Options/furColor");
		Find("UI/FirstPanel/ColorPicker/Slider").GetComponent<UISlider>().value = (HSBColor.FromColor(fur).h + 0.5f) % 1f;
		Host.Step();
		// 350 with 300 to pay: OK is off and a click on it stays in the studio.
		Assert.Equal("350", Label(Cost));
		Assert.False(Find("UI/FirstPanel/Buttons/OkButton").GetComponent<UIButton>().isEnabled);
		Click("UI/FirstPanel/Buttons/OkButton");
		Wait(1f);
		Assert.Equal(Levels.MakeoverStudio, Application.loadedLevelName);
		Click("UI/FirstPanel/Buttons/CancelButton");
		Arrive("CITY");

		GameContainer gc = Saved();
		Pony pony = gc.ponies[0];
		Assert.Equal(look, pony.customizedPonyLook);
		Assert.Equal(hair, pony.hair);
		Assert.Equal(fur, pony.furColor);
		Assert.Equal(300, gc.info.money);
		GameObject model = Find("Pony0");
		Assert.Equal(Find(Door + "/SpawnPoint").transform.position, model.transform.position);
		Assert.Contains(model.renderer.materials, m => m.name == "pony_hair_" + hair + " (Instance) (Instance)");
		AssertNoErrors();
	}

	/// <summary>A new game, out to the city with money, and in at the makeover studio's door until its pony stands there.</summary>
	void EnterStudio(int money)
	{
		NewGame();
		ToTheCity();
		DataManager.instance.gc.info.money = money;
		// Eyes other than the first, as a save may hold them.
		DataManager.instance.gc.ponies[0].eyes = 1;
		Enter(Door);
		StepUntil(() => Application.loadedLevelName == Levels.MakeoverStudio, 10f, "makeover studio");
		StepUntil(() => MakeoverStudioManager.instance.characterLoaded, 10f, "studio's pony");
	}
}
