/*
 * Fills and empties the sprite endlessly. An iTween value tween drives fillAmount through
 * ChangeFillValue on every update. When it completes, SwitchDirection flips the fill's invert flag
 * and starts the opposite tween, which then calls SwitchDirection again.
 */
using UnityEngine;
using System.Collections;

public class LoadingIndicator : MonoBehaviour
{
	UISprite sprite;

	void Start ()
	{
		sprite = GetComponent<UISprite>();

		Hashtable hash = iTween.Hash("from", 1f, "to", 0f, "time", 1.5f, "onupdate", "ChangeFillValue", "oncomplete", "SwitchDirection", "easetype", iTween.EaseType.easeInOutQuad);
		iTween.ValueTo(gameObject, hash);
	}

	void Update () {

	}

	void ChangeFillValue(float value)
	{
		sprite.fillAmount = value;
	}

	void SwitchDirection()
	{
		sprite.invert = !sprite.invert;
		
		Hashtable hash;
		// After the flip, invert true runs 0 to 1 and false runs 1 to 0, each over 1.5 seconds, so
		// the fill reverses direction every cycle.
		if (sprite.invert)
		{
			hash = iTween.Hash("from", 0f, "to", 1f, "time", 1.5f, "onupdate", "ChangeFillValue", "oncomplete", "SwitchDirection", "easetype", iTween.EaseType.easeInOutQuad);
		}
		else
		{
			hash = iTween.Hash("from", 1f, "to", 0f, "time", 1.5f, "onupdate", "ChangeFillValue", "oncomplete", "SwitchDirection", "easetype", iTween.EaseType.easeInOutQuad);
		}
		iTween.ValueTo(gameObject, hash);
	}
}
