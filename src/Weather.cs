using UnityEngine;
using System;

/// <summary>
/// The weather system's state at the last save.
/// </summary>
[Serializable]
public class Weather
{
		/// <summary>
		/// Time of day as a fraction of the day: 0.5 is noon.
		/// </summary>
		[System.Xml.Serialization.XmlElement("startTime")]
		public float startTime;
		
		/// <summary>
		/// The forecast code (UniStormWeatherSystem_C.weatherForecaster).
		/// </summary>
		[System.Xml.Serialization.XmlElement("type")]
		public int type;
		
		public Weather()
		{
		}
}
