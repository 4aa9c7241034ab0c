using UnityEngine;

/// <summary>
/// The time job's part of a location (the speed buttons, the weather icon) and the tutorial's and
/// scenario's windows.
/// </summary>
public static partial class Levels
{
	static partial void LocationTime(string name)
	{
		TimeManager time = Add<TimeManager>("TimeManager");
		// The speed buttons answer in pause too (leaving pause through one of them is the code's
		// way back), and are off while the active pony sleeps or showers.
		for (int i = 0; i < time.speedButtons.Length; i++)
		{
			GameObject button = time.speedButtons[i].gameObject;
			button.layer = LayerMask.NameToLayer("GUI2DPause");
			button.AddComponent<BoxCollider>();
			button.AddComponent<UIButton>();
			Obj(Path(button.transform) + "/Checkmark");
			button.AddComponent<SpeedButtonController>();
		}
		Add<WeatherManager>("WeatherManager").weatherSprite = Add<UISprite>("UI/Hud/WeatherIcon");
	}

	static partial void LocationTutorial(string name)
	{
		// One hint window for the location, numbered and building hints; its tween's end chains
		// the next step.
		TutorialManager tutorial = Add<TutorialManager>("UI/TutorialManager");
		string[] keys = { "FARM", "CITY", "PARK", "EC", "PONDS", "FOREST" };
		tutorial.locationIndex = System.Array.FindIndex(keys, k => PWGlobal.Location[k] == name);
		TweenScale window = Tween<TweenScale>("UI/TutorialWindow", tutorial, "OnHidingWindowFinished");
		window.from = Vector3.zero;
		window.transform.localScale = Vector3.zero;
		tutorial.locationInfoWindow = window;
		tutorial.locationInfoWindowTitle = Add<UILabel>("UI/TutorialWindow/Title");
		tutorial.locationInfoWindowDesc = Add<UILabel>("UI/TutorialWindow/Description");
		tutorial.locationInfoWindowDontShowAgain = Toggle("UI/TutorialWindow/DontShowAgain", null, null);
		Button("UI/TutorialWindow/CloseButton", tutorial, "HideLocationWindow");
		if (name == PWGlobal.Location["FARM"])
		{
			// The build mode's category buttons, blocked while a hint is up.
			Transform categories = Obj("UI/Build/Categories").transform;
			tutorial.categoryButtons = new BoxCollider[categories.childCount];
			for (int i = 0; i < categories.childCount; i++)
			{
				tutorial.categoryButtons[i] = categories.GetChild(i).gameObject.AddComponent<BoxCollider>();
			}
		}

		// The scenario window (P or its HUD button) with its six task lines, and the summary shown
		// at 100%: go on playing, or save and go to the main menu.
		ScenarioManager scenario = Add<ScenarioManager>("UI/ScenarioManager");
		scenario.panel = Add<UIPanel>("UI/Scenario");
		Tween<TweenScale>("UI/Scenario", scenario, "TweenScaleFinished").from = Vector3.zero;
		scenario.panel.transform.localScale = Vector3.zero;
		scenario.scenarioTypeLabel = Add<UILabel>("UI/Scenario/TypeLabel");
		scenario.scenarioDescriptionLabel = Add<UILabel>("UI/Scenario/DescriptionLabel");
		scenario.scenarioProgressSlider = Add<UISlider>("UI/Scenario/ProgressSlider");
		scenario.scenarioTasks = new UIToggle[6];
		for (int i = 0; i < scenario.scenarioTasks.Length; i++)
		{
			scenario.scenarioTasks[i] = Toggle("UI/Scenario/Tasks/" + i, null, null);
			Add<UILabel>("UI/Scenario/Tasks/" + i + "/Label");
		}
		scenario.scenarioSummaryPanel = Add<UIPanel>("UI/ScenarioSummary");
		Tween<TweenScale>("UI/ScenarioSummary", null, null).from = Vector3.zero;
		scenario.scenarioSummaryPanel.transform.localScale = Vector3.zero;
		scenario.scenarioSummaryScenarioTypeLabel = Add<UILabel>("UI/ScenarioSummary/TypeLabel");
		Button("UI/ScenarioSummary/Buttons/ContinueButton", scenario, "CloseScenarioSummary");
		Button("UI/ScenarioSummary/Buttons/MainMenuButton", scenario, "LoadMainMenu");
	}
}
