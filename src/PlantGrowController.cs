/*
 * Runs one crop patch's growth from planting to harvest, against the game clock. Plant sets the
 * start time, Update calls CheckIfIsRipe until the crop is ripe, and PickUpPlant restarts the
 * cycle while the patch stays planted. The ripe crop object is shown when its active state equals
 * the opposite of startState.
 */
using UnityEngine;
using System;

public class PlantGrowController : MonoBehaviour
{
		public PWGlobal.PlantType plantType;
		
		public DateTime startGrowTime;
		DateTime endGrowTime;
		public int amount = 5;
		public int growTimeInDays = 1;
		public int planted;
		/// <summary>
		/// Int flags, 0 or 1; the same names appear on BuildedItem in the save data.
		/// </summary>
		public int ripePlant;
		public GameObject plant;
		public bool startState;

		// Use this for initialization
		void Start()
		{
				// Mushrooms begin ripe with no planting.
				if(plantType == PWGlobal.PlantType.MUSHROOM)
				{
						ripePlant = 1;
				}

				Init();
		}

		public void Init()
		{
				if(ripePlant == 1)
				{
						// Restores the ripe look, for example after ripePlant has been set from
						// saved data.
						plant.SetActive(!startState);
				}
		}
		
		// Update is called once per frame
		void Update()
		{
				// This waits for loaded characters, so the save data it reads in CheckIfIsRipe is
				// in place.
				if(LocationManager.instance.areCharactersLoaded && ripePlant == 0 && planted == 1)
				{
						CheckIfIsRipe();
				}
		}

		void CheckIfIsRipe()
		{
				// The due time is rebuilt from the start time on every frame, so a composter or
				// windmill built later takes effect at once.
				endGrowTime = startGrowTime;

				if(plantType == PWGlobal.PlantType.PUMPKIN || plantType == PWGlobal.PlantType.CARROT || plantType == PWGlobal.PlantType.CABBAGE || plantType == PWGlobal.PlantType.TOMATO || plantType == PWGlobal.PlantType.PEA)
				{
						if(DataManager.instance.gc.info.composterCount > 0)
						{
								// With a composter, vegetables take one day less. Started day 1 at
								// 12:00 with 3 days, they are due day 3 at 12:00 instead of day 4.
								endGrowTime = endGrowTime.AddDays(growTimeInDays - 1);
						}else
						{
								endGrowTime = endGrowTime.AddDays(growTimeInDays);
						}

				}else if(plantType == PWGlobal.PlantType.APPLE || plantType == PWGlobal.PlantType.PEAR || plantType == PWGlobal.PlantType.PEACH || plantType == PWGlobal.PlantType.MUSHROOM)
				{
						endGrowTime = endGrowTime.AddDays(growTimeInDays);

				}else if(plantType == PWGlobal.PlantType.KAISER)
				{
						if(DataManager.instance.gc.info.windmillCount > 0)
						{
								endGrowTime = endGrowTime.AddDays(growTimeInDays);

						}else
						{
								// Without a windmill, this crop never ripens.
								return;
						}
				}

				// Ripe only once the clock is strictly past the due time.
				if(DateTime.Compare(TimeManager.instance.time, endGrowTime) > 0)
				{
						plant.SetActive(!startState);
						ripePlant = 1;
				}
		}

		public void Plant()
		{
				startGrowTime = TimeManager.instance.time;
				planted = 1;
		}

		public void PickUpPlant()
		{
				// The next growth cycle starts at the harvest time, and planted stays 1 so Update
				// keeps checking.
				startGrowTime = TimeManager.instance.time;
				plant.SetActive(startState);
				ripePlant = 0;
		}

		public int GetAmount()
		{
				int harvest = amount;

				if(plantType == PWGlobal.PlantType.PUMPKIN || plantType == PWGlobal.PlantType.CARROT || plantType == PWGlobal.PlantType.CABBAGE || plantType == PWGlobal.PlantType.TOMATO || plantType == PWGlobal.PlantType.PEA)
				{
						// A well adds two to vegetable harvests, so the default 5 becomes 7.
						if(DataManager.instance.gc.info.wellCount > 0)
						{
								harvest += 2;
						}
				}

				return harvest;
		}
}
