using UnityEngine;

/// <summary>
/// Talking with other ponies: the dialog window, its categories and lines, the two bubbles with
/// their emoticons, and (outside the farm) the congratulations window of a wedding or a birth.
/// </summary>
public static partial class Levels
{
	/// <summary>The dialog's categories, in the order friendship unlocks them, and their lines.</summary>
	static readonly string[][] DialogLines = {
		new[] { "Compliment", "Joke", "Gossip", "TOPIC_MONEY", "TOPIC_CHILDREN", "TOPIC_HOUSE", "TOPIC_FAMILY", "TOPIC_PONIES",
			"TOPIC_WEATHER", "TOPIC_WORK", "TOPIC_ENTERTAINMENT", "TOPIC_LOOKS", "TOPIC_LATEST_TRENDS", "TOPIC_HOBBIES" },
		new[] { "Comfort", "Apologize", "Pat", "Offense" },
		new[] { "PlayWithBall", "Fireworks", "GivePresent" },
		new[] { "Propose" },
	};
	static readonly string[] DialogCategories = { "0_Talk", "1_Feelings", "2_Fun", "3_Love" };

	static partial void LocationDialogs(string name)
	{
		DialogManager dialog = Add<DialogManager>("UI/DialogManager");
		// The window grows in while the HUD slides away.
		dialog.panel = Add<UIPanel>("UI/Dialog");
		Tween<TweenScale>("UI/Dialog", dialog, "OnTweenScaleFinished");
		dialog.gameInterface = Obj("UI/Hud");
		Tween<TweenPosition>("UI/Hud", null, null);
		// A first meeting offers only Talk; Close leaves at any time. The buttons the code turns off
		// and on carry their colliders, as a scene's do (an NGUI button is off through its collider).
		dialog.firstContact = Obj("UI/Dialog/FirstContact");
		Button("UI/Dialog/FirstContact/TalkButton", dialog, "Talk");
		Add<BoxCollider>("UI/Dialog/FirstContact/TalkButton");
		Button("UI/Dialog/CloseButton", dialog, "HideInterface");
		dialog.dialogButtons = Obj("UI/Dialog/Categories");
		dialog.categoryButtons = new UIButton[DialogCategories.Length];
		dialog.categoryIcons = new DisabledIcon[DialogCategories.Length];
		dialog.dialogContent = Obj("UI/Dialog/Content");
		dialog.contentScrollView = Add<UIScrollView>("UI/Dialog/Content/Scroll");
		dialog.contentScrollView.movement = UIScrollView.Movement.Vertical;
		dialog.categoryContent = new GameObject[DialogCategories.Length];
		for (int i = 0; i < DialogCategories.Length; i++)
		{
			string category = "UI/Dialog/Categories/" + DialogCategories[i];
			dialog.categoryButtons[i] = Button(category, dialog, "CategoryChanged");
			Add<BoxCollider>(category);
			Add<UISprite>(category).spriteName = "fasttrravel_icon";
			Add<UISprite>(category + "/Icon").spriteName = "dialog_icon" + i;
			dialog.categoryIcons[i] = Add<DisabledIcon>(category + "/Icon");
			dialog.categoryContent[i] = Obj("UI/Dialog/Content/Scroll/" + i);
			foreach (string line in DialogLines[i])
			{
				Button("UI/Dialog/Content/Scroll/" + i + "/" + i + "-" + line, dialog, "DialogButtonPressed");
				Add<UILabel>("UI/Dialog/Content/Scroll/" + i + "/" + i + "-" + line + "/Label").text = line;
			}
			dialog.categoryContent[i].SetActive(false);
		}
		dialog.presentButton = Add<UIButton>("UI/Dialog/Content/Scroll/2/2-GivePresent");
		Add<BoxCollider>("UI/Dialog/Content/Scroll/2/2-GivePresent");
		dialog.upDownArrows = Obj("UI/Dialog/Arrows");
		Button("UI/Dialog/Arrows/Up", dialog, "MoveContentUp");
		Button("UI/Dialog/Arrows/Down", dialog, "MoveContentDown");
		dialog.firstContact.SetActive(false);
		dialog.dialogButtons.SetActive(false);
		dialog.dialogContent.SetActive(false);
		dialog.upDownArrows.SetActive(false);
		// "+n" rises over the window and goes.
		dialog.messageLabel = Add<UILabel>("UI/Dialog/Message");
		dialog.msgFloatingPrefab = Obj("Prefabs/DialogMessage");
		Add<UILabel>("Prefabs/DialogMessage");
		Tween<TweenPosition>("Prefabs/DialogMessage", null, null).enabled = true;
		Obj("Prefabs").SetActive(false);

		// A bubble over each pony: the player's and the other's, with their emoticons.
		dialog.ponyDialogBubble = Bubble("DialogBubbles/Pony");
		dialog.ponyDialogBubble.mainPony = true;
		dialog.ponyAIDialogBubble = Bubble("DialogBubbles/PonyAI");

		if (name != PWGlobal.Location["FARM"])
		{
			// A wedding or a birth: the exit goes home, a birth once the child has a name.
			CongratulationsManager congratulations = Add<CongratulationsManager>("UI/CongratulationsManager");
			congratulations.panel = Add<UIPanel>("UI/Congratulations");
			congratulations.marriedContent = Obj("UI/Congratulations/Married");
			congratulations.childContent = Obj("UI/Congratulations/Child");
			congratulations.nameInput = Add<UIInput>("UI/Congratulations/Child/NameInput");
			EventDelegate.Add(congratulations.nameInput.onChange, new EventDelegate(congratulations, "OnChildNameChange"));
			congratulations.exitButton = Button("UI/Congratulations/ExitButton", congratulations, "LoadFarm");
			Add<BoxCollider>("UI/Congratulations/ExitButton");
			Add<UISprite>("UI/Congratulations/ExitButton/Icon").spriteName = "icon_ok";
			congratulations.exitButtonIcon = Add<DisabledIcon>("UI/Congratulations/ExitButton/Icon");
			congratulations.marriedContent.SetActive(false);
			congratulations.childContent.SetActive(false);
			congratulations.panel.gameObject.SetActive(false);
			// A new pony takes the place of one who married, with the new game's colours.
			PonyAIGenerator generator = Add<PonyAIGenerator>("PonyAIGenerator");
			generator.furColors = new[] { new Color(1f, 0.8f, 0.9f), new Color(0.8f, 0.9f, 1f), new Color(1f, 1f, 0.8f) };
			generator.hairColors = new[] { Color.red, Color.blue, Color.yellow };
			generator.tailColors = new[] { Color.magenta, Color.green, Color.cyan };
			generator.glassesColors = new[] { Color.black, Color.white };
		}
	}

	static DialogBubbleController Bubble(string path)
	{
		DialogBubbleController bubble = Add<DialogBubbleController>(path);
		Add<Animation>(path);
		EmotController emot = bubble.emotController = Add<EmotController>(path + "/Emot");
		Add<MeshRenderer>(path + "/Emot").enabled = false;
		// The reactions (DialogManager's emoticon numbers 0 to 11), the talking mouth, the present
		// and the toys 20 to 39.
		emot.emots = Textures(12);
		emot.emotsTalk = Textures(3);
		emot.emotPresent = new Texture2D(2, 2);
		emot.toys = Textures(20);
		return bubble;
	}
}
