/*
 * One university course entry. Awake fills its labels from the inspector values, and
 * CompareRequirements decides whether the sign-up button is active for the current pony.
 * MeetsRequirement checks one stat against one requirement.
 */
using UnityEngine;

public class UniversityCourseController : MonoBehaviour
{
		public UILabel courseNameLabel;
		public UILabel coursePriceLabel;
		public UILabel courseHoursLabel;
		public UILabel courseRequirementsLabel;
		public UIButton courseSignUp;

		public string iconName;
		public PWGlobal.OccupationType occ;
		public int coursePrice;
		public int courseHoursAmount;
		/// <summary>
		/// Each entry names a stat and the minimum value the pony needs in it.
		/// </summary>
		public Requirements[] requirements;

		public UniversityCourseController()
		{
		}
		
		public void Awake()
		{
				// The enum's int value indexes the occupation name table.
				courseNameLabel.text = Localization.Get(PWGlobal.Occupation[(int)occ]);
				coursePriceLabel.text = Localization.Get("SHOP_PRICE") + " " + coursePrice;
				courseHoursLabel.text = Localization.Get("NUMBER_OF_HOURS") + " " + courseHoursAmount;
				transform.FindChild("Icon").GetComponent<UISprite>().spriteName = iconName;
				
				// With no requirements, the requirements label keeps its scene text.
				if(requirements.Length > 0)
				{
						courseRequirementsLabel.text = Localization.Get("BUILDING_UNIVERSITY_REQUIREMENTS") + ":";
						
						for(int i = 0; i < requirements.Length; i++)
						{
								courseRequirementsLabel.text += "\n";
								// Each requirement goes on its own line as the localized "STAT_"
								// key for the stat's name, then its value.
								courseRequirementsLabel.text += Localization.Get("STAT_" + requirements[i].requirement) + ": " + requirements[i].value;
						}
				}
		}
		
		void Start()
		{
				
		}
		
		void Update()
		{
				
		}
		
		/// <summary>
		/// Enables the button only when all of these hold: the pony has no current course (-1),
		/// meets every requirement, has money at least the price, and doesn't already hold this
		/// occupation. With price 100 and money 99, the button is disabled.
		/// </summary>
		public void CompareRequirements()
		{
				if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].currentCourse == -1)
				{
						courseSignUp.isEnabled = true;
						
						// The first unmet requirement ends the loop, since one failure is enough.
						for(int i = 0; i < requirements.Length; i++)
						{
								if(!MeetsRequirement(i))
								{
										courseSignUp.isEnabled = false;
										break;
								}
						}
						
						if(coursePrice > DataManager.instance.gc.info.money)
						{
								courseSignUp.isEnabled = false;
						}
						
						if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].occupationsArray.Contains((int)occ))
						{
								courseSignUp.isEnabled = false;
						}
						
				}else
				{
						courseSignUp.isEnabled = false;
				}
		}
		
		/// <summary>
		/// Compares the pony's matching stat with the required value using &gt;=, so an exact match
		/// passes. A stat not covered here always fails.
		/// </summary>
		bool MeetsRequirement(int i)
		{
				PWGlobal.StatType stat = requirements[i].requirement;
				
				if(stat == PWGlobal.StatType.KNOWLEDGE)
				{
						if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].knowledge >= requirements[i].value)
								return true;
						else
								return false;
						
				}else if(stat == PWGlobal.StatType.BEAUTY)
				{
						if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].beauty >= requirements[i].value)
								return true;
						else
								return false;
						
				}else if(stat == PWGlobal.StatType.CONDITION)
				{
						if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].condition >= requirements[i].value)
								return true;
						else
								return false;
						
				}else if(stat == PWGlobal.StatType.SOCIABILITY)
				{
						if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].sociability >= requirements[i].value)
								return true;
						else
								return false;
						
				}else
				{
						return false;
				}
		}
}
