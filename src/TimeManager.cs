/*
 * Runs the in-game clock and game speed. InitTime loads the saved DateTime and must run first.
 * After that, Update advances time each frame by the scaled frame time multiplied by a per-state
 * factor, and RefreshTimeVariables splits it into fields and compares them with the last seen
 * values to fire minute, hour, day and month events plus weekly newspaper updates. Those events
 * drain pony stats, reset daily friend counters, age ponies and grow children, while RefreshStats
 * adds energy and look each frame for sleeping or showering ponies. The speed state, 0 to 4,
 * drives Time.timeScale, the clock factor and UniStorm's day length together, and prevState
 * records which speed Pause, UnPause and PrevGameSpeed return to.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TimeManager : MonoBehaviour 
{
    public static TimeManager instance;

    public bool zeroSpeed;
    
    public DateTime time; 
    /// <summary>
    /// Keys are the speed toggles' object names, read in ChangeGameSpeed; 4 is sleep speed, which
    /// has no toggle in speedButtons.
    /// </summary>
    public Dictionary<string, int> gameStates = new Dictionary<string, int>(){{"PAUSE", 0}, {"1x", 1}, {"2x", 2}, {"3x", 3}, {"SLEEP",4}};

    public int state;
    
    public int seconds;//0-59
    public int minutes;//0-59
    public int hours;//0-23
    public int days;//day of year
    public int month; //1-12
    public int year;

    public UniStormWeatherSystem_C unistorm;
    public UIToggle[] speedButtons;
    
    /// <summary>
    /// Last seen minute, hour, day and month; a change against these fires the matching event once.
    /// </summary>
    private bool tempVariablesInitiated;
    private int tempMinutes;
    private int tempHours;
    private int tempDays;
    private int tempMonth;
    
    private int prevState;
    /// <summary>
    /// Game seconds added per scaled second, indexed by state in timeSpeedFactorValues.
    /// </summary>
    private float timeSpeedFactor = 1;
    /// <summary>
    /// Time.timeScale is also set to the state, so one real second advances the clock by state
    /// times factor: 60 game seconds at 1x, 240 at 2x, 1080 at 3x and 1440 while sleeping.
    /// </summary>
    private float[] timeSpeedFactorValues = new float[]{0,60,120,360,360};
    /// <summary>
    /// Each nonzero entry equals 86400 divided by the clock factor at the same index, for example
    /// 86400/60 = 1440 and 86400/360 = 240, keeping the weather day in step with the clock.
    /// </summary>
    private float[] weatherSpeedFactorValues = new float[]{0,1440,720,240,240};

    /// <summary>
    /// Scratch values used by RefreshStats and reset to 0 after each use.
    /// </summary>
    private int energyToAdd;
    private int lookToAdd;
    /// <summary>
    /// Fractional progress, keyed by pony index, toward the next energy or look gain, kept across
    /// frames.
    /// </summary>
    private Dictionary<int, float> sleepEnergyProgress = new Dictionary<int, float>();
    private Dictionary<int, float> showerLookProgress = new Dictionary<int, float>();
    
    private UIToggle currentToggle;
    
    private bool timeInitiated;
    
    /// <summary>
    /// Scratch copy used by CalculatePonyAge.
    /// </summary>
    private DateTime birthday;

    /// <summary>
    /// Gain rates per scaled second for energy while sleeping and look while showering.
    /// </summary>
    private float sleepingMult = 1.2f;
    private float showerMult = 12f;
    
    void Awake()
    {
        instance = this;
    }
    
    public void InitTime()
    {
        time = DataManager.instance.gc.info.dateTimeInfo;
        timeInitiated = true;
        // RefreshTimeVariables runs before InitTempTimeVariables, so it fills the fields without
        // firing events while tempVariablesInitiated is still false. The last seen values then
        // start equal to the loaded time, and the weather reads the fresh day, month and year.
        RefreshTimeVariables();
        InitTempTimeVariables();
        InitWeather();
        InitGameSpeed();
    }
    
    /// <summary>
    /// Call only after the fields hold the current time, or the next refresh fires events for units
    /// that did not pass.
    /// </summary>
    public void InitTempTimeVariables()
    {
        tempMinutes = minutes;
        tempHours = hours;
        tempDays = days;
        tempMonth = month;
        tempVariablesInitiated = true;
    }
    
    private void InitWeather()
    {
        if(unistorm)
        {
            unistorm.startTime = DataManager.instance.gc.info.weather.startTime;
            unistorm.weatherForecaster = DataManager.instance.gc.info.weather.type;
            unistorm.dayCounter = days;
            unistorm.monthCounter = month;
            unistorm.yearCounter = year;
            unistorm.Init();
        }
    }
    
    public void InitGameSpeed()
    {       
        // A saved pause resumes at 1x, and a saved 1x to 3x is restored by switching on that
        // toggle. Sleep or higher falls back to 1x through SetGameSpeed without touching the
        // toggles.
        if(DataManager.instance.gc.info.gameState == 0)
        {
            state = 1;
            prevState = 1;
            speedButtons[1].value = true;
        }
        else if(DataManager.instance.gc.info.gameState < 4)
        {
            state = DataManager.instance.gc.info.gameState;
            prevState = DataManager.instance.gc.info.gameState;
            // Unlike the last branch, SetGameSpeed is not called here, so timeScale and the clock
            // factor change only if the toggle's change handlers apply them.
            speedButtons[DataManager.instance.gc.info.gameState].value = true;
        }
        else
        {
            prevState = 1;
            SetGameSpeed(1);
        }
    }

    void Update()
    {
        if(timeInitiated)
        {
            time = time.AddSeconds(Time.deltaTime * timeSpeedFactor);
            RefreshTimeVariables();
            
            if(LocationManager.instance.areCharactersLoaded)
            {
                RefreshStats();
            }
        }
    }
    
    public void ChangeGameSpeed()
    {
        // Acts only for the toggle turning on, and ignores speed changes while PauseManager
        // reports a pause.
        if((UIToggle.current != null) && UIToggle.current.value && !PauseManager.instance.pause)
        {
            currentToggle = UIToggle.current;
			
            // The PAUSE toggle pauses directly when no GUI window is open; otherwise the speed
            // buttons are locked and InterfaceManager handles zero speed. Returning here leaves
            // state and prevState untouched.
            if(gameStates[UIToggle.current.name] == 0)
            {
                zeroSpeed = true;
                
                if(!InterfaceManager.instance.guiInterface)
                {
                    Pause();
                }
                else
                {
                	SpeedButtonsActive(false);
                    InterfaceManager.instance.ToggleZeroSpeed();
                }
                
                return;
            }
            else
            {
                // Leaving state 0 undoes the pause overlay that Pause set up.
                if(state == 0)
                {
                    PauseManager.instance.SetNormalLayerMask();
                    PauseManager.instance.SwitchBlur(false);
                    InterfaceManager.instance.pauseInfo.SetActive(false);
                    zeroSpeed = false;
                }
            }
			
			// The chosen speed also becomes prevState, so a later pause returns to it.
			SetPrevState(gameStates[UIToggle.current.name], true);
            
            SetGameSpeed(gameStates[UIToggle.current.name]);            
        }
    }
    
    public void ChangeGameSpeedParam(int speed, bool setPrevState)
    {
        // When setPrevState is true, the speed in effect before this change is recorded.
        SetPrevState(state, setPrevState);
        
        if(speed < 4)
        {
            // Listeners are removed before the toggle is switched, so ChangeGameSpeed does not run
            // for this change made from code; only ChangeGameSpeed is added back, and any other
            // listener on that toggle is dropped.
            speedButtons[speed].onChange.Clear();
            speedButtons[speed].value = true;
            SetGameSpeed(speed);
        
            speedButtons[speed].onChange.Add(new EventDelegate(instance, "ChangeGameSpeed"));
        }
        else
        {
            // Sleep speed has no toggle, so the active one is switched off with optionCanBeNone
            // set, which lets its group have nothing selected.
            if(state < 4)
            {
                speedButtons[state].optionCanBeNone = true;
                speedButtons[state].value = false;
            }
            SetGameSpeed(speed);
        }
    }
    
    private void SetGameSpeed(int speed)
    {
		state = speed;
        // Time.timeScale takes the state number itself, so deltaTime, animations and physics run
        // up to 4 times faster, and state 0 freezes them.
        Time.timeScale = state;
        timeSpeedFactor = timeSpeedFactorValues[state];
        
        if(unistorm)
        {
            unistorm.dayLength = weatherSpeedFactorValues[state];

            // UniStorm's clock is stopped only at state 0.
            if(state == 0)
            {
                unistorm.timeStopped = true;
            }
            else
            {
                unistorm.timeStopped = false;
            }
        }
    }
    
    /// <summary>
    /// Returns to prevState without overwriting it.
    /// </summary>
    public void PrevGameSpeed()
    {
        ChangeGameSpeedParam(prevState, false);
    }
    
    public void SetPrevState(int newPrevState, bool setPrevState)
    {
        if(setPrevState)
        {
            prevState = newPrevState;
        }
    }
    
    public void SetCurrentStateAsPrev()
    {
        prevState = state;
    }
    
    public void Pause()
    {
        // The current speed is kept as prevState unless it is sleep, so restoring prevState never
        // brings back sleep speed; UnPause handles sleep separately.
        if(state < 4)
        {
            SetPrevState(state, true);
        }
        
        SetGameSpeed(0);
        
        PauseManager.instance.SetPauseLayerMask();
        PauseManager.instance.SwitchBlur(true);
        InterfaceManager.instance.pauseInfo.SetActive(true);
    }
    
    public void UnPause()
    {       
        // If the active pony is still sleeping or showering, unpausing goes to sleep speed 4 and
        // prevState is kept; otherwise prevState is restored.
        if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].sleeping == 1 || DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].takingShower == 1)
        {
            ChangeGameSpeedParam(4, false);
        }
        else
        {        
            SetGameSpeed(prevState);
        }
        
        PauseManager.instance.SetNormalLayerMask();
        PauseManager.instance.SwitchBlur(false);
        InterfaceManager.instance.pauseInfo.SetActive(false);
    }
    
    public void RefreshTimeVariables()
    {
        //set variables to days, etc.
        seconds = time.Second;
        minutes = time.Minute;
        hours = time.Hour;
        days = time.DayOfYear;
        month = time.Month;
        year = time.Year;
        
        //refresh day, month, etc. and calling events after day/month/etc. change
        if(tempVariablesInitiated)
        {
            // The checks use inequality rather than +1, so when one frame crosses several units
            // each event still fires once. At sleep speed and 30 frames per second a frame spans
            // about 48 game seconds (1/30 × 4 × 360), so each frame crosses at most one minute
            // boundary.
            if(tempMinutes != minutes)
            {
                MinutePassed();
                tempMinutes = minutes;
            }
            if(tempHours != hours)
            {
                HourPassed();
                tempHours = hours;
            }
            if(tempDays != days)
            {
                DayPassed();
                tempDays = days;
            }
            if(tempMonth != month)
            {
                MonthPassed();
                tempMonth = month;
            }

            //rendering new cinema and theater repertoire
            if(time.DayOfWeek == DayOfWeek.Monday && DataManager.instance.gc.info.setNewFilmIndex == 1) //Monday
            {
                NewspaperManager.instance.NextCinemaRepertoire();
            }
            if(time.DayOfWeek != DayOfWeek.Monday && DataManager.instance.gc.info.setNewFilmIndex == 0) //Monday
            {
                DataManager.instance.gc.info.setNewFilmIndex = 1;
            }
            if(time.DayOfWeek == DayOfWeek.Tuesday && DataManager.instance.gc.info.setNewSpectacleIndex == 1) //Tuesday
            {
                NewspaperManager.instance.NextTheaterRepertoire();
            }
            if(time.DayOfWeek != DayOfWeek.Tuesday && DataManager.instance.gc.info.setNewSpectacleIndex == 0) //Tuesday
            {
                DataManager.instance.gc.info.setNewSpectacleIndex = 1;
            }

            // Books follow the same Monday latch with their own flag.
            if(time.DayOfWeek == DayOfWeek.Monday && DataManager.instance.gc.info.setNewBookIndex == 1) //Monday
            {
                NewspaperManager.instance.NextBook();
            }
            if(time.DayOfWeek != DayOfWeek.Monday && DataManager.instance.gc.info.setNewBookIndex == 0) //Monday
            {
                DataManager.instance.gc.info.setNewBookIndex = 1;
            }
        }
    }
    
    public void SaveWeatherData()
    {
        // Copies UniStorm's start time and forecast type back into the save data, the reverse of
        // InitWeather.
        DataManager.instance.gc.info.weather.startTime = unistorm.startTime;
        DataManager.instance.gc.info.weather.type = unistorm.weatherForecaster;
    }
    
    private void MinutePassed()
    {

    }
    
    private void HourPassed()
    {
        //getting more hungry and sleepy
        for(int i=0; i<DataManager.instance.gc.ponies.Length; i++)
        {
            // Hourly drain: sleeping ponies lose 6 hunger and 2 look but no energy, showering
            // ponies lose 6 hunger and 5 energy but no look, and all others lose all three.
            if(DataManager.instance.gc.ponies[i].sleeping == 1)
            {
                LocationManager.instance.ChangeStat(i, PWGlobal.StatType.HUNGER, "sub", 6);
                LocationManager.instance.ChangeStat(i, PWGlobal.StatType.LOOK, "sub", 2);
            }
            else if(DataManager.instance.gc.ponies[i].takingShower == 1)
            {
                LocationManager.instance.ChangeStat(i, PWGlobal.StatType.HUNGER, "sub", 6);
                LocationManager.instance.ChangeStat(i, PWGlobal.StatType.ENERGY, "sub", 5);
            }
            else
            {
                LocationManager.instance.ChangeStat(i, PWGlobal.StatType.HUNGER, "sub", 6);
                LocationManager.instance.ChangeStat(i, PWGlobal.StatType.ENERGY, "sub", 5);
                LocationManager.instance.ChangeStat(i, PWGlobal.StatType.LOOK, "sub", 2);
            }
        }
    }
    
    private void DayPassed()
    {
        NewspaperManager.instance.NextNews();
        NewspaperManager.instance.NextNameDay();
        NewspaperManager.instance.NextJobs();
        UpdatePoniesHealth();
        UpdatePoniesFriendsVariables();
        
        // Forces a full garbage collection once per game day, after the daily updates.
        System.GC.Collect();
    }
    
    private void MonthPassed()
    {
        // Ages are counted in months, so they are recomputed only when the month changes.
        UpdatesPoniesAge();
        UpdatePoniesAIAge();
        UpdatePoniesScale();
    }

    private void RefreshStats()
    {
        // Uses scaled deltaTime, so gains follow game speed: at sleep speed 4 the sleep
        // accumulator grows 4.8 per real second, and it stops during a pause.
        for(int i=0; i<DataManager.instance.gc.ponies.Length; i++)
        {
            if(DataManager.instance.gc.ponies[i].sleeping == 1)
            {               
                // Each sleeping pony has its own accumulator. At 1.2 per scaled second, energy
                // rises by 1 about every 0.83 scaled seconds.
                sleepEnergyProgress[i] = (sleepEnergyProgress.ContainsKey(i) ? sleepEnergyProgress[i] : 0) + sleepingMult * Time.deltaTime;
                
                // The remainder is dropped on reset rather than carried over; the gain is applied
                // to pony i through LocationManager.ChangeStat.
                if(sleepEnergyProgress[i] > 1)
                {
                    energyToAdd = 1;
                    sleepEnergyProgress[i] = 0;
                }
                
                if(energyToAdd > 0)
                {
                    LocationManager.instance.ChangeStat(i, PWGlobal.StatType.ENERGY, "add", energyToAdd);
                    energyToAdd = 0;
                }
            }
            else if(DataManager.instance.gc.ponies[i].takingShower == 1)
            {
                // Showers accumulate 12 per scaled second and pay out 2 look once the total passes
                // 2, about every 0.17 scaled seconds.
                showerLookProgress[i] = (showerLookProgress.ContainsKey(i) ? showerLookProgress[i] : 0) + showerMult * Time.deltaTime;
                
                if(showerLookProgress[i] > 2)
                {
                    lookToAdd = 2;
                    showerLookProgress[i] = 0;
                }
                
                if(lookToAdd > 0)
                {
                    LocationManager.instance.ChangeStat(i, PWGlobal.StatType.LOOK, "add", lookToAdd);
                    lookToAdd = 0;    
                }
            }
        }
    }
	
	public void SpeedButtonsActive(bool active)
	{
		for(int x = 0; x < speedButtons.Length; x++)
		{
			// Disabling the colliders blocks clicks on the speed buttons without changing their
			// values.
			speedButtons[x].GetComponent<BoxCollider>().enabled = active;
		}
	}
	
	public int GetCurrentToggle()
	{
		// Returns the state of the last toggle handled by ChangeGameSpeed, or 1 (1x) if there has
		// been none.
		if(currentToggle)
		{
			return gameStates[currentToggle.name];
		}
		else
		{
			return 1;
		}
	}
	
	public void UpdatesPoniesAge()
	{
		for(int i=0; i<DataManager.instance.gc.ponies.Length; i++)
		{
			DataManager.instance.gc.ponies[i].age = CalculatePonyAge(DataManager.instance.gc.ponies[i]);
		}
	}
	
	public void UpdatePoniesAIAge()
	{
	    UpdatePoniesAIAgeArray(DataManager.instance.gc.poniesAI.poniesAICity);
        UpdatePoniesAIAgeArray(DataManager.instance.gc.poniesAI.poniesAIPark);
        UpdatePoniesAIAgeArray(DataManager.instance.gc.poniesAI.poniesAIEntCenter);
        UpdatePoniesAIAgeArray(DataManager.instance.gc.poniesAI.poniesAIPonds);
        UpdatePoniesAIAgeArray(DataManager.instance.gc.poniesAI.poniesAIForest);
	}
	
	public void UpdatePoniesAIAgeArray(PonyAI[] array)
	{        
		for(int i=0; i<array.Length; i++)
		{
			array[i].age = CalculatePonyAge(array[i]);
		}
	}

	public int CalculatePonyAge(PonyBase pony)
	{
		birthday = pony.birthday;
		
		// Counts whole months between the birth month and the current month, ignoring the day.
		// Born in month 11 of year Y with the clock in month 2 of year Y+1 gives ((Y+1)*12+2) -
		// (Y*12+11) = 3, which is added to startAge.
		int age = (instance.time.Year * 12 + instance.time.Month) - (birthday.Year * 12 + birthday.Month);

		return pony.startAge + age;
	}
	
	public void UpdatePoniesHealth()
	{
		for(int i=0; i<DataManager.instance.gc.ponies.Length; i++)
		{
			// Raises each pony's canGetSick counter by one per game day.
			DataManager.instance.gc.ponies[i].canGetSick = DataManager.instance.gc.ponies[i].canGetSick + 1;
		}
	}
	
	public void UpdatePoniesScale()
	{
	    for(int i=0; i<DataManager.instance.gc.ponies.Length; i++)
        {
            if(DataManager.instance.gc.ponies[i].isChild == 1)
            {
                // Children grow by 0.1 on each axis per month; once x reaches 1, the scale is set
                // to exactly one and the pony stops being a child.
                Vector3 newScale = DataManager.instance.gc.ponies[i].scale + new Vector3(0.1f, 0.1f, 0.1f);
                               
                if(newScale.x >= 1f)
                {
                    newScale = Vector3.one;
                    DataManager.instance.gc.ponies[i].isChild = 0;
                }
                DataManager.instance.gc.ponies[i].scale = newScale;

                // On the farm, character i matches pony i. Elsewhere only the active pony's exists.
                if(Application.loadedLevelName == PWGlobal.Location["FARM"])
                CharactersManager.instance.characters[i].transform.localScale = newScale;
                else if(i == DataManager.instance.gc.info.activePony)
                CharactersManager.instance.characters[i].transform.localScale = newScale;        
            }
        }
	}
	
	private void UpdatePoniesFriendsVariables()
	{
		for(int i=0; i<DataManager.instance.gc.ponies.Length; i++)
		{
			for(int j=0; j<DataManager.instance.gc.ponies[i].friendsArray.Count; j++)
			{
			    // Daily reset: the present flag clears for every friend.
			    DataManager.instance.gc.ponies[i].friendsArray[j].gotPresentToday = 0;
			    
				// A friend not talked to today loses 50 friendship, but only from above 200 and
				// never below it: 230 becomes 200, 400 becomes 350, and 180 stays. A friend who
				// was talked to keeps the level and has the flag cleared for the next day.
				if(DataManager.instance.gc.ponies[i].friendsArray[j].talkedToday == 0)
				{
		    		if(DataManager.instance.gc.ponies[i].friendsArray[j].friendshipLevel > 200)
		    		{
		    			DataManager.instance.gc.ponies[i].friendsArray[j].friendshipLevel -= 50;
						if(DataManager.instance.gc.ponies[i].friendsArray[j].friendshipLevel < 200)
							DataManager.instance.gc.ponies[i].friendsArray[j].friendshipLevel = 200;
					}		    		
				}
				else
				{
					DataManager.instance.gc.ponies[i].friendsArray[j].talkedToday = 0;
				}
			}
		}
	}
}
