/*
 * Sits on a button's child sprite and swaps to a "_grey" variant of the sprite while the parent
 * button is disabled, swapping back when it is enabled again.
 */
using UnityEngine;

public class SpriteDisabledController : MonoBehaviour
{
		string normalSpriteName;
		string disabledSpriteName;

		UISprite sprite;
		UIButton button;

		void Awake()
		{
				sprite = GetComponent<UISprite>();
				button = transform.parent.gameObject.GetComponent<UIButton>();
		}

		// Use this for initialization
		void Start()
		{
				// The name is captured in Start, so the sprite assigned at startup is the normal
				// one.
				normalSpriteName = sprite.spriteName;
				disabledSpriteName = normalSpriteName + "_grey";
		}
		
		// Update is called once per frame
		void Update()
		{
				// Only the two known names are swapped; any other sprite name set elsewhere is
				// left alone.
				if(button.isEnabled && sprite.spriteName == disabledSpriteName)
				{
						sprite.spriteName = normalSpriteName;

				}else if(!button.isEnabled && sprite.spriteName == normalSpriteName)
				{
						sprite.spriteName = disabledSpriteName;
				}
		}
}
