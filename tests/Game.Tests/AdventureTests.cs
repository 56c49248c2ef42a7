/*
 * Plays the adventure mode end to end by sending typed commands to the host through Do and
 * checking the text that show prints, along with PlayerPrefs keys and a few game objects found by
 * name. The helpers chain together: OpenLevel reaches the pre-game screen, StartPlaying hands over
 * the bow, Shoot fires one arrow at a fixed aim, and PlayLevelOne or PlayUntilGameOver play on to
 * the game-over screen. Purchases are driven in two steps: clicking a power-up leaves the store
 * unpaid, and BuyForTest then completes the item through Unibiller.CompletePurchaseForTest.
 * Per-player progress is checked under keys that end in the persistent ID. The waits between
 * commands give transitions and turns time to finish before a screen is read.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The adventure jobs, played through the host as typed commands and read with show.</summary>
public class AdventureTests : HostTest
{
	/// <summary>Mouse-Y aims, moved ten times while the bow is drawn: the bull, the bull once gravity is bought, the ground.</summary>
	const string Bull = "1", BullWithoutGravity = "0.25", Ground = "-3";

	/// <summary>
	/// Hides the base Do, so that output containing error: from any command batch fails the test at
	/// the step that printed it.
	/// </summary>
	new string Do(params string[] commands)
	{
		string printed = base.Do(commands);
		Assert.DoesNotContain("error:", printed);
		return printed;
	}

	/// <summary>
	/// The value is the suffix of the per-player keys read in the tests, such as
	/// adventureHighestScore_1_ followed by it. A missing key gives 0.
	/// </summary>
	static int PersistentID()
	{
		return PlayerPrefs.GetInt("playerPersistentID0");
	}

	void NewPlayer(string name)
	{
		// Expects the choose-player menu to be open. Afterwards a playerNameButton exists for the
		// new name.
		Do("click choosePlayerMenu_Button_New", "type newPlayer_TextBox_PlayerName " + name, "click newPlayer_Button_OK");
	}

	/// <summary>From the main menu: Adventure, the player, then the level's button; returns the pre-game screen.</summary>
	string OpenLevel(int level, string player = "John Smith")
	{
		Do("click Adventure");
		// Only this name is created on the way. Any other player, John Smith by default, is
		// expected to exist already.
		if (player == "easy_cheat_player") NewPlayer(player);
		return Do("click playerNameButton " + player, "click choosePlayerMenu_Button_OK",
			"click adventureMenu_LevelButton" + level, "wait 3", "show");
	}

	/// <summary>Start on the pre-game screen, then the tap that hands the bow to the first player.</summary>
	string StartPlaying()
	{
		Do("click splashScreen_PreGame_Button_Start");
		return Do("show", "tap", "wait 2");
	}

	/// <summary>Draws, aims up by ten equal mouse steps and lets go; returns the screen with the hit, then taps on.</summary>
	string Shoot(string aim)
	{
		Do("press hud_Button_DrawBow", "wait 2");
		// Each move raises the aim by the given amount, so the ten moves add up to 10 units for
		// Bull, 2.5 for BullWithoutGravity and -30 for Ground.
		for (int i = 0; i < 10; i++) Do("move 0 " + aim);
		// The wait lets the arrow land before the screen with its score is read. The following tap
		// then clears that screen.
		string hit = Do("release", "wait 4", "show");
		Do("tap", "wait 2");
		return hit;
	}

	/// <summary>Three arrows of the human's turn, the tap to the computer's turn, and its end: the game-over screen.</summary>
	string PlayLevelOne(string aim)
	{
		// Three arrows match the 3 shots that the level-one HUD shows. The closing wait 5 covers
		// the computer's turn.
		for (int i = 0; i < 3; i++) Shoot(aim);
		return Do("tap", "wait 5", "show");
	}

	string PlayUntilGameOver(string aim)
	{
		// Each of the 500 rounds either shoots or taps. The trailing newline after "Draw Bow"
		// means the match fails when the button line ends in a flag such as [disabled], so only an
		// enabled button triggers a shot.
		for (int step = 0; step < 500; step++)
		{
			string screen = Do("show");
			if (screen.Contains("splashScreen_GameOver_WhoWins")) return screen;
			if (screen.Contains("hud_Button_DrawBow \"Draw Bow\"\n")) Shoot(aim);
			else Do("tap", "wait 1");
		}
		throw new Exception("the game did not end");
	}

	/// <summary>Tries a power-up (the store answers unpaid), then completes it as the store would after a payment.</summary>
	void BuyForTest(string button, int item)
	{
		Do("click " + button);
		// Item indexes, as the tests use them: 0 Remove Gravity, 1 Remove Wind, 2 Remove Barriers,
		// 3 Slow Motion, 4 Two Extra Arrows, 5 Keep Playing. The short wait lets the completed
		// purchase show on screen.
		Unibiller.CompletePurchaseForTest(Unibiller.AllPurchasableItems[item]);
		Do("wait 0.1");
	}

	static T Find<T>(string name) where T : Component
	{
		// First throws when no object has the name, so a missing object fails the test right here.
		return Engine.AllGameObjects.First(go => go.name == name).GetComponent<T>();
	}

	[Fact]
	public void LevelOnePlaysFromThePreGameScreenToTheStarsEarned()
	{
		string preGame = OpenLevel(1);
		Assert.Contains("splashScreen_PreGame_LevelName \"Level 1\"", preGame);
		Assert.Contains("splashScreen_PreGame_GameName \"Highest Score\"", preGame);
		Assert.Contains("splashScreen_PreGame_PlayerName1 \"John Smith\"", preGame);
		Assert.Contains("splashScreen_PreGame_PlayerName2 \"AI Level 1, Easy\"", preGame);
		Assert.Contains("splashScreen_PreGame_Button_Start \"Start\"", preGame);

		Assert.Contains("splashScreen_BeforePlayerShoots_PlayerName \"First Player:\nJohn Smith\"", StartPlaying());
		string hud = Do("show");
		Assert.Contains("hud_CurrentLevel \"Level: 1\"", hud);
		Assert.Contains("hud_HighScore \"High Score: 0\"", hud);
		Assert.Contains("hud_StarBar_Filled sprite:star-bar-filled fill:0.00", hud);
		// Before any shot the bar is empty and all three stars are empty.
		Assert.Equal(3, Count(hud, "sprite:star_empty01"));

		string hit = Shoot(Bull);
		Assert.Contains("hud_LargeHitScore \"10\"", hit);
		Assert.Contains("hud_HighestScore_PlayerScore1 \"10\"", hit);
		// One bullseye of 10 fills the bar to 0.83 and two stars. Three bullseyes make the 30 that
		// the game-over screen shows with three stars.
		Assert.Contains("hud_StarBar_Filled sprite:star-bar-filled fill:0.83", hit);
		Assert.Equal(2, Count(hit, "sprite:star_filled01"));

		Shoot(Bull);
		Shoot(Bull);
		// The same ending as PlayLevelOne, written out here because the first hit's screen is
		// asserted on its own.
		string over = Do("tap", "wait 5", "show");
		Assert.Contains("splashScreen_GameOver_WhoWins \"John Smith Wins!\"", over);
		Assert.Contains("splashScreen_PreGame_Score1 \"30\"", over);
		Assert.Equal(3, Count(over, "sprite:star_filled_01_150"));
		Assert.Contains("splashScreen_GameOver_Button_AdventureWin_Continue \"Continue\"", over);
	}

	[Fact]
	public void AWinSavesTheStarsAndRecordAndOpensTheNextLevelInTheGrid()
	{
		OpenLevel(1);
		StartPlaying();
		Assert.Contains("John Smith Wins!", PlayLevelOne(Bull));
		// Star rating and record are stored per level and per player: level 1 here, so both keys
		// end in _1_ followed by the ID.
		Assert.Equal(3, PlayerPrefs.GetInt("adventureLevelStarRating_1_" + PersistentID()));
		Assert.Equal(30, PlayerPrefs.GetInt("adventureHighestScore_1_" + PersistentID()));

		string grid = Do("click splashScreen_GameOver_Button_AdventureWin_Back", "wait 2", "show");
		Assert.Contains("adventureMenu_LevelButton1 \"1\" sprite:adventure_button_3stars\n", grid);
		Assert.Contains("adventureMenu_LevelButton2 \"2\" sprite:adventure_button_0stars\n", grid);
		// Levels 1 and 2 are open, so 48 of the 50 level buttons stay locked.
		Assert.Equal(48, Count(grid, "sprite:adventure_button_locked [disabled]"));

		Do("click adventureMenu_LevelButton1", "wait 3");
		StartPlaying();
		// The record of 30 carries into the next play of the level.
		Assert.Contains("hud_HighScore \"High Score: 30\"", Do("show"));
	}

	[Fact]
	public void ReplayPlaysTheSameLevelAgainAndContinueTheNextOne()
	{
		OpenLevel(1);
		StartPlaying();
		PlayLevelOne(Bull);

		string replay = Do("click splashScreen_GameOver_Button_AdventureWin_Replay", "wait 3", "show");
		Assert.Contains("splashScreen_PreGame_LevelName \"Level 1\"", replay);
		// The replay's score starts again at 0 while the saved record of 30 remains, as checked
		// after StartPlaying.
		Assert.Contains("splashScreen_PreGame_Score1 \"0\"", replay);
		Assert.DoesNotContain("splashScreen_GameOver", replay);
		StartPlaying();
		Assert.Contains("hud_HighScore \"High Score: 30\"", Do("show"));
		Assert.Contains("John Smith Wins!", PlayLevelOne(Bull));

		string next = Do("click splashScreen_GameOver_Button_AdventureWin_Continue", "wait 3", "show");
		Assert.Contains("splashScreen_PreGame_LevelName \"Level 2\"", next);
		// Level 2 gives 5 arrows per turn, against the 3 of level 1.
		Assert.Contains("splashScreen_PreGame_ArrowsPerTurn \"5\"", next);
		Assert.DoesNotContain("splashScreen_GameOver", next);
		StartPlaying();
		Assert.Contains("hud_CurrentLevel \"Level: 2\"", Do("show"));
	}

	[Fact]
	public void ALossShowsTheLoseButtonsAndEndGameGoesBackToTheGrid()
	{
		OpenLevel(1);
		StartPlaying();
		// Shooting at the ground scores nothing, so the human loses. No stars are shown and the
		// lose buttons replace the win buttons.
		string over = PlayLevelOne(Ground);
		Assert.DoesNotContain("John Smith Wins!", over);
		Assert.DoesNotContain("splashScreen_GameOver_Stars", over);
		Assert.Contains("splashScreen_GameOver_Button_AdventureLose_EndGame \"End Game\"", over);
		Assert.Contains("splashScreen_GameOver_Button_AdventureLose_KeepPlaying \"Keep Playing\"", over);
		Assert.DoesNotContain("AdventureWin_Continue", over);

		string endGame = Do("click splashScreen_GameOver_Button_AdventureLose_EndGame", "show");
		// The indentation in show's output places Back and Replay under the AdventureEndGame
		// group, in that order.
		Assert.Contains("splashScreen_GameOver_Buttons_AdventureEndGame\n    splashScreen_GameOver_Button_AdventureWin_Back \"Back\"\n"
			+ "    splashScreen_GameOver_Button_AdventureWin_Replay \"Replay\"\n", endGame);
		Assert.DoesNotContain("KeepPlaying", endGame);

		string grid = Do("click splashScreen_GameOver_Button_AdventureWin_Back", "wait 2", "show");
		Assert.Contains("adventureMenu_LevelButton1 \"1\" sprite:adventure_button_0stars\n", grid);
		Assert.Contains("adventureMenu_LevelButton2 sprite:adventure_button_locked [disabled]\n", grid);
		// A loss leaves level 2 locked and writes no star rating for it.
		Assert.False(PlayerPrefs.HasKey("adventureLevelStarRating_2_" + PersistentID()));
	}

	[Fact]
	public void TheCheatPlayersFinaleButtonPlaysTheFinaleAndATapGoesBackToTheMainMenu()
	{
		Do("click Adventure");
		NewPlayer("easy_cheat_player");
		// For this player the grid shows all 50 levels unlocked, plus a Finale button.
		string grid = Do("click playerNameButton easy_cheat_player", "click choosePlayerMenu_Button_OK", "show");
		Assert.Contains("finaleButton \"Finale\"", grid);
		Assert.Contains("adventureMenu_LevelButton50 \"50\" sprite:adventure_button_0stars", grid);
		Assert.DoesNotContain("adventure_button_locked", grid);

		string finale = Do("click finaleButton", "wait 3", "show");
		Assert.Contains("finalePanel\n  finalePanel_Title \"Congratulations!\"\n  finalePanel_PlayerName \"easy_cheat_player\"\n", finale);
		Assert.DoesNotContain("hud_Button_DrawBow", finale);
		// Besides the panel's text, the finale's sequencer must actually be playing.
		Assert.True(Find<JaltaVan.USSequencer>("sequenceFinale").IsPlaying);

		Assert.Contains("mainMenu_Panel\n  Adventure \"Adventure\"", Do("tap", "wait 3", "show"));
	}

	[Fact]
	public void WinningLevelFiftyContinuesToTheFinale()
	{
		// Four power-ups are bought; Slow Motion is left out.
		OpenLevel(50, "easy_cheat_player");
		Do("click splashScreen_PreGame_Button_GetPowerUps");
		BuyForTest("button_GetPowerUps_RemoveGravity", 0);
		BuyForTest("button_GetPowerUps_RemoveWind", 1);
		BuyForTest("button_GetPowerUps_RemoveBarriers", 2);
		BuyForTest("button_GetPowerUps_TwoExtraArrowsPerTurn", 4);
		Do("click button_GetPowerUps_Back");
		StartPlaying();

		// With gravity removed the lower aim, 2.5 units over ten moves, reaches the bull.
		string over = PlayUntilGameOver(BullWithoutGravity);
		Assert.Contains("splashScreen_GameOver_WhoWins \"easy_cheat_player Wins!\"", over);
		Assert.Contains("splashScreen_PreGame_Score1 \"480\"", over);

		string finale = Do("click splashScreen_GameOver_Button_AdventureWin_Continue", "wait 3", "show");
		Assert.Contains("finalePanel_PlayerName \"easy_cheat_player\"", finale);
		Assert.DoesNotContain("splashScreen_GameOver", finale);
		Assert.True(Find<JaltaVan.USSequencer>("sequenceFinale").IsPlaying);
		Assert.Contains("mainMenu_Panel", Do("tap", "wait 3", "show"));
	}

	[Fact]
	public void PurchasesGetReadyAndAreAnsweredUnpaidChangingNothing()
	{
		string atReady = null;
		Action<UnibillState> ready = state =>
		{
			// Records the button's text and enabled state at the moment the biller reports ready.
			dfButton button = Find<dfButton>("splashScreen_PreGame_Button_GetPowerUps");
			atReady = button.Text + (button.IsEnabled ? "" : " [disabled]");
		};
		// The handler is removed right after OpenLevel, so this static event does not keep calling
		// it later.
		Unibiller.onBillerReady += ready;
		string preGame = OpenLevel(1);
		Unibiller.onBillerReady -= ready;
		// At the ready event the button still reads Connecting... and is disabled. The pre-game
		// screen read afterwards shows it enabled as Get PowerUps!.
		Assert.Equal("Connecting... [disabled]", atReady);
		Assert.Contains("splashScreen_PreGame_Button_GetPowerUps \"Get PowerUps!\"\n", preGame);

		string offer = Do("click splashScreen_PreGame_Button_GetPowerUps", "show");
		Assert.Contains("button_GetPowerUps_RemoveGravity \"Remove Gravity\"\n", offer);
		Assert.Contains("button_GetPowerUps_RemoveWind \"Remove Wind\" [disabled]", offer);
		string unpaid = Do("click button_GetPowerUps_RemoveGravity", "click button_GetPowerUps_TwoExtraArrowsPerTurn", "show");
		// Identical screens before and after the clicks show that the unpaid attempts changed
		// nothing.
		Assert.Equal(offer, unpaid);
		Assert.Equal(0, PlayerPrefs.GetInt("prefsPowerUpRemoveGravity"));
		Assert.Equal(0, PlayerPrefs.GetInt("prefsPowerUpTwoExtraArrowsPerTurn"));

		Do("click button_GetPowerUps_Back");
		StartPlaying();
		// Without the extra arrows, level 1 keeps its 3 shots.
		Assert.Contains("hud_HighestScore_NumShotsLeft \"3\"", Do("show"));
		string over = PlayLevelOne(Ground);
		string keepPlaying = Do("click splashScreen_GameOver_Button_AdventureLose_KeepPlaying", "show");
		Assert.Contains("label_KeepPlayingDescription \"Buy two bonus shots, your opponents get none.\"", keepPlaying);
		// The unpaid Buy leaves the Keep Playing screen exactly as it was.
		Assert.Equal(keepPlaying, Do("click button_KeepPlaying_Buy", "wait 2", "show"));
		Assert.Contains("splashScreen_GameOver_Button_AdventureLose_KeepPlaying \"Keep Playing\"\n", over);
	}

	[Fact]
	public void APurchaseCompletesOnlyTheItemBoughtNotOneTriedInAnEarlierLevel()
	{
		OpenLevel(1, "easy_cheat_player");
		// Remove Gravity is tried and left unpaid on level 1. The player then quits to the grid,
		// opens level 2 and opens the power-up offer again.
		Do("click splashScreen_PreGame_Button_GetPowerUps", "click button_GetPowerUps_RemoveGravity", "click button_GetPowerUps_Back",
			"key Escape", "click pauseMenu_Button_Quit", "click areYouSure_Quit_Button_Yes", "wait 3",
			"click adventureMenu_LevelButton2", "wait 3", "click splashScreen_PreGame_Button_GetPowerUps");
		BuyForTest("button_GetPowerUps_TwoExtraArrowsPerTurn", 4);

		string offer = Do("show");
		// Completing item 4 marks only Two Extra Arrows as bought. The Remove Gravity attempt from
		// level 1 stays unbought, both on screen and in PlayerPrefs.
		Assert.Contains("button_GetPowerUps_TwoExtraArrowsPerTurn \"Two Extra Arrows\" [disabled]", offer);
		Assert.Contains("button_GetPowerUps_RemoveGravity \"Remove Gravity\"\n", offer);
		Assert.Equal(0, PlayerPrefs.GetInt("prefsPowerUpRemoveGravity"));
	}

	[Fact]
	public void PowerUpsCompletedByATestTakeEffectOnTheHumansShots()
	{
		OpenLevel(50, "easy_cheat_player");
		Do("click splashScreen_PreGame_Button_GetPowerUps");
		BuyForTest("button_GetPowerUps_RemoveGravity", 0);
		BuyForTest("button_GetPowerUps_RemoveWind", 1);
		BuyForTest("button_GetPowerUps_RemoveBarriers", 2);
		BuyForTest("button_GetPowerUps_SlowMotion", 3);
		BuyForTest("button_GetPowerUps_TwoExtraArrowsPerTurn", 4);
		string bought = Do("show");
		Assert.Contains("button_GetPowerUps_RemoveGravity \"Remove Gravity\" [disabled]", bought);
		Assert.Contains("button_GetPowerUps_RemoveWind \"Remove Wind\" [disabled]", bought);
		Assert.Contains("button_GetPowerUps_RemoveBarriers \"Remove Barriers\" [disabled]", bought);
		Assert.Contains("button_GetPowerUps_SlowMotion \"Slow Motion\" [disabled]", bought);
		Assert.Contains("button_GetPowerUps_TwoExtraArrowsPerTurn \"Two Extra Arrows\" [disabled]", bought);

		Do("click button_GetPowerUps_Back");
		StartPlaying();
		string hud = Do("show");
		Assert.Contains("hud_HighestScore_NumShotsLeft \"12\"", hud);
		Assert.Contains("hud_Label_Wind \"Wind: ", hud);
		Assert.False(Find<Transform>("allBarriers").gameObject.activeSelf);
		// Slow Motion divides each animator's speed by 3: 0.6 becomes 0.2 and 1 becomes 0.333,
		// compared to three decimal places.
		Assert.Equal(0.6f / 3f, Find<Animator>("target_moves1_medium").speed, 3);
		Assert.Equal(1f / 3f, Find<Animator>("plank_moves1a").speed, 3);

		Do("press hud_Button_DrawBow", "wait 2", "release", "wait 0.3");
		// 0.3 s after release the arrow is the object tagged inFlight.
		Rigidbody arrow = Engine.AllGameObjects.First(go => go.tag == "inFlight").GetComponent<Rigidbody>();
		Assert.False(arrow.useGravity);
		// The test expects x and y velocity of exactly zero: the bow is drawn and released with no
		// mouse move, and gravity and wind are bought away.
		Assert.Equal(0f, arrow.velocity.x);
		Assert.Equal(0f, arrow.velocity.y);

		// A restart, like a quit, gives the power-ups up.
		string restarted = Do("wait 4", "click hud_Button_Pause", "click pauseMenu_Button_Restart", "click areYouSure_Restart_Button_Yes",
			"wait 3", "click splashScreen_PreGame_Button_GetPowerUps", "show");
		// After the restart the Slow Motion button is enabled again and its key reads 0.
		Assert.Contains("button_GetPowerUps_SlowMotion \"Slow Motion\"\n", restarted);
		Assert.Equal(0, PlayerPrefs.GetInt("prefsPowerUpSlowMotion"));
	}

	[Fact]
	public void KeepPlayingCompletedByATestResumesTheLevel()
	{
		OpenLevel(1);
		StartPlaying();
		PlayLevelOne(Ground);
		Do("click splashScreen_GameOver_Button_AdventureLose_KeepPlaying", "click button_KeepPlaying_Buy");
		// Item 5 is Keep Playing. Completing it resumes the lost level.
		Unibiller.CompletePurchaseForTest(Unibiller.AllPurchasableItems[5]);

		string resumed = Do("wait 1", "show");
		Assert.DoesNotContain("splashScreen_GameOver", resumed);
		Assert.Contains("splashScreen_BeforePlayerShoots_PlayerName \"Next Player:\nJohn Smith\"", Do("tap", "wait 1", "show"));
		string turn = Do("tap", "wait 2", "show");
		// The two bonus shots of the Keep Playing offer.
		Assert.Contains("hud_HighestScore_NumShotsLeft \"2\"", turn);
		Assert.Contains("hud_Button_DrawBow \"Draw Bow\"\n", turn);

		Shoot(Bull);
		Shoot(Bull);
		// Two bullseyes after resuming turn the loss into a win, and the level's three stars are
		// saved.
		Assert.Contains("splashScreen_GameOver_WhoWins \"John Smith Wins!\"", Do("wait 3", "show"));
		Assert.Equal(3, PlayerPrefs.GetInt("adventureLevelStarRating_1_" + PersistentID()));
	}

	[Fact]
	public void AchievementsAreEarnedInPlayKeptPerPlayerAndShownInTheirMenu()
	{
		OpenLevel(1);
		StartPlaying();
		string hit = Shoot(Bull);
		Assert.Contains("achievementPanel_Title \"The first of many\"", hit);
		Assert.Contains("achievementPanel_Description \"First bullseye in archery!\"", hit);
		// The achievement is stored under the player's persistent ID, which is why Robin below has
		// none.
		Assert.Equal(1, PlayerPrefs.GetInt("achieve_FirstBullseye_Archery_" + PersistentID()));

		Do("key Escape", "click pauseMenu_Button_Quit", "click areYouSure_Quit_Button_Yes", "wait 3",
			"click adventureMenu_Button_Back");
		NewPlayer("Robin");
		// Cancel leaves the new player Robin saved and returns to the menu where Achievements is
		// clicked.
		Do("click choosePlayerMenu_Button_Cancel");

		string john = Do("click Achievements", "wait 2", "show");
		Assert.Contains("achievementsMenu_Label_SelectedPlayerName \"John Smith\"", john);
		Assert.Contains("achievementsMenu_Label_NumCompleted \"1 of 31 complete\"", john);
		Assert.Contains("achievementPanel(Clone) sprite:ui_border14\n      achievementPanel_Title \"The first of many\"", john);

		string robin = Do("click playerNameButton_Achievements Robin", "show");
		Assert.Contains("achievementsMenu_Label_SelectedPlayerName \"Robin\"", robin);
		Assert.Contains("achievementsMenu_Label_NumCompleted \"0 of 31 complete\"", robin);
		// Robin's list has no panel with the border sprite that John's completed achievement
		// shows.
		Assert.DoesNotContain("sprite:ui_border14", robin);
	}
}
