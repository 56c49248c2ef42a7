/*
 * Drives the app's menus through typed host commands, checking the text that show prints and the
 * prefs values the menus save. HostTest gives each test a new session on its own temporary prefs
 * file. Tests that check saving send quit and then build a new HostSession on the same file, which
 * starts the app again and reads back what was saved. A command that cannot act prints one error
 * line instead of throwing, so tests also assert on that text.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu jobs, played through the host as typed commands and read with show.</summary>
public class MenuTests : HostTest
{
	/// <summary>
	/// A new prefs file opens on the main menu with its five buttons in this order. It creates one
	/// default human player, whose name is stored under playerName followed by the persistent ID
	/// kept in playerPersistentID0.
	/// </summary>
	[Fact]
	public void FirstStartShowsTheMainMenuAndMakesADefaultPlayer()
	{
		string screen = Do("show");

		Assert.Contains("mainMenu_Panel\n  Adventure \"Adventure\"\n  CustomGame \"Custom Game\"\n  Options \"Options\"\n"
			+ "  Achievements \"Achievements\"\n  Help \"Help\"\n", screen);
		Assert.DoesNotContain("areYouSure", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("numHumanPlayersSavedInPrefs"));
		Assert.Equal("John Smith", PlayerPrefs.GetString("playerName" + PlayerPrefs.GetInt("playerPersistentID0")));
	}

	[Fact]
	public void AdventureChoosesAPlayerThenShowsTheLevelGridAndGoesBack()
	{
		// Adventure first opens a chooser that lists only human players, with OK disabled until a
		// player is picked.
		string chooser = Do("click Adventure", "show");
		Assert.Contains("playerNameButton \"John Smith\"", chooser);
		Assert.Contains("choosePlayerMenu_Button_OK \"OK\" [disabled]", chooser);
		Assert.DoesNotContain("AINameButton", chooser);
		Assert.DoesNotContain("  Adventure \"Adventure\"", chooser);

		// A new player has only level 1 open, with no stars; the other 49 of the 50 levels are
		// locked and disabled, and there is no finale button yet.
		string grid = Do("click playerNameButton", "click choosePlayerMenu_Button_OK", "show");
		Assert.DoesNotContain("menuChoosePlayer", grid);
		Assert.Contains("  adventureMenu_LevelButton1 \"1\" sprite:adventure_button_0stars\n", grid);
		Assert.Contains("  adventureMenu_LevelButton2 sprite:adventure_button_locked [disabled]\n", grid);
		Assert.Equal(49, Count(grid, "sprite:adventure_button_locked [disabled]"));
		Assert.DoesNotContain("finaleButton", grid);

		// Back from the level grid returns to the player chooser, not to the main menu.
		string back = Do("click adventureMenu_Button_Back", "show");
		Assert.DoesNotContain("adventureMenu_LevelButton", back);
		Assert.Contains("playerNameButton \"John Smith\"", back);
	}

	[Fact]
	public void PlayersAreMadeEditedAndDeletedAndStaySoAfterARestart()
	{
		// Head Next is clicked twice and Outfit Next once; the preview shows this as face03
		// outfit02, and the prefs later store it as 3 and 2.
		Do("click Adventure", "click choosePlayerMenu_Button_New", "type newPlayer_TextBox_PlayerName Robin",
			"click button_Head_Next", "click button_Head_Next", "click button_Outfit_Next");
		Assert.Contains("playerModelPreview face03 outfit02", Do("show"));
		string added = Do("click newPlayer_Button_OK", "show");
		Assert.Contains("playerNameButton \"Robin\"", added);
		Assert.Contains("playerNameButton \"John Smith\"", added);
		Assert.DoesNotContain("choosePlayerMenu_NewPlayerPanel", added);

		// Edit opens on the selected player's current name.
		string edit = Do("click playerNameButton Robin", "click choosePlayerMenu_Button_Edit", "show");
		Assert.Contains("editPlayer_TextBox_PlayerName \"Robin\"", edit);
		string edited = Do("type editPlayer_TextBox_PlayerName Robin Hood", "click editPlayer_Button_OK", "show");
		Assert.Contains("playerNameButton \"Robin Hood\"", edited);
		// Opening and cancelling a new player must not reset the edit form: editing again still
		// shows the saved name and looks.
		string again = Do("click choosePlayerMenu_Button_New", "click newPlayer_Button_Cancel", "click choosePlayerMenu_Button_Edit", "show");
		Assert.Contains("editPlayer_TextBox_PlayerName \"Robin Hood\"", again);
		Assert.Contains("playerModelPreview face03 outfit02", again);
		Do("click editPlayer_Button_OK");

		// Deleting the default player asks for confirmation first; after OK, only the renamed
		// player is left.
		string sure = Do("click playerNameButton John Smith", "click choosePlayerMenu_Button_Delete", "show");
		Assert.Contains("areYouSure_DeletePlayer_Label \"Are you sure you want to delete this player?\"", sure);
		string deleted = Do("click areYouSure_DeletePlayer_Button_OK", "show");
		Assert.DoesNotContain("John Smith", deleted);
		Assert.Contains("playerNameButton \"Robin Hood\"", deleted);
		// quit ends the session. The new HostSession on the same prefs file is a restart, so what
		// it shows comes only from saved data.
		Do("quit");

		session = new HostSession(prefs);
		string restarted = Do("click Adventure", "show");
		Assert.Contains("playerNameButton \"Robin Hood\"", restarted);
		Assert.DoesNotContain("John Smith", restarted);
		// With the default player deleted, the remaining player holds the first persistent ID
		// slot, and its face and outfit are kept under keys ending in that ID.
		int id = PlayerPrefs.GetInt("playerPersistentID0");
		Assert.Equal(3, PlayerPrefs.GetInt("playerFace" + id));
		Assert.Equal(2, PlayerPrefs.GetInt("playerOutfit" + id));
	}

	[Fact]
	public void TheLastPlayerCannotBeDeleted()
	{
		// With only one player, Delete is shown disabled, and clicking it prints an error instead
		// of deleting.
		string screen = Do("click Adventure", "click playerNameButton", "show");
		Assert.Contains("choosePlayerMenu_Button_Delete \"Delete\" [disabled]", screen);
		Assert.Equal("error: choosePlayerMenu_Button_Delete is disabled\n", Do("click choosePlayerMenu_Button_Delete"));
	}

	[Fact]
	public void CustomGameDropDownsFollowTheChosenGame()
	{
		// The defaults are Highest Score on Archery, 5 turns, 4 arrows and levels 1, 2, 3.
		string start = Do("click CustomGame", "show");
		Assert.Contains("customGameMenu_Dropdown_Game \"Highest Score\" {Highest Score|Around the World|301|Cricket}", start);
		Assert.Contains("customGameMenu_Dropdown_Target \"Archery\" {Archery|Darts}\n", start);
		Assert.Contains("customGameMenu_Dropdown_NumTurns \"5\" {", start);
		Assert.Contains("customGameMenu_Dropdown_Arrows \"4\" {", start);
		Assert.Contains("customGameMenu_Label_ChosenLevels \"1, 2, 3\"", start);

		// Cricket locks the target to Darts and the turns to Unlimited, sets 3 arrows, and shows a
		// note that only the first chosen level is used; selecting on the locked target then
		// prints an error.
		string cricket = Do("select customGameMenu_Dropdown_Game 3", "show");
		Assert.Contains("customGameMenu_Dropdown_Target \"Darts\" {Archery|Darts} [disabled]", cricket);
		Assert.Contains("customGameMenu_Dropdown_NumTurns \"Unlimited\" {Unlimited|1|3|5|7} [disabled]", cricket);
		Assert.Contains("customGameMenu_Dropdown_Arrows \"3\" {", cricket);
		Assert.Contains("customGameMenu_Label_OnlyTheFirstChosenLevel", cricket);
		Assert.StartsWith("error: customGameMenu_Dropdown_Target is disabled", Do("select customGameMenu_Dropdown_Target 0"));

		// Around the World keeps the target locked to Darts but lets the arrows be set, so item 5
		// shows 6.
		string world = Do("select customGameMenu_Dropdown_Game 1", "select customGameMenu_Dropdown_Arrows 5", "show");
		Assert.Contains("customGameMenu_Dropdown_Target \"Darts\" {Archery|Darts} [disabled]", world);
		Assert.Contains("customGameMenu_Dropdown_Arrows \"6\" {", world);
		// The full string with [disabled] must not appear, which means the arrows dropdown stays
		// enabled for this game, unlike the target.
		Assert.DoesNotContain("customGameMenu_Dropdown_Arrows \"6\" {1|2|3|4|5|6|7|8|9|10|11|12|13|14|15} [disabled]", world);

		// Going back to Highest Score frees the target and turns dropdowns, and turns shows 5
		// again instead of Cricket's Unlimited.
		string free = Do("select customGameMenu_Dropdown_Game 0", "select customGameMenu_Dropdown_Target 0", "show");
		Assert.Contains("customGameMenu_Dropdown_Target \"Archery\" {Archery|Darts}\n", free);
		Assert.Contains("customGameMenu_Dropdown_NumTurns \"5\" {Unlimited|1|3|5|7}\n", free);
	}

	[Fact]
	public void CustomGameSlotsTakeAComputerOpponentAndAreRemoved()
	{
		// By default, slot 1 holds the default player and slot 2 the Level 5 Medium computer
		// player.
		string start = Do("click CustomGame", "show");
		Assert.Contains("customGameMenu_Button_PlayerSlot \"John Smith\"", start);
		Assert.Contains("customGameMenu_Button_PlayerSlot \"AI Level 5, Medium\"", start);

		// A new slot is empty and labelled Choose Player; clicking it opens a chooser that lists
		// computer players and hides the slots.
		Assert.Contains("customGameMenu_Button_PlayerSlot \"Choose Player\"", Do("click customGameMenu_Button_AddPlayerSlot", "show"));
		string chooser = Do("click customGameMenu_Button_PlayerSlot Choose Player", "show");
		Assert.Contains("AINameButton \"AI Level 8\"", chooser);
		Assert.DoesNotContain("customGameMenu_Button_PlayerSlot", chooser);

		string chosen = Do("click AINameButton AI Level 8", "click choosePlayerMenu_Button_OK", "show");
		Assert.Contains("customGameMenu_Button_PlayerSlot \"AI Level 8\"", chosen);
		// Filling the third slot saves the count of loaded slots to the prefs straight away.
		Assert.Equal(3, PlayerPrefs.GetInt("numPlayersLoadedIntoPlayerSlots"));

		// The #3 suffix picks the third delete button, leaving two slots.
		string removed = Do("click customGameMenu_Button_DeletePlayerSlot#3", "show");
		Assert.DoesNotContain("AI Level 8", removed);
		Assert.Equal(2, Count(removed, "customGameMenu_Button_PlayerSlot"));

		// The only player left, in the second slot, is deleted: the default player takes that slot.
		Do("click customGameMenu_Button_AddPlayerSlot", "click customGameMenu_Button_AddPlayerSlot",
			"click customGameMenu_Button_PlayerSlot#4", "click choosePlayerMenu_Button_New", "type newPlayer_TextBox_PlayerName Robin",
			"click newPlayer_Button_OK", "click playerNameButton Robin", "click choosePlayerMenu_Button_OK",
			"click customGameMenu_Button_DeletePlayerSlot#1", "click customGameMenu_Button_DeletePlayerSlot#1",
			"click customGameMenu_Button_PlayerSlot#1", "click playerNameButton Robin", "click choosePlayerMenu_Button_Delete",
			"click areYouSure_DeletePlayer_Button_OK", "click choosePlayerMenu_Button_Cancel");
		// After the two deletions at the front, the slots were an empty one followed by the new
		// player's. The empty slot stays first with its own delete button, and only one slot
		// counts as loaded.
		string slots = Do("show");
		Assert.Contains("customGameMenu_Button_PlayerSlot \"Choose Player\"\n      customGameMenu_Button_DeletePlayerSlot\n", slots);
		Assert.Contains("customGameMenu_Button_PlayerSlot \"John Smith\"", slots);
		Assert.DoesNotContain("Robin", slots);
		Assert.Equal(1, PlayerPrefs.GetInt("numPlayersLoadedIntoPlayerSlots"));
	}

	[Fact]
	public void CustomGameLevelsAreAddedRemovedMovedAndTheGameStarts()
	{
		// All 50 levels are listed as available, and the chosen list starts as 1, 2, 3.
		string levels = Do("click CustomGame", "click customGameMenu_Button_Levels", "show");
		Assert.Equal(50, Count(levels, "levelAvailable"));
		Assert.Contains("levelsMenu_Scroll_Chosen\n    levelChosen \"1\"\n    levelChosen \"2\"\n    levelChosen \"3\"\n", levels);

		string details = Do("click levelAvailable 7", "show");
		Assert.Contains("levelsMenu_Label_Level \"7\"", details);
		Assert.Contains("levelsMenu_Label_Distance \"", details);
		// Adding 7 puts it at the end, moving it up puts it above 3, and removing 1 leaves 2, 7,
		// 3, in the order the label then shows.
		Do("click levelsMenu_Button_AddLevel", "click levelChosen 7", "click levelsMenu_Button_MoveLevelUp",
			"click levelChosen 1", "click levelsMenu_Button_RemoveLevel");
		Assert.Contains("levelsMenu_Scroll_Chosen\n    levelChosen \"2\"\n    levelChosen \"7\"\n    levelChosen \"3\"\n", Do("show"));

		string custom = Do("click levelsMenu_Button_OK", "show");
		Assert.Contains("customGameMenu_Label_ChosenLevels \"2, 7, 3\"", custom);
		Assert.DoesNotContain("menuLevels", custom);

		// Start loads Scene1 and records in the prefs a non-adventure game with the default 4
		// arrows per turn.
		Do("click Start");
		Assert.Equal("Scene1", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("isGameAdventure"));
		Assert.Equal(4, PlayerPrefs.GetInt("numArrowsPerTurn"));
	}

	[Fact]
	public void OptionsChangeVolumesAndChoicesAndSaveThem()
	{
		// The defaults are music volume 5, the gyroscope unavailable, touch control, the first
		// crosshair, the fast computer on and fewer cut scenes off.
		string start = Do("click Options", "show");
		Assert.Contains("optionsMenu_Label_MusicVolumeNumber \"5\"", start);
		Assert.Contains("optionsMenu_Checkbox_Gyroscope [unchecked] [disabled]", start);
		Assert.Contains("optionsMenu_Checkbox_Touch [checked]", start);
		Assert.Contains("optionsMenu_Checkbox_Crosshair01 [checked]", start);
		Assert.Contains("optionsMenu_Checkbox_FastAI [checked]", start);
		Assert.Contains("optionsMenu_Checkbox_FewerCutScenes [unchecked]", start);

		// check toggles a box: FastAI goes from checked to saved 0. Checking Crosshair02 unchecks
		// Crosshair01, so the crosshairs act as a single choice.
		string changed = Do("click button_music_volume_plus", "click button_effects_volume_minus",
			"click button_effects_volume_minus", "check optionsMenu_Checkbox_Crosshair02",
			"check optionsMenu_Checkbox_FastAI", "check optionsMenu_Checkbox_FewerCutScenes", "show");
		Assert.Contains("optionsMenu_Label_MusicVolumeNumber \"6\"", changed);
		Assert.Contains("optionsMenu_Label_EffectsVolumeNumber \"3\"", changed);
		Assert.Contains("optionsMenu_Checkbox_Crosshair01 [unchecked]", changed);
		Assert.Contains("optionsMenu_Checkbox_Crosshair02 [checked]", changed);
		// The accelerometer box is disabled, so checking it only prints an error.
		Assert.StartsWith("error: optionsMenu_Checkbox_Accelerometer is disabled", Do("check optionsMenu_Checkbox_Accelerometer"));
		Do("quit");

		// After the restart, the prefs hold the new volumes, crosshair 2, the fast computer off
		// and fewer cut scenes on.
		session = new HostSession(prefs);
		Assert.Equal(6, PlayerPrefs.GetInt("prefsMusicVolume"));
		Assert.Equal(3, PlayerPrefs.GetInt("prefsEffectsVolume"));
		Assert.Equal(2, PlayerPrefs.GetInt("crossHairChosen"));
		Assert.Equal(3, PlayerPrefs.GetInt("controlTypeChosen"));
		Assert.Equal(0, PlayerPrefs.GetInt("isFastAIEnabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("isFewerCutScenesEnabled"));
	}

	[Fact]
	public void DeleteAllRecordsAsksAndStartsAgainFromTheDefaultPlayer()
	{
		// A second human player is made and the fast computer option turned off first, so the
		// reset below has both to undo.
		Do("click Adventure", "click choosePlayerMenu_Button_New", "type newPlayer_TextBox_PlayerName Robin",
			"click newPlayer_Button_OK", "click choosePlayerMenu_Button_Cancel", "click Options",
			"check optionsMenu_Checkbox_FastAI");
		string sure = Do("click optionsMenu_Button_DeleteAllRecords", "show");
		Assert.Contains("areYouSure_DeleteAllRecords_Label \"Are you sure you want to delete all records?\"", sure);
		// Asking deletes nothing yet: both players stay until Yes is clicked.
		Assert.Equal(2, PlayerPrefs.GetInt("numHumanPlayersSavedInPrefs"));

		// Yes resets the records to one default player and the options to their defaults, which is
		// why FastAI shows checked again.
		string done = Do("click areYouSure_DeleteAllRecords_Button_Yes", "show");
		Assert.Contains("confirm_AllRecordsDeleted_Label \"All records were deleted.\"", done);
		Assert.DoesNotContain("areYouSure_DeleteAllRecords", done);
		Assert.Contains("optionsMenu_Checkbox_FastAI [checked]", done);
		Assert.Equal(1, PlayerPrefs.GetInt("numHumanPlayersSavedInPrefs"));

		string players = Do("click confirm_AllRecordsDeleted_Button_OK", "click optionsMenu_Button_OK", "click Adventure", "show");
		Assert.Contains("playerNameButton \"John Smith\"", players);
		Assert.DoesNotContain("Robin", players);
	}

	[Fact]
	public void AchievementsListThePlayersAndTheChosenOnesBadges()
	{
		Do("click Adventure", "click choosePlayerMenu_Button_New", "type newPlayer_TextBox_PlayerName Robin",
			"click newPlayer_Button_OK", "click choosePlayerMenu_Button_Cancel");
		// The first achievement is given to the second player by writing its pref key plus that
		// player's persistent ID with the value 2, which the panel later shows as X2.
		AchievementInfo first = Types.achievementInfoArray[0];
		PlayerPrefs.SetInt(first.prefKey + PlayerPrefs.GetInt("playerPersistentID1"), 2);

		// The list opens on the first player with none complete, and every achievement panel shows
		// the ui_border13 sprite.
		string list = Do("click Achievements", "show");
		Assert.Contains("playerNameButton_Achievements \"John Smith\"", list);
		Assert.Contains("playerNameButton_Achievements \"Robin\"", list);
		Assert.Contains("achievementsMenu_Label_SelectedPlayerName \"John Smith\"", list);
		Assert.Contains("achievementsMenu_Label_NumCompleted \"0 of 31 complete\"", list);
		Assert.Equal(Types.achievementInfoArray.Length, Count(list, "sprite:ui_border13"));

		// Picking the second player shows one achievement complete; its panel switches to
		// ui_border14 and shows its title and multiplier.
		string robin = Do("click playerNameButton_Achievements Robin", "show");
		Assert.Contains("achievementsMenu_Label_SelectedPlayerName \"Robin\"", robin);
		Assert.Contains("achievementsMenu_Label_NumCompleted \"1 of 31 complete\"", robin);
		Assert.Contains("sprite:ui_border14\n      achievementPanel_Title \"" + first.title + "\"\n      achievementPanel_Multiplier \"X2\"", robin);

		Assert.Contains("  Achievements \"Achievements\"", Do("click achievementsMenu_Button_Back", "show"));
	}

	[Fact]
	public void AchievementsListAPlayerMadeAfterTheMenuWasFirstShown()
	{
		// The achievements menu is opened once before the new player exists, so the list shown
		// afterwards must also include the player made since.
		Do("click Achievements", "key Escape", "click Adventure", "click choosePlayerMenu_Button_New",
			"type newPlayer_TextBox_PlayerName Ann Page", "click newPlayer_Button_OK", "key Escape");

		string list = Do("click Achievements", "show");

		Assert.Contains("playerNameButton_Achievements \"Ann Page\"", list);
		Assert.Contains("playerNameButton_Achievements \"John Smith\"", list);
	}

	[Fact]
	public void HelpPagesGoForwardAndBack()
	{
		// Help has two pages: Previous is disabled on the first and Next on the last, and only the
		// current page's label is on screen.
		string first = Do("click Help", "show");
		Assert.Contains("helpMenu_Step01_Label \"Help page 1\"", first);
		Assert.DoesNotContain("Help page 2", first);
		Assert.Contains("helpMenu_Button_Previous \"Previous\" [disabled]", first);

		string second = Do("click helpMenu_Button_Next", "show");
		Assert.Contains("helpMenu_Step02_Label \"Help page 2\"", second);
		Assert.DoesNotContain("Help page 1", second);
		Assert.Contains("helpMenu_Button_Next \"Next\" [disabled]", second);

		Assert.Contains("Help page 1", Do("click helpMenu_Button_Previous", "show"));
		string main = Do("click helpMenu_Button_OK", "show");
		Assert.DoesNotContain("menuHelp", main);
		Assert.Contains("  Help \"Help\"", main);
	}

	/// <summary>
	/// Each main menu button opens a menu whose name appears in show; Escape must close it and
	/// bring that button back.
	/// </summary>
	[Theory]
	[InlineData("Adventure", "menuChoosePlayer")]
	[InlineData("CustomGame", "menuCustomGame")]
	[InlineData("Options", "menuOptions")]
	[InlineData("Achievements", "menuAchievements")]
	[InlineData("Help", "menuHelp")]
	public void TheBackKeyLeavesEachMenu(string button, string menu)
	{
		Assert.Contains(menu, Do("click " + button, "show"));
		string main = Do("key Escape", "show");
		Assert.DoesNotContain(menu, main);
		Assert.Contains("  " + button + " \"", main);
	}

	[Fact]
	public void TheBackKeyOnTheMainMenuAsksBeforeQuitting()
	{
		// The first Escape asks and No closes the question. Then one Escape asks again and a
		// second quits, after which every command prints an error and the prefs file already holds
		// the saved players.
		string asked = Do("key Escape", "show");
		Assert.Contains("areYouSureYouWantToQuitPanel\n  areYouSure_Quit_Label \"Are you sure you want to quit?\"", asked);
		Assert.DoesNotContain("areYouSure", Do("click areYouSure_Quit_Button_No", "show"));

		Do("key Escape", "key Escape");
		Assert.True(session.HasQuit);
		Assert.Equal("error: the app has quit\n", Do("show"));
		Assert.Contains("numHumanPlayersSavedInPrefs", File.ReadAllText(prefs));
	}

	[Fact]
	public void TheBackKeyOnTheMainMenuAsksBeforeQuittingAfterARestartFromAnotherMenu()
	{
		// After quitting while in Options and restarting, the app is back on the main menu, where
		// Escape asks about quitting.
		Do("click Options", "quit");

		session = new HostSession(prefs);

		Assert.Contains("areYouSure_Quit_Label \"Are you sure you want to quit?\"", Do("key Escape", "show"));
	}

	[Fact]
	public void TheBackKeyLeavesOptionsAfterDeleteAllRecords()
	{
		// After the whole delete-all-records flow, Escape must still leave Options for the main
		// menu with no question left open.
		Do("click Options", "click optionsMenu_Button_DeleteAllRecords", "click areYouSure_DeleteAllRecords_Button_Yes",
			"click confirm_AllRecordsDeleted_Button_OK");

		string main = Do("key Escape", "show");

		Assert.DoesNotContain("menuOptions", main);
		Assert.DoesNotContain("areYouSure", main);
		Assert.Contains("  Options \"Options\"", main);
	}

	[Fact]
	public void TheBannerAdLoadsAndShowsAfterTheStart()
	{
		// The ad is missing at the first show but heads the screen text after one second.
		Assert.DoesNotContain("[banner ad]", Do("show"));
		Assert.StartsWith("[banner ad]\n", Do("wait 1", "show"));
	}

	[Fact]
	public void UnknownControlsAndCommandsPrintAnError()
	{
		// Each bad command prints a single error line: a control name not on screen, a known
		// control with another label, a select on something that is not a dropdown, a wait without
		// a number, and an unknown command.
		Assert.Equal("error: no Nothing on the screen\n", Do("click Nothing"));
		Assert.Equal("error: no Adventure \"Play\" on the screen\n", Do("click Adventure Play"));
		Assert.Equal("error: no dfDropdown Adventure on the screen\n", Do("select Adventure 1"));
		Assert.Equal("error: wait takes seconds\n", Do("wait soon"));
		Assert.Equal("error: unknown command jump\n", Do("jump"));
	}
}
