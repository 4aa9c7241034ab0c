/*
 * Stores the sprite's starting name in Awake, then switches between that name and the same name
 * plus a fixed suffix whenever IsEnabled is set.
 */
using UnityEngine;

public class DisabledIcon : MonoBehaviour
{
	private string spriteBaseName;
	private bool isEnabled;
	UISprite sprite;
	
	public bool IsEnabled
	{
		get { return isEnabled; }
		set
		{
			isEnabled = value;
			if (value)
			{
				sprite.spriteName = spriteBaseName;
			}
			else
			{
				sprite.spriteName = spriteBaseName + "_szary";
			}
		}
	}
	
	void Awake()
	{
		sprite = GetComponent<UISprite>();
		spriteBaseName = sprite.spriteName;
	}
}
