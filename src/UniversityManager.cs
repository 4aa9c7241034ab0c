/*
 * Runs the university screen for the active pony, whose currentCourse is -1 when no course is
 * taken. SelectCourse charges the course price, starts the course at zero hours and refreshes the
 * screen. CheckCourse refreshes the course buttons and the progress bar, and starts FinishCourse
 * once hours reach PWGlobal.HoursCourse. FinishCourse adds the occupation, resets the course and
 * shows the congratulations window for three seconds. Requirements pairs a stat type with a value.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Requirements{
	public PWGlobal.StatType requirement = new PWGlobal.StatType();
	public int value = 0;
}

public class UniversityManager : MonoBehaviour {
	public static UniversityManager instance;
	public UniversityCourseController[] course;
	public UIButton stopCourse;
	public UIButton startCourse;
	public UILabel currentNameCourse;
	public UISlider hourSlider;
	public UISlider progressSlider;
	public TweenScale window;
	public UILabel occupation;
	public UILabel info;
	
	void Awake(){
		instance = this;
	}
	
	void Update () {
	}
	
	public void CheckCourse(){
		for(int i = 0; i < course.Length; i++){
			// Each course button checks its own requirements before the status panel is updated.
			course[i].CompareRequirements();
		}
		
		if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourse != -1){
			stopCourse.gameObject.SetActive(true);
			hourSlider.gameObject.SetActive(true);
			startCourse.isEnabled = true;
			currentNameCourse.text = Localization.Get(PWGlobal.Occupation[DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourse]);
			
			// For example, 45 hours of a 60-hour course gives 75, so the slider shows 0.75.
			// Cutting to a whole percent drops fractions, so 0.759 would show as 0.75.
			float percent = (((float)DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourseHours/PWGlobal.HoursCourse[DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourse])*100);
			int wholePercent = (int)percent;
			progressSlider.value = (((float)wholePercent/100));
			
			// FinishCourse sets currentCourse back to -1 before its own call here, so completion
			// cannot fire twice.
			if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourseHours >= PWGlobal.HoursCourse[DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourse]){
				StartCoroutine("FinishCourse");
			}
			else{
				BuildingManager.instance.HideActionWindow();
			}
		}
		else{
			stopCourse.gameObject.SetActive(false);
			hourSlider.gameObject.SetActive(false);
			startCourse.isEnabled = false;
			currentNameCourse.text = Localization.Get("BUILDING_UNIVERSITY_COURSE_NONE");
			progressSlider.value = 0;
		}
	}
	
	public void StopCourse(){
		// Hours done so far are thrown away, not kept for a later restart.
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourse = -1;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourseHours = 0;
		stopCourse.gameObject.SetActive(false);
		CheckCourse();
	}
	
	public void SelectCourse(){
		// UIButton.current is the button that raised the click; without one, nothing changes.
		if(UIButton.current){
			GameSoundsManager.instance.PlaySound("buttonClick");
			
			// The course data sits on the clicked button's parent.
			var courseInfo = UIButton.current.transform.parent.GetComponent<UniversityCourseController>();
			
			DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourse = (int)courseInfo.occ;
			DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourseHours = 0;
			
			//odejmij koszt kursu
			DataManager.instance.gc.info.money -= courseInfo.coursePrice;
			
			CheckCourse();
		}
	}
	
	IEnumerator FinishCourse(){
		// Clearing learn first ends the learning state before the window appears.
		BuildingManager.instance.learn = false;
		window.Toggle();
		GameSoundsManager.instance.PlaySound("workPromotion");
		
		info.text = Localization.Get("CONGRATULATIONS") + "\n" + Localization.Get("BUILDING_UNIVERSITY_END");
		occupation.text = Localization.Get(PWGlobal.Occupation[DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourse]);

		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].occupationsArray.Add(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourse);
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourse = -1;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourseHours = 0;
		
		// After three seconds CheckCourse takes the no-course branch. The window is then toggled
		// closed, and the action window is hidden once its tween has finished.
		yield return new WaitForSeconds(3);
		CheckCourse();
		window.Toggle();
		
		yield return new WaitForSeconds(window.duration);
		BuildingManager.instance.HideActionWindow();
	}
}
