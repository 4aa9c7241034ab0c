/*
 * Writes three saves straight through DataManager and restarts so the profiles table lists them.
 * It then selects, deletes and adds profiles through the Profiles panel. After each change it
 * checks the table rows by their Name labels and checks the save files on disk. Finally it
 * continues the selected profile into the farm. Rows are addressed by index, so a deletion shifts
 * the later rows up one.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProfilesTests : GameTest
{
	const string Table = "UI/ProfilesPanel/Scroll/Table/";

	[Fact]
	public void SavesAreListedSelectedAndDeleted()
	{
		string[] names = { "Anna", "Beth", "Cleo" };
		Directory.CreateDirectory(Path.Combine(Persistent, "Save"));
		for (int i = 0; i < names.Length; i++)
		{
			// A save as the new-game path leaves it: the file and the pony's avatar folder.
			Pony pony = new Pony();
			pony.name = "Pony" + i;
			pony.hair = i;
			pony.customizedPonyLook = PWUtilities.CreateCustomizedPonyLook(pony);
			GameContainer gc = new GameContainer();
			// D4 pads the index to four digits, so 1 becomes 0001, the prefix the save file names
			// start with.
			gc.gameId = i.ToString("D4");
			gc.info = new GeneralInfo();
			gc.info.profileName = names[i];
			gc.ponies = new[] { pony };
			DataManager.instance.gc = gc;
			DataManager.instance.SaveGame();
			Directory.CreateDirectory(Path.Combine(Persistent, "Avatars", gc.gameId));
		}
		Restart();
		// The table lists the profiles in save-id order.
		Assert.Equal(names, new[] { "0", "1", "2" }.Select(i => Label(Table + i + "/Name")));

		Click("UI/MainMenuPanel/Buttons/ProfilesButton");
		Wait(2);
		Click(Table + "1");
		Click("UI/ProfilesPanel/Buttons/SelectButton");
		Wait(2);
		Assert.Equal("Beth", Label("UI/ProfileNamePanel/TopRight/NameLabel"));
		// Selecting a profile enables the first play button and puts its pony into the menu's
		// character slot.
		Assert.True(MainMenuManager.instance.playButtons[0].isEnabled);
		Assert.NotNull(CharactersManagerMainMenu.instance.characters[0]);

		Click("UI/MainMenuPanel/Buttons/ProfilesButton");
		Wait(2);
		Click(Table + "0/DeleteRoot/DeleteButton");
		Wait(2);
		// After Anna's save is deleted, the two left are numbered from 0000 again, as the
		// file-name checks show.
		Click(Table + "0/DeleteRoot/YesNo/YesButton");
		Wait(2);
		string[] files = Directory.GetFiles(Path.Combine(Persistent, "Save")).Select(Path.GetFileName).OrderBy(f => f).ToArray();
		Assert.Equal(2, files.Length);
		Assert.StartsWith("0000_Save_", files[0]);
		Assert.StartsWith("0001_Save_", files[1]);
		Assert.Equal(new[] { "Beth", "Cleo" }, new[] { "0", "1" }.Select(i => Label(Table + i + "/Name")));

		// Row 1 now holds Cleo, because the rows shifted up.
		Click(Table + "1");
		Click("UI/ProfilesPanel/Buttons/SelectButton");
		Wait(2);
		Assert.Equal("Cleo", Label("UI/ProfileNamePanel/TopRight/NameLabel"));
		// profileIndex indexes the loaded saves, so it must follow the shift too.
		Assert.Equal("Cleo", ProfilesManager.instance.saves[MainMenuManager.instance.profileIndex].info.profileName);
		AssertNoErrors();

		// A new game takes the next id and joins the list.
		Click("UI/MainMenuPanel/Buttons/ProfilesButton");
		Wait(2);
		Click("UI/ProfilesPanel/Buttons/BackButton");
		Wait(2);
		// NewGame("Dot", "Dora") makes a pony Dot under profile Dora, listed third after the
		// restart.
		NewGame("Dot", "Dora");
		Restart();
		Assert.Equal(new[] { "Beth", "Cleo", "Dora" }, new[] { "0", "1", "2" }.Select(i => Label(Table + i + "/Name")));

		// Dora selected, Cleo deleted: Continue loads Dora's save, now the second.
		Click("UI/MainMenuPanel/Buttons/ProfilesButton");
		Wait(2);
		Click(Table + "2");
		Click("UI/ProfilesPanel/Buttons/SelectButton");
		Wait(2);
		Click("UI/MainMenuPanel/Buttons/ProfilesButton");
		Wait(2);
		// Row 1 is Cleo. Deleting her moves the selected Dora from third place to second, and
		// Continue must still load Dora's save.
		Click(Table + "1/DeleteRoot/DeleteButton");
		Wait(2);
		Click(Table + "1/DeleteRoot/YesNo/YesButton");
		Wait(2);
		Click("UI/ProfilesPanel/Buttons/BackButton");
		Wait(2);
		Click("UI/MainMenuPanel/Buttons/PlayButton");
		Wait(2);
		Click("UI/PlayPanel/Buttons/ContinueButton");
		Arrive("FARM");
		Assert.Equal("Dora", DataManager.instance.gc.info.profileName);
		AssertNoErrors();
	}
}
