/*
 * Turns one adventure level's Data_Levels entries into the ordinary PlayerPrefs keys the game
 * setup reads: game and target type, turns, arrows, the player slot list, star thresholds and the
 * player's stored record. Everything is written and then flushed once with PlayerPrefs.Save. The
 * finale entry point reuses this transfer for the last adventure level and then raises the finale
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;


public class PrefUtilities  {
	
	
	public void PrepareRegularPrefsToShowFinale(int playerMasterListIndex)
	{
		// The finale follows level 50; the game scene needs that level's settings even when no
		// game was played before.
		TransferPrefsFromAdventureLevelToRegularPrefs(Types.totalNumberOfAdventureLevels, playerMasterListIndex);
		// Must follow the transfer, which sets this flag back to 0 first.
		PlayerPrefs.SetInt("prefsAdventureShowFinaleNow",1);
		// Slot 0 already holds this index after the transfer; writing it again changes nothing.
		PlayerPrefs.SetInt("playerMasterListIndexInSlot"+0,playerMasterListIndex);
	}
	
	
	public void TransferPrefsFromAdventureLevelToRegularPrefs(int levelNumber, int playerMasterListIndex)
	{
		// Cleared on every transfer so an ordinary level never inherits the finale flag.
		PlayerPrefs.SetInt("prefsAdventureShowFinaleNow",0);
		
		int i = 1;
		
		int turnsTimesArrows = 0;
		
		PlayerPrefs.SetInt("isGameAdventure",1);
		
		List<int> newPlayerMasterListIndexes = new List<int>();
		
		float[] starThresholds = new float[6];
		
		int defaultScoreTenOneStarPointsPerShot = 0;
		int defaultScoreTenTwoStarPointsPerShot = 0;
		int defaultScoreTenThreeStarPointsPerShot = 0;
		
		int arrowsMaxStarThreeRatingNumArrows = 0;
		int arrowsMaxStarTwoRatingNumArrows = 0;
		int arrowsMaxStarOneRatingNumArrows = 0;
		int arrowsMinStarScoreForThisLevel = 0;
		
		int gameType = Data_Levels.game[levelNumber];
		int targetType = Data_Levels.target[levelNumber];
		int levelM_numTurns = Data_Levels.turns[levelNumber];
		int levelM_numArrowsPerTurn = Data_Levels.arrows[levelNumber];
		
		// The opponent count comes from the length of the level's player array.
		int numOpponentPlayers = Data_Levels.players[levelNumber].Length;
		
		/// SETTING UP PLAYER LIST NO MATTER WHAT THE GAME IS...
		newPlayerMasterListIndexes.Clear();
		
		// Add the user's player first to the "player slot"...
		newPlayerMasterListIndexes.Add(playerMasterListIndex);
		
		// For Loop:
		// Load in the levelMaster into the adventure player slot...
		// Save the player list to prefs
		// (games load in players based on order in prefs)
		for(i = 0; i < numOpponentPlayers; i++)
		{
			// Opponents are stored as 1000 plus the level's entry, so entries [3,7] give slots
			// [user, 1003, 1007] with the user always in slot 0.
			int usePlayerMasterListIndex = 1000 + 
				Data_Levels.players[levelNumber][i];
			
			newPlayerMasterListIndexes.Add(usePlayerMasterListIndex);
		}
		
		int sType = Data_Levels.starType[levelNumber];
		
		int thisAdventureHighestScore = 0;
		// These defaults, 0 and 9999, stand when no record is stored; only the branch matching the
		// star type reads its record, but both are written later.
		int thisAdventureFewestArrowsUsed = 9999;
		// Records are kept under the persistent ID, like the star ratings.
		int persistentID = PlayerPrefs.GetInt("playerPersistentID" + playerMasterListIndex);
		
		// HIGHEST SCORE
		if(sType == 1)
		{
			// Highest-score rating. Thresholds are laid out as [min, one, two, three, max, rating
			// type], and the three-star value is repeated as max.
			defaultScoreTenOneStarPointsPerShot = Data_Levels.star1PointsPerShot[levelNumber];
			defaultScoreTenTwoStarPointsPerShot = Data_Levels.star2PointsPerShot[levelNumber];
			defaultScoreTenThreeStarPointsPerShot = Data_Levels.star3PointsPerShot[levelNumber];
			
			if(gameType == Types.game_Cricket)
			{
				// Cricket uses the per-shot figures directly, without scaling by arrows.
				starThresholds = new float[6] { 0, defaultScoreTenOneStarPointsPerShot, 
					defaultScoreTenTwoStarPointsPerShot, defaultScoreTenThreeStarPointsPerShot, 
					defaultScoreTenThreeStarPointsPerShot, 1 };
			}
			else
			{
				// Archery scales by total arrows; 10 turns of 3 arrows with 5 points per shot
				// gives a one-star threshold of 150.
				turnsTimesArrows = levelM_numTurns * levelM_numArrowsPerTurn;
				
				if(targetType == Types.target_Archery)
				{
					starThresholds = new float[6] { 0, 
						turnsTimesArrows * defaultScoreTenOneStarPointsPerShot, 
						turnsTimesArrows * defaultScoreTenTwoStarPointsPerShot, 
						turnsTimesArrows * defaultScoreTenThreeStarPointsPerShot,
						turnsTimesArrows * defaultScoreTenThreeStarPointsPerShot, 
						1 };
				}
				else if(targetType == Types.target_Darts)
				{
					// Target type 1 doubles every threshold; other target types leave
					// starThresholds all zeros.
					starThresholds = new float[6] { 0, 
						turnsTimesArrows * defaultScoreTenOneStarPointsPerShot * 2f, 
						turnsTimesArrows * defaultScoreTenTwoStarPointsPerShot * 2f, 
						turnsTimesArrows * defaultScoreTenThreeStarPointsPerShot * 2f,
						turnsTimesArrows * defaultScoreTenThreeStarPointsPerShot * 2f, 
						1 };
				}
			}
			
			// Now we can finally look for an adventure high score...
			
			thisAdventureHighestScore = PlayerPrefs.GetInt(
				"adventureHighestScore_" + levelNumber + "_" + persistentID, 0);
		}
		// FEWEST ARROWS
		else
		{
			// Any star type other than 1 takes this branch. Despite the local names,
			// star1NumArrows lands in slot 1, the one-star key, star2 in slot 2 and star3 in slot
			// 3.
			arrowsMaxStarThreeRatingNumArrows = Data_Levels.star1NumArrows[levelNumber];
			arrowsMaxStarTwoRatingNumArrows = Data_Levels.star2NumArrows[levelNumber];
			arrowsMaxStarOneRatingNumArrows = Data_Levels.star3NumArrows[levelNumber];
			arrowsMinStarScoreForThisLevel = Data_Levels.starMinNumArrows[levelNumber];
			
			// Max is 0 and rating type 2 marks fewest-arrows scoring.
			starThresholds = new float[6] { arrowsMinStarScoreForThisLevel, arrowsMaxStarThreeRatingNumArrows, 
				arrowsMaxStarTwoRatingNumArrows, arrowsMaxStarOneRatingNumArrows, 
				0, 2 };
			
			thisAdventureFewestArrowsUsed = PlayerPrefs.GetInt(
				"adventureFewestArrowsUsed_" + levelNumber + "_" + persistentID, 9999);
			
		}
		
		// We should have all of the initial info ready to load
		
		
		/// OTHER THINGS...
		
		
		int changeGameType = 0;
		int changeTargetType = 0;
		int changeNumTurns = 0;
		int changeNumArrowsPerTurn = 0;
		
		string changeGameName = string.Empty;
		
		// Values 0–3 keep their number and get a display name; anything else leaves type 0 with an
		// empty name.
		switch(gameType)
		{
		case 0: changeGameType = 0; changeGameName = "Highest Score"; break;
		case 1: changeGameType = 1; changeGameName = "Around The World"; break;
		case 2: changeGameType = 2; changeGameName = "301"; break;
		case 3: changeGameType = 3; changeGameName = "Cricket"; break;
		}
		
		PlayerPrefs.SetInt("gameType", changeGameType);
		PlayerPrefs.SetString("gameName", changeGameName);
		
		// Only 0 and 1 pass through; other target types are stored as 0.
		switch(targetType)
		{
		case 0: changeTargetType = 0; break;
		case 1: changeTargetType = 1; break;
		}
		
		PlayerPrefs.SetInt("targetType", changeTargetType);
		
		// A level turn count of 0 becomes the unlimited sentinel.
		if(levelM_numTurns == 0)
		{
			changeNumTurns = Types.numberOfTurns_unlimited;
		}
		else
		{
			changeNumTurns = levelM_numTurns;
		}
		
		PlayerPrefs.SetInt("numTurns", changeNumTurns);
		
		changeNumArrowsPerTurn = levelM_numArrowsPerTurn;
		
		PlayerPrefs.SetInt("numArrowsPerTurn", changeNumArrowsPerTurn);
		
		
		// An adventure level always runs as one chosen level.
		PlayerPrefs.SetInt("numberOfChosenLevels",1);
		PlayerPrefs.SetInt("chosenLevelNameBase"+0,levelNumber);
		
		// The game loads players in slot order, so this count must match the slots written below.
		PlayerPrefs.SetInt("numPlayersLoadedIntoPlayerSlots",newPlayerMasterListIndexes.Count);
		
		for(i = 0; i < newPlayerMasterListIndexes.Count; i++)
		{
			PlayerPrefs.SetInt("playerMasterListIndexInSlot"+i,newPlayerMasterListIndexes[i]);
		}
		
		// Always 1 here, not the level number; the player index is stored separately on the next
		// line.
		PlayerPrefs.SetInt("lastPlayedAdventureLevel",1);
		PlayerPrefs.SetInt("lastPlayerMasterListIndexToPlayAdventure",playerMasterListIndex);
		
		/// STAR RATING THINGS...
		PlayerPrefs.SetFloat("minStarScoreForThisLevel",starThresholds[0]);
		// Rating type is stored as an int cast from the last float slot.
		PlayerPrefs.SetFloat("oneStarScoreForThisLevel",starThresholds[1]);
		PlayerPrefs.SetFloat("twoStarScoreForThisLevel",starThresholds[2]);
		PlayerPrefs.SetFloat("threeStarScoreForThisLevel",starThresholds[3]);
		PlayerPrefs.SetFloat("maxStarScoreForThisLevel",starThresholds[4]);
		PlayerPrefs.SetInt("starRatingType",(int)starThresholds[5]);
		
		PlayerPrefs.SetInt("prefsThisAdventureHighestScore",thisAdventureHighestScore);
		
		PlayerPrefs.SetInt("prefsThisAdventureFewestArrowsUsed",thisAdventureFewestArrowsUsed);
		
		
		// Flushes all writes to disk at once.
		PlayerPrefs.Save();
	}
}
