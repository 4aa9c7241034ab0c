/*
 * Turns the lantern halo off during day hours and back on at night, following the shared game
 * clock.
 */
using UnityEngine;

public class LanternHaloController:MonoBehaviour
{
		public Behaviour halo;

		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{
				// Nothing changes while no clock exists.
				if(TimeManager.instance)
				{
						// Hours 7 to 18 count as day. The enabled check makes each switch happen
						// once rather than every frame.
						if(TimeManager.instance.hours > 6 && TimeManager.instance.hours < 19 && halo.enabled)
						{
								halo.enabled = false;
						}else if(TimeManager.instance.hours <= 6 || TimeManager.instance.hours >= 19)
						{
								if(!halo.enabled)
								{
										halo.enabled = true;
								}

						}
				}
		}
}
