/*
 * Checks the score keeper in two ways. Four tests drive a HostSession with click, select, wait and
 * tap commands through a whole custom game and then match text on the final screen. The other
 * tests build a ScoreKeeper through StartGame. StartGame resets Engine, clears Message.Broadcast,
 * points PlayerPrefs at a fresh temp file and writes the game settings before it creates the
 * players. Throw feeds one arrow: first the optional ring message, then SetNewShotScore, then
 * ReadyForNextShot. Each Message_SetLevelState sent after setup is recorded in states, and
 * Save/Load round-trip objects through BinaryFormatter and Base64.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

/// <summary>
/// ScoreKeeper: one custom game of each type played through the host, the perfect computer player
/// against a medium one; then the rules' edges, driven on the score keeper the way the level rules
/// call it: SetNewShotScore when an arrow lands (after ArcheryTarget's "hitDouble"/"hitTriple"),
/// ReadyForNextShot when the score cut-scene ends. The level states it sends are recorded.
/// </summary>
public class ScoreKeeperTests
{
	const int Human = 0;
	const string PerfectWins = "splashScreen_GameOver_WhoWins \"AI Level 11, Perfect Wins!\"";
	/// <summary>
	/// Filled by the Broadcast handler that StartGame adds. xUnit makes a new instance for each
	/// test, so every test starts with an empty list.
	/// </summary>
	readonly List<int> states = new List<int>();
	/// <summary>
	/// Written to the "isGameAdventure" pref by StartGame, so the adventure tests set it to 1
	/// before they call StartGame.
	/// </summary>
	int isGameAdventure = 0;

	static void Do(HostSession host, string command)
	{
		// Any host reply that contains "error" fails the test at the command that caused it.
		Assert.DoesNotContain("error", host.Do(command));
	}

	/// <summary>
	/// Sets up a custom game with the perfect computer player in John Smith's slot, starts it and
	/// taps the first player's splash away; the rest plays itself.
	/// </summary>
	static HostSession PlayCustomGame(params string[] setUp)
	{
		// Each game gets its own fresh temp file, so no state is carried over from another test.
		HostSession host = new HostSession(Path.GetTempFileName());
		Do(host, "click CustomGame");
		foreach (string command in setUp) Do(host, command);
		// Replaces the occupant of John Smith's slot with the perfect computer player. The other
		// slot keeps its default player.
		Do(host, "click customGameMenu_Button_PlayerSlot John Smith");
		Do(host, "click AINameButton AI Level 11, Perfect");
		Do(host, "click choosePlayerMenu_Button_OK");
		Do(host, "click Start");
		Do(host, "wait 3");
		Do(host, "click splashScreen_PreGame_Button_Start");
		Do(host, "tap");
		return host;
	}

	[Fact]
	public void HighestScore_ThreeLevelsAreThreeRounds_AndTheHighestTotalWins()
	{
		// The values are dropdown indices as the menu lists them, not counts.
		HostSession host = PlayCustomGame("select customGameMenu_Dropdown_NumTurns 1", "select customGameMenu_Dropdown_Arrows 2");
		Do(host, "wait 40");
		Assert.Contains("\"Round 1 is over.", host.Show());
		// Rounds 2 and 3 repeat the same steps: tap away the round-over screen, wait, press the
		// pre-game start button, tap, and let the round play out.
		for (int round = 2; round <= 3; round++)
		{
			Do(host, "tap");
			Do(host, "wait 5");
			Do(host, "click splashScreen_PreGame_Button_Start");
			Do(host, "tap");
			Do(host, "wait 40");
		}

		string screen = host.Show();
		Assert.Contains(PerfectWins, screen);
		Assert.Contains("hud_HighestScore_PlayerScore1 \"90\"", screen);
	}

	[Fact]
	public void AroundTheWorld_TheFirstToHitOneToTwentyAndTheBullWins()
	{
		HostSession host = PlayCustomGame("select customGameMenu_Dropdown_Game 1", "select customGameMenu_Dropdown_Arrows 2");
		Do(host, "wait 120");

		string screen = host.Show();
		Assert.Contains(PerfectWins, screen);
		Assert.Contains("hud_HighestScore_Label_ScoreType \"Next Number to Hit\"", screen);
		Assert.Contains("hud_HighestScore_PlayerScore1 \"25\"", screen);
	}

	[Fact]
	public void ThreeOhOne_TheFirstToScoreExactly301Wins()
	{
		HostSession host = PlayCustomGame("select customGameMenu_Dropdown_Game 2", "select customGameMenu_Dropdown_Target 1", "select customGameMenu_Dropdown_Arrows 2");
		Do(host, "wait 60");

		string screen = host.Show();
		Assert.Contains(PerfectWins, screen);
		Assert.Contains("hud_HighestScore_PlayerScore1 \"301\"", screen);
	}

	[Fact]
	public void Cricket_TheFirstToOpenAllSevenWithTheBestScoreWins()
	{
		HostSession host = PlayCustomGame("select customGameMenu_Dropdown_Game 3");
		Do(host, "wait 60");

		string screen = host.Show();
		Assert.Contains(PerfectWins, screen);
		foreach (string number in new[] { "15", "16", "17", "18", "19", "20", "bull" })
		{
			// Each of the seven cricket targets must show the circle sprite for player 1.
			Assert.Contains("hud_Cricket_p1_" + number + " sprite:cricket_circle_c", screen);
		}
		Assert.Contains("hud_Cricket_p1_score \"25\"", screen);
	}

	ScoreKeeper StartGame(int gameType, int numTurns, int arrowsPerTurn, int numLevels, params int[] playerTypes)
	{
		Engine.Reset();
		// Nulls the private static event field so that handlers added by earlier tests stop
		// receiving messages.
		typeof(Message).GetField("Broadcast", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		PlayerPrefs.FilePath = Path.GetTempFileName();
		PlayerPrefs.Reload();
		PlayerPrefs.SetInt("gameType", gameType);
		PlayerPrefs.SetInt("targetType", Types.target_Darts);
		PlayerPrefs.SetInt("numTurns", numTurns);
		PlayerPrefs.SetInt("numArrowsPerTurn", arrowsPerTurn);
		// Is -1 for unlimited turns, and otherwise turns times arrows, for example 1 × 2 = 2.
		PlayerPrefs.SetInt("prefsNumArrowsPerRound", numTurns == -1 ? -1 : numTurns * arrowsPerTurn);
		PlayerPrefs.SetInt("isFastAIEnabled", 0);
		PlayerPrefs.SetInt("isGameAdventure", isGameAdventure);

		List<int> levels = Enumerable.Range(1, numLevels).ToList();
		List<Player> players = new List<Player>();
		for (int i = 0; i < playerTypes.Length; i++)
		{
			Player player = new Player();
			// The 2000 + i argument shows up in the adventure pref keys, as in "_2000" for player
			// 0.
			player.PassInInitialValues(playerTypes[i], "P" + i, 1, 1, i, 2000 + i, numLevels);
			players.Add(player);
		}
		ScoreKeeper sk = new ScoreKeeper();
		sk.PassInInitialValues(levels, players);
		// Subscribed after PassInInitialValues, so no level state sent during setup is recorded.
		Message.Broadcast += m => { if (m is Message_SetLevelState) states.Add(((Message_SetLevelState)m).levelState); };
		return sk;
	}

	/// <summary>One arrow: the ring message ArcheryTarget sends, the score, the end of the cut-scene.</summary>
	static void Throw(ScoreKeeper sk, int score, string ring = null)
	{
		// The ring message is sent before the score, so SetNewShotScore already sees a double or
		// triple hit.
		if (ring != null) new Message(ring);
		sk.SetNewShotScore(score);
		sk.ReadyForNextShot();
	}

	static void Triple20(ScoreKeeper sk) { Throw(sk, 60, "hitTriple"); }

	static void Misses(ScoreKeeper sk, int n) { for (int i = 0; i < n; i++) Throw(sk, 0); }

	static string Save(object saved)
	{
		MemoryStream stream = new MemoryStream();
		new BinaryFormatter().Serialize(stream, saved);
		return Convert.ToBase64String(stream.GetBuffer());
	}

	static object Load(string saved)
	{
		return new BinaryFormatter().Deserialize(new MemoryStream(Convert.FromBase64String(saved)));
	}

	[Fact]
	public void ThreeOhOne_APastThe301ShotBustsBackToTheTurnsStart_AndExactly301Wins()
	{
		ScoreKeeper sk = StartGame(Types.game_301, -1, 3, 1, Human, Human);
		// P0 scores 180 with three triple 20s, P1 misses, and P0's next two triples reach 300. The
		// shot of 20 would make 320, so it busts back to 180.
		Triple20(sk); Triple20(sk); Triple20(sk);
		Misses(sk, 3);
		Triple20(sk); Triple20(sk);

		sk.SetNewShotScore(20);

		Assert.Equal("Bust!", sk.GetLastHitScoreToShow());
		Assert.Equal(180, sk.GetTotalScoresOfAllPlayers()[0]);
		Assert.Equal(27, states.Last());
		sk.ReadyForNextShot();
		// The bust ends P0's turn after only three arrows, and the turn passes to P1.
		Assert.Equal(1, sk.GetCurrentPlayerIndex());
		Assert.Equal(19, states.Last());

		// P1 misses, then P0 scores 180 + 120 = 300, and a 1 makes exactly 301.
		Misses(sk, 3);
		Triple20(sk); Triple20(sk);
		sk.SetNewShotScore(1);
		Assert.True(sk.GetIsGameOver());
		Assert.Equal("P0 Wins!", sk.GetWinningPlayerString());
		sk.ReadyForNextShot();
		Assert.Equal(11, states.Last());
	}

	[Fact]
	public void Cricket_ThreeMarksOpenANumber_MoreScoreWhileAnOpponentHasItOpen_AndAllThreeMarksCloseIt()
	{
		ScoreKeeper sk = StartGame(Types.game_Cricket, -1, 3, 1, Human, Human);
		// Three marks open 20 for P0, and P1 sees it as open by the opponent with none of its own
		// marks.
		Triple20(sk);
		Assert.Equal(Types.cricket_openByMe, sk.GetCricketHitStatus(0, 20));
		Assert.Equal(Types.cricket_openByOpponent_closed0, sk.GetCricketHitStatus(1, 20));
		// The double 20 scores 40 because only P0 has 20 open. The 50 without a ring message gives
		// two bull marks and no score.
		Throw(sk, 40, "hitDouble");
		Throw(sk, 50);
		Assert.Equal(40, sk.GetTotalScoresOfAllPlayers()[0]);
		Assert.Equal(2, sk.GetCricketHitStatus(0, 25));

		// P1's triple 20 closes 20 for both players, so P1's plain 20 scores nothing and the
		// totals stay at 40 and 0.
		Triple20(sk);
		Assert.Equal(Types.cricket_closed, sk.GetCricketHitStatus(0, 20));
		Assert.Equal(Types.cricket_closed, sk.GetCricketHitStatus(1, 20));
		Throw(sk, 20);
		Assert.Equal(27, states[states.Count - 2]);
		Assert.Equal(new[] { 40, 0 }, sk.GetTotalScoresOfAllPlayers());
	}

	[Fact]
	public void Cricket_TheFirstToOpenAllSevenWithAtLeastTheOthersScoreWins()
	{
		ScoreKeeper sk = StartGame(Types.game_Cricket, -1, 3, 1, Human, Human);
		// Triples on 20, 19 and 18 and then 17, 16 and 15 open six numbers, each with exactly
		// three marks, so P0's score stays 0.
		Triple20(sk); Throw(sk, 57, "hitTriple"); Throw(sk, 54, "hitTriple");
		Misses(sk, 3);
		Throw(sk, 51, "hitTriple"); Throw(sk, 48, "hitTriple"); Throw(sk, 45, "hitTriple");
		Misses(sk, 3);
		Throw(sk, 50);
		Assert.False(sk.GetIsGameOver());

		// A third bull mark opens all seven. P0's 0 is at least P1's 0, so P0 wins.
		sk.SetNewShotScore(25);

		Assert.True(sk.GetIsGameOver());
		Assert.True(sk.DidOnePlayerWin());
		Assert.Equal("P0 Wins!", sk.GetWinningPlayerString());
	}

	[Fact]
	public void HighestScore_EachLevelIsARound_AndEqualTotalsAfterTheLastAreATie()
	{
		ScoreKeeper sk = StartGame(Types.game_HighestScore, 1, 1, 2, Human, Human);
		// Round 1 is P0 10 and P1 3. Round 2 is P0 3 and P1 10, so both totals are 13 after the
		// last level.
		Throw(sk, 10);
		Throw(sk, 3);
		Assert.Equal(9, states.Last());
		// Starts the second level as round 2, and P0 shoots first again.
		sk.ReadyForNextRound();
		Assert.Equal(2, sk.GetNumberOfCurrentRound());
		Assert.Equal(0, sk.GetCurrentPlayerIndex());
		Throw(sk, 3);
		Throw(sk, 10);

		Assert.Equal(11, states.Last());
		Assert.False(sk.DidOnePlayerWin());
		Assert.Equal(Types.string_ItsATie, sk.GetWinningPlayerString());
		Assert.NotEqual(Human, sk.GetWinningPlayerType());
	}

	[Fact]
	public void UnlimitedTurns_NeverRunOut_AndTheTurnPassesEveryThreeArrows()
	{
		// Player type 5 is the second player. 60 arrows are 20 turns of three, which gives ten
		// turns of 300 points to each player.
		ScoreKeeper sk = StartGame(Types.game_HighestScore, -1, 3, 1, Human, 5);
		for (int i = 0; i < 60; i++) Throw(sk, 10);

		Assert.False(sk.GetIsRoundOver());
		Assert.False(sk.GetIsGameOver());
		Assert.Equal(new[] { 300, 300 }, sk.GetTotalScoresOfAllPlayers());
		// Takes the first six of every second recorded state after the first.
		Assert.Equal(new[] { 23, 23, 20, 24, 24, 19 }, states.Skip(1).Where((s, i) => i % 2 == 0).Take(6));
	}

	[Fact]
	public void SavedAndResumedThroughBinaryFormatterAsLevelMasterDoesIt_TheGameGoesOn()
	{
		ScoreKeeper sk = StartGame(Types.game_301, -1, 3, 1, Human, Human);
		Triple20(sk);
		// P0 has 60 + 20 = 80 after two arrows, so one arrow of the turn is left to carry across
		// the save.
		Throw(sk, 20);
		string[] saved = { Save(sk.GetPlayerAtIndex(0)), Save(sk.GetPlayerAtIndex(1)), Save(sk) };
		new Message("removeYourselfFromTheBroadcast");

		List<Player> players = new List<Player> { (Player)Load(saved[0]), (Player)Load(saved[1]) };
		ScoreKeeper resumed = (ScoreKeeper)Load(saved[2]);
		// The resumed keeper must use the players passed in here, not copies of its own.
		resumed.PassInInitialValuesWhenResumeFromQuit(new List<int> { 1 }, players);

		Assert.Same(players[0], resumed.GetPlayerAtIndex(0));
		Assert.Equal(1, resumed.GetNumberOfArrowsLeftInTurnOfCurrentPlayer());
		Triple20(resumed);
		Assert.Equal("Triple 20", resumed.GetLastHitScoreToShow());
		// P0 reaches 80 + 60 = 140, and the third arrow passes the turn to P1.
		Assert.Equal(new[] { 140, 0 }, resumed.GetTotalScoresOfAllPlayers());
		Assert.Equal(1, resumed.GetCurrentPlayerIndex());
	}

	[Fact]
	public void KeepPlayingBoughtAfterLosingA301Adventure_TheOpponentsLose100_AndTheAdventurerShootsOn()
	{
		isGameAdventure = 1;
		ScoreKeeper sk = StartGame(Types.game_301, -1, 3, 1, Human, 1);
		List<string> texts = new List<string>();
		Message.Broadcast += m => texts.Add(m.text);
		Misses(sk, 3);
		// P1 reaches 180, and after P0's misses 120 + 1 makes exactly 301, so P1 wins and the game
		// ends.
		Triple20(sk); Triple20(sk); Triple20(sk);
		Misses(sk, 3);
		Triple20(sk); Triple20(sk); Throw(sk, 1);
		Assert.Equal(11, states.Last());

		new Message("boughtKeepPlayingAdventure");

		Assert.Contains("switchToHumanPlayerAfterBoughtKeepPlayingAdventure", texts);
		Assert.False(sk.GetIsGameOver());
		Assert.Equal(0, sk.GetCurrentPlayerIndex());
		// The purchase takes 100 from the winner's 301 and reopens the game at P0's turn with P0
		// still on 0.
		Assert.Equal(new[] { 0, 201 }, sk.GetTotalScoresOfAllPlayers());
		Triple20(sk);
		Assert.Equal(new[] { 60, 201 }, sk.GetTotalScoresOfAllPlayers());
	}

	[Fact]
	public void AnAdventureWon_SavesItsStarsAndBestScoreUnderThePersistentID_AndOpensTheNextLevel()
	{
		isGameAdventure = 1;
		ScoreKeeper sk = StartGame(Types.game_HighestScore, 1, 2, 1, Human, 1);
		// The star prefs are written after StartGame but before any arrow, which is where the
		// scoring reads them.
		PlayerPrefs.SetInt("starRatingType", 1);
		PlayerPrefs.SetFloat("maxStarScoreForThisLevel", 18);
		PlayerPrefs.SetFloat("oneStarScoreForThisLevel", 6);
		PlayerPrefs.SetFloat("twoStarScoreForThisLevel", 12);
		PlayerPrefs.SetFloat("threeStarScoreForThisLevel", 18);
		// P0 scores 9 + 5 = 14 and P1 misses both arrows. 14 reaches the two-star mark of 12 but
		// not the three-star mark of 18, so P0 gets two stars.
		Throw(sk, 9); Throw(sk, 5);
		Misses(sk, 2);

		Assert.Equal(11, states.Last());
		Assert.Equal(2, PlayerPrefs.GetInt("adventureLevelStarRating_1_2000"));
		// The default of -1 returns only if no value was stored, so the 0 shows that level 2's
		// entry has been written.
		Assert.Equal(0, PlayerPrefs.GetInt("adventureLevelStarRating_2_2000", -1));
		Assert.Equal(14, PlayerPrefs.GetInt("adventureHighestScore_1_2000"));
		Assert.Equal(14, PlayerPrefs.GetInt("prefsThisAdventureHighestScore"));
	}
}
