using UnityEngine;
using Xunit;

public class BuildingTests : GameTest
{
	const string Panel = "UI/Building/BuildingPanel";

	/// <summary>A new game, then out through the farm's exit to the city.</summary>
	void NewGameInTheCity()
	{
		NewGame();
		ToTheCity();
	}

	/// <summary>The pony comes to the building's door and its panel fades in.</summary>
	static void EnterBuilding(string building)
	{
		Enter("Buildings/" + building + "/Door");
		Wait(2);
	}

	static Pony Pony
	{
		get { return DataManager.instance.gc.ponies[0]; }
	}

	[Fact]
	public void AMuseumVisitRaisesKnowledgeAndIsPaid()
	{
		NewGameInTheCity();
		int knowledge = Pony.knowledge;
		EnterBuilding("Museum");

		Click(Panel + "/Museum/Services/0");
		Assert.True(Find(Panel + "/BuyButton").GetComponent<UIButton>().isEnabled);
		Click(Panel + "/BuyButton");
		Assert.Equal("+30 STAT_KNOWLEDGE", Label(Panel + "/ActionWindow/State"));
		// 90 game minutes at the sleep speed.
		Wait(5);
		Assert.Equal(knowledge + 30, Pony.knowledge);
		Assert.Equal(10000 - 40, DataManager.instance.gc.info.money);
		Assert.False(Find(Panel + "/ActionWindow").activeSelf);
		Assert.Equal(1, TimeManager.instance.state);
		AssertNoErrors();
	}

	[Fact]
	public void AShiftAtTheNewJobEndsInAPromotion()
	{
		NewGameInTheCity();
		// A pony promoted once in an earlier job.
		Pony.promotions = 1;
		EnterBuilding("Shop");
		Click(Panel + "/AskForJobButton");
		Assert.Equal("40", Label(Panel + "/Job/Compatible/Salary"));
		Click(Panel + "/Job/Compatible/OkButton");
		Assert.Equal("Shop", Pony.jobPony);
		Assert.Equal(40, Pony.moneyPerHour);
		Assert.Equal(0, Pony.promotions);
		Click(Panel + "/ExitButton");
		Wait(2);

		// Back another time, an hour short of the first promotion; the slider left at 1 hour.
		Pony.workingTime = 99;
		EnterBuilding("Shop");
		Assert.Equal("1", Label(Panel + "/HourSlider/Label"));
		Click(Panel + "/AskForJobButton");
		Assert.Equal("+40", Label(Panel + "/ActionWindow/State"));
		Wait(4);
		Assert.Equal(10000 + 40, DataManager.instance.gc.info.money);
		Assert.Equal(100, Pony.workingTime);
		Assert.Equal(1, Pony.promotions);
		Assert.Equal(60, Pony.moneyPerHour);
		Assert.Equal("60", Label(Panel + "/Promotion/Money"));
		Wait(4);
		Assert.False(Find(Panel + "/ActionWindow").activeSelf);
		AssertNoErrors();
	}

	[Fact]
	public void AUniversityCourseGrantsItsOccupation()
	{
		NewGameInTheCity();
		EnterBuilding("University");
		string course = Panel + "/University/Courses/WAITER";
		Assert.Equal("SHOP_PRICE 300", Label(course + "/Price"));
		Assert.False(Find(Panel + "/BuyButton").GetComponent<UIButton>().isEnabled);
		Click(course + "/SignUp");
		Assert.Equal((int)PWGlobal.OccupationType.WAITER, Pony.currentCourse);
		Assert.Equal(10000 - 300, DataManager.instance.gc.info.money);
		Assert.Equal("WAITER", Label(Panel + "/University/CurrentCourse"));

		// Four hours short of the course's 30; a session of four hours on the slider.
		Pony.currentCourseHours = 26;
		Find(Panel + "/HourSlider").GetComponent<UISlider>().value = 3f / 7f;
		Assert.Equal("4", Label(Panel + "/HourSlider/Label"));
		Click(Panel + "/BuyButton");
		Wait(11);
		Assert.Contains((int)PWGlobal.OccupationType.WAITER, Pony.occupationsArray);
		Assert.Equal(-1, Pony.currentCourse);
		Assert.Equal("WAITER", Label(Panel + "/University/Finished/Occupation"));
		Wait(4);
		Assert.Equal("BUILDING_UNIVERSITY_COURSE_NONE", Label(Panel + "/University/CurrentCourse"));
		Assert.False(Find(course + "/SignUp").GetComponent<UIButton>().isEnabled);
		AssertNoErrors();
	}

	[Fact]
	public void TheCinemaListsTheWeeksFilms()
	{
		NewGameInTheCity();
		// A week on: the newspaper's programme has moved on by six.
		DataManager.instance.gc.info.currentFilmIndex = 6;
		EnterBuilding("Cinema");
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal("CINEMA_FILM_" + (6 + i), Label(Panel + "/Cinema/Services/" + i + "/Title"));
			Assert.Equal(PWGlobal.CinemaTicketPrice[6 + i].ToString(), Label(Panel + "/Cinema/Services/" + i + "/Price"));
		}
		AssertNoErrors();
	}
}
