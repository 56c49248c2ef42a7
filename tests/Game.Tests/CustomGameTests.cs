/*
 * Plays custom games of all four kinds against a computer opponent by typing host commands, and
 * checks the screen text that show prints. StartGame sets up the custom game menu and asserts that
 * every step printed nothing. FirstTurn then gets past the pre-game screens. After that, Shoot,
 * Miss or PlayTo play the turns; PlayTo keeps calling show until a wanted text appears. Each test
 * gets a new session on its own temporary prefs file from HostTest, so the menu commands in
 * StartGame run on a freshly started app.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The game jobs of a custom game against a computer opponent, for Highest Score (archery) and
/// Around the World, 301 and Cricket (darts), played through the host and read with show.
/// </summary>
public class CustomGameTests : HostTest
{
	// The aims (degrees of yaw and pitch) that put a full-draw arrow from the shooter on a point of
	// the face 14 m ahead on levels 1-3: the centre, 0.3 of the radius up (darts 20) and 0.3 of the
	// radius towards 1 (72 degrees).
	const float CentrePitch = 6.2464f, Up03Pitch = 7.4672f, One03Pitch = 7.4075f, One03Yaw = 0.3794f;

	/// <summary>Sets up and starts a custom game: game 0-3 (301 on darts), arrows per turn unless Cricket, levels and opponent if given.</summary>
	void StartGame(int game, int arrows, string opponent = null, bool fastComputer = true, params string[] levels)
	{
		// All printed output is gathered into printed and asserted empty at the end, so an error
		// line from a missing or disabled control fails the setup instead of starting a game with
		// other settings.
		string printed = Do("wait 1");
		// The fast computer option starts checked (see the options menu test), so checking it here
		// turns it off.
		if (!fastComputer) printed += Do("click Options", "check optionsMenu_Checkbox_FastAI", "click optionsMenu_Button_OK");
		// Game indexes 0-3 follow the dropdown order Highest Score, Around the World, 301,
		// Cricket.
		printed += Do("click CustomGame", "select customGameMenu_Dropdown_Game " + game);
		// Only Highest Score sets a turn count here: item 1 of {Unlimited|1|3|5|7} is one turn,
		// which is why the pre-game screen shows 1 and the turns-left label reads 1 after the
		// first arrow.
		if (game == 0) printed += Do("select customGameMenu_Dropdown_NumTurns 1");
		// Item 1 of the target dropdown is Darts, which makes game 2 the darts 301 game; Around
		// the World and Cricket lock the target to Darts on their own.
		if (game == 2) printed += Do("select customGameMenu_Dropdown_Target 1");
		// Arrow items count from 1, so item arrows - 1 gives that many arrows per turn (item 5
		// shows "6" in the menu test); Cricket keeps its own 3.
		if (game != 3) printed += Do("select customGameMenu_Dropdown_Arrows " + (arrows - 1));
		// The opponent replaces what is in player slot 2, which is the Level 5 Medium computer
		// player by default; null keeps it.
		if (opponent != null)
			printed += Do("click customGameMenu_Button_PlayerSlot#2", "click AINameButton " + opponent, "click choosePlayerMenu_Button_OK");
		// Given levels replace the default chosen list 1, 2, 3 completely: each default level is
		// removed first, then the given ones are added in order.
		if (levels.Length > 0)
		{
			printed += Do("click customGameMenu_Button_Levels");
			foreach (string level in new[] { "1", "2", "3" }) printed += Do("click levelChosen " + level, "click levelsMenu_Button_RemoveLevel");
			foreach (string level in levels) printed += Do("click levelAvailable " + level, "click levelsMenu_Button_AddLevel");
			printed += Do("click levelsMenu_Button_OK");
		}
		printed += Do("click Start", "wait 3");
		Assert.Equal("", printed);
	}

	/// <summary>From the pre-game screen to the first player's aim.</summary>
	void FirstTurn()
	{
		// Start closes the pre-game screen and the tap closes the who-shoots-first screen, the
		// same steps the first theory checks one at a time, after which the human can draw.
		Assert.Equal("", Do("click splashScreen_PreGame_Button_Start", "tap", "wait 1"));
	}

	/// <summary>A short tug: the arrow drops to the ground a few metres ahead.</summary>
	string Miss()
	{
		// The bow is released after a tenth of a second, well short of a full draw, so the shot
		// scores Miss; tests use it to let turns pass with no score.
		return Do("press hud_Button_DrawBow", "wait 0.1", "release");
	}

	static bool HumansTurn(string screen)
	{
		// The closing quote must be followed directly by a newline, so a Draw Bow line ending in
		// [disabled] (an arrow in flight) does not match; any splash screen also means it is not
		// yet time to shoot.
		return screen.Contains("hud_Button_DrawBow \"Draw Bow\"\n") && !screen.Contains("splashScreen_");
	}

	/// <summary>
	/// Plays on (the human shooting as given, tapping where the screen asks for it, else waiting: a blind tap can skip a
	/// screen that is just appearing) until the screen shows the text; returns the screen once it has faded in.
	/// </summary>
	string PlayTo(string text, Func<string> humanShot)
	{
		// The loop stops after 600 rounds, so a game that never shows the text fails with the
		// exception below instead of hanging.
		for (int step = 0; step < 600; step++)
		{
			string screen = Do("show");
			// The text is checked before anything else, so a screen that shows it is never tapped
			// or clicked past.
			if (screen.Contains(text)) return Do("wait 1", "show");
			// humanShot must print nothing; an error from a shot fails the test straight away.
			if (HumansTurn(screen)) Assert.Equal("", humanShot());
			else if (screen.Contains("splashScreen_PreGame_Button_Start")) Do("click splashScreen_PreGame_Button_Start");
			else if (screen.Contains(" \"Tap to continue\"\n")) Do("tap");
			else Do("wait 0.5");
		}
		throw new Exception("never showed " + text);
	}

	/// <summary>
	/// Each case starts with 2 arrows and the default opponent. Turns show 1 only for Highest
	/// Score, which StartGame sets to one turn. Cricket shows 3 arrows although 2 were asked for,
	/// because its arrows dropdown is never set.
	/// </summary>
	[Theory]
	[InlineData(0, "Highest Score", "1", "2")]
	[InlineData(1, "Around The World", "Unlimited", "2")]
	[InlineData(2, "301", "Unlimited", "2")]
	[InlineData(3, "Cricket", "Unlimited", "3")]
	public void PreGameShowsGameTurnsAndArrowsThenStartGivesTheFirstPlayerTheBow(int game, string name, string turns, string arrows)
	{
		StartGame(game, 2);
		string preGame = Do("show");
		// Because the expected text includes newlines, the level name and then the game name must
		// sit directly under the pre-game panel line.
		Assert.Contains("splashScreen_PreGame\n  splashScreen_PreGame_LevelName \"Level 1\"\n  splashScreen_PreGame_GameName \"" + name + "\"\n", preGame);
		Assert.Contains("  splashScreen_PreGame_NumTurns \"" + turns + "\"\n", preGame);
		Assert.Contains("  splashScreen_PreGame_ArrowsPerTurn \"" + arrows + "\"\n", preGame);
		Assert.Contains("    splashScreen_PreGame_PlayerName1 \"John Smith\"\n", preGame);
		Assert.Contains("    splashScreen_PreGame_PlayerName2 \"AI Level 5, Medium\"\n", preGame);
		Assert.Contains("  splashScreen_PreGame_Button_Start \"Start\"\n", preGame);
		Assert.DoesNotContain("hud_Button_DrawBow", preGame);

		// Start replaces the pre-game panel with the who-shoots-first screen, which names the
		// human as first player.
		string whoseTurn = Do("click splashScreen_PreGame_Button_Start", "show");
		Assert.Contains("splashScreen_BeforePlayerShoots_PlayerName \"First Player:\nJohn Smith\"", whoseTurn);
		Assert.DoesNotContain("splashScreen_PreGame", whoseTurn);

		string aiming = Do("tap", "wait 1", "show");
		Assert.Contains("    hud_CurrentPlayerName \"John Smith\"\n", aiming);
		Assert.Contains("    hud_GameName \"" + name + "\"\n", aiming);
		Assert.Contains("    hud_Button_DrawBow \"Draw Bow\"\n", aiming);
		Assert.DoesNotContain("splashScreen_", aiming);
	}

	/// <summary>
	/// Each case aims with the class constants. The centre scores 10 in Highest Score. In Around
	/// the World the aim lands in 1 and the score label then reads 2. In 301 the aim lands in 20
	/// and scores 20, and in Cricket the same hit gives the 20 row one slash mark.
	/// </summary>
	[Theory]
	[InlineData(0, 0f, CentrePitch, "10", "hud_HighestScore_PlayerScore1 \"10\"")]
	[InlineData(1, One03Yaw, One03Pitch, "1", "hud_HighestScore_PlayerScore1 \"2\"")]
	[InlineData(2, 0f, Up03Pitch, "20", "hud_HighestScore_PlayerScore1 \"20\"")]
	[InlineData(3, 0f, Up03Pitch, "20", "hud_Cricket_p1_20 sprite:cricket_slash1_c")]
	public void AnAimedArrowIsScoredWhereItLandsAndAMissScoresNothing(int game, float yaw, float pitch, string hit, string scored)
	{
		StartGame(game, 2);
		FirstTurn();
		string arrowsLeft = game == 3 ? "2" : "1";

		// The screen is read 0.2 s after release while the arrow is still flying, so the bow
		// button shows as disabled.
		string flying = Shoot(yaw, pitch) + Do("wait 0.2", "show");
		Assert.Contains("hud_Button_DrawBow \"Draw Bow\" [disabled]\n", flying);
		string landed = Do("wait 3", "show");
		Assert.Contains("  hud_LargeHitScore \"" + hit + "\"\n", landed);
		Assert.Contains(scored, landed);
		// Shots left is checked for every game but Cricket. Turns left is checked only for Highest
		// Score, which was set to one turn; its count drops from 1 to 0 over the two arrows.
		if (game != 3) Assert.Contains("hud_HighestScore_NumShotsLeft \"" + arrowsLeft + "\"\n", landed);
		if (game == 0) Assert.Contains("hud_HighestScore_NumTurnsLeft \"1\"\n", landed);

		// With no upward pitch, the full-draw arrow falls short of a face that needs about 6.2 to
		// 7.5 degrees, so it scores Miss and the score from the first arrow stays unchanged.
		string missed = Do("wait 3") + Shoot(0f, 0f) + Do("wait 4", "show");
		Assert.Contains("  hud_LargeHitScore \"Miss\"\n", missed);
		Assert.Contains(scored, missed);
		if (game != 3) Assert.Contains("hud_HighestScore_NumShotsLeft \"0\"\n", missed);
		if (game == 0) Assert.Contains("hud_HighestScore_NumTurnsLeft \"0\"\n", missed);
	}

	/// <summary>
	/// Every game is played with one arrow per turn, with the computer set to fast or slow. The
	/// human misses each arrow (three in Cricket, which keeps its 3 arrows), which hands the turn
	/// to the computer.
	/// </summary>
	[Theory]
	[InlineData(0, true)]
	[InlineData(0, false)]
	[InlineData(1, true)]
	[InlineData(1, false)]
	[InlineData(2, true)]
	[InlineData(2, false)]
	[InlineData(3, true)]
	[InlineData(3, false)]
	public void TheComputerOpponentTakesItsTurnSlowlyOrFast(int game, bool fast)
	{
		StartGame(game, 1, null, fast);
		FirstTurn();
		// Six seconds after each miss let the arrow land and the next arrow or turn change appear
		// before the next press.
		for (int arrow = 0; arrow < (game == 3 ? 3 : 1); arrow++) Assert.Equal("", Miss() + Do("wait 6"));
		Assert.Contains("splashScreen_BeforePlayerShoots_PlayerName \"Next Player:\nAI Level 5, Medium\"", Do("show"));

		string after = Do("tap", "wait 3", "show");
		// After the computer's turn, Highest Score (set to one turn) ends round 1; the other games
		// hand the bow back to the human.
		string next = game == 0 ? "splashScreen_RoundOver_Label \"Round 1 is over." : "\"Next Player:\nJohn Smith\"";
		Assert.DoesNotContain("hud_Button_DrawBow \"Draw Bow\"\n", after);
		// When fast, the whole computer turn ends within the tap and three seconds. When slow, the
		// computer is still the current player at that point and gets 20 more seconds for
		// Cricket's three arrows, 6 for one arrow otherwise.
		if (fast)
		{
			Assert.Contains(next, after);
			return;
		}
		Assert.Contains("    hud_CurrentPlayerName \"AI Level 5, Medium\"\n", after);
		Assert.DoesNotContain(next, after);
		Assert.Contains(next, Do("wait " + (game == 3 ? 20 : 6), "show"));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void WindOnAMovingTargetLevelWithPlanksIsShownAndPushesTheArrow(int game)
	{
		// Once Start has loaded level 50 on its own, the prefs record that the level moves and has
		// barriers.
		StartGame(game, 2, null, true, "50");
		Assert.Equal(1, PlayerPrefs.GetInt("prefsAdventureLevelUsesMotion"));
		Assert.Equal(1, PlayerPrefs.GetInt("prefsAdventureLevelUsesBarriers"));
		FirstTurn();
		float wind = PlayerPrefs.GetFloat("windVector3X");
		// The wind may blow either way but must be about 10 in size; the tests below use its
		// signed value.
		Assert.InRange(Math.Abs(wind), 9f, 11f);
		string screen = Do("show");
		// The HUD shows the wind's size to one decimal; the invariant culture keeps a full stop as
		// the decimal point on any test machine.
		Assert.Contains(FormattableString.Invariant($"  hud_Label_Wind \"Wind: {Math.Abs(wind):#.0} MPH\"\n"), screen);
		Assert.Contains("  hud_Sprite_Wind sprite:", screen);

		// Level 50 puts the face 39 m ahead; at full draw the flight takes about 0.87 s.
		const float pitch = 7.1346f, flight = 0.8736f, distance = 39f;
		string straight = Shoot(0f, pitch) + Do("wait 4", "show");
		Assert.Contains("  hud_LargeHitScore \"Miss\"\n", straight);
		// The drift is 0.5 * wind * t * (t + one frame), and the yaw is the angle whose tangent is
		// drift over the 39 m, negated to turn into the wind. For example, with wind 10 and a 0.02
		// s frame: 0.5 * 10 * 0.8736 * 0.8936 / 39 ≈ 0.100, so the yaw is about -5.7 degrees.
		float upWind = -Mathf.Atan(0.5f * wind * flight * (flight + Engine.FrameSeconds) / distance) * Mathf.Rad2Deg;
		string allowed = Do("wait 3") + Shoot(upWind, pitch) + Do("wait 4", "show");
		Assert.Contains("  hud_LargeHitScore \"", allowed);
		// Any score other than Miss passes; the aim only needs to bring the arrow onto the face.
		Assert.DoesNotContain("  hud_LargeHitScore \"Miss\"\n", allowed);
	}

	/// <summary>
	/// Highest Score plays two one-turn rounds on levels 1 and 2 against the easiest computer
	/// player, and three centre arrows a round win it for the human. In the darts games the human
	/// only misses against the Perfect player, so the computer wins.
	/// </summary>
	[Theory]
	[InlineData(0, "AI Level 1, Easy", "John Smith Wins!")]
	[InlineData(1, "AI Level 11, Perfect", "AI Level 11, Perfect Wins!")]
	[InlineData(2, "AI Level 11, Perfect", "AI Level 11, Perfect Wins!")]
	[InlineData(3, "AI Level 11, Perfect", "AI Level 11, Perfect Wins!")]
	public void RoundsAndGameEndWithTheWinnerThenReplayStartsAgainAndBackLeaves(int game, string opponent, string winner)
	{
		StartGame(game, 3, opponent, true, game == 0 ? new[] { "1", "2" } : new string[0]);
		// The human shot is either a centre hit followed by five seconds for it to score, or a
		// miss followed by one second; PlayTo calls it whenever the human may draw.
		Func<string> shot = game == 0 ? () => Shoot(0f, CentrePitch) + Do("wait 5") : () => Miss() + Do("wait 1");
		if (game == 0)
		{
			Assert.Contains("splashScreen_RoundOver_Label \"Round 1 is over.\n", PlayTo("splashScreen_RoundOver", shot));
			string round2 = Do("tap", "wait 3", "show");
			Assert.Contains("  splashScreen_PreGame_RoundNumber \"Round 2 of 2\"\n", round2);
			// Three centre arrows of 10 each in round 1 give the human a score of 30 going into
			// round 2.
			Assert.Contains("    splashScreen_PreGame_Score1 \"30\"\n", round2);
		}

		string over = PlayTo("splashScreen_GameOver_WhoWins", shot);
		// The custom game-over panel names the winner and has only the custom Back and Replay
		// buttons, none of the adventure ones.
		Assert.Contains("splashScreen_GameOver\n  splashScreen_GameOver_Title \"Game Over\"\n  splashScreen_GameOver_WhoWins \"" + winner + "\"\n", over);
		Assert.Contains("  splashScreen_GameOver_Buttons_Custom\n    splashScreen_GameOver_Button_Custom_Back \"Back\"\n"
			+ "    splashScreen_GameOver_Button_Custom_Replay \"Replay\"\n", over);
		Assert.DoesNotContain("Buttons_Adventure", over);

		// Replay goes straight to the pre-game screen of the same setup, with the Highest Score
		// total back at 0.
		string replay = Do("click splashScreen_GameOver_Button_Custom_Replay", "wait 2", "show");
		Assert.DoesNotContain("splashScreen_GameOver", replay);
		Assert.Contains("  splashScreen_PreGame_Button_Start \"Start\"\n", replay);
		if (game == 0) Assert.Contains("    splashScreen_PreGame_Score1 \"0\"\n", replay);

		// The replayed game is played to the end with the same shots and must give the same
		// winner; Back then returns to the custom game menu with no splash screen left.
		Assert.Contains(winner, PlayTo("splashScreen_GameOver_WhoWins", shot));
		string back = Do("click splashScreen_GameOver_Button_Custom_Back", "wait 2", "show");
		Assert.Contains("menuCustomGame\n", back);
		Assert.Contains("  Start \"Start\"\n", back);
		Assert.DoesNotContain("splashScreen_", back);
	}
}
