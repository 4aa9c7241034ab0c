/*
 * Shows one category button as selected. SetActive sets _active only when the given name equals
 * this object's name. Update then applies the change once: it turns the press offset off, holds
 * the button at the pressed x and swaps in the active sprite, or reverses all three.
 */
using UnityEngine;

public class BuildCategoryButtonController : MonoBehaviour {
	public bool _active = false;
	
	private UISprite sprite;
	private UIButtonOffset offset;
	private string activeTexture = "menu_button2";
	private string normalTexture = "menu_button1";
	
	void Awake(){
		offset = GetComponent<UIButtonOffset>();
		sprite = transform.FindChild("Background").GetComponent<UISprite>();
		// Overwrites the field default, so deselecting restores whatever sprite the scene set on
		// Background.
		normalTexture = sprite.spriteName;
	}

	void Start () {
	
	}

	void Update () {
		if(_active){
			// Checking offset.enabled makes each swap run once per change of state rather than
			// every frame.
			if(offset.enabled){
				offset.enabled = false;
				transform.SetLocalX(offset.pressed.x);
				sprite.spriteName = activeTexture;
			}
		}
		else{
			if(!offset.enabled){
				transform.SetLocalX(0);
				offset.enabled = true;
				sprite.spriteName = normalTexture;
			}
		}
	}
	
	public void SetActive(string name){
		if(name == gameObject.name){
			_active = true;
		}
		else{
			_active = false;
		}
	}
}
