using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of one player pony. A new one is a healthy, single, jobless pony with full needs;
/// the creator and ScenarioChooser fill in the rest.
/// </summary>
[Serializable]
public class Pony : PonyBase
{
		/// <summary>
		/// Needs, 0 to 100.
		/// </summary>
		[System.Xml.Serialization.XmlElement("hunger")]
		public int hunger = 100;
		
		[System.Xml.Serialization.XmlElement("energy")]
		public int energy = 100;
		
		[System.Xml.Serialization.XmlElement("look")]
		public int look = 100;
		
		/// <summary>
		/// Stats, 0 to 1000.
		/// </summary>
		[System.Xml.Serialization.XmlElement("beauty")]
		public int beauty;
		
		[System.Xml.Serialization.XmlElement("knowledge")]
		public int knowledge;
		
		[System.Xml.Serialization.XmlElement("sociability")]
		public int sociability;
		
		[System.Xml.Serialization.XmlElement("condition")]
		public int condition;
		
		/// <summary>
		/// A PWGlobal.Mood key; LocationManager sets it every frame.
		/// </summary>
		[System.Xml.Serialization.XmlElement("mood")]
		public string mood = PWGlobal.Mood[0];
		
		/// <summary>
		/// "HEALTH_HEALTHLY", or "HEALTH_" and the illness.
		/// </summary>
		[System.Xml.Serialization.XmlElement("health")]
		public string health = PWGlobal.HealthStatus[0];
		
		/// <summary>
		/// A PWGlobal.IllnessType value, 0 when healthy.
		/// </summary>
		[System.Xml.Serialization.XmlElement("illnessType")]
		public int illnessType;
		
		/// <summary>
		/// Days since the last cure; illness can strike from 7 on.
		/// </summary>
		[System.Xml.Serialization.XmlElement("canGetSick")]
		public int canGetSick;
		
		[System.Xml.Serialization.XmlElement("isChild")]
		public int isChild;
		
		[System.Xml.Serialization.XmlElement("wasChild")]
		public int wasChild;
		
		[System.Xml.Serialization.XmlElement("marriedSince")]
		public DateTime marriedSince;
		
		[System.Xml.Serialization.XmlElement("children")]
		public int children;
		
		[System.Xml.Serialization.XmlElement("friends")]
		public int friends;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("ponyAI")]
		public List<PonyAI> friendsArray = new List<PonyAI>();
		
		[System.Xml.Serialization.XmlElement("foundFriend")]
		public int foundFriend;
		
		[System.Xml.Serialization.XmlElement("foundBeloved")]
		public int foundBeloved;
		
		/// <summary>
		/// AI pony name keys, or "None".
		/// </summary>
		[System.Xml.Serialization.XmlElement("favouritePony")]
		public string favouritePony = "None";
		
		[System.Xml.Serialization.XmlElement("dislikedPony")]
		public string dislikedPony = "None";
		
		/// <summary>
		/// How often each topic came up, indexed by PWGlobal.TopicType.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItemAttribute("dialogTopics")]
		public int[] dialogTopics = new int[PWGlobal.Topics.Length];
		
		/// <summary>
		/// Every occupation the pony holds, as PWGlobal.OccupationType values.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItemAttribute("occupationsArray")]
		public List<int> occupationsArray = new List<int>();
		
		/// <summary>
		/// A PWGlobal.Buildings key, "None" without a job.
		/// </summary>
		[System.Xml.Serialization.XmlElement("jobPony")]
		public string jobPony = "None";
		
		[System.Xml.Serialization.XmlElement("moneyPerHour")]
		public int moneyPerHour;
		
		[System.Xml.Serialization.XmlElement("workingTime")]
		public int workingTime;
		
		[System.Xml.Serialization.XmlElement("promotions")]
		public int promotions;
		
		/// <summary>
		/// The occupation being studied, -1 for none.
		/// </summary>
		[System.Xml.Serialization.XmlElement("currentCourse")]
		public int currentCourse = -1;
		
		[System.Xml.Serialization.XmlElement("currentCourseHours")]
		public int currentCourseHours;
		
		[System.Xml.Serialization.XmlElement("sleeping")]
		public int sleeping;
		
		[System.Xml.Serialization.XmlElement("sleepingBuildingId")]
		public int sleepingBuildingId;
		
		[System.Xml.Serialization.XmlElement("takingShower")]
		public int takingShower;
		
		[System.Xml.Serialization.XmlElement("showerBuildingId")]
		public int showerBuildingId;
		
		[System.Xml.Serialization.XmlElement("showerExitPosition")]
		public Vector3 showerExitPosition = Vector3.zero;
		
		[System.Xml.Serialization.XmlElement("showerExitRotation")]
		public Vector3 showerExitRotation = Vector3.zero;
		
		/// <summary>
		/// A zero position means the pony has not been placed on the farm yet.
		/// </summary>
		[System.Xml.Serialization.XmlElement("position")]
		public Vector3 position = Vector3.zero;
		
		[System.Xml.Serialization.XmlElement("rotation")]
		public Vector3 rotation = Vector3.zero;
		
		[System.Xml.Serialization.XmlElement("scale")]
		public Vector3 scale = Vector3.one;
		
		/// <summary>
		/// Best medal per minigame, 0 to 3.
		/// </summary>
		[System.Xml.Serialization.XmlElement("medalMemory")]
		public int medalMemory;
		
		[System.Xml.Serialization.XmlElement("medalPuzzle")]
		public int medalPuzzle;
		
		[System.Xml.Serialization.XmlElement("medalMaze")]
		public int medalMaze;
		
		[System.Xml.Serialization.XmlElement("medalRunner")]
		public int medalRunner;
		
		[System.Xml.Serialization.XmlElement("medalJewels")]
		public int medalJewels;
		
		[System.Xml.Serialization.XmlElement("attendedContests")]
		public int attendedContests;
		
		[System.Xml.Serialization.XmlElement("wonContests")]
		public int wonContests;
		
		/// <summary>
		/// Tutorial scenario tasks, 0 or 1.
		/// </summary>
		[System.Xml.Serialization.XmlElement("tutBuildedStable")]
		public int tutBuildedStable;
		
		[System.Xml.Serialization.XmlElement("tutBuildedComposter")]
		public int tutBuildedComposter;
		
		[System.Xml.Serialization.XmlElement("tutBuildedWell")]
		public int tutBuildedWell;
		
		[System.Xml.Serialization.XmlElement("tutBuildedShower")]
		public int tutBuildedShower;
		
		[System.Xml.Serialization.XmlElement("tutBuildedTomatoesGrowing")]
		public int tutBuildedTomatoesGrowing;
		
		[System.Xml.Serialization.XmlElement("tutPickedUpTomatoesAmount")]
		public int tutPickedUpTomatoesAmount;
		
		[System.Xml.Serialization.XmlElement("tutCityVisited")]
		public int tutCityVisited;
		
		[System.Xml.Serialization.XmlElement("tutParkVisited")]
		public int tutParkVisited;
		
		[System.Xml.Serialization.XmlElement("tutEcVisited")]
		public int tutEcVisited;
		
		[System.Xml.Serialization.XmlElement("tutRocksVisited")]
		public int tutRocksVisited;
		
		[System.Xml.Serialization.XmlElement("tutForestVisited")]
		public int tutForestVisited;
		
		/// <summary>
		/// One flag per building, indexed as in TutorialManager.BuildingNameToIndex (0 to 19); the
		/// task is done when every one is set.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItemAttribute("tutBuildingsVisited")]
		public int[] tutBuildingsVisited = new int[20];
		
		[System.Xml.Serialization.XmlElement("tutMemoryPlayed")]
		public int tutMemoryPlayed;
		
		[System.Xml.Serialization.XmlElement("tutPuzzlePlayed")]
		public int tutPuzzlePlayed;
		
		[System.Xml.Serialization.XmlElement("tutMazePlayed")]
		public int tutMazePlayed;
		
		[System.Xml.Serialization.XmlElement("tutRunnerPlayed")]
		public int tutRunnerPlayed;
		
		[System.Xml.Serialization.XmlElement("tutJewelsPlayed")]
		public int tutJewelsPlayed;
		
		public Pony()
		{
		}
}
