/*
 * Fills the slider's texture with a strip of hues at startup. When the slider moves, it reads the
 * strip back at the slider's position, sends that color to the scene's manager chosen by scene
 * name, and tints the thumb with it.
 */
using UnityEngine;

public class ColorPicker : MonoBehaviour
{
	public int width;
	public int height;
	UITexture texture;
	UISprite thumb;
	
	void Start ()
	{
		thumb = transform.FindChild("Slider/Thumb").GetComponent<UISprite>();
		texture = transform.FindChild("Slider/Texture").GetComponent<UITexture>();
		
		FillSliderWithColors(width, height);
	}
	
	public void FillSliderWithColors(int width, int height)
	{
		Texture2D hueStrip = new Texture2D(width, height);
		float h = 0;
		HSBColor hsbColor = new HSBColor(h, 1, 1, 1);

		for (int x = 0; x < width; x++)
		{
			for (int y = 0; y < height; y++)
			{
				hsbColor = new HSBColor(h, 1, 1, 1);
				hueStrip.SetPixel(x, y, hsbColor.ToColor());
			}
			// Each column x gets hue x/width, so width 4 gives hues 0, 0.25, 0.5 and 0.75, and
			// every row in a column has the same color.
			h += 1.0f / width;
		}
		hueStrip.Apply();
		texture.mainTexture = hueStrip;
	}
	
	public void ChangeColor()
	{
		float value = UIProgressBar.current.value;
		Color color;
		Texture2D hueStrip = (Texture2D)texture.mainTexture;
		// The slider value from 0 to 1 becomes a column in the middle row, scaled by the width
		// field rather than by the argument FillSliderWithColors was given.
		color = hueStrip.GetPixel((int)(value * width), height/2);
		
		if (Application.loadedLevelName == "(04)PonyCreator")
		{
			PonyCreatorManager.instance.OnChangeColor(color);
		}
		else if (Application.loadedLevelName == "(16)MakeoverStudio")
		{
			MakeoverStudioManager.instance.OnChangeColor(color);
		}

		thumb.color = new Color(color.r, color.g, color.b, 0.65f);
	}
}
