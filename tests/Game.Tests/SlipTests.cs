/*
 * Each test puts one piece of game code in a state where a small mistake would show, and checks
 * the outcome. Some tests build bare objects and call component methods directly. Others play
 * through a HostSession, each over a new temporary prefs file, and inspect private fields by
 * reflection. Unlike the other test class, sessions here are held in local variables and not
 * shared through a base class.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test fails on one plain slip of the given code and passes with its mend.
/// </summary>
public class SlipTests
{
	static HostSession NewSession()
	{
		// Each session gets its own empty temporary prefs file, so no PlayerPrefs from an earlier
		// test carry over. Some tests call this only for what building the session sets up, and
		// ignore the result.
		return new HostSession(Path.GetTempFileName());
	}

	static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	static T Find<T>() where T : Component
	{
		// Returns the first component of type T on any object, whether the object is active or
		// not, and throws when none exists.
		return Engine.AllGameObjects.Select(go => go.GetComponent<T>()).First(c => c != null);
	}

	/// <summary>From the main menu to the first shot of a custom game set up as the menu stands.</summary>
	static void StartCustomGame(HostSession host, params string[] setUp)
	{
		host.Do("click CustomGame");
		// Every setup command, and then Start, must print nothing.
		foreach (string command in setUp) Assert.Equal("", host.Do(command));
		Assert.Equal("", host.Do("click Start"));
		host.Do("wait 2");
		Assert.Equal("", host.Do("click splashScreen_PreGame_Button_Start"));
		host.Do("wait 2");
		host.Do("tap");
	}

	[Fact]
	public void ADartsTripleFillsItsOwnSlotSoEveryDartsScoreCanBeEarned()
	{
		NewSession();
		AchievementTracker tracker = Add<AchievementTracker>("achievements");
		tracker.spriteIcon_Cover = Add<dfSprite>("cover");
		tracker.spriteIcon_Main = Add<dfSprite>("main");
		tracker.spriteIcon_Top = Add<dfSprite>("top");
		tracker.titleLabel = Add<dfLabel>("title");
		tracker.multiplierLabel = Add<dfLabel>("multiplier");
		tracker.descriptionLabel = Add<dfLabel>("description");
		tracker.panelTween = Add<dfTweenGroup>("panel");
		Player player = new Player();
		player.persistentID = 4242;
		// Every darts score but the triple 20 (slot 61) has been hit already.
		for (int i = 0; i < 61; i++) PlayerPrefs.SetInt(Types.prefs_track_HitScore_Darts_Array[i] + 4242, 1);

		// Per the test's name, a triple 20 should mark slot 61, the last unset one, and complete
		// the every-score achievement.
		tracker.newShotScore(player, 1, 0, 60, 20, false, true, false, false, 3);

		Assert.Equal(1, PlayerPrefs.GetInt(Types.prefs_track_HitScore_Darts_Array[61] + 4242, 0));
		Assert.Equal(1, PlayerPrefs.GetInt(Types.achieve_HitEveryScore_Darts.prefKey + 4242, 0));
		// The achievement panel shows the title of the completed achievement.
		Assert.Equal(Types.achieve_HitEveryScore_Darts.title, tracker.titleLabel.Text);
	}

	[Fact]
	public void ABirdShotInFlightNoLongerFliesOut()
	{
		NewSession();
		GameObject bird = new GameObject("bird");
		Animator animator = bird.AddComponent<Animator>();
		bird.AddComponent<SphereCollider>();
		Reaction_BirdFlying reaction = bird.AddComponent<Reaction_BirdFlying>();
		reaction.StartFlying();

		// Hitting the bird after StartFlying must clear fly_out and set hit.
		reaction.OnCollisionEnter();

		// The Animator stand-in keeps its parameters but has no GetBool (no game code reads one).
		Dictionary<string, bool> bools = (Dictionary<string, bool>)typeof(Animator)
			.GetField("bools", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(animator);
		Assert.False(bools["fly_out"]);
		Assert.True(bools["hit"]);
	}

	[Fact]
	public void AFastComputerPlayersHitsLeaveTheCutSceneCameraAlone()
	{
		HostSession host = NewSession();
		// Only the computer player is left; fast computer turns are on by default.
		StartCustomGame(host, "click customGameMenu_Button_DeletePlayerSlot");
		CameraController cameraController = Find<CameraController>();
		FieldInfo follow = typeof(CameraController).GetField("followTransformWithCutSceneCamera", BindingFlags.Instance | BindingFlags.NonPublic);

		bool followed = false;
		// Runs 150 frames and ORs in the private follow flag, so a single frame of following is
		// enough to fail the test.
		for (int i = 0; i < 150; i++)
		{
			Engine.Frame();
			followed |= (bool)follow.GetValue(cameraController);
		}

		// Player 1's score has moved off 0, which shows the computer did hit the target during
		// those frames.
		Assert.DoesNotContain("hud_HighestScore_PlayerScore1 \"0\"", host.Show());
		Assert.False(followed);
	}

	[Fact]
	public void AResumedAdventureStaysWithThePlayerWhoWasPlaying()
	{
		string prefs = Path.GetTempFileName();
		HostSession host = new HostSession(prefs);
		host.Do("click Adventure");
		host.Do("click choosePlayerMenu_Button_New");
		host.Do("type newPlayer_TextBox_PlayerName Robin");
		host.Do("click newPlayer_Button_OK");
		Assert.Equal("", host.Do("click playerNameButton Robin"));
		Assert.Equal("", host.Do("click choosePlayerMenu_Button_OK"));
		Assert.Equal("", host.Do("click adventureMenu_LevelButton1"));
		host.Do("wait 2");
		host.Do("click splashScreen_PreGame_Button_Start");
		host.Do("wait 2");
		host.Do("tap");
		// The app quits in the middle of Robin's first turn.
		host.Do("quit");

		host = new HostSession(prefs);
		host.Do("wait 2");

		Assert.Contains("hud_CurrentPlayerName \"Robin\"", host.Show());
		int adventurer = PlayerPrefs.GetInt("lastPlayerMasterListIndexToPlayAdventure");
		Assert.Equal("Robin", PlayerPrefs.GetString("playerName" + PlayerPrefs.GetInt("playerPersistentID" + adventurer)));
		// The resumed game puts the same master list entry into slot 0 that the adventure record
		// points to.
		Assert.Equal(adventurer, PlayerPrefs.GetInt("playerMasterListIndexInSlot0"));
	}

	[Fact]
	public void AnArrowStoppedByTheFlagIsScoredAndTheTurnGoesOn()
	{
		HostSession host = NewSession();
		StartCustomGame(host);
		host.Do("wait 2");
		// A flag stands between the bow and the target.
		GameObject flag = new GameObject("special_flag");
		// The flag is a 50 by 50 box, 0.5 deep, placed between the bow and the target so that it
		// stops the arrow.
		flag.transform.position = new Vector3(0f, 3f, -6f);
		flag.AddComponent<BoxCollider>().size = new Vector3(50f, 50f, 0.5f);

		host.Do("press hud_Button_DrawBow");
		host.Do("wait 2");
		host.Do("release");
		host.Do("wait 3");
		Assert.Contains("hud_LargeHitScore \"Miss\"", host.Show());
		host.Do("tap");
		host.Do("wait 2");

		// After the miss and a tap the Draw Bow button returns, so the turn goes on rather than
		// stalling.
		Assert.Contains("hud_Button_DrawBow \"Draw Bow\"\n", host.Show());
	}

	[Fact]
	public void ACustomGameLastsTheTurnsChosenAndTheMenuShowsThemAgain()
	{
		HostSession host = NewSession();
		host.Do("click CustomGame");
		// Dropdown index 2 means 3 turns, as the dropdown, the splash screen and the HUD all show.
		Assert.Equal("", host.Do("select customGameMenu_Dropdown_NumTurns 2"));
		Assert.Contains("customGameMenu_Dropdown_NumTurns \"3\"", host.Show());

		Assert.Equal("", host.Do("click Start"));
		host.Do("wait 2");
		Assert.Contains("splashScreen_PreGame_NumTurns \"3\"", host.Show());
		host.Do("click splashScreen_PreGame_Button_Start");
		host.Do("wait 2");
		host.Do("tap");
		host.Do("wait 2");
		Assert.Contains("hud_HighestScore_NumTurnsLeft \"3\"", host.Show());

		host.Do("click hud_Button_Pause");
		host.Do("click pauseMenu_Button_Quit");
		Assert.Equal("", host.Do("click areYouSure_Quit_Button_Yes"));
		host.Do("wait 2");
		// After quitting to the menu, the dropdown still shows the 3 turns that were chosen.
		Assert.Contains("customGameMenu_Dropdown_NumTurns \"3\"", host.Show());
	}
}
