/*
 * Checks the pony creator end to end. One test picks sex, occupation, colours and parts on the two
 * editing panels, names the pony, and plays the single scenario on the river farm. It then reads
 * the save back field by field. The other starts a couple game and checks the second pony.
 * AssertLook and Pairs compare a saved look string with the one
 * PWUtilities.CreateCustomizedPonyLook builds from the same pony, ignoring the order of its pairs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PonyCreatorTests : GameTest
{
	[Fact]
	public void SingleScenarioNewGameSavesTheCreatedPonyAndLoadsTheFarm()
	{
		OpenPonyCreator();
		Click("UI/FirstPanel/Sex/Male");
		Click("UI/FirstPanel/Occupation/" + (int)PWGlobal.PonyOccupationFarm.COOK);
		Click("UI/FirstPanel/Buttons/EditButton");
		Wait(1.2f);
		Click("UI/SecondPanel/Options/furColor");
		Find("UI/SecondPanel/ColorPicker/Slider").GetComponent<UISlider>().value = 0.5f;
		Click("UI/SecondPanel/Options/hairColor");
		Find("UI/SecondPanel/ColorPicker/Slider").GetComponent<UISlider>().value = 0.25f;
		Click("UI/SecondPanel/Options/blanketType");
		Click("UI/SecondPanel/Parts/Blankets/3");
		Click("UI/SecondPanel/Options/tattooType");
		Click("UI/SecondPanel/Parts/Tattoos/2");
		Click("UI/SecondPanel/Options/glassesType");
		// The -1 entry chooses no glasses, and the save keeps -1.
		Click("UI/SecondPanel/Parts/Glasses/-1");
		Click("UI/SecondPanel/Buttons/BackButton");
		Wait(1.2f);

		// A profile name but no pony name: Next stays off.
		Find("UI/FirstPanel/ProfileInput").GetComponent<UIInput>().value = "Anna";
		// With no pony name this click does nothing: the button is disabled and the third panel's
		// fade does not start.
		Click("UI/FirstPanel/Buttons/NextButton");
		Assert.False(Find("UI/FirstPanel/Buttons/NextButton").GetComponent<UIButton>().isEnabled);
		Assert.False(Find("UI/ThirdPanel").GetComponent<TweenAlpha>().enabled);

		NameAndNext("Bella", "Anna");
		PlayScenario(PWGlobal.ScenarioType.SINGLE, (int)PWGlobal.FarmType.RIVER);

		GameContainer gc = Saved();
		Assert.Equal("Anna", gc.info.profileName);
		Assert.True(File.Exists(Path.Combine(Persistent, "Avatars", gc.gameId, "0.png")));
		Assert.Equal((int)PWGlobal.ScenarioType.SINGLE, gc.info.scenarioType);
		Assert.Equal((int)PWGlobal.FarmType.RIVER, gc.info.farmType);
		Pony pony = Assert.Single(gc.ponies);
		Assert.Equal("Bella", pony.name);
		Assert.Equal((int)PWGlobal.PonySex.MALE, pony.sex);
		Assert.Equal((int)PWGlobal.PonyOccupationFarm.COOK, pony.occupation);
		// The order is fur, hair, cilia, blanket, tattoo, glasses. Blanket 3 and tattoo 2 were
		// picked above. Fur, hair and cilia were never picked, and they match the male partner's
		// values in the couple test.
		Assert.Equal(new[] { 1, 5, -1, 3, 2, -1 }, new[] { pony.fur, pony.hair, pony.cilia, pony.blanket, pony.tattoo, pony.glasses });
		// The fur colour keeps saturation 0.45 at full brightness, so only its hue comes from the
		// slider. The hair colour below is fully saturated.
		AssertColor(new HSBColor(0.5f, 0.45f, 1f).ToColor(), pony.furColor);
		AssertColor(new HSBColor(0.25f, 1f, 1f).ToColor(), pony.hairColor);
		AssertLook(pony);
		// Each of the five AI pony groups must hold ponies, and every pony's look must be the one
		// rebuilt from its own parts.
		foreach (PonyAI[] ais in new[] { gc.poniesAI.poniesAICity, gc.poniesAI.poniesAIPark, gc.poniesAI.poniesAIEntCenter, gc.poniesAI.poniesAIPonds, gc.poniesAI.poniesAIForest })
		{
			Assert.NotEmpty(ais);
			Assert.All(ais, ai => Assert.Equal(PWUtilities.CreateCustomizedPonyLook(ai), ai.customizedPonyLook));
		}

		Assert.Equal(PWGlobal.Location["FARM"], Application.loadedLevelName);
		Assert.Equal("Bella", DataManager.instance.gc.ponies[0].name);
		AssertNoErrors();
	}

	[Fact]
	public void CoupleScenarioSavesTheSecondPonyOfTheOtherSex()
	{
		// With NewGame's defaults the first pony is named Bella.
		NewGame(scenario: PWGlobal.ScenarioType.COUPLE);

		GameContainer gc = Saved();
		Assert.Equal(2, gc.ponies.Length);
		Assert.Equal("Bella", gc.ponies[0].name);
		Pony partner = gc.ponies[1];
		Assert.Equal(PartnerName, partner.name);
		Assert.Equal((int)PWGlobal.PonySex.MALE, partner.sex);
		Assert.Equal(new[] { 1, 5, -1 }, new[] { partner.fur, partner.hair, partner.cilia });
		AssertLook(partner);
		// Both ponies of a couple are saved as married.
		Assert.All(gc.ponies, p => Assert.Equal("MS_MARRIED", p.maritalStatus));
		AssertNoErrors();
	}

	/// <summary>The look string has the pony's parts: the pairs CreateCustomizedPonyLook gives, in any order.</summary>
	static void AssertLook(Pony pony)
	{
		Assert.Equal(Pairs(PWUtilities.CreateCustomizedPonyLook(pony)), Pairs(pony.customizedPonyLook));
	}

	static string[] Pairs(string look)
	{
		// The first token is skipped, and the tokens after it pair up. For example, "x|a|1|b|2"
		// gives 5 / 2 = 2 pairs, "a|1" and "b|2".
		string[] tokens = look.Split('|');
		string[] pairs = new string[tokens.Length / 2];
		for (int i = 0; i < pairs.Length; i++)
		{
			pairs[i] = tokens[2 * i + 1] + "|" + tokens[2 * i + 2];
		}
		// The ordinal sort makes two looks with the same pairs in different orders compare equal.
		Array.Sort(pairs, string.CompareOrdinal);
		return pairs;
	}
}
