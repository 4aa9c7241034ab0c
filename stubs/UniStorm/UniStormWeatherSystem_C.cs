// Stand-in for UniStorm's UniStormWeatherSystem_C (the sky and weather system): keeps the time of
// day (startTime, 0..1), the day counters, the forecast and the temperature. Unless timeStopped,
// startTime moves on by Time.deltaTime / dayLength each frame (dayLength = scaled seconds per game
// day, as TimeManager sets it to keep pace with its clock); passing 1 starts the next day, for which
// it picks a forecast (weatherForecaster, 1 to 12: fog, rain or snow, storms, clouds, clear) and a
// temperature (10 to 89 degrees: rain at 33 or more, snow below). Its rain and snow are the child
// objects "rain" and "snow" (as in the package's prefab) unless linked otherwise; nothing here makes
// them fall.
using UnityEngine;

public class UniStormWeatherSystem_C : MonoBehaviour
{
	public float startTime;
	public float dayLength;
	public bool timeStopped;
	public int dayCounter;
	public int monthCounter;
	public int yearCounter;
	public int weatherForecaster;
	public int temperature;
	public GameObject rain;
	public GameObject snow;

	void Awake()
	{
		if (rain == null) rain = transform.Find("rain").gameObject;
		if (snow == null) snow = transform.Find("snow").gameObject;
	}

	// Nothing to set up here: the sky follows startTime each frame.
	public void Init()
	{
	}

	void Update()
	{
		if (timeStopped || dayLength <= 0f) return;
		startTime += Time.deltaTime / dayLength;
		if (startTime >= 1f)
		{
			startTime -= 1f;
			dayCounter++;
			weatherForecaster = Random.Range(1, 13);
			temperature = Random.Range(10, 90);
		}
	}
}
