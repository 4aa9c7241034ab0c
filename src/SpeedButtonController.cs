/*
 * Each frame after characters load, enables the speed button and its checkmark when the active
 * pony is neither sleeping nor showering, and disables both when it is doing either.
 */
using UnityEngine;

public class SpeedButtonController : MonoBehaviour
{
		UIButton button;
		GameObject checkmark;

		// Use this for initialization
		void Start()
		{
				button = GetComponent<UIButton>();
				checkmark = transform.FindChild("Checkmark").gameObject;
		}
		
		// Update is called once per frame
		void Update()
		{
				if(LocationManager.instance.areCharactersLoaded)
				{
						// The checkmark state acts as the current setting, so the button is
						// switched only on a change and not every frame.
						if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].sleeping == 0 && DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].takingShower == 0 && !checkmark.activeInHierarchy)
						{
								button.isEnabled = true;
								checkmark.SetActive(true);

						}else if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].sleeping == 1 || DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].takingShower == 1)
						{
								// This also guards against disabling again on every frame while
								// the pony sleeps.
								if(checkmark.activeInHierarchy)
								{
										button.isEnabled = false;
										checkmark.SetActive(false);
								}
						}
				}
		}
}
