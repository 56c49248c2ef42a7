using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the scores of one game and moves it on: after every shot it scores the hit for the game
/// type, then tells the level rules which state comes next. One round is played per chosen level.
/// LevelMaster saves it with BinaryFormatter on quit, so every engine object is [NonSerialized]
/// and set again by PassInInitialValuesWhenResumeFromQuit and SetStillAndMovingTargets.
/// </summary>
[System.Serializable]
public class ScoreKeeper {
	
	// Level states of LevelRules_ThreeArrows_Targets that only the score keeper sets.
	const int gLevelStateCutScene_NonBullseyeScore_NameIsX = 8;
	const int gLevelStatePostRound = 9;
	const int gLevelStatePostGame = 11;
	const int gLevelStateCutScene_WaitingOnHumanToSwitchToAI = 19;
	const int gLevelStateCutScene_WaitingOnAIToSwitchToHuman = 20;
	const int gLevelStateCutScene_WaitingOnFastAIToSwitchToHuman = 21;
	const int gLevelStateCutScene_FastAIScoreStuff = 22;
	const int gLevelStateCutScene_WaitingOnHumanToShoot = 23;
	const int gLevelStateCutScene_WaitingOnAIToShoot = 24;
	const int gLevelStateCutScene_WaitingOnFastAIToShoot = 25;
	const int gLevelStateCutScene_xOutScoreForPlayer = 27;
	const int gLevelStateCutScene_Base_Modifier_TotalScore = 28;
	const int gLevelStateCutScene_NotDancingBase = 29;
	const int gLevelStateCutScene_NotDancingBase_Modifier_TotalScore = 30;
	const int gLevelStateWaitingOnCameraToZoomOutToShowScoreCutScene = 33;
	
	const int g301WinningScore = 301;
	const int gAroundTheWorldBullStage = 20;
	const int gBull = 25;
	
	/// <summary>
	/// Cricket numbers from the highest down, the order the computer player works through them.
	/// </summary>
	static readonly int[] cricketNumbers = { 20, 19, 18, 17, 16, 15, 25 };
	
	/// <summary>
	/// LevelMaster saves the players on their own and passes them back in on resume.
	/// </summary>
	[System.NonSerialized] List<Player> players;
	[System.NonSerialized] ArcheryTarget stillTarget;
	[System.NonSerialized] ArcheryTarget movingTarget;
	[System.NonSerialized] AchievementTracker achievementTracker;
	// Set by the "hitDouble" and "hitTriple" messages that ArcheryTarget sends just before the
	// multiplied score arrives in SetNewShotScore.
	[System.NonSerialized] bool lastHitWasDouble;
	[System.NonSerialized] bool lastHitWasTriple;
	
	List<int> levelNumbers;
	int gameType;
	string gameName;
	int targetType;
	int numArrowsPerTurn;
	int numArrowsPerRound;
	int numTurns;
	int isGameAdventure;
	
	int currentRoundIndex;
	int currentPlayerIndex;
	int currentOverallTurnNumber;
	int scoreAtStartOfTurn;
	bool isRoundOver;
	bool isGameOver;
	/// <summary>
	/// -1 on a tie or while the game is on.
	/// </summary>
	int winningPlayerIndex;
	int lastHitScore;
	string lastHitScoreToShow;
	
	bool extraArrowsPowerUpApplied;
	bool gameEndRecorded;
	bool gameEndSentToAchievements;
	
	public ScoreKeeper()
	{
		
	}
	
	/// <summary>
	/// Fresh game: keeps the given players (already set up by LevelMaster) and reads the game
	/// settings from the prefs. Sends no level state; the level rules are wired afterwards.
	/// </summary>
	public void PassInInitialValues(List<int> p_levelNumbers, List<Player> p_players)
	{
		levelNumbers = new List<int>(p_levelNumbers);
		players = p_players;
		
		gameType = PlayerPrefs.GetInt("gameType", Types.game_HighestScore);
		gameName = PlayerPrefs.GetString("gameName", string.Empty);
		targetType = PlayerPrefs.GetInt("targetType", Types.target_Archery);
		numArrowsPerTurn = PlayerPrefs.GetInt("numArrowsPerTurn", 3);
		numArrowsPerRound = PlayerPrefs.GetInt("prefsNumArrowsPerRound", Types.numberOfArrowsPerRoundUnlimited);
		numTurns = PlayerPrefs.GetInt("numTurns", Types.numberOfTurns_unlimited);
		isGameAdventure = PlayerPrefs.GetInt("isGameAdventure", 0);
		
		currentRoundIndex = 0;
		currentPlayerIndex = 0;
		currentOverallTurnNumber = 0;
		isRoundOver = false;
		isGameOver = false;
		winningPlayerIndex = -1;
		lastHitScore = 0;
		lastHitScoreToShow = string.Empty;
		
		List<int> playerIDs = new List<int>();
		for(int i = 0; i < players.Count; i++)
		{
			players[i].SetNumArrowsPerTurn(numArrowsPerTurn);
			players[i].SetNumArrowsPerRound(numArrowsPerRound);
			players[i].SetNumTurns(numTurns);
			SetNextIdealScoreForPlayer(i);
			playerIDs.Add(players[i].persistentID);
		}
		
		Message.Broadcast += OnBroadcast;
		
		AchievementTracker tracker = GetAchievementTracker();
		if(tracker != null)
		{
			tracker.SetListOfPlayerIDsToTrack(playerIDs);
		}
	}
	
	/// <summary>
	/// Resume: keeps the saved progress but takes the players LevelMaster loaded. An instance that
	/// was never set up starts fresh instead.
	/// </summary>
	public void PassInInitialValuesWhenResumeFromQuit(List<int> p_levelNumbers, List<Player> p_players)
	{
		if(levelNumbers == null)
		{
			PassInInitialValues(p_levelNumbers, p_players);
			return;
		}
		
		players = p_players;
		lastHitWasDouble = false;
		lastHitWasTriple = false;
		
		Message.Broadcast += OnBroadcast;
	}
	
	public void SetStillAndMovingTargets(ArcheryTarget p_stillTarget, ArcheryTarget p_movingTarget)
	{
		stillTarget = p_stillTarget;
		movingTarget = p_movingTarget;
		
		if(gameType == Types.game_AroundTheWorld)
		{
			ShowHighlightOnTargets(players[currentPlayerIndex].GetNextIdealScore_Base());
		}
	}
	
	public void HideHighlightsOnTargetsUsedForAroundTheWorld()
	{
		if(stillTarget != null)
		{
			stillTarget.HideHighlightsUsedInAroundTheWorld();
		}
		if(movingTarget != null)
		{
			movingTarget.HideHighlightsUsedInAroundTheWorld();
		}
	}
	
	void ShowHighlightOnTargets(int v)
	{
		if(stillTarget != null)
		{
			stillTarget.ShowHighlightForGivenValue(v);
		}
		if(movingTarget != null)
		{
			movingTarget.ShowHighlightForGivenValue(v);
		}
	}
	
	void OnBroadcast(Message message)
	{
		switch(message.type)
		{
			case Message.MessageType.Text:
				HandleTextMessage(message);
			break;
		}
	}
	
	void HandleTextMessage(Message message)
	{
		switch(message.text)
		{
			case "hitDouble":
				lastHitWasDouble = true;
			break;
			
			case "hitTriple":
				lastHitWasTriple = true;
			break;
			
			case "checkForTwoExtraArrowsPerTurnPowerUp":
				ApplyTwoExtraArrowsPerTurnPowerUp();
			break;
			
			case "boughtKeepPlayingAdventure":
				KeepPlayingAfterBuying();
			break;
			
			// LevelMaster makes a new score keeper for a restart or the next adventure level.
			case "removeYourselfFromTheBroadcast":
			case "restartGame":
			case "continueOnAdventureFromAWin":
				Message.Broadcast -= new System.Action<Message>(OnBroadcast);
			break;
		}
	}
	
	/// <summary>
	/// Sent by the pre-game Start button of every round, so it is applied once per game. The
	/// adventurer (slot 0) gets two more arrows a turn, and two more per turn in the round.
	/// </summary>
	void ApplyTwoExtraArrowsPerTurnPowerUp()
	{
		if(extraArrowsPowerUpApplied || isGameAdventure != 1 || PlayerPrefs.GetInt("prefsPowerUpTwoExtraArrowsPerTurn", 0) != 1)
		{
			return;
		}
		extraArrowsPowerUpApplied = true;
		
		Player adventurer = players[0];
		adventurer.SetNumArrowsPerTurn(numArrowsPerTurn + 2);
		if(numArrowsPerRound != Types.numberOfArrowsPerRoundUnlimited)
		{
			adventurer.SetNumArrowsPerRound(numArrowsPerRound + 2 * numTurns);
		}
		new Message("updateHUD");
	}
	
	/// <summary>
	/// The adventurer lost and bought more play: the offer of the game type is applied (the texts
	/// are in GUI_SplashScreens), then player 0 gets a fresh turn and the level rules are told to
	/// switch to them.
	/// </summary>
	void KeepPlayingAfterBuying()
	{
		int i;
		switch(gameType)
		{
			case Types.game_HighestScore:
				// Two bonus shots for the adventurer, none for the opponents.
				players[0].SetNumArrowsLeftInRound(2);
				players[0].SetNumArrowsLeftInTurn(2);
			break;
			
			case Types.game_AroundTheWorld:
				// The round score counts the numbers done.
				LowerOpponentsScores(3);
				for(i = 1; i < players.Count; i++)
				{
					SetNextIdealScoreForPlayer(i);
				}
			break;
			
			case Types.game_301:
				LowerOpponentsScores(100);
			break;
			
			case Types.game_Cricket:
				LowerOpponentsScores(50);
				// Reopened: the opponents' marks on the bull, 20 and 19 are taken away.
				for(i = 1; i < players.Count; i++)
				{
					players[i].SetCricketHitStatus(gBull, 0);
					players[i].SetCricketHitStatus(20, 0);
					players[i].SetCricketHitStatus(19, 0);
				}
				UpdateCricketStatuses(gBull);
				UpdateCricketStatuses(20);
				UpdateCricketStatuses(19);
			break;
		}
		
		if(gameType != Types.game_HighestScore)
		{
			players[0].SetNumArrowsLeftInTurn(players[0].GetNumArrowsPerTurn());
		}
		
		isGameOver = false;
		isRoundOver = false;
		winningPlayerIndex = -1;
		gameEndRecorded = false;
		currentPlayerIndex = 0;
		
		new Message("switchToHumanPlayerAfterBoughtKeepPlayingAdventure");
	}
	
	void LowerOpponentsScores(int points)
	{
		for(int i = 1; i < players.Count; i++)
		{
			int score = players[i].GetRoundScore(currentRoundIndex) - points;
			players[i].SetTotalRoundScore(currentRoundIndex, score < 0 ? 0 : score);
		}
	}
	
	/// <summary>
	/// Scores one arrow of the current player (0 for a miss or a non-target hit), decides whether
	/// the round or game is over, and sends the level state of the score cut-scene. The current
	/// player stays the same until ReadyForNextShot.
	/// </summary>
	public void SetNewShotScore(int score)
	{
		Player player = players[currentPlayerIndex];
		
		if(GetIsThisTheFirstShotOfThePlayersTurn())
		{
			scoreAtStartOfTurn = player.GetRoundScore(currentRoundIndex);
		}
		player.ThisPlayerFiredAShotInThisRound(currentRoundIndex);
		player.SetNumArrowsLeftInTurn(player.GetNumArrowsLeftInTurn() - 1);
		if(player.GetNumArrowsLeftInRound() != Types.numberOfArrowsPerRoundUnlimited)
		{
			player.SetNumArrowsLeftInRound(player.GetNumArrowsLeftInRound() - 1);
		}
		
		// A darts hit is split into its number and ring: 50 is the double bull.
		int scoreBase = score;
		int multiplier = 1;
		if(targetType == Types.target_Darts)
		{
			if(score == 50)
			{
				scoreBase = gBull;
				multiplier = 2;
			}
			else if(lastHitWasTriple)
			{
				scoreBase = score / 3;
				multiplier = 3;
			}
			else if(lastHitWasDouble)
			{
				scoreBase = score / 2;
				multiplier = 2;
			}
		}
		lastHitWasDouble = false;
		lastHitWasTriple = false;
		
		lastHitScore = score;
		lastHitScoreToShow = GetHitText(scoreBase, multiplier);
		
		bool shotCounted = false;
		switch(gameType)
		{
			case Types.game_AroundTheWorld:
				shotCounted = ScoreAroundTheWorld(player, scoreBase);
			break;
			case Types.game_301:
				shotCounted = Score301(player, score);
			break;
			case Types.game_Cricket:
				shotCounted = ScoreCricket(player, scoreBase, multiplier);
			break;
			default:
				player.SetNewShotScore(currentRoundIndex, score);
				shotCounted = score > 0;
			break;
		}
		
		if(!isGameOver && IsRoundOutOfArrows())
		{
			isRoundOver = true;
			if(currentRoundIndex + 1 >= GetTotalNumberOfRounds())
			{
				isGameOver = true;
				SetWinnerByHighestScore();
			}
		}
		
		if(player.GetPlayerType() == Types.human)
		{
			AchievementTracker tracker = GetAchievementTracker();
			if(tracker != null)
			{
				bool isDarts = targetType == Types.target_Darts;
				tracker.newShotScore(player, targetType, gameType, score, scoreBase, multiplier == 2, multiplier == 3,
					(!isDarts && score == 10) || (isDarts && score == gBull), isDarts && score == 50, numArrowsPerTurn);
			}
			UpdateStarBarFillAmount();
		}
		
		new Message_SetLevelState(GetCutSceneStateForShot(score, multiplier, shotCounted));
	}
	
	/// <summary>
	/// Standard Around the World: the numbers 1 to 20 in order, then the bull (the target lights
	/// its centre for any value above 20). A double or triple counts as one hit of its number. The
	/// round score is the number of steps done, and the first to hit the bull wins.
	/// </summary>
	bool ScoreAroundTheWorld(Player player, int scoreBase)
	{
		int stepsDone = player.GetRoundScore(currentRoundIndex);
		if(scoreBase == 0 || scoreBase != GetAroundTheWorldNumber(stepsDone))
		{
			return false;
		}
		
		player.SetTotalRoundScore(currentRoundIndex, stepsDone + 1);
		if(stepsDone == gAroundTheWorldBullStage)
		{
			SetWinner(currentPlayerIndex);
		}
		return true;
	}
	
	int GetAroundTheWorldNumber(int stepsDone)
	{
		if(stepsDone < gAroundTheWorldBullStage)
		{
			return stepsDone + 1;
		}
		return gBull;
	}
	
	/// <summary>
	/// Standard 301, counted up as the HUD shows "Total Score": the first to reach exactly 301
	/// wins. A shot that goes past 301 is a bust: the score goes back to the start of the turn and
	/// the turn ends. No double is needed to finish, since archery faces have none.
	/// </summary>
	bool Score301(Player player, int score)
	{
		int newScore = player.GetRoundScore(currentRoundIndex) + score;
		if(newScore > g301WinningScore)
		{
			player.SetTotalRoundScore(currentRoundIndex, scoreAtStartOfTurn);
			if(player.GetNumArrowsLeftInRound() != Types.numberOfArrowsPerRoundUnlimited)
			{
				player.SetNumArrowsLeftInRound(player.GetNumArrowsLeftInRound() - player.GetNumArrowsLeftInTurn());
			}
			player.SetNumArrowsLeftInTurn(0);
			lastHitScoreToShow = "Bust!";
			return false;
		}
		
		player.SetTotalRoundScore(currentRoundIndex, newScore);
		if(newScore == g301WinningScore)
		{
			SetWinner(currentPlayerIndex);
		}
		return score > 0;
	}
	
	/// <summary>
	/// Standard cricket on 15 to 20 and the bull: a single marks once, a double twice, a triple
	/// three times; the 25 is one bull mark and the 50 two. Three marks open a number. Marks past
	/// three score its value (25 for the bull) while any opponent has it still open; once every
	/// player has three marks it is closed. A player who has opened all seven with at least
	/// everyone else's score wins; if all are closed for everyone, the highest score wins.
	/// </summary>
	bool ScoreCricket(Player player, int number, int marks)
	{
		bool shotCounted = false;
		if(number >= 15 && (number <= 20 || number == gBull) && player.GetCricketHitStatus(number) != Types.cricket_closed)
		{
			int oldMarks = GetCricketMarks(player.GetCricketHitStatus(number));
			int newMarks = oldMarks + marks;
			int pointsScored = 0;
			if(newMarks > 3)
			{
				for(int i = 0; i < players.Count; i++)
				{
					if(i != currentPlayerIndex && GetCricketMarks(players[i].GetCricketHitStatus(number)) < 3)
					{
						pointsScored = (newMarks - 3) * number;
					}
				}
				newMarks = 3;
			}
			player.SetCricketHitStatus(number, newMarks == 3 ? Types.cricket_openByMe : newMarks);
			player.SetNewShotScore(currentRoundIndex, pointsScored);
			UpdateCricketStatuses(number);
			shotCounted = oldMarks < 3 || pointsScored > 0;
		}
		
		bool allClosedForEveryone = true;
		bool allOpenedByMe = true;
		foreach(int n in cricketNumbers)
		{
			allClosedForEveryone = allClosedForEveryone && player.GetCricketHitStatus(n) == Types.cricket_closed;
			allOpenedByMe = allOpenedByMe && GetCricketMarks(player.GetCricketHitStatus(n)) == 3;
		}
		
		if(allClosedForEveryone)
		{
			isGameOver = true;
			SetWinnerByHighestScore();
		}
		else if(allOpenedByMe && GetBestScoreOfTheOtherPlayers() <= player.GetTotalScore())
		{
			SetWinner(currentPlayerIndex);
		}
		
		return shotCounted;
	}
	
	/// <summary>
	/// Marks kept in a cricket status (Types.cricket_*): 0 to 2 as they are, 3 once opened.
	/// </summary>
	int GetCricketMarks(int status)
	{
		if(status >= Types.cricket_openByOpponent_closed0 && status <= Types.cricket_openByOpponent_closed2)
		{
			return status - Types.cricket_openByOpponent_closed0;
		}
		if(status >= Types.cricket_openByMe)
		{
			return 3;
		}
		return status;
	}
	
	/// <summary>
	/// Sets every player's status for a number from their marks, as the HUD draws them.
	/// </summary>
	void UpdateCricketStatuses(int number)
	{
		int i;
		int numPlayersOpen = 0;
		for(i = 0; i < players.Count; i++)
		{
			if(GetCricketMarks(players[i].GetCricketHitStatus(number)) == 3)
			{
				numPlayersOpen++;
			}
		}
		
		for(i = 0; i < players.Count; i++)
		{
			int marks = GetCricketMarks(players[i].GetCricketHitStatus(number));
			int status = marks;
			if(numPlayersOpen == players.Count)
			{
				status = Types.cricket_closed;
			}
			else if(marks == 3)
			{
				status = Types.cricket_openByMe;
			}
			else if(numPlayersOpen > 0)
			{
				status = Types.cricket_openByOpponent_closed0 + marks;
			}
			players[i].SetCricketHitStatus(number, status);
		}
	}
	
	int GetBestScoreOfTheOtherPlayers()
	{
		int best = 0;
		for(int i = 0; i < players.Count; i++)
		{
			if(i != currentPlayerIndex && players[i].GetTotalScore() > best)
			{
				best = players[i].GetTotalScore();
			}
		}
		return best;
	}
	
	bool IsRoundOutOfArrows()
	{
		if(numArrowsPerRound == Types.numberOfArrowsPerRoundUnlimited)
		{
			return false;
		}
		foreach(Player p in players)
		{
			if(p.GetNumArrowsLeftInRound() > 0)
			{
				return false;
			}
		}
		return true;
	}
	
	void SetWinner(int playerIndex)
	{
		isGameOver = true;
		winningPlayerIndex = playerIndex;
	}
	
	/// <summary>
	/// The highest total wins; equal highest totals are a tie.
	/// </summary>
	void SetWinnerByHighestScore()
	{
		int best = int.MinValue;
		winningPlayerIndex = -1;
		for(int i = 0; i < players.Count; i++)
		{
			int total = players[i].GetTotalScore();
			if(total > best)
			{
				best = total;
				winningPlayerIndex = i;
			}
			else if(total == best)
			{
				winningPlayerIndex = -1;
			}
		}
	}
	
	string GetHitText(int scoreBase, int multiplier)
	{
		if(scoreBase == 0)
		{
			return "Miss";
		}
		if(targetType != Types.target_Darts)
		{
			return scoreBase.ToString();
		}
		if(scoreBase == gBull)
		{
			return multiplier == 2 ? "Double Bull" : "Bull";
		}
		if(multiplier == 3)
		{
			return "Triple " + scoreBase;
		}
		if(multiplier == 2)
		{
			return "Double " + scoreBase;
		}
		return scoreBase.ToString();
	}
	
	/// <summary>
	/// A shot that did nothing for the game gets the x-out scene; otherwise the better the hit
	/// (archery ring, or darts ring and bull), the bigger the scene. A fast computer player's shot
	/// gets the quick scene with its "_Fast" rating, and with fewer cut-scenes an ordinary hit gets
	/// none.
	/// </summary>
	int GetCutSceneStateForShot(int score, int multiplier, bool shotCounted)
	{
		int state = gLevelStateCutScene_NonBullseyeScore_NameIsX;
		if(!shotCounted)
		{
			state = gLevelStateCutScene_xOutScoreForPlayer;
		}
		else if(targetType == Types.target_Darts)
		{
			if(score == 50)
			{
				state = gLevelStateCutScene_NotDancingBase_Modifier_TotalScore;
			}
			else if(score == gBull || multiplier == 3)
			{
				state = gLevelStateCutScene_NotDancingBase;
			}
			else if(multiplier == 2)
			{
				state = gLevelStateCutScene_Base_Modifier_TotalScore;
			}
		}
		else if(score == 10)
		{
			state = gLevelStateCutScene_NotDancingBase_Modifier_TotalScore;
		}
		else if(score >= 8)
		{
			state = gLevelStateCutScene_NotDancingBase;
		}
		else if(score >= 5)
		{
			state = gLevelStateCutScene_Base_Modifier_TotalScore;
		}
		
		if(GetIsCurrentPlayerFastAI())
		{
			if(state == gLevelStateCutScene_xOutScoreForPlayer)
			{
				new Message("displayLastHitScore_Bad_Fast");
			}
			else if(state == gLevelStateCutScene_NonBullseyeScore_NameIsX)
			{
				new Message("displayLastHitScore_Normal_Fast");
			}
			else
			{
				new Message("displayLastHitScore_Good_Fast");
			}
			return gLevelStateCutScene_FastAIScoreStuff;
		}
		
		if(state == gLevelStateCutScene_NonBullseyeScore_NameIsX && PlayerPrefs.GetInt("isFewerCutScenesEnabled", 0) == 1)
		{
			return gLevelStateWaitingOnCameraToZoomOutToShowScoreCutScene;
		}
		return state;
	}
	
	/// <summary>
	/// Sets the score the current player's next arrow should go for; the computer player aims
	/// at it, and in Around the World the target lights it.
	/// </summary>
	public void DetermineAndSetCurrentPlayersNextIdealScore()
	{
		SetNextIdealScoreForPlayer(currentPlayerIndex);
		
		if(gameType == Types.game_AroundTheWorld)
		{
			ShowHighlightOnTargets(players[currentPlayerIndex].GetNextIdealScore_Base());
		}
	}
	
	/// <summary>
	/// Base is the number (1 to 10 archery rings, 1 to 20 or 25 darts, Types.highest for the best
	/// ring) and the modifier the darts ring (Types.darts_*). The base is never 0, or the computer
	/// player would not shoot.
	/// </summary>
	void SetNextIdealScoreForPlayer(int playerIndex)
	{
		Player player = players[playerIndex];
		int idealBase = Types.highest;
		int idealModifier = Types.darts_triple;
		
		switch(gameType)
		{
			case Types.game_HighestScore:
				idealBase = targetType == Types.target_Darts ? 20 : Types.highest;
			break;
			
			case Types.game_AroundTheWorld:
				idealBase = GetAroundTheWorldNumber(player.GetRoundScore(currentRoundIndex));
				idealModifier = idealBase == gBull ? Types.darts_doubleBull : Types.darts_outer;
			break;
			
			case Types.game_301:
				int needed = g301WinningScore - player.GetRoundScore(currentRoundIndex);
				if(targetType != Types.target_Darts)
				{
					idealBase = needed < 10 ? needed : 10;
				}
				else if(needed > 60)
				{
					idealBase = 20;
				}
				else if(needed == 50 || needed == gBull)
				{
					idealBase = gBull;
					idealModifier = needed == 50 ? Types.darts_doubleBull : Types.darts_bull;
				}
				else if(needed <= 20)
				{
					idealBase = needed;
					idealModifier = Types.darts_outer;
				}
				else if(needed <= 40 && needed % 2 == 0)
				{
					idealBase = needed / 2;
					idealModifier = Types.darts_double;
				}
				else if(needed % 3 == 0)
				{
					idealBase = needed / 3;
				}
				else
				{
					idealBase = 20;
					idealModifier = Types.darts_outer;
				}
			break;
			
			case Types.game_Cricket:
				// First the highest number still to open, then the highest one that still scores.
				idealBase = 20;
				foreach(int n in cricketNumbers)
				{
					if(GetCricketMarks(player.GetCricketHitStatus(n)) < 3)
					{
						idealBase = n;
						break;
					}
				}
				if(GetCricketMarks(player.GetCricketHitStatus(idealBase)) == 3)
				{
					foreach(int n in cricketNumbers)
					{
						if(player.GetCricketHitStatus(n) == Types.cricket_openByMe)
						{
							idealBase = n;
							break;
						}
					}
				}
				if(idealBase == gBull)
				{
					idealModifier = Types.darts_doubleBull;
				}
			break;
		}
		
		player.SetNextIdealScore_Base(idealBase);
		player.SetNextIdealScore_Modifier(idealModifier);
	}
	
	/// <summary>
	/// Called when the score cut-scene ends: the game or round ends, the same player shoots
	/// again, or the turn passes to the next player.
	/// </summary>
	public void ReadyForNextShot()
	{
		if(isGameOver)
		{
			RecordTheEndOfTheGame();
			new Message_SetLevelState(gLevelStatePostGame);
			return;
		}
		
		if(isRoundOver)
		{
			new Message_SetLevelState(gLevelStatePostRound);
			return;
		}
		
		if(players[currentPlayerIndex].GetNumArrowsLeftInTurn() > 0)
		{
			new Message_SetLevelState(GetStateForCurrentPlayer(gLevelStateCutScene_WaitingOnHumanToShoot, gLevelStateCutScene_WaitingOnAIToShoot, gLevelStateCutScene_WaitingOnFastAIToShoot));
			return;
		}
		
		currentPlayerIndex = (currentPlayerIndex + 1) % players.Count;
		Player nextPlayer = players[currentPlayerIndex];
		nextPlayer.SetNumArrowsLeftInTurn(nextPlayer.GetNumArrowsPerTurn());
		currentOverallTurnNumber++;
		
		new Message_SetLevelState(GetStateForCurrentPlayer(gLevelStateCutScene_WaitingOnHumanToSwitchToAI, gLevelStateCutScene_WaitingOnAIToSwitchToHuman, gLevelStateCutScene_WaitingOnFastAIToSwitchToHuman));
	}
	
	/// <summary>
	/// Picks a state by the current player's type, as the level rules do on resume.
	/// </summary>
	int GetStateForCurrentPlayer(int humanState, int aiState, int fastAIState)
	{
		if(GetIsCurrentPlayerHuman())
		{
			return humanState;
		}
		if(GetIsCurrentPlayerFastAI())
		{
			return fastAIState;
		}
		return aiState;
	}
	
	/// <summary>
	/// Called by the level rules before they load the next level. Player 0 starts the new round.
	/// </summary>
	public void ReadyForNextRound()
	{
		currentRoundIndex++;
		isRoundOver = false;
		currentPlayerIndex = 0;
		currentOverallTurnNumber = 0;
		
		foreach(Player p in players)
		{
			p.SetNumArrowsPerRound(numArrowsPerRound);
			p.SetNumArrowsPerTurn(numArrowsPerTurn);
		}
	}
	
	/// <summary>
	/// Winner, achievements, and for an adventure won by the adventurer: stars, records and the
	/// next level opened. Done once per ending; a bought keep-playing can end the game again.
	/// </summary>
	void RecordTheEndOfTheGame()
	{
		if(gameEndRecorded)
		{
			return;
		}
		gameEndRecorded = true;
		
		AchievementTracker tracker = GetAchievementTracker();
		if(tracker != null && !gameEndSentToAchievements)
		{
			gameEndSentToAchievements = true;
			
			List<int> beatenAITypes = new List<int>();
			foreach(Player p in players)
			{
				if(p.GetPlayerType() != Types.human)
				{
					beatenAITypes.Add(p.GetPlayerType());
				}
			}
			
			for(int i = 0; i < players.Count; i++)
			{
				if(players[i].GetPlayerType() == Types.human)
				{
					tracker.GameIsOver(players[i], i == winningPlayerIndex, beatenAITypes, isGameAdventure, GetLevelNumber());
				}
			}
		}
		
		if(isGameAdventure != 1 || GetWinningPlayerType() != Types.human)
		{
			return;
		}
		
		int levelNumber = GetLevelNumber();
		int persistentID = players[0].persistentID;
		
		string starKey = "adventureLevelStarRating_" + levelNumber + "_" + persistentID;
		int numStars = GetNumberOfStarsReached();
		if(numStars > PlayerPrefs.GetInt(starKey, 0))
		{
			PlayerPrefs.SetInt(starKey, numStars);
		}
		
		string nextLevelStarKey = "adventureLevelStarRating_" + (levelNumber + 1) + "_" + persistentID;
		if(levelNumber < Types.totalNumberOfAdventureLevels && !PlayerPrefs.HasKey(nextLevelStarKey))
		{
			PlayerPrefs.SetInt(nextLevelStarKey, 0);
		}
		
		// Records are kept for won levels only, like the stars.
		if(PlayerPrefs.GetInt("starRatingType") == 1)
		{
			int score = players[0].GetTotalScore();
			if(score > PlayerPrefs.GetInt("prefsThisAdventureHighestScore", 0))
			{
				PlayerPrefs.SetInt("prefsThisAdventureHighestScore", score);
				PlayerPrefs.SetInt("adventureHighestScore_" + levelNumber + "_" + persistentID, score);
			}
		}
		else
		{
			int arrowsUsed = players[0].GetNumArrowsFiredInThisRound(currentRoundIndex);
			if(arrowsUsed < PlayerPrefs.GetInt("prefsThisAdventureFewestArrowsUsed", 9999))
			{
				PlayerPrefs.SetInt("prefsThisAdventureFewestArrowsUsed", arrowsUsed);
				PlayerPrefs.SetInt("adventureFewestArrowsUsed_" + levelNumber + "_" + persistentID, arrowsUsed);
			}
		}
		new Message("highScoreHasBeenUpdated");
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Adventure only. Star rating type 1 fills with the adventurer's score, type 2 empties with
	/// the arrows used, against the level's thresholds, the way GUI_HUD places the stars.
	/// </summary>
	public void UpdateStarBarFillAmount()
	{
		if(isGameAdventure != 1)
		{
			return;
		}
		
		float minStarScore = PlayerPrefs.GetFloat("minStarScoreForThisLevel");
		float maxStarScore = PlayerPrefs.GetFloat("maxStarScoreForThisLevel");
		float fillAmount = 0f;
		
		if(minStarScore < maxStarScore)
		{
			fillAmount = (GetStarMetric() - minStarScore) / (maxStarScore - minStarScore);
		}
		else if(minStarScore > maxStarScore)
		{
			fillAmount = 1f - (GetStarMetric() - maxStarScore) / (minStarScore - maxStarScore);
		}
		
		new Message_UpdatedStarBarFillAmount(Mathf.Clamp01(fillAmount));
	}
	
	/// <summary>
	/// The adventurer's total score (star rating type 1) or arrows used (type 2).
	/// </summary>
	float GetStarMetric()
	{
		if(PlayerPrefs.GetInt("starRatingType") == 1)
		{
			return players[0].GetTotalScore();
		}
		return players[0].GetNumArrowsFiredInThisRound(currentRoundIndex);
	}
	
	public int GetNumberOfStarsReached()
	{
		bool higherIsBetter = PlayerPrefs.GetInt("starRatingType") == 1;
		float metric = GetStarMetric();
		string[] starKeys = { "oneStarScoreForThisLevel", "twoStarScoreForThisLevel", "threeStarScoreForThisLevel" };
		
		int numStars = 0;
		foreach(string key in starKeys)
		{
			float threshold = PlayerPrefs.GetFloat(key);
			if((higherIsBetter && metric >= threshold) || (!higherIsBetter && metric <= threshold))
			{
				numStars++;
			}
		}
		return numStars;
	}
	
	public void HitASheep()
	{
		AchievementTracker tracker = GetAchievementTracker();
		if(tracker != null && GetIsCurrentPlayerHuman())
		{
			tracker.HitASheep(players[currentPlayerIndex]);
		}
	}
	
	AchievementTracker GetAchievementTracker()
	{
		if(achievementTracker == null)
		{
			Object[] trackers = Object.FindObjectsOfType(typeof(AchievementTracker));
			if(trackers.Length > 0)
			{
				achievementTracker = (AchievementTracker)trackers[0];
			}
		}
		return achievementTracker;
	}
	
	public void SetCurrentPlayerIndexTo0()
	{
		currentPlayerIndex = 0;
	}
	
	public int GetNumberOfPlayers()
	{
		return players.Count;
	}
	
	public Player GetPlayerAtIndex(int i)
	{
		if(i < 0 || i >= players.Count)
		{
			return null;
		}
		return players[i];
	}
	
	public int GetCurrentPlayerIndex()
	{
		return currentPlayerIndex;
	}
	
	public int GetCurrentPlayerType()
	{
		return players[currentPlayerIndex].GetPlayerType();
	}
	
	public int GetPlayerType(int playerIndex)
	{
		return players[playerIndex].GetPlayerType();
	}
	
	public bool GetIsCurrentPlayerHuman()
	{
		return GetCurrentPlayerType() == Types.human;
	}
	
	/// <summary>
	/// Fast computer turns are on unless the option was turned off.
	/// </summary>
	public bool GetIsCurrentPlayerFastAI()
	{
		return !GetIsCurrentPlayerHuman() && PlayerPrefs.GetInt("isFastAIEnabled", 1) == 1;
	}
	
	public bool GetIsAHumanPlaying()
	{
		foreach(Player p in players)
		{
			if(p.GetPlayerType() == Types.human)
			{
				return true;
			}
		}
		return false;
	}
	
	public string GetPlayerName(int playerIndex)
	{
		return players[playerIndex].playerName;
	}
	
	public string GetCurrentPlayerName()
	{
		return players[currentPlayerIndex].playerName;
	}
	
	public int GetFaceNumberForPlayer(int playerIndex)
	{
		return players[playerIndex].faceNumber;
	}
	
	public int GetOutfitNumberForPlayer(int playerIndex)
	{
		return players[playerIndex].outfitNumber;
	}
	
	/// <summary>
	/// The adventurer is always in slot 0.
	/// </summary>
	public int GetAdventurePlayerMasterListIndex()
	{
		return players[0].playerMasterListIndex;
	}
	
	public int GetNumberOfArrowsLeftInTurnOfCurrentPlayer()
	{
		return players[currentPlayerIndex].GetNumArrowsLeftInTurn();
	}
	
	public bool GetIsThisTheFirstShotOfThePlayersTurn()
	{
		Player player = players[currentPlayerIndex];
		return player.GetNumArrowsLeftInTurn() == player.GetNumArrowsPerTurn();
	}
	
	public int GetNumberOfTurnsLeftForCurrentPlayer()
	{
		return players[currentPlayerIndex].GetNumTurnsLeft();
	}
	
	public bool GetIsNumberOfTurnsInfinite()
	{
		return numTurns == Types.numberOfTurns_unlimited;
	}
	
	/// <summary>
	/// 0 until the first change of player in the round.
	/// </summary>
	public int GetCurrentOverallTurnNumber()
	{
		return currentOverallTurnNumber;
	}
	
	public int GetLevelNumber()
	{
		return levelNumbers[currentRoundIndex];
	}
	
	/// <summary>
	/// Levels have no names; the number is shown.
	/// </summary>
	public string GetCurrentLevelName()
	{
		return GetLevelNumber().ToString();
	}
	
	/// <summary>
	/// 1 for the first round.
	/// </summary>
	public int GetNumberOfCurrentRound()
	{
		return currentRoundIndex + 1;
	}
	
	/// <summary>
	/// One round per chosen level; games other than Highest Score play only the first level.
	/// </summary>
	public int GetTotalNumberOfRounds()
	{
		if(gameType != Types.game_HighestScore)
		{
			return 1;
		}
		return levelNumbers.Count;
	}
	
	public int GetRoundScoreForPlayer(int roundIndex, int playerIndex)
	{
		return players[playerIndex].GetRoundScore(roundIndex);
	}
	
	public int GetGameType()
	{
		return gameType;
	}
	
	public string GetGameName()
	{
		return gameName;
	}
	
	public bool GetIsGameOver()
	{
		return isGameOver;
	}
	
	public bool GetIsRoundOver()
	{
		return isRoundOver;
	}
	
	public int[] GetTotalScoresOfAllPlayers()
	{
		int[] scores = new int[players.Count];
		for(int i = 0; i < players.Count; i++)
		{
			scores[i] = players[i].GetTotalScore();
		}
		return scores;
	}
	
	public int[] GetNextIdealScoresOfAllPlayers()
	{
		int[] scores = new int[players.Count];
		for(int i = 0; i < players.Count; i++)
		{
			scores[i] = players[i].GetNextIdealScore_Base();
		}
		return scores;
	}
	
	public int GetNextIdealScore_BaseForPlayer(int playerIndex)
	{
		return players[playerIndex].GetNextIdealScore_Base();
	}
	
	public int GetNextIdealScore_ModifierForPlayer(int playerIndex)
	{
		return players[playerIndex].GetNextIdealScore_Modifier();
	}
	
	public int GetCricketHitStatus(int playerIndex, int number)
	{
		return players[playerIndex].GetCricketHitStatus(number);
	}
	
	public string GetLastHitScoreToShow()
	{
		return lastHitScoreToShow;
	}
	
	public int GetLastHitScoreInt()
	{
		return lastHitScore;
	}
	
	public bool DidOnePlayerWin()
	{
		return winningPlayerIndex >= 0;
	}
	
	/// <summary>
	/// -1 on a tie, so a tie never shows the adventure win panel.
	/// </summary>
	public int GetWinningPlayerType()
	{
		if(winningPlayerIndex < 0)
		{
			return -1;
		}
		return players[winningPlayerIndex].GetPlayerType();
	}
	
	public string GetWinningPlayerString()
	{
		if(winningPlayerIndex < 0)
		{
			return Types.string_ItsATie;
		}
		return players[winningPlayerIndex].playerName + " Wins!";
	}
}
