using UnityEngine;
using System;

/// <summary>
/// The game-wide part of a save. ScenarioChooser sets only the profile name, scenario, money, farm
/// and weather of a new game, so everything else starts here.
/// </summary>
[Serializable]
public class GeneralInfo
{
		[System.Xml.Serialization.XmlElement("profileName")]
		public string profileName;
		
		/// <summary>
		/// A PWGlobal.ScenarioType value.
		/// </summary>
		[System.Xml.Serialization.XmlElement("scenarioType")]
		public int scenarioType;
		
		/// <summary>
		/// 0 to 100.
		/// </summary>
		[System.Xml.Serialization.XmlElement("scenarioProgress")]
		public int scenarioProgress;
		
		/// <summary>
		/// 1 once the scenario summary has been shown.
		/// </summary>
		[System.Xml.Serialization.XmlElement("scenarioSummaryWindow")]
		public int scenarioSummaryWindow;
		
		/// <summary>
		/// Index into the save's ponies.
		/// </summary>
		[System.Xml.Serialization.XmlElement("activePony")]
		public int activePony;
		
		[System.Xml.Serialization.XmlElement("money")]
		public int money;
		
		[System.Xml.Serialization.XmlElement("moneySpendOnFarm")]
		public int moneySpendOnFarm;
		
		/// <summary>
		/// A PWGlobal.FarmType value.
		/// </summary>
		[System.Xml.Serialization.XmlElement("farmType")]
		public int farmType;
		
		/// <summary>
		/// The game clock. A new game starts at noon, as its weather (startTime 0.5) does.
		/// </summary>
		[System.Xml.Serialization.XmlElement("dateTimeInfo")]
		public DateTime dateTimeInfo = new DateTime(2014, 1, 1, 12, 0, 0);
		
		/// <summary>
		/// The game speed (TimeManager.state) at the last save.
		/// </summary>
		[System.Xml.Serialization.XmlElement("gameState")]
		public int gameState;
		
		[System.Xml.Serialization.XmlElement("weather")]
		public Weather weather;
		
		/// <summary>
		/// The scene Continue loads.
		/// </summary>
		[System.Xml.Serialization.XmlElement("lastLocation")]
		public string lastLocation = PWGlobal.Location["FARM"];
		
		/// <summary>
		/// The minigame scene just left, or empty.
		/// </summary>
		[System.Xml.Serialization.XmlElement("lastMinigame")]
		public string lastMinigame = string.Empty;
		
		[System.Xml.Serialization.XmlElement("wasInMakeoverStudio")]
		public int wasInMakeoverStudio;
		
		/// <summary>
		/// Newspaper and repertoire positions.
		/// </summary>
		[System.Xml.Serialization.XmlElement("currentNewsIndex")]
		public int currentNewsIndex;
		
		[System.Xml.Serialization.XmlElement("currentJobIndex")]
		public int currentJobIndex;
		
		[System.Xml.Serialization.XmlElement("currentManNameDayIndex")]
		public int currentManNameDayIndex;
		
		[System.Xml.Serialization.XmlElement("currentWomanNameDayIndex")]
		public int currentWomanNameDayIndex;
		
		[System.Xml.Serialization.XmlElement("currentFilmIndex")]
		public int currentFilmIndex;
		
		[System.Xml.Serialization.XmlElement("currentSpectacleIndex")]
		public int currentSpectacleIndex;
		
		[System.Xml.Serialization.XmlElement("currentBookIndex")]
		public int currentBookIndex;
		
		/// <summary>
		/// 1 when the weekly change is due on the next Monday (films, books) or Tuesday
		/// (spectacles).
		/// </summary>
		[System.Xml.Serialization.XmlElement("setNewFilmIndex")]
		public int setNewFilmIndex;
		
		[System.Xml.Serialization.XmlElement("setNewSpectacleIndex")]
		public int setNewSpectacleIndex;
		
		[System.Xml.Serialization.XmlElement("setNewBookIndex")]
		public int setNewBookIndex;
		
		/// <summary>
		/// The next BuildedItemData.id to give out.
		/// </summary>
		[System.Xml.Serialization.XmlElement("lastBuildedItemId")]
		public int lastBuildedItemId;
		
		[System.Xml.Serialization.XmlElement("composterCount")]
		public int composterCount;
		
		[System.Xml.Serialization.XmlElement("wellCount")]
		public int wellCount;
		
		[System.Xml.Serialization.XmlElement("windmillCount")]
		public int windmillCount;
		
		/// <summary>
		/// Tutorial windows already shown (1) or not (0): one per location (LocationType order),
		/// one per info window 0 to 15, one per building window 20 to 39 (index type - 20).
		/// </summary>
		[System.Xml.Serialization.XmlArrayItemAttribute("tutorialLocationWindow")]
		public int[] tutorialLocationWindow = new int[PWGlobal.LocationType.Length];
		
		[System.Xml.Serialization.XmlArrayItemAttribute("tutorialInfoWindow")]
		public int[] tutorialInfoWindow = new int[16];
		
		[System.Xml.Serialization.XmlArrayItemAttribute("tutorialBuildingWindow")]
		public int[] tutorialBuildingWindow = new int[20];
		
		public GeneralInfo()
		{
		}
}
