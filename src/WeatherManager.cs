/*
 * Each frame maps the UniStorm forecast code, and for two codes also the temperature, to one entry
 * of weatherIconNames. It puts that name on both the HUD sprite and the newspaper icon.
 */
using UnityEngine;

public class WeatherManager : MonoBehaviour
{
	public static WeatherManager instance;
	public UniStormWeatherSystem_C unistorm;
	public UISprite weatherSprite;
	public UISprite newspaperWeatherIcon;
	/// <summary>
	/// Update reads these by fixed index, so reordering the array changes which icon each forecast
	/// shows.
	/// </summary>
	public string[] weatherIconNames = {"weather_fog", "weather_light_rain", "weather_light_snow", "weather_thunder_storm", "weather_snow_storm", "weather_partly_cloud", "weather_clear_day", "weather_clear_night", "weather_cloudy", "weather_heavy_rain"};

	void Awake()
	{
		instance = this;
	}

	void Start ()
	{

	}

	void Update ()
	{
		// Does nothing until a weather system is assigned, or after it has been destroyed.
		if (!unistorm) return;
		
		if (unistorm.weatherForecaster == 1)
		{
			weatherSprite.spriteName = weatherIconNames[0];
			newspaperWeatherIcon.spriteName = weatherIconNames[0];
		}
		else if (unistorm.weatherForecaster == 2)
		{
			// A temperature of 33 or more picks the rain entry and anything lower picks snow; code
			// 3 splits the same way between thunder storm and snow storm.
			if (unistorm.temperature >= 33)
			{
				weatherSprite.spriteName = weatherIconNames[1];
				newspaperWeatherIcon.spriteName = weatherIconNames[1];
			}
			else
			{
				weatherSprite.spriteName = weatherIconNames[2];
				newspaperWeatherIcon.spriteName = weatherIconNames[2];
			}
		}
		else if (unistorm.weatherForecaster == 3)
		{
			if (unistorm.temperature >= 33)
			{
				weatherSprite.spriteName = weatherIconNames[3];
				newspaperWeatherIcon.spriteName = weatherIconNames[3];
			}
			else
			{
				weatherSprite.spriteName = weatherIconNames[4];
				newspaperWeatherIcon.spriteName = weatherIconNames[4];
			}
		}
		else if (unistorm.weatherForecaster == 4 || unistorm.weatherForecaster == 5 || unistorm.weatherForecaster == 6)
		{
			weatherSprite.spriteName = weatherIconNames[5];
			newspaperWeatherIcon.spriteName = weatherIconNames[5];
		}
		else if (unistorm.weatherForecaster == 9 || unistorm.weatherForecaster == 11)
		{
			weatherSprite.spriteName = weatherIconNames[8];
			newspaperWeatherIcon.spriteName = weatherIconNames[8];
		}
		else if (unistorm.weatherForecaster == 12)
		{
			weatherSprite.spriteName = weatherIconNames[9];
			newspaperWeatherIcon.spriteName = weatherIconNames[9];
		}
		else
		{
			// For any other code, the icon changes only when both the rain and snow emitters have
			// a minimum emission of 0; otherwise the previous names stay.
			if (unistorm.rain.particleEmitter.minEmission == 0 && unistorm.snow.particleEmitter.minEmission == 0)
			{
				// Hours above 6 and below 19 give the day icon; e.g. 12 gives day, while 6 or 19
				// gives night.
				if (TimeManager.instance.hours > 6 && TimeManager.instance.hours < 19)
				{
					weatherSprite.spriteName = weatherIconNames[6];
					newspaperWeatherIcon.spriteName = weatherIconNames[6];
				}
				else
				{
					weatherSprite.spriteName = weatherIconNames[7];
					newspaperWeatherIcon.spriteName = weatherIconNames[7];
				}
			}
		}
	}
}
