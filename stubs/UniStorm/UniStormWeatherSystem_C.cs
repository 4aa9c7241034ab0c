// Stand-in for UniStorm's UniStormWeatherSystem_C (the sky and weather system): keeps the time of
// day (startTime, 0..1), the day counters and the current forecast. Unless timeStopped, startTime
// moves on by Time.deltaTime / dayLength each frame (dayLength = scaled seconds per game day, as
// TimeManager sets it to keep pace with its clock); passing 1 starts the next day. Its rain and snow
// effects are child objects "rain" and "snow" (as in the package's prefab) unless linked otherwise;
// they emit only while the forecast is rain (2, 3, 12): rain at 33 degrees or more, else snow.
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
		bool precipitation = weatherForecaster == 2 || weatherForecaster == 3 || weatherForecaster == 12;
		ParticleEmitter rainEmitter = rain.particleEmitter, snowEmitter = snow.particleEmitter;
		rainEmitter.minEmission = precipitation && temperature >= 33 ? rainEmitter.maxEmission : 0f;
		snowEmitter.minEmission = precipitation && temperature < 33 ? snowEmitter.maxEmission : 0f;
		if (timeStopped || dayLength <= 0f) return;
		startTime += Time.deltaTime / dayLength;
		if (startTime >= 1f)
		{
			startTime -= 1f;
			dayCounter++;
		}
	}
}
