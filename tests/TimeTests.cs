using System;
using UnityEngine;
using Xunit;

public class TimeTests : GameTest
{
	[Fact]
	public void NeedsDropEveryGameHourAtTheChosenSpeedAndNotInPause()
	{
		NewGame();
		Pony pony = DataManager.instance.gc.ponies[0];
		TimeManager clock = TimeManager.instance;
		// From the start of the hour: a game hour at 1x takes 60 s.
		clock.time = clock.time.Date.AddHours(clock.hours);
		Wait(59);
		Assert.Equal(100, pony.hunger);
		Wait(2);
		Assert.Equal(new[] { 94, 95, 98 }, new[] { pony.hunger, pony.energy, pony.look });
		Assert.Equal(0.94f, Find("UI/Hud/HungerSlider").GetComponent<UISlider>().value, 3);
		Assert.Equal("MOOD_HAPPY", pony.mood);
		Assert.Equal("weather_clear_day", Find("UI/Hud/WeatherIcon").GetComponent<UISprite>().spriteName);

		// 2x: an hour in 15 s.
		Click("UI/Speed/2x");
		// The sky's day keeps pace with the clock's.
		Assert.Equal(720f, clock.unistorm.dayLength);
		clock.time = clock.time.Date.AddHours(clock.hours);
		Wait(14.5f);
		Assert.Equal(94, pony.hunger);
		Wait(1);
		Assert.Equal(new[] { 88, 90, 96 }, new[] { pony.hunger, pony.energy, pony.look });

		Click("UI/Speed/PAUSE");
		DateTime paused = clock.time;
		Wait(30);
		Assert.Equal(paused, clock.time);
		Assert.Equal(88, pony.hunger);
		Click("UI/Speed/1x");
		Wait(1);
		Assert.InRange((clock.time - paused).TotalSeconds, 55, 65);

		// 3x: the sky's next day comes within 40 s, and with it a forecast of its own.
		Click("UI/Speed/3x");
		Wait(40);
		Assert.InRange(clock.unistorm.weatherForecaster, 1, 12);
		AssertNoErrors();
	}

	[Fact]
	public void AGameSavedAsleepGoesOnAt1x()
	{
		NewGame();
		Application.Quit();
		Host.Step(3);
		// Saved in the city, where no pony switch on arrival sets the speed again.
		int sleep = TimeManager.instance.gameStates["SLEEP"];
		ContinueEdited(PWGlobal.Location["CITY"], save =>
		{
			save.info.gameState = sleep;
			save.info.lastLocation = PWGlobal.Location["CITY"];
		});
		TimeManager clock = TimeManager.instance;
		Assert.Equal(1, clock.state);
		// A game hour at 1x takes 60 s.
		clock.time = clock.time.Date.AddHours(clock.hours);
		Wait(61);
		Assert.Equal(94, DataManager.instance.gc.ponies[0].hunger);
		AssertNoErrors();
	}

	[Fact]
	public void AMonthAgesThePoniesAndGrowsTheChild()
	{
		NewGame("Bella", "Anna", PWGlobal.ScenarioType.COUPLE);
		Pony[] parents = DataManager.instance.gc.ponies;
		// Their daughter, as LocationManager.CreateChild made her on the day they started, grown
		// since to 0.8.
		Pony child = new Pony();
		child.name = "Lily";
		child.isChild = 1;
		child.wasChild = 1;
		child.startAge = 1;
		child.birthday = TimeManager.instance.time;
		child.scale = new Vector3(0.8f, 0.8f, 0.8f);
		DataManager.instance.gc.ponies = new[] { parents[0], parents[1], child };
		// Out to the city, where only Bella's character is made.
		ToTheCity();
		Pony[] ponies = DataManager.instance.gc.ponies;
		PonyAI ai = DataManager.instance.gc.poniesAI.poniesAICity[0];
		// The clock set half a minute before the month's end (its first frame counts the days skipped).
		TimeManager.instance.time = new DateTime(2014, 1, 31, 23, 59, 30);
		Host.Step();
		int sick = ponies[0].canGetSick;
		Wait(1);
		Assert.Equal(new[] { ponies[0].startAge + 1, ponies[1].startAge + 1, 2 }, Array.ConvertAll(ponies, p => p.age));
		Assert.Equal(ai.startAge + 1, ai.age);
		Assert.Equal(sick + 1, ponies[0].canGetSick);
		Assert.Equal(0.9f, ponies[2].scale.x, 4);
		Assert.Equal(1, ponies[2].isChild);
		Assert.Equal(Vector3.one, Find("Pony0").transform.localScale);

		TimeManager.instance.time = new DateTime(2014, 2, 28, 23, 59, 30);
		Wait(1);
		Assert.Equal(ponies[0].startAge + 2, ponies[0].age);
		Assert.Equal(1f, ponies[2].scale.x, 4);
		Assert.Equal(0, ponies[2].isChild);
		Assert.Equal(Vector3.one, Find("Pony0").transform.localScale);
		AssertNoErrors();
	}
}
