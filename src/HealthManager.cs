/*
 * Rolls random illnesses for the active pony and cures them, writing straight into the pony record
 * held by DataManager. RandomIllness picks the chance field that matches the type, and on a hit
 * SetIllness stores the illness only if the pony is healthy and canGetSick has reached 7.
 * CureIllness clears the illness and resets canGetSick to 0.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour 
{
	public static HealthManager instance;
	
	public int stomachacheProb = 5;
	
	public int headacheProb = 5;
	
	public int toothacheProb = 5;
	
	public int cutProb = 5;
	
	public int hairlossProb = 5;
	
	public int allergyProb = 5;
	
	void Awake () 
	{
		instance = this;
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
	
	public void RandomIllness(PWGlobal.IllnessType type){
		
		// Integer Random.Range excludes the upper bound, so the roll is 0..99 and a chance of 5
		// hits on 0..4, five times in 100; a chance of 0 never hits and 100 or more always does.
		int random = Random.Range(0, 100);
		
		// A type without a case here is never set.
		switch(type){
			case PWGlobal.IllnessType.STOMACH_ACHE:
				if(random < stomachacheProb){
					SetIllness(type);
				}
			break;
			case PWGlobal.IllnessType.HEADACHE:
				if(random < headacheProb){
					SetIllness(type);
				}
			break;
			case PWGlobal.IllnessType.TOOTH_ACHE:
				if(random < toothacheProb){
					SetIllness(type);
				}
			break;
			case PWGlobal.IllnessType.CUT:
				if(random < cutProb){
					SetIllness(type);
				}
			break;
			case PWGlobal.IllnessType.HAIR_LOSS:
				if(random < hairlossProb){
					SetIllness(type);
				}
			break;
			case PWGlobal.IllnessType.ALLERGY:
				if(random < allergyProb){
					SetIllness(type);
				}
			break;
		}
		
	}
	
	public void SetIllness(PWGlobal.IllnessType type){
		
		// An illness never replaces another, since illnessType 0 marks a healthy pony, and a
		// canGetSick below 7 also refuses.
		if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].illnessType == 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].canGetSick >= 7){
			// Concatenating the enum gives its name, so HEADACHE becomes "HEALTH_HEADACHE".
			DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].health = "HEALTH_" + type;
			DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].illnessType = (int)type;
		}
	}
	
	public void CureIllness(){
		// After a cure, SetIllness refuses until canGetSick is back to at least 7.
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].canGetSick = 0;
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].health = "HEALTH_HEALTHLY";
		DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].illnessType = 0;
	}
}
