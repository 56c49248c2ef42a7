/*
 * Drives whole games through the host with text commands, reads the screen back with "show", and
 * checks pausing, resuming, restarting, quitting, the in-game settings and the props that react to
 * arrows. Most tests start from StartCustomGame and aim with Shoot at the fixed angles below. The
 * app-quit tests call "quit", then build a new HostSession over the same prefs file, so that only
 * what the game saved to PlayerPrefs carries over to the next start. The screenshot test moves the
 * working directory for its own run and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Pause, resume, restart and quit in a game, the in-game settings, quitting the app
/// during a game and resuming it on the next start, the props that react to arrows, the
/// screenshot key and the debug console; played through the host and read with show.
/// </summary>
public class PauseResumeTests : HostTest
{
	// Yaw and pitch (degrees) that put a full-draw arrow from the shooter on the face centre of
	// levels 1-3, on the sheep, the canopy and the bird of the homestead (level 1), and on the left
	// half of the hanging sign and on the flag of the town (level 21).
	const float CentrePitch = 6.2464f;
	const float SheepYaw = -17.004f, SheepPitch = -5.421f, CanopyYaw = -21.801f, CanopyPitch = 10.662f;
	const float BirdYaw = -22.068f, BirdPitch = 16.287f;
	const float SignYaw = -17.045f, SignPitch = 5.26f, FlagYaw = -21.823f, FlagPitch = 8.984f;

	/// <summary>From the main menu to the first aim of a custom game (John Smith against the computer), set up by the commands given.</summary>
	void StartCustomGame(params string[] setUp)
	{
		// Everything the commands print is joined and must stay empty, so a setup command that
		// prints anything fails the start before any assertion about the game.
		string printed = Do("click CustomGame");
		foreach (string command in setUp) printed += Do(command);
		// The splash screen's Start button, a tap and a one-second wait bring the game to its
		// first aim with the Draw Bow button showing.
		printed += Do("click Start", "wait 3", "click splashScreen_PreGame_Button_Start", "tap", "wait 1");
		Assert.Equal("", printed);
	}

	static string[] OnlyLevel(string level)
	{
		// Opens the levels menu, adds the given level, then selects and removes chosen entries 1,
		// 2 and 3 before confirming. The tests pass "21" to play the town.
		return new[] { "click customGameMenu_Button_Levels", "click levelAvailable " + level, "click levelsMenu_Button_AddLevel",
			"click levelChosen 1", "click levelsMenu_Button_RemoveLevel", "click levelChosen 2", "click levelsMenu_Button_RemoveLevel",
			"click levelChosen 3", "click levelsMenu_Button_RemoveLevel", "click levelsMenu_Button_OK" };
	}

	static T Find<T>(string name) where T : Component
	{
		// Only active objects match, so a disabled copy with the same name is skipped. First
		// throws when nothing matches, and GetComponent yields null when the object lacks T.
		return Engine.AllGameObjects.First(go => go.name == name && go.activeInHierarchy).GetComponent<T>();
	}

	/// <summary>An animator parameter as the prop's script set it (the Animator stand-in has no GetBool: no game code reads one).</summary>
	static bool Parameter(Animator animator, string name)
	{
		// Reads the private "bools" dictionary by reflection.
		Dictionary<string, bool> bools = (Dictionary<string, bool>)typeof(Animator)
			.GetField("bools", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(animator);
		// A parameter that was never set reads as false, the same as one set to false.
		return bools.TryGetValue(name, out bool value) && value;
	}

	static string Texture(string rendererName)
	{
		// Compares by the texture's name, taken from the first material only.
		return Find<Renderer>(rendererName).materials[0].mainTexture.name;
	}

	[Fact]
	public void ThePauseButtonAndTheBackKeyPauseTheGameAndResumeGoesOn()
	{
		StartCustomGame();

		string paused = Do("click hud_Button_Pause", "show");
		Assert.Contains("pauseMenu\n  pauseMenu_Label_Title \"Paused\"\n  pauseMenu_Button_Resume \"Resume\"\n"
			+ "  pauseMenu_Button_Settings \"Settings\"\n  pauseMenu_Button_Restart \"Restart\"\n  pauseMenu_Button_Quit \"Quit\"\n", paused);
		// Pausing freezes game time at a time scale of 0, and Resume sets it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.DoesNotContain("pauseMenu", Do("click pauseMenu_Button_Resume", "show"));
		Assert.Equal(1f, Time.timeScale);

		// Escape during play opens the pause menu. A second Escape while paused opens the quit
		// confirmation inside it.
		Assert.Contains("pauseMenu_Button_Resume", Do("key Escape", "show"));
		Assert.Contains("  areYouSure_Quit_Panel\n    areYouSure_Quit_Label \"Quit to the menu?\"\n"
			+ "    areYouSure_Quit_Button_No \"No\"\n    areYouSure_Quit_Button_Yes \"Yes\"\n", Do("key Escape", "show"));
		string kept = Do("click areYouSure_Quit_Button_No", "show");
		Assert.DoesNotContain("areYouSure_Quit_Panel", kept);
		Assert.Contains("pauseMenu_Button_Resume", kept);

		Do("click pauseMenu_Button_Resume");
		// The game starts with 4 shots, so the single centre hit leaves a score of 10 and 3 shots.
		Shoot(0f, CentrePitch);
		string scored = Do("wait 3", "tap", "wait 2", "show");
		Assert.Contains("hud_HighestScore_PlayerScore1 \"10\"", scored);
		Assert.Contains("hud_HighestScore_NumShotsLeft \"3\"", scored);
	}

	[Fact]
	public void RestartAfterItsConfirmationStartsTheLevelAgain()
	{
		StartCustomGame();
		Shoot(0f, CentrePitch);
		Assert.Contains("hud_HighestScore_PlayerScore1 \"10\"", Do("wait 3", "tap", "wait 2", "show"));

		Assert.Contains("  areYouSure_Restart_Panel\n    areYouSure_Restart_Label \"Restart the game?\"\n",
			Do("click hud_Button_Pause", "click pauseMenu_Button_Restart", "show"));
		string kept = Do("click areYouSure_Restart_Button_No", "show");
		Assert.DoesNotContain("areYouSure_Restart_Panel", kept);
		// Answering No keeps the score of the level in progress.
		Assert.Contains("hud_HighestScore_PlayerScore1 \"10\"", kept);

		// Yes needs a fresh confirmation because No closed the panel. The game then returns to the
		// pre-game splash of round 1 with every score at 0.
		string again = Do("click pauseMenu_Button_Restart", "click areYouSure_Restart_Button_Yes", "wait 3", "show");
		Assert.DoesNotContain("pauseMenu", again);
		Assert.Contains("splashScreen_PreGame_RoundNumber \"Round 1 of 3\"", again);
		Assert.Contains("splashScreen_PreGame_PlayerName1 \"John Smith\"\n    splashScreen_PreGame_Score1 \"0\"\n", again);
		string play = Do("click splashScreen_PreGame_Button_Start", "tap", "wait 1", "show");
		Assert.Contains("hud_HighestScore_PlayerScore1 \"0\"", play);
		// After the restart the level has its full 4 shots again, rather than the 3 left after the
		// earlier hit.
		Assert.Contains("hud_HighestScore_NumShotsLeft \"4\"", play);
		Assert.Contains("hud_Button_DrawBow \"Draw Bow\"\n", play);
	}

	[Fact]
	public void QuitAfterItsConfirmationGoesBackToTheCustomGameMenu()
	{
		StartCustomGame();
		Do("click hud_Button_Pause", "click pauseMenu_Button_Quit");

		string menu = Do("click areYouSure_Quit_Button_Yes", "wait 2", "show");

		// The game leaves the game scene for the menu scene and opens the custom game menu
		// directly, with the player slot kept and the main menu panel hidden.
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains("menuCustomGame\n", menu);
		Assert.Contains("customGameMenu_Button_PlayerSlot \"John Smith\"", menu);
		Assert.DoesNotContain("mainMenu_Panel", menu);
	}

	[Fact]
	public void TheBackKeyTwiceAndYesLeaveAnAdventureLevelForItsLevelGrid()
	{
		// The first player name button is taken as it stands, then level 1 is opened from the
		// adventure grid.
		Do("click Adventure", "click playerNameButton", "click choosePlayerMenu_Button_OK", "click adventureMenu_LevelButton1", "wait 3");

		string grid = Do("key Escape", "key Escape", "click areYouSure_Quit_Button_Yes", "wait 2", "show");

		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The level grid comes back with level 1 at no stars, because the level was left
		// unfinished.
		Assert.Contains("adventureMenu_LevelButton1 \"1\" sprite:adventure_button_0stars\n", grid);
		Assert.DoesNotContain("mainMenu_Panel", grid);
	}

	[Fact]
	public void TheSettingsInThePauseMenuAreSavedAndUsed()
	{
		StartCustomGame();
		string settings = Do("click hud_Button_Pause", "click pauseMenu_Button_Settings", "show");
		Assert.Contains("settingsPanel_Label_MusicVolumeNumber \"5\"", settings);
		Assert.Contains("settingsPanel_Label_EffectsVolumeNumber \"5\"", settings);
		// A phone without gyroscope or accelerometer: touch is the only control.
		Assert.Contains("pauseMenu_CheckBox_Gyroscope [unchecked] [disabled]", settings);
		Assert.Contains("pauseMenu_CheckBox_Accelerometer [unchecked] [disabled]", settings);
		Assert.Contains("pauseMenu_CheckBox_Touch [checked]", settings);
		Assert.Contains("pauseMenu_CheckBox_Crosshair01 [checked]", settings);

		// Music goes from 5 to 7 with two plus clicks. Checking crosshair 02 unchecks crosshair
		// 01.
		Do("click button_music_volume_plus", "click button_music_volume_plus", "check pauseMenu_CheckBox_Crosshair02");
		// Five minus clicks take the effects from 5 to 0, the bottom of the range.
		for (int i = 0; i < 5; i++) Do("click button_effects_volume_minus");
		string changed = Do("show");
		Assert.Contains("settingsPanel_Label_MusicVolumeNumber \"7\"", changed);
		Assert.Contains("settingsPanel_Label_EffectsVolumeNumber \"0\"", changed);
		Assert.Contains("pauseMenu_CheckBox_Crosshair01 [unchecked]", changed);
		Assert.Contains("pauseMenu_CheckBox_Crosshair02 [checked]", changed);
		// A volume level of 7 plays the music at 7 / 10 = 0.7.
		Assert.Equal(0.7f, Find<AudioSource>("BackgroundMusic").volume, 3);
		Assert.Equal("crossHair02", Texture("CrossHair"));
		// With the effects at 0 the bow is drawn without its creak.
		Do("click pauseMenu_Settings_Button_OK", "click pauseMenu_Button_Resume", "press hud_Button_DrawBow");
		Assert.False(Find<AudioSource>("FirstPerson").isPlaying);
		Do("release", "quit");

		// Starting again over the same prefs file brings the game back, so its objects and the
		// pause menu can be read after the wait.
		session = new HostSession(prefs);
		Do("wait 3");
		// The settings are stored as PlayerPrefs integers: the volume levels as shown, the
		// crosshair by its number (2), and the control type as 3.
		Assert.Equal(7, PlayerPrefs.GetInt("prefsMusicVolume"));
		Assert.Equal(0, PlayerPrefs.GetInt("prefsEffectsVolume"));
		Assert.Equal(2, PlayerPrefs.GetInt("crossHairChosen"));
		Assert.Equal(3, PlayerPrefs.GetInt("controlTypeChosen"));
		Assert.Equal(0.7f, Find<AudioSource>("BackgroundMusic").volume, 3);
		Assert.Equal("crossHair02", Texture("CrossHair"));
		string again = Do("click hud_Button_Pause", "click pauseMenu_Button_Settings", "show");
		Assert.Contains("settingsPanel_Label_MusicVolumeNumber \"7\"", again);
		Assert.Contains("settingsPanel_Label_EffectsVolumeNumber \"0\"", again);
		Assert.Contains("pauseMenu_CheckBox_Crosshair02 [checked]", again);
	}

	[Fact]
	public void QuittingTheAppDuringAGameResumesItOnTheNextStartWithTheSameRoundPlayersAndScores()
	{
		// Dropdown index 1 for turns and index 0 for arrows give a game of one arrow per turn, so
		// the single shot ends round 1.
		StartCustomGame("select customGameMenu_Dropdown_NumTurns 1", "select customGameMenu_Dropdown_Arrows 0");
		Shoot(0f, CentrePitch);
		Assert.Contains("splashScreen_RoundOver_Label \"Round 1 is over.", Do("wait 3", "tap", "wait 6", "show"));
		string before = Do("tap", "wait 4", "show");
		Assert.Contains("splashScreen_PreGame_RoundNumber \"Round 2 of 3\"", before);
		Assert.Contains("splashScreen_PreGame_Score1 \"10\"", before);
		// The computer's score varies from run to run, so it is captured here and compared again
		// after the restart.
		string computerScore = Regex.Match(before, "splashScreen_PreGame_Score2 \"(\\d+)\"").Groups[1].Value;
		Do("quit");

		session = new HostSession(prefs);
		string after = Do("wait 3", "show");

		Assert.Equal("Scene1", Application.loadedLevelName);
		// The whole screen after the restart must match the one before the quit: the same round,
		// names and scores.
		Assert.Equal(before, after);
		string hud = Do("click splashScreen_PreGame_Button_Start", "tap", "wait 1", "show");
		Assert.Contains("hud_CurrentPlayerName \"John Smith\"", hud);
		Assert.Contains("hud_CurrentLevel \"Level: 2\"", hud);
		Assert.Contains("hud_HighestScore_PlayerScore1 \"10\"", hud);
		Assert.Contains("hud_HighestScore_PlayerName2 \"AI Level 5, Medium\"\n      hud_HighestScore_PlayerScore2 \"" + computerScore + "\"", hud);
		// Round 2 starts again with its one arrow.
		Assert.Contains("hud_HighestScore_NumShotsLeft \"1\"", hud);
	}

	[Fact]
	public void AnAdventureQuitDuringATurnResumesAsTheSamePlayerAtTheSameArrow()
	{
		// Robin is created as a new player, chosen, and sent to adventure level 1.
		Do("click Adventure", "click choosePlayerMenu_Button_New", "type newPlayer_TextBox_PlayerName Robin", "click newPlayer_Button_OK",
			"click playerNameButton Robin", "click choosePlayerMenu_Button_OK", "click adventureMenu_LevelButton1", "wait 3",
			"click splashScreen_PreGame_Button_Start", "tap", "wait 1");
		Shoot(0f, CentrePitch);
		string before = Do("wait 3", "tap", "wait 2", "show");
		Assert.Contains("hud_CurrentPlayerName \"Robin\"", before);
		Assert.Contains("hud_HighestScore_PlayerScore1 \"10\"", before);
		Assert.Contains("hud_HighestScore_NumShotsLeft \"2\"", before);
		Do("quit");

		session = new HostSession(prefs);
		string after = Do("wait 3", "show");

		Assert.Equal(before, after);
		// The name is followed from the last adventure player's master list index, to that entry's
		// persistent ID, to the name stored under that ID.
		Assert.Equal("Robin", PlayerPrefs.GetString("playerName" + PlayerPrefs.GetInt("playerPersistentID"
			+ PlayerPrefs.GetInt("lastPlayerMasterListIndexToPlayAdventure"))));
	}

	[Fact]
	public void SheepBleatAndAHitSheepLooksShockedTheCameraFollowsItAndTheShotScoresNothing()
	{
		StartCustomGame();
		SheepController sheep = Find<SheepController>("sheep1");
		// Shot as soon as it bleats: its next bleat comes 2 s or more later, so none turns its face before the look.
		bool bleated = false;
		// Polls for up to 360 frames of 0.03 s, about 10.8 s, until the voice is playing and the
		// face shows the open mouth together.
		for (int frame = 0; frame < 360 && !bleated; frame++)
		{
			Do("wait 0.03");
			bleated = sheep.audioSource_Voice.isPlaying && Texture("sheep1_face") == "face_OpenedMouth";
		}
		Assert.True(bleated);

		Shoot(SheepYaw, SheepPitch);
		string hit = Do("wait 0.5", "show");

		Assert.Equal("face_Shocked", Texture("sheep1_face"));
		Assert.True(sheep.audioSource_Voice.isPlaying);
		Assert.True(sheep.audioSource_HitSound.isPlaying);
		// The hit sheep becomes the parent of the main camera, which is how the camera follows it.
		Assert.Equal("sheep1", Find<Camera>("Main Camera").transform.parent.name);
		Assert.Contains("achievementPanel_Title \"Baaaa that hurt!\"", hit);
		string counted = Do("wait 3", "tap", "wait 2", "show");
		// A bleat's open mouth closes before its sound ends, so the face is looked at once the sheep is quiet.
		for (int frame = 0; frame < 40 && sheep.audioSource_Voice.isPlaying; frame++) Do("wait 0.03");
		Assert.Equal("face_Normal", Texture("sheep1_face"));
		// A sheep hit scores nothing but still spends an arrow: 4 shots become 3.
		Assert.Contains("hud_HighestScore_PlayerScore1 \"0\"", counted);
		Assert.Contains("hud_HighestScore_NumShotsLeft \"3\"", counted);
	}

	[Fact]
	public void ACanopyHitSendsItsBirdFlyingAndTheBirdHitInFlightFalls()
	{
		StartCustomGame();
		Animator bird = Find<Animator>("tree1_bird");

		Shoot(CanopyYaw, CanopyPitch);
		Do("wait 1");
		// Hitting the canopy sets only fly_out on the bird's animator.
		Assert.True(Parameter(bird, "fly_out"));
		Assert.False(Parameter(bird, "hit"));
		Do("wait 2", "tap", "wait 2");
		Shoot(BirdYaw, BirdPitch);
		Do("wait 1");

		// The hit in flight clears fly_out as it sets hit.
		Assert.False(Parameter(bird, "fly_out"));
		Assert.True(Parameter(bird, "hit"));
		// Two arrows were spent, the canopy and the bird, so 2 of 4 shots are left.
		Assert.Contains("hud_HighestScore_NumShotsLeft \"2\"", Do("wait 2", "tap", "wait 2", "show"));
	}

	[Fact]
	public void AfterATargetHitTheMissCutSceneOfAFlagHitNoLongerFollowsTheTarget()
	{
		StartCustomGame(OnlyLevel("21"));
		Transform camera = Find<Camera>("Main Camera").transform;
		Shoot(0f, CentrePitch);
		Do("wait 1");
		// The target hit makes the camera follow by parenting it.
		Assert.NotNull(camera.parent);
		Do("wait 2", "tap", "wait 2");

		Shoot(FlagYaw, FlagPitch);
		Do("wait 1");

		// After the flag hit the camera has no parent, so it no longer follows the earlier target.
		Assert.Null(camera.parent);
	}

	[Fact]
	public void AHangingSignSwingsAndAFlagFlapsWhenHit()
	{
		StartCustomGame(OnlyLevel("21"));
		Animator sign = Find<Animator>("hangingSign1");

		Shoot(SignYaw, SignPitch);
		bool swung = false;
		// The parameter is polled over 30 frames and ORed together, so the test passes as long as
		// it was set on any frame, even if it is cleared later.
		for (int frame = 0; frame < 30; frame++)
		{
			Do("wait 0.03");
			swung |= Parameter(sign, "hit_left");
		}
		Assert.True(swung);
		// The arrow lands on the sign's left half, so only hit_left may be set.
		Assert.False(Parameter(sign, "hit_right"));
		Do("wait 2", "tap", "wait 2");
		Reaction_Flag flag = Find<Reaction_Flag>("special_flag");
		Shoot(FlagYaw, FlagPitch);
		Do("wait 1");

		Assert.True(Parameter(flag.animator, "hit"));
		// A flag that has been hit turns off its box collider.
		Assert.False(flag.GetComponent<BoxCollider>().enabled);
		Assert.Contains("hud_HighestScore_NumShotsLeft \"2\"", Do("wait 2", "tap", "wait 2", "show"));
	}

	[Fact]
	public void TheScreenshotKeyWritesABlankPngBesideTheDataFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		string working = Directory.GetCurrentDirectory();
		Directory.CreateDirectory(Path.Combine(folder, "Data"));
		// The working directory is moved into Data, and the screenshots are expected one folder up
		// from it.
		Directory.SetCurrentDirectory(Path.Combine(folder, "Data"));
		try
		{
			StartCustomGame();
			// The K key prints nothing and writes testscreen-0.png.
			Assert.Equal("", Do("key K"));
			// The second screenshot, taken after Escape opens the pause menu, gets the next index:
			// testscreen-1.png.
			Do("key Escape", "key K");

			byte[] png = File.ReadAllBytes(Path.Combine(folder, "testscreen-0.png"));
			// Only the first eight bytes are compared, against the fixed header bytes given.
			Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8).ToArray());
			Assert.True(File.Exists(Path.Combine(folder, "testscreen-1.png")));
		}
		finally
		{
			// The old working directory is restored before the delete, so the folder being removed
			// is no longer the current one and later tests do not run inside it.
			Directory.SetCurrentDirectory(working);
			Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void TheDebugConsoleListsTheLoggedErrors()
	{
		StartCustomGame();
		Do("key Escape");
		// The error is logged straight from the test, next to the log entry the Escape key
		// produced.
		Debug.LogError("no arrow left in the quiver", null);

		string console = Do("show");
		// Entries are colored by level: white for a log entry, red for an error.
		Assert.Contains("<p style=\"color: white\">\n [Log] : Android back button pressed</p>", console);
		Assert.Contains("<p style=\"color: red\">\n [Error] : no arrow left in the quiver</p>\"", console);
	}
}
