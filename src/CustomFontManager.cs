/*
 * Replaces the TrueType font on NGUI labels with one chosen for the current localization language,
 * falling back to defaultFont. With customFont set, the object survives scene loads and refreshes
 * after each load, searching for labels again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomFontManager : MonoBehaviour 
{	
	public static CustomFontManager instance;
	public bool customFont;
	public Font defaultFont;
	public List<string> langKeys;
	public List<Font> langFonts;
	public UILabel[] labels;
	
	private void Awake()
	{
		instance = this;
		if(customFont)
		{
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	private void Start() 
	{
		
	}
	
	private void Update() 
	{
	
	}
	
	private void OnLevelWasLoaded(int level)
	{
		RefreshFont(true);
	}
	
	public void RefreshFont(bool find)
	{
		if(customFont)
		{
			// -1 means the language has no entry, so defaultFont is used.
			int langIndex = -1;
			if(find)
			{
				// Also returns inactive labels. With find false, the labels from the last search
				// or the inspector are reused.
				labels = Resources.FindObjectsOfTypeAll<UILabel>();
			}
			// langKeys and langFonts are parallel lists: a language at index 2 uses langFonts[2].
			if(langKeys.Contains(Localization.language))
			{
				langIndex = langKeys.IndexOf(Localization.language);
			}
			if(labels.Length > 0)
			{
				for(int i = 0; i < labels.Length; i++)
				{
					if(labels[i] != null)
					{
						if(langIndex != -1)
						{
							labels[i].trueTypeFont = langFonts[langIndex];
						}
						else
						{
							labels[i].trueTypeFont = defaultFont;
						}
					}
				}
			}
		}
	}
}
