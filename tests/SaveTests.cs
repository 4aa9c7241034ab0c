using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
	[Fact]
	public void AGameRoundTripsThroughItsSaveFile()
	{
		GameContainer gc = new GameContainer();
		gc.gameId = "0000";
		gc.info = new GeneralInfo();
		gc.info.profileName = "Anna";
		gc.info.money = 1234;
		gc.info.dateTimeInfo = new DateTime(2014, 3, 5, 17, 30, 0);
		gc.info.weather = new Weather();
		gc.info.weather.startTime = 0.25f;
		gc.info.tutorialInfoWindow[3] = 1;
		PonyAI friend = new PonyAI();
		friend.id = 4;
		friend.name = "Daisy";
		friend.friendshipLevel = 410;
		Pony pony = new Pony();
		pony.name = "Bella";
		pony.hairColor = new Color(0.1f, 0.2f, 0.3f, 1f);
		pony.position = new Vector3(1, 2, 3);
		pony.birthday = new DateTime(2000, 1, 2);
		pony.friendsArray = new List<PonyAI> { friend };
		pony.occupationsArray = new List<int> { 2, 5 };
		pony.dialogTopics[1] = 3;
		gc.ponies = new[] { pony };
		gc.poniesAI = new PoniesAI();
		gc.poniesAI.poniesAICity = new[] { friend };
		gc.poniesAI.poniesAIPark = new PonyAI[0];
		gc.poniesAI.poniesAIEntCenter = new PonyAI[0];
		gc.poniesAI.poniesAIPonds = new PonyAI[0];
		gc.poniesAI.poniesAIForest = new PonyAI[0];
		BuildedItem stable = new BuildedItem();
		stable.name = "Stable";
		stable.id = 7;
		stable.position = new Vector3(4, 0, 6);
		stable.startGrowTime = new DateTime(2014, 3, 4, 8, 0, 0);
		gc.buildedItems = new[] { stable };
		BackpackItem tomatoes = new BackpackItem();
		tomatoes.id = 83;
		tomatoes.quantity = 5;
		gc.backpack = new Backpack();
		gc.backpack.foodItems = new[] { tomatoes };
		string written = XmlSerializationHelper.SerializeObject(gc, typeof(GameContainer));

		DataManager.instance.gc = gc;
		DataManager.instance.SaveGame();
		DataManager.instance.gc = new GameContainer();
		DataManager.gameIdToLoad = "0000";
		GameContainer read = DataManager.instance.LoadGame();

		Assert.Equal(written, XmlSerializationHelper.SerializeObject(read, typeof(GameContainer)));
		Assert.Equal("Bella", read.ponies[0].name);
		Assert.Equal(410, read.ponies[0].friendsArray[0].friendshipLevel);
		Assert.Equal(new Vector3(4, 0, 6), read.buildedItems[0].position);
		Assert.Equal(5, read.backpack.foodItems[0].quantity);
		Assert.Equal(new DateTime(2014, 3, 5, 17, 30, 0), read.info.dateTimeInfo);
		Assert.Equal("Daisy", read.poniesAI.poniesAICity[0].name);
	}
}
