using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DialogTests : GameTest
{
	/// <summary>Quit (which saves), then a new run: the profile, Play and Continue, until the game has started.</summary>
	void QuitAndContinue(string level)
	{
		Application.Quit();
		Host.Step(3);
		ContinueFirstProfile(level);
		StepUntil(() => !LoadingManager.instance.loading, 30f, level);
	}

	[Fact]
	public void TalkAboutALikedAndADislikedTopic()
	{
		NewGame();
		ToTheCity();
		PonyAI ai = DataManager.instance.gc.poniesAI.poniesAICity[0];
		ai.friendshipLevel = 395;
		TalkTo(0);
		Assert.True(Find("UI/Dialog/FirstContact").activeSelf);
		Click("UI/Dialog/FirstContact/TalkButton");
		Assert.Same(ai, DataManager.instance.gc.ponies[0].friendsArray.Single());
		Assert.Equal(1, DataManager.instance.gc.ponies[0].friends);

		// This pony likes the latest trends (DialogManager once spelt that topic otherwise).
		Assert.Equal("TOPIC_LATEST_TRENDS", ai.likesToTalkAbout.Split(',')[0]);
		Say(0, "TOPIC_LATEST_TRENDS");
		Assert.InRange(ai.friendshipLevel, 400, 410);
		Assert.Equal(1, DataManager.instance.gc.ponies[0].dialogTopics[(int)PWGlobal.TopicType.LATEST_TRENDS]);
		Assert.Equal("PAL", ai.friendshipStatus);
		Assert.True(DialogManager.instance.categoryButtons[1].isEnabled);
		int level = ai.friendshipLevel;
		Say(0, ai.doesntLikeToTalkAbout.Split(',')[0]);
		Assert.InRange(ai.friendshipLevel, level - 15, level - 5);
		Assert.Equal(ai.friendshipLevel < 400 ? "COLLEAGUE" : "PAL", ai.friendshipStatus);
		Assert.Equal(ai.friendshipLevel >= 400, DialogManager.instance.categoryButtons[1].isEnabled);
		AssertNoErrors();
	}

	[Fact]
	public void MarriageBringsThePartnerToTheFarm()
	{
		NewGame();
		ToTheCity();
		// A single pony of the other sex, long befriended but not yet on the friend list.
		int i = Array.FindIndex(DataManager.instance.gc.poniesAI.poniesAICity, p => p.sex != DataManager.instance.gc.ponies[0].sex);
		PonyAI ai = DataManager.instance.gc.poniesAI.poniesAICity[i];
		ai.maritalStatus = "MS_SINGLE";
		ai.friendshipLevel = 895;
		TalkTo(i);
		Click("UI/Dialog/FirstContact/TalkButton");
		Click("UI/Dialog/CloseButton");
		// A ring bought in the shop, and a new run of the game from the save.
		BackpackManager.instance.AddItem(52, 1);
		QuitAndContinue(PWGlobal.Location["CITY"]);
		Assert.Equal(ai.id, DataManager.instance.gc.ponies[0].friendsArray.Single().id);

		TalkTo(i);
		// Talk alone made it a colleague: no fun, love or Propose yet.
		Assert.All(new[] { 1, 2, 3 }, c => Assert.False(DialogManager.instance.categoryButtons[c].isEnabled));
		Say(0, "Joke");
		Assert.Equal("BELOVED", DataManager.instance.gc.poniesAI.poniesAICity[i].friendshipStatus);
		Click("UI/Dialog/Categories/3_Love");
		Click("UI/Dialog/Content/Scroll/3/3-Propose");
		Click("UI/Backpack/Panel/Scroll/Content/2/ITEM_52");
		Click("UI/Backpack/Panel/ItemInfo/UseButton");
		Assert.True(Find("UI/Congratulations/Married").activeInHierarchy);
		Click("UI/Congratulations/ExitButton");
		Arrive("FARM");

		Pony[] ponies = DataManager.instance.gc.ponies;
		Assert.Equal(2, ponies.Length);
		Assert.Equal(Localization.Get(ai.name), ponies[1].name);
		Assert.Equal("MS_MARRIED", ponies[0].maritalStatus);
		Assert.Equal("MS_MARRIED", ponies[1].maritalStatus);
		Assert.NotNull(Host.Find("Pony1"));
		// The partner is no longer a friend (also as read back from the save), and a new pony
		// lives in the city in its place.
		Assert.Empty(ponies[0].friendsArray);
		Assert.Equal(0, ponies[0].friends);
		Assert.Equal(ai.id, DataManager.instance.gc.poniesAI.poniesAICity[i].id);
		Assert.Equal(0, DataManager.instance.gc.poniesAI.poniesAICity[i].friendshipLevel);
		AssertNoErrors();
	}

	[Fact]
	public void AChildIsBornAndNamed()
	{
		// A couple married for a month, both free spirits with the looks and the friends for it.
		NewGame("Bella", "Anna", PWGlobal.ScenarioType.COUPLE);
		foreach (Pony pony in DataManager.instance.gc.ponies)
		{
			pony.aspirations = "ASPIRATION_FREEDOM";
			pony.beauty = 700;
			pony.sociability = 700;
			pony.marriedSince = pony.marriedSince.AddMonths(-1);
		}
		ToTheCity();
		Assert.True(Find("UI/Congratulations/Child").activeInHierarchy);
		UIInput name = Find("UI/Congratulations/Child/NameInput").GetComponent<UIInput>();
		name.value = "Lil";
		Click("UI/Congratulations/ExitButton");
		Assert.False(Find("UI/Congratulations/ExitButton").GetComponent<UIButton>().isEnabled);
		Assert.Equal(PWGlobal.Location["CITY"], Application.loadedLevelName);
		name.value = "Lily";
		Click("UI/Congratulations/ExitButton");
		Arrive("FARM");

		Pony[] ponies = DataManager.instance.gc.ponies;
		Assert.Equal(3, ponies.Length);
		Assert.Equal("Lily", ponies[2].name);
		Assert.Equal(1, ponies[2].isChild);
		Assert.Equal(1, ponies[0].children);
		Assert.NotNull(Host.Find("Pony2"));
		AssertNoErrors();
	}

	[Fact]
	public void TheFriendCardShowsEachFriendsCilia()
	{
		NewGame();
		// Two friends, as a save after some talks holds them: a stallion without cilia, then a mare.
		PonyAI[] city = DataManager.instance.gc.poniesAI.poniesAICity;
		Pony pony = DataManager.instance.gc.ponies[0];
		pony.friendsArray.Add(Array.Find(city, p => p.cilia == -1));
		pony.friendsArray.Add(Array.Find(city, p => p.cilia == 0));
		pony.friends = 2;
		const string cilia = "UI/Statistics/FriendPanel/FriendLook/Pony/pony_cilia";

		Click("UI/Hud/Buttons/Statistics");
		StepUntil(() => StatisticsManager.instance.statistics, 5f, "statistics");
		Click("UI/Statistics/Panel/Tabs/2Friends");
		Click("UI/Statistics/Panel/Content/2/FriendList/Grid/0");
		Assert.False(Find(cilia).activeSelf);
		Click("UI/Statistics/FriendPanel/NextButton");
		Assert.True(Find(cilia).activeSelf);
		AssertNoErrors();
	}
}
