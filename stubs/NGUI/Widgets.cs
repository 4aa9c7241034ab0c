// Stand-in for the NGUI UI package: the widgets (UIRect, UIWidget, UILabel, UISprite, UITexture), UIPanel
// and UI2DSpriteAnimation. They keep what the scripts set (text, sprite name, colour, alpha, size);
// nothing is drawn.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[Serializable]
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public override float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
}

public class UILabel : UIWidget
{
	public string text = "";
	public Font trueTypeFont;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
	public bool invert;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : UIRect
{
	public override float alpha { get; set; } = 1f;
}

/// <summary>Plays a sprite animation while enabled; here it only keeps its enabled state.</summary>
public class UI2DSpriteAnimation : MonoBehaviour {}
