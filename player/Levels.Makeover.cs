using UnityEngine;

/// <summary>The makeover studio.</summary>
public static partial class Levels
{
	/// <summary>
	/// The saved active pony on its stand, turned by dragging, and one window: which look to
	/// change, its colour and its part options, the two reset buttons, the price of the changes,
	/// the money, OK and Cancel.
	/// </summary>
	static void BuildMakeoverStudio()
	{
		MainCamera();
		Add<SceneFadeInOut>("SceneFadeInOut");
		Add<DataManager>("DataManager");

		MakeoverStudioManager studio = Add<MakeoverStudioManager>("MakeoverStudioManager");
		studio.loadingParticles = Add<ParticleEmitter>("LoadingParticles");
		studio.loadIndicator = Obj("UI/LoadIndicator");
		studio.firstPanel = Obj("UI/FirstPanel");

		// Which look to change: the fur colour's tab is the one open at start.
		foreach (string option in new[] { "furColor", "hairColor", "tailColor", "blanketType", "tattooType", "glassesType" })
		{
			Toggle("UI/FirstPanel/Options/" + option, studio, "OnChangeGeneralOption", 21);
		}
		studio.furColorToggle = Add<UIToggle>("UI/FirstPanel/Options/furColor");
		studio.windowBackground = Obj("UI/FirstPanel/Window");
		Add<UISprite>("UI/FirstPanel/Window");
		Tween<TweenHeight>("UI/FirstPanel/Window", null, null);
		// A column a degree of hue: the saved colour taken up again by its tab's slider stays
		// within the 0.02 the price's colour compare allows, so a tab only looked at costs nothing.
		studio.colorPicker = ColorPickerAt("UI/FirstPanel/ColorPicker", 360);

		// The part options, named by index as the code finds and parses them: hairs 0-4 for a
		// mare and 5-9 for a stallion, tails 0-4, and blankets, tattoos and glasses -1 (none) to 4.
		studio.options = Obj("UI/FirstPanel/Parts");
		Tween<TweenScale>("UI/FirstPanel/Parts", null, null);
		Tween<TweenPosition>("UI/FirstPanel/Parts", null, null);
		studio.hairsRoot = OptionsRoot("UI/FirstPanel/Parts/Hairs", studio, 0, 10, 22);
		studio.femaleHairs = new GameObject[5];
		studio.maleHairs = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			studio.femaleHairs[i] = Obj("UI/FirstPanel/Parts/Hairs/" + i);
			studio.maleHairs[i] = Obj("UI/FirstPanel/Parts/Hairs/" + (i + 5));
		}
		studio.tailsRoot = OptionsRoot("UI/FirstPanel/Parts/Tails", studio, 0, 5, 23);
		studio.blanketsRoot = OptionsRoot("UI/FirstPanel/Parts/Blankets", studio, -1, PartOptions, 24);
		studio.tattoosRoot = OptionsRoot("UI/FirstPanel/Parts/Tattoos", studio, -1, PartOptions, 25);
		studio.glassesRoot = OptionsRoot("UI/FirstPanel/Parts/Glasses", studio, -1, PartOptions, 26);
		studio.resertButtonRoot = Obj("UI/FirstPanel/Reset");
		Button("UI/FirstPanel/Reset/ColorButton", studio, "ResertColor");
		Button("UI/FirstPanel/Reset/DetailButton", studio, "ResertDetail");

		// The price of the changes, the money there is, OK (off while the money is short) and Cancel.
		studio.moneyLabel = Add<UILabel>("UI/FirstPanel/Cost/MoneyLabel");
		Add<UILabel>("UI/FirstPanel/Money");
		Add<MoneyLabel>("UI/FirstPanel/Money");
		studio.okButton = Button("UI/FirstPanel/Buttons/OkButton", studio, "OkButtonClick");
		Button("UI/FirstPanel/Buttons/CancelButton", studio, "CancelButtonClick");

		MakeoverPonyRotator rotator = Add<MakeoverPonyRotator>("MakeoverPonyRotator");
		rotator.cursors = new[] { new Texture2D(2, 2), new Texture2D(2, 2), new Texture2D(2, 2) };
	}
}
