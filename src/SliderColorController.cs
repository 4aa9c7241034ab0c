/*
 * Colors a slider's foreground by its value, from red at empty through yellow at half to green at
 * full.
 */
using UnityEngine;

public class SliderColorController : MonoBehaviour
{
		UISlider slider;
		UISprite foreground;

		void Awake()
		{
				slider = gameObject.GetComponent<UISlider>();
				foreground = transform.FindChild("Foreground").gameObject.GetComponent<UISprite>();
		}

		// Use this for initialization
		void Start()
		{

		}
		
		// Update is called once per frame
		void Update()
		{
				if(foreground != null)
				{
						// The value is cut to tenths: 0.57 gives 5.
						int sliderPart = (int)(slider.value * 10);

						// Red stays full up to 5 and then drops 0.2 a step to 0 at 10. Green rises
						// 0.2 a step to full at 5. At 3 this gives red 1 and green 0.6.
						foreground.color = new Color(Mathf.Clamp((10 - sliderPart) * 0.2f, 0, 1)
				                                 , Mathf.Clamp(1 - Mathf.Clamp(5 - sliderPart, 0, 5) * 0.2f, 0, 1)
				                                 , 0
				                                 , 1);
				}
		}
}
