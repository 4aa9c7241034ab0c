/*
 * Runs the building screens of a Unity game: entering and leaving buildings, timed paid actions,
 * work shifts with promotions, and university study. Entering and leaving both go through the
 * ExitBuildingInterface coroutine. It fades the city interface and a chosen window, blocks or
 * restores hotkeys and game speed, and sets up the job button and hours slider. Each of the
 * action, job and learn flags makes Update fill the shared progress slider from startTime against
 * durationInMinutes in game time, then apply the result once it reads 1. ItemSelected must run
 * before Action so that the chosen button's stats, price and duration are loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuildingManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so it is null for any script that reads it before this component has
	/// started.
	/// </summary>
	public static BuildingManager instance;
	
	public bool inBuilding;
	public TweenPosition gameInterfaceTween;
	public TweenPosition topGUITween;
	public TweenAlpha buildingAlpha;
	public TweenAlpha buildingOpenAlpha;
	public TweenAlpha infoWindowAlpha;
	public UITexture rightTexture;
	public UILabel buildingNameLabel;
	public UILabel buildingOpenNameLabel;
	public UILabel buildingOpenHoursLabel;
	public UILabel infoLabel;
	public GameObject centerPanel;
	public UISprite buildingIcon;
	/// <summary>
	/// Compared against literal building names and against the active pony's jobPony. It is cleared
	/// to empty whenever a building closes.
	/// </summary>
	public string currentBuilding = string.Empty;
	/// <summary>
	/// Used as the row index into the PWGlobal tables Occupation, PositionType, Salary and
	/// HoursTillPromotion.
	/// </summary>
	public PWGlobal.OccupationType occupationBuildingType;
	
	public bool visible;
	public GameObject actionWindow;
	public UILabel actionDescription;
	public UILabel actionState;
	public UISlider actionTimeSlider;
	public UIButton buttonBuy;
	public UIButton buttonExit;
	public UIButton buttonExitOpenHours;
	public UIButton buttonExitInfoWindow;
	/// <summary>
	/// Hours for a shift or study session, always 1 to 8 when set by OnAmountSliderValueChange.
	/// </summary>
	private int hourToWork;
	/// <summary>
	/// Length in game minutes of the running activity. ItemSelected, the University branch of
	/// Action and AskForJob each overwrite it.
	/// </summary>
	private float durationInMinutes = 120f;
	private string description;
	private string nameAction;
	private bool addNameAction;
	private string statOperation;
	private PWGlobal.StatType statType;
	private PWGlobal.StatType statType2;
	private int statAmount;
	private int statAmount2;
	private int statMoney;
	private bool isHospital;
	private PWGlobal.IllnessType cureAction;
	/// <summary>
	/// Game time at which the current activity began. Update measures progress from it.
	/// </summary>
	private System.DateTime startTime;
	private System.TimeSpan timeSpan;
	[HideInInspector]public GameObject player;
	/// <summary>
	/// Set only by ExitInterface(false). It makes the Shop open and close its backpack view
	/// together with the panel.
	/// </summary>
	private bool open;

	public GameObject compatible;
	public GameObject inCompatible;
	public UILabel compatibleOccupationName;
	public UILabel inCompatibleOccupationName;
	public UILabel compatibleSalary;
	public UILabel compatiblePosition2OccupationName;
	public UILabel compatiblePosition2Salary;
	public UILabel compatiblePosition3OccupationName;
	public UILabel compatiblePosition3Salary;
	public UILabel experience2;
	public UILabel experience3;
	public UIButton askForJobButton;
	public UISlider hourSlider;
	public UILabel hourLabel;
	public UIButton stopCourseButton;
	public UITweener windowPromotion;
	public UILabel infoPromotion;
	public UILabel occupationPromotion;
	public UILabel moneyPromotion;
	
	/// <summary>
	/// At most one of these is expected to be set at a time, because all three drive the same
	/// actionTimeSlider and startTime.
	/// </summary>
	public bool action;
	public bool job;
	public bool learn;
	public bool ponyInBuilding;
	
	public UIToggle currentToggle;

	public GameObject cantWork;
	public UILabel cantWorkLabel;
	
	void Start(){
		BuildingManager.instance = this;
	}
	
	void Update(){
		if(action){
			// Progress is elapsed game time over the duration. For example, a start at 10:00, a
			// current time of 11:00 and 120 minutes give 60 / 120 = 0.5.
			timeSpan =  new System.TimeSpan(TimeManager.instance.time.Ticks - startTime.Ticks);
			actionTimeSlider.value = (float)timeSpan.TotalMinutes / durationInMinutes;
			if(actionTimeSlider.value == 1){
				// Restores speed 1 after the speed 4 set when the activity started.
				TimeManager.instance.ChangeGameSpeedParam(1, false);
				// A hospital action ignores the button's own stats: it adds a fixed 100 to three
				// stats and cures whatever illness the pony has.
				if(isHospital)
				{
					LocationManager.instance.ChangeStat(PWGlobal.StatType.HUNGER, "add", 100);
					LocationManager.instance.ChangeStat(PWGlobal.StatType.LOOK, "add", 100);
					LocationManager.instance.ChangeStat(PWGlobal.StatType.ENERGY, "add", 100);
					HealthManager.instance.CureIllness();
				}
				else
				{
					if(statType != PWGlobal.StatType.NONE)
					{
						LocationManager.instance.ChangeStat(statType, statOperation, statAmount);
					}
					if(statType2 != PWGlobal.StatType.NONE)
					{
						LocationManager.instance.ChangeStat(statType2, statOperation, statAmount2);
					}
					// A cure applies only when the button's cure type, as an int, equals the
					// active pony's current illnessType.
					if(cureAction!= PWGlobal.IllnessType.NONE && (int)cureAction == DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].illnessType)
					{
						HealthManager.instance.CureIllness();
					}
				}
				// The price is charged on completion rather than at the start. Buy stays disabled
				// until another item is selected.
				buttonBuy.isEnabled = false;
				DataManager.instance.gc.info.money -= statMoney;
				action = false;
				actionWindow.SetActive(false);
				GameSoundsManager.instance.StopSound();
			}
		}
		
		if(job){
			timeSpan =  new System.TimeSpan(TimeManager.instance.time.Ticks - startTime.Ticks);
			actionTimeSlider.value = (float)timeSpan.TotalMinutes / durationInMinutes;
			if(actionTimeSlider.value == 1){
				TimeManager.instance.ChangeGameSpeedParam(1, false);
				// Pay is the hourly rate times the chosen hours, for example 15 × 4 = 60. The same
				// hours count toward promotion.
				DataManager.instance.gc.info.money += DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].moneyPerHour * hourToWork;
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].workingTime += hourToWork;
				hourSlider.value = 0f;
				// nextPromotion is the next position index; positions run 0 to 2, so a value of
				// 3 or more means the top position is already held and no promotion is checked.
				int nextPromotion = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].promotions + 1;
				if(nextPromotion < 3){
					int workingTime = DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].workingTime;
					// For example, with promotions at 0, nextPromotion is 1, and the pony is
					// promoted once workingTime reaches HoursTillPromotion[type, 1].
					int hoursTillPromotion = PWGlobal.HoursTillPromotion[(int) occupationBuildingType,nextPromotion];
					if(workingTime >= hoursTillPromotion){//promocja czas!
						// On promotion, job is cleared and the action window closed by the
						// coroutine, after the promotion window has shown.
						StartCoroutine(Promotion(nextPromotion));
					}
					else{
						job = false;
						actionWindow.SetActive(false);
					}
				}
				else{
					job = false;
					actionWindow.SetActive(false);					
				}
				GameSoundsManager.instance.StopSound();
				GameSoundsManager.instance.PlaySound("workEnd",0f,false);
			}
		}
		
		if(learn){
			timeSpan =  new System.TimeSpan(TimeManager.instance.time.Ticks - startTime.Ticks);
			actionTimeSlider.value = (float)timeSpan.TotalMinutes / durationInMinutes;
			if(actionTimeSlider.value == 1){
				TimeManager.instance.ChangeGameSpeedParam(1, false);
				// Course hours accumulate. CheckCourse then evaluates the course with the new
				// total.
				DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourseHours += hourToWork;
				hourSlider.value = 0f;
				GameSoundsManager.instance.StopSound();
				UniversityManager.instance.CheckCourse();
				learn = false;
			}
		}
	}

	/// <summary>
	/// Both tweens toggle, so each call flips the city interface between shown and hidden. Opening
	/// and closing must alternate to keep it in step.
	/// </summary>
	public void ShowCityInterface (){
		gameInterfaceTween.Toggle();
		topGUITween.Toggle();
	}

	public void ShowBuildingPanel (){
		buildingAlpha.Toggle();
	}

	/// <summary>
	/// The collider is disabled to stop repeated clicks during the fade. The opening branch of
	/// ExitBuildingInterface turns it back on.
	/// </summary>
	public void ExitButtonInterface(){
		GameSoundsManager.instance.PlaySound("buttonClick",0f,false);
		buttonExit.GetComponent<BoxCollider>().enabled = false;
		StartCoroutine(ExitBuildingInterface(true, buildingAlpha));
		ponyInBuilding = false;
	}
	
	/// <summary>
	/// A true state closes the building panel and a false state opens it. Opening also marks the
	/// pony as inside and sets open.
	/// </summary>
	public void ExitInterface(bool state){
		StartCoroutine(ExitBuildingInterface(state, buildingAlpha));
		ponyInBuilding = !state;
		if(!state){
			open = true;
		}
	}
		
	public void ExitButtonOpenHours(){
		GameSoundsManager.instance.PlaySound("buttonClick",0f,false);
		buttonExitOpenHours.GetComponent<BoxCollider>().enabled = false;
		ponyInBuilding = false;
		StartCoroutine(ExitBuildingInterface(true, buildingOpenAlpha));
	}
	
	/// <summary>
	/// Closes or opens the opening-hours panel with the same coroutine, always clearing
	/// ponyInBuilding.
	/// </summary>
	public void ExitOpenHours(bool state){
		ponyInBuilding = false;
		StartCoroutine(ExitBuildingInterface(state, buildingOpenAlpha));
	}

	public void HideInfoWindow(){
		GameSoundsManager.instance.PlaySound("buttonClick",0f,false);
		buttonExitInfoWindow.GetComponent<BoxCollider>().enabled = false;
		ponyInBuilding = false;
		StartCoroutine(ExitBuildingInterface(true, infoWindowAlpha));
	}
	
	/// <summary>
	/// Swaps the building panel for the opening-hours panel. Unlike a full exit, it does not
	/// restore the city interface, movement, hotkeys or speed.
	/// </summary>
	public void ExitBuildingAndShowOpenHours(){
		buttonExit.GetComponent<BoxCollider>().enabled = false;
		StartCoroutine(ExitBuidingAndOpenHours());
		ponyInBuilding = false;
	}
	
	public IEnumerator ExitBuidingAndOpenHours(){
		if(open && currentBuilding == "Shop"){
			BackpackManager.instance.ShowInShop(false);
		}
		currentBuilding = string.Empty;
		open = false;
		// optionCanBeNone is briefly allowed so the grouped toggle can be switched off with
		// nothing selected, then blocked again.
		if(currentToggle){
			currentToggle.optionCanBeNone = true;
			currentToggle.value = false;
			currentToggle.optionCanBeNone = false;
			currentToggle = null;
		}
		buildingAlpha.Toggle();
		
		// Deactivation waits for the fade-out so the tween can finish first.
		yield return new WaitForSeconds(buildingAlpha.duration);
		buildingAlpha.gameObject.SetActive(false);
		if(centerPanel){
			centerPanel.SetActive(false);
		}
		buildingOpenAlpha.gameObject.SetActive(true);
		buildingOpenAlpha.Toggle();
	}
	
	/// <summary>
	/// The label is filled before the window fades. An infoType other than "mood" or "child" leaves
	/// the previous text. A true state shows the window, since it is passed on inverted.
	/// </summary>
	public void SwitchInfoWindow (bool state, string infoType){
		ponyInBuilding = false;
		if(infoType == "mood"){
			infoLabel.text = Localization.Get("INFORMATION_NOT_IN_THE_MOOD") + "[f2ba00]" + Localization.Get(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].mood) + "[-]";
		}
		else if(infoType == "child"){
			infoLabel.text = Localization.Get("INFORMATION_NOT_FOR_CHILDREN");
		}
		
		StartCoroutine(ExitBuildingInterface(!state, infoWindowAlpha));
	}
	
	/// <summary>
	/// A true state closes win and returns to the city. A false state opens win over a hidden city
	/// interface.
	/// </summary>
	IEnumerator ExitBuildingInterface(bool state, TweenAlpha win){
		if(state){
			if(open && currentBuilding == "Shop"){
				BackpackManager.instance.ShowInShop(false);
			}
			currentBuilding = string.Empty;
			open = false;
			if(currentToggle){
				currentToggle.optionCanBeNone = true;
				currentToggle.value = false;
				currentToggle.optionCanBeNone = false;
				currentToggle = null;
			}
			win.Toggle();
			
			// The wait always uses buildingAlpha's duration, even when win is the opening-hours or
			// info window.
			yield return new WaitForSeconds(buildingAlpha.duration);
			win.gameObject.SetActive(false);
			ShowCityInterface();
			// player must be assigned before a close, or this line throws.
			player.GetComponent<PonyMovementController>().canMove = true;
			inBuilding = false;
			if(centerPanel){
				centerPanel.SetActive(false);
			}
			HotKeyManager.instance.EnableAllKeys();
			// Pairs with the ChangeGameSpeedParam(1, true) call made by the opening branch.
			TimeManager.instance.PrevGameSpeed();
		}
		else{
			InterfaceManager.instance.HideActiveWindow();
			HotKeyManager.instance.BlockAllKeys();
			TimeManager.instance.ChangeGameSpeedParam(1,true);
			buttonExit.GetComponent<BoxCollider>().enabled = true;
			buttonExitOpenHours.GetComponent<BoxCollider>().enabled = true;
			buttonExitInfoWindow.GetComponent<BoxCollider>().enabled = true;
			// The hours are read off the slider, which runs no change when set where it already is.
			OnAmountSliderValueChange();
			// The ask-for-job button appears only in job buildings and only for adult ponies
			// (isChild of 0). IsJob also shows or hides the stop-course and buy buttons, so it
			// must run on every opening.
			if(IsJob() && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].isChild == 0){
				askForJobButton.gameObject.SetActive(true);
				hourSlider.value = 0f;
			}
			else{
				askForJobButton.gameObject.SetActive(false);
			}
			// The "Praca" label text also serves as state. AskForJob reads it to choose between
			// applying for a job and starting a shift.
			if(currentBuilding == DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].jobPony){
				hourSlider.gameObject.SetActive(true);
				askForJobButton.gameObject.transform.FindChild("Praca").GetComponent<UILabel>().text = Localization.Get("BUILDING_JOB");
			}
			else{
				hourSlider.gameObject.SetActive(false);		
				askForJobButton.gameObject.transform.FindChild("Praca").GetComponent<UILabel>().text = Localization.Get("BUILDING_ASK_JOB");
			}
			buttonBuy.isEnabled = false;
			ShowCityInterface();
			
			// Waits for the slower of the two city tweens before fading the window in.
			yield return new WaitForSeconds(Mathf.Max(gameInterfaceTween.duration, topGUITween.duration));
			win.gameObject.SetActive(true);
			win.Toggle();
			if(centerPanel){
				centerPanel.SetActive(true);
				// Building-specific content is refreshed only for the main building panel.
				if(win.gameObject.name == "BuildingPanel"){
					if(currentBuilding == "University"){
						UniversityManager.instance.CheckCourse();
					}
					else if(currentBuilding == "Cinema"){
						RepertoireManager.instance.SetCinemaTitle();
					}
					else if(currentBuilding == "Library"){
						RepertoireManager.instance.SetLibraryTitle();
					}	
					else if(currentBuilding == "Theater"){
						RepertoireManager.instance.SetTheaterTitle();
					}						
				}
			}
			if(open && currentBuilding == "Shop"){
				BackpackManager.instance.ShowInShop(true);
			}
		}
	}

	/// <summary>
	/// The University branch uses the hours from the slider. Every other building uses the values
	/// ItemSelected copied from the chosen button.
	/// </summary>
	public void Action(){
		GameSoundsManager.instance.PlaySound("duringAction",0f,true);
		if(currentBuilding != "University"){
			if(addNameAction){
				if(description != string.Empty){
					actionDescription.text =  Localization.Get(description) + " " + Localization.Get(nameAction);
				}
				else{
					actionDescription.text = Localization.Get(nameAction);
				}
			}
			else
			{
				actionDescription.text = Localization.Get(description);
			}

			// "add" lists gains with localized stat names, and "sub" lists losses. Any other
			// operation leaves actionState showing its earlier text.
			if(statOperation == "add"){
				if(isHospital){
					actionState.text = "+"+100+" "+Localization.Get("STAT_HUNGER")+", +"+100+" "+Localization.Get("STAT_ENERGY")+", +"+100+" "+Localization.Get("STAT_LOOK");
				}
				else{
					if(statType != PWGlobal.StatType.NONE){
						actionState.text = "+"+statAmount+" "+Localization.Get("STAT_"+statType);
					}
					else{
						actionState.text = string.Empty;
					}
					if(statType2 != PWGlobal.StatType.NONE){
						actionState.text += ", +"+statAmount2+" "+Localization.Get("STAT_"+statType2);
					}else{
							actionState.text += string.Empty;
						  }
				}
			}else{
				if(statOperation=="sub"){
					if(statType != PWGlobal.StatType.NONE){
						actionState.text = "-"+statAmount+" "+statType;
					}
					if(statType2 != PWGlobal.StatType.NONE){
						actionState.text += ", -"+statAmount2+" "+statType2;
					}
				}
			}
			
			actionWindow.SetActive(true);
			startTime = TimeManager.instance.time;
			TimeManager.instance.ChangeGameSpeedParam(4, false);
			action = true;
		}
		else{
			actionDescription.text = Localization.Get("BUILDING_UNIVERSITY_LEARN") + "\n" + Localization.Get(PWGlobal.Occupation[DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourse]);
			actionState.text = string.Empty;
			// For example, 3 hours gives 180 minutes.
			durationInMinutes = hourToWork * 60;
			actionWindow.SetActive(true);
			startTime = TimeManager.instance.time;
			TimeManager.instance.ChangeGameSpeedParam(4, false);
			learn = true;
		}
	}

	/// <summary>
	/// Runs from a toggle change through UIToggle.current and copies that button's
	/// BuildingButtonData into the fields that Action and Update use.
	/// </summary>
	public void ItemSelected(){
		if(UIToggle.current && UIToggle.current.value){
			currentToggle = UIToggle.current;
			BuildingButtonData data = UIToggle.current.gameObject.GetComponent<BuildingButtonData>();
			description = data.description;
			isHospital = data.isHospital;
			nameAction = data.nameKey;
			addNameAction = data.addNameToDescription;
			cureAction = data.cure;
			statType = data.statType;
			statAmount = data.statAmount;
			statType2 = data.statType2;
			statAmount2 = data.statAmount2;
			statOperation = data.actionType;
			statMoney = data.price;
			durationInMinutes = data.time;
			// The comparison is strict: a price equal to the current money leaves Buy disabled.
			if(data.price < DataManager.instance.gc.info.money){
				buttonBuy.isEnabled = true;
			}
			else{
				buttonBuy.isEnabled = false;
			}
		}
		else if(UIToggle.current && UIToggle.current.value == false){
			buttonBuy.isEnabled = false;
		}
	}
	
	/// <summary>
	/// Branches on the localized label text, so the label must hold exactly one of the two
	/// localized strings for anything to happen.
	/// </summary>
	public void AskForJob(){
		string jobButtonText = askForJobButton.gameObject.transform.FindChild("Praca").GetComponent<UILabel>().text;
		if(jobButtonText == Localization.Get("BUILDING_ASK_JOB")){
			// Only an occupation listed in the pony's occupationsArray gets the full offer, with
			// salaries for positions 0 to 2 and the hours needed for positions 1 and 2.
			if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].occupationsArray.Contains((int) occupationBuildingType)){
				compatibleOccupationName.text = Localization.Get(PWGlobal.Occupation[(int) occupationBuildingType]) + ": " + Localization.Get(PWGlobal.PositionType[(int) occupationBuildingType, 0]);
				compatibleSalary.text = PWGlobal.Salary[(int) occupationBuildingType, 0] +string.Empty;
				compatiblePosition2OccupationName.text = Localization.Get(PWGlobal.PositionType[(int) occupationBuildingType, 1]);
				compatiblePosition2Salary.text = PWGlobal.Salary[(int) occupationBuildingType, 1] +string.Empty;
				experience2.text = PWGlobal.HoursTillPromotion[(int) occupationBuildingType, 1] +string.Empty;
				compatiblePosition3OccupationName.text = Localization.Get(PWGlobal.PositionType[(int) occupationBuildingType, 2]);
				compatiblePosition3Salary.text = PWGlobal.Salary[(int) occupationBuildingType, 2] +string.Empty;
				experience3.text = PWGlobal.HoursTillPromotion[(int) occupationBuildingType, 2] +string.Empty;
				compatible.SetActive(true);
			}
			else{
				inCompatibleOccupationName.text = Localization.Get(PWGlobal.Occupation[(int) occupationBuildingType]);
				inCompatible.SetActive(true);
			}
		}else if(jobButtonText == Localization.Get("BUILDING_JOB")){
			// A shift needs the pony's mood to equal PWGlobal.Mood[0]. Otherwise the cant-work
			// window explains the current mood.
			if(!CheckIfCanWork()){
				cantWork.SetActive(true);
				cantWorkLabel.text = Localization.Get("INFORMATION_CANT_WORK") + "[f2ba00]" + Localization.Get(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].mood) + "[-]";
				return;
			}
			GameSoundsManager.instance.PlaySound("duringAction",0f,true);
			actionDescription.text = Localization.Get("BUILDING_JOB");
			// Shows the expected pay for the full shift before it starts.
			actionState.text = "+" + DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].moneyPerHour * hourToWork;
			durationInMinutes = hourToWork * 60;
			inCompatible.SetActive(false);
			actionWindow.SetActive(true);
			startTime = TimeManager.instance.time;
			TimeManager.instance.ChangeGameSpeedParam(4, false);
			job = true;
		}
	}
	
	public void ExitAskforJob(){
		compatible.SetActive(false);
		inCompatible.SetActive(false);
	}
	
	/// <summary>
	/// Accepting a job makes currentBuilding the pony's workplace at the position 0 salary and
	/// switches the button to start shifts.
	/// </summary>
	public void OkAskForJob(){
		GameSoundsManager.instance.PlaySound("gotJob",0f,false);
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].jobPony = currentBuilding;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].moneyPerHour = PWGlobal.Salary[(int) occupationBuildingType, 0];
		// Taking a new job resets working time and promotions, and the game is saved right away.
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].workingTime = 0;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].promotions = 0;
		askForJobButton.gameObject.transform.FindChild("Praca").GetComponent<UILabel>().text = Localization.Get("BUILDING_JOB");
		hourSlider.gameObject.SetActive(true);
		compatible.SetActive(false);
		DataManager.instance.SaveGame();
	}
	
	/// <summary>
	/// Returns false for the listed non-job buildings and true for all others, including "Shop" and
	/// an empty name. It also sets the stop-course and buy buttons for the current building.
	/// </summary>
	private bool IsJob(){
		if(currentBuilding != "University")
		{
			stopCourseButton.gameObject.SetActive(false);
		}
		else
		{
			stopCourseButton.gameObject .SetActive(true);
		}
		
		if(currentBuilding == "Shop")
		{
			buttonBuy.gameObject.SetActive(false);
		}
		else{
			buttonBuy.gameObject.SetActive(true);
		}
		
		if(currentBuilding == "Playground"
			|| currentBuilding == "Cinema"
			|| currentBuilding == "Disco"
			|| currentBuilding == "Library"
			|| currentBuilding == "Newspaper"
			|| currentBuilding == "Pharmacy"
			|| currentBuilding == "University")
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Raises the position to step and its salary, shows the promotion window for 3 seconds, fades
	/// it out, then closes the action window.
	/// </summary>
	IEnumerator Promotion(int step){
		GameSoundsManager.instance.PlaySound("workPromotion",0f,false);
		job = false;
		windowPromotion.Toggle();

		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].promotions = step;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].moneyPerHour = PWGlobal.Salary[(int) occupationBuildingType, step];
		infoPromotion.text = Localization.Get("BUILDING_JOB_PROMOTION");
		occupationPromotion.text = Localization.Get(PWGlobal.Occupation[(int) occupationBuildingType]) + " " + Localization.Get(PWGlobal.PositionType[(int) occupationBuildingType, step]);
		moneyPromotion.text = PWGlobal.Salary[(int) occupationBuildingType, step] +string.Empty;
		yield return new WaitForSeconds(3);
		windowPromotion.Toggle();
		yield return new WaitForSeconds(windowPromotion.duration);
		actionWindow.SetActive(false);
	}
	
	public void OnAmountSliderValueChange(){
		// Maps the slider range 0 to 1 onto 1 to 8 hours. A value of 0 gives 1, a value of 1 gives
		// 8, and 2/7 gives 3.
		hourToWork = Mathf.RoundToInt(hourSlider.value*7 + 1);
		hourLabel.text = hourToWork.ToString();
	}
	
	public void StopWork(){
		job = false;
		// Pays only the elapsed hours, rounded. For example, a 240-minute shift at 0.6 gives 144
		// minutes, which is 2.4 hours, so 2 hours are paid. No promotion check runs here.
		float hoursDone = actionTimeSlider.value * durationInMinutes;
		hoursDone /= 60f;
		int wholeHours = Mathf.RoundToInt(hoursDone);
		DataManager.instance.gc.info.money += wholeHours * DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].moneyPerHour;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].workingTime += wholeHours;
		TimeManager.instance.ChangeGameSpeedParam(1, false);
		actionWindow.SetActive(false);
		GameSoundsManager.instance.StopSound();
		GameSoundsManager.instance.PlaySound("workEnd",0f,false);
	}
	
	/// <summary>
	/// Same rounding as StopWork, but the hours go to the current course, which is then rechecked.
	/// </summary>
	public void StopLearn(){
		learn = false;
		float hoursDone = actionTimeSlider.value * durationInMinutes;
		hoursDone /= 60f;
		int wholeHours = Mathf.RoundToInt(hoursDone);
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourseHours += wholeHours;
		UniversityManager.instance.CheckCourse();
		TimeManager.instance.ChangeGameSpeedParam(1, false);
		actionWindow.SetActive(false);
		GameSoundsManager.instance.StopSound();
	}
	
	public bool CheckIfCanWork(){
		// Only the first entry of PWGlobal.Mood allows work. Every other mood returns false.
		if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].mood == PWGlobal.Mood[0]) return true;
		return false;
	}
	
	public void ExitCantWork(){
		cantWork.SetActive(false);
	}
	
	/// <summary>
	/// Only hides the window. The action, job and learn flags are left as they are.
	/// </summary>
	public void HideActionWindow(){
		actionWindow.SetActive(false);
	}
}
