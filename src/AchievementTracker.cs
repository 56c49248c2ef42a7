using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps per-player progress in PlayerPrefs, with the player's persistentID appended to every key
/// so players never share counters. Earned awards wait in five parallel lists; index 0 is the one
/// on screen, and it stays there until its panel animation ends.
/// </summary>
public class AchievementTracker : MonoBehaviour 
{
	public dfSprite spriteIcon_Cover;
	public dfLabel titleLabel;
	public dfLabel multiplierLabel;
	public dfLabel descriptionLabel;
	public dfSprite spriteIcon_Main;
	public dfSprite spriteIcon_Top;
	public dfTweenGroup panelTween;


	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Private variables
	////////////////////////////////////////////////////////////////////////////////////////////////////
	private List <string> awaitingAchievementTitles = new List<string>();
	/// <summary>
	/// These lists must always stay the same length and order. Every add in QueueAchievement and
	/// every removal in FinishedPanelAnimation touches all five together, so index 0 always
	/// describes a single award.
	/// </summary>
	private List <string> awaitingAchievementMultipliers = new List<string>();
	private List <string> awaitingAchievementDescriptions = new List<string>();
	private List <string> awaitingAchievementIcons_Main = new List<string>();
	private List <string> awaitingAchievementIcons_Top = new List<string>();


	private List <int> playerIDs = new List<int>();





	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Function called by our AchievementUI animation
	// Schedules us to redisplay
	////////////////////////////////////////////////////////////////////////////////////////////////////
	public void FinishedPanelAnimation()
	{
		// Guard so the RemoveAt calls below can't throw when the animation ends with nothing
		// queued.
		if (awaitingAchievementDescriptions.Count == 0) return;

		// The shown entry is dequeued here, only after its animation ends, and not when it is
		// shown. This is what keeps QueueAchievement from overwriting the panel mid-animation.
		awaitingAchievementTitles.RemoveAt(0);
		awaitingAchievementMultipliers.RemoveAt(0);
		awaitingAchievementDescriptions.RemoveAt(0);
		awaitingAchievementIcons_Main.RemoveAt(0);
		awaitingAchievementIcons_Top.RemoveAt(0);

		// If the queue is now empty the panel goes idle, and the next QueueAchievement starts it
		// again because the tween is no longer playing.
		if (awaitingAchievementDescriptions.Count > 0)
		{
			ShowNextAchievement();
		}
	}






////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
// Game play 
////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Called when the game starts up, as soon as player profiles have been loaded,
	// with only the IDs of the players active in the current game
	////////////////////////////////////////////////////////////////////////////////////////////////////
	public void SetListOfPlayerIDsToTrack(List <int> passedPlayerIDs)
	{
		// Replaces the previous list rather than appending to it.
		playerIDs.Clear();
		playerIDs.AddRange (passedPlayerIDs);
	}


	////////////////////////////////////////////////////////////////////////////////////////////////////
	// ScoreKeeper calls this for each shot by the player
	// targetType: 0 = archery, 1 = darts
	////////////////////////////////////////////////////////////////////////////////////////////////////
	public void newShotScore (Player player, int targetType, int gameType, int score, int scoreBase, bool hitDouble, bool hitTriple, bool bullsEye, bool doubleBullsEye, int numArrowsPerTurn)
	{
		////////////////////////////////////
		/// Update the achievements...
		////////////////////////////////////
		int playerID = player.persistentID;
		// Stays empty unless a streak award is repeated, so a first-time award shows a blank
		// multiplier label.
		string multiplierString = string.Empty;
		
		int oldNumPoints;
		int newNumPoints;


		
		// Total points scored
		oldNumPoints = PlayerPrefs.GetInt("track_TotalPointsScored" + playerID, 0);
		newNumPoints = oldNumPoints;
		
		newNumPoints += score;
		PlayerPrefs.SetInt("track_TotalPointsScored" + playerID, newNumPoints);
		

		// Score of 1000+ :  NOTE this is only correct for games where *single* shot is limited to max of 50
		float oldTotal = oldNumPoints;
		float newTotal = newNumPoints;
		float thousand = 1000.0f;
		float tenThousand = 10000.0f;

		// Score ended at 1000 on this shot
		if (oldNumPoints < thousand && newNumPoints >= thousand)
		{
			PlayerPrefs.SetInt(Types.achieve_Score1KPoints.prefKey + playerID, 1);
			
			QueueAchievement (Types.achieve_Score1KPoints);
		}

		// Has this scoring passed a 10K point marker?
		else
		{
			// Counts how many 10K boundaries lie at or below each total. Example: 9990 plus 30
			// gives 10020, so floor is 1 after and 0 before, which is one crossing.
			int number10KMoves = Mathf.FloorToInt(newTotal / tenThousand);			// total AFTER this shot
			int number10KMovesPriorToShot = Mathf.FloorToInt(oldTotal / tenThousand);
			if (number10KMoves > number10KMovesPriorToShot)
			{
				// Stores how many times 10K has been crossed. The first crossing shows no
				// multiplier; the second shows "X2".
				int num10Ks = PlayerPrefs.GetInt (Types.achieve_Score10KPoints.prefKey + playerID, 0);
				num10Ks++;

				Debug.Log ("_______________num10Ks = " + num10Ks);
				PlayerPrefs.SetInt (Types.achieve_Score10KPoints.prefKey + playerID, num10Ks);
				
				if (num10Ks > 1)
				{
					QueueAchievement (Types.achieve_Score10KPoints, "X" + num10Ks);
				}
				
				else
				{
					QueueAchievement (Types.achieve_Score10KPoints);
				}
			}
		}



		///////////////////////////////////////////////////////////////////////////////////////
		///
		///									ARCHERY ONLY
		///
		///////////////////////////////////////////////////////////////////////////////////////

		// First bullseye, and 3, 6 and 10 bullseyes in a row
		bool didHitArcheryBullsEye = targetType == Types.target_Archery && bullsEye;
		// The streak counter lives in PlayerPrefs, so a run carries over into later games and
		// sessions.
		if (didHitArcheryBullsEye)
		{
			// First archery bullseye
			int hitArcheryBullseyeYet = PlayerPrefs.GetInt(Types.achieve_FirstBullseye_Archery.prefKey + playerID, 0);
			if (hitArcheryBullseyeYet == 0)
			{
				PlayerPrefs.SetInt (Types.achieve_FirstBullseye_Archery.prefKey + playerID, 1);
				QueueAchievement (Types.achieve_FirstBullseye_Archery);
			}
			
			
			// Track that in a row - if it gets to 3, add the achievement. If it gets to 6, add the second achievement. If it gets to 10, add the third achievement.
			int numBullseyes = PlayerPrefs.GetInt("track_StringOfBullseyes_Archery" + playerID, 0);
			numBullseyes++;
			PlayerPrefs.SetInt("track_StringOfBullseyes_Archery" + playerID, numBullseyes);
			
			// Exact equality means each threshold fires once as the run passes it. A run of 10
			// earns the 3, the 6 and the 10 awards.
			if (numBullseyes == 3)
			{
				int num3Bullseyes = PlayerPrefs.GetInt (Types.achieve_3BullseyesInARow_Archery.prefKey + playerID, 0);
				
				PlayerPrefs.SetInt (Types.achieve_3BullseyesInARow_Archery.prefKey + playerID, num3Bullseyes + 1);
				
				if (num3Bullseyes > 0)
				{
					multiplierString = "X" + (num3Bullseyes + 1);
				}
				
				QueueAchievement (Types.achieve_3BullseyesInARow_Archery, multiplierString);
			}
			
			else if (numBullseyes == 6)
			{
				int num6Bullseyes =  PlayerPrefs.GetInt (Types.achieve_6BullseyesInARow_Archery.prefKey + playerID, 0);

				PlayerPrefs.SetInt (Types.achieve_6BullseyesInARow_Archery.prefKey + playerID, num6Bullseyes + 1);

				if (num6Bullseyes > 0)
				{
					multiplierString = "X" + (num6Bullseyes + 1);
				}
				
				QueueAchievement (Types.achieve_6BullseyesInARow_Archery, multiplierString);					
			}
			
			else if (numBullseyes == 10)
			{
				int num10Bullseyes = PlayerPrefs.GetInt (Types.achieve_10BullseyesInARow_Archery.prefKey + playerID, 0);
				
				PlayerPrefs.SetInt (Types.achieve_10BullseyesInARow_Archery.prefKey + playerID, num10Bullseyes + 1);
				
				if (num10Bullseyes > 0)
				{
					multiplierString = "X" + (num10Bullseyes + 1);
				}
				
				QueueAchievement (Types.achieve_10BullseyesInARow_Archery, multiplierString);			
				
				// Reset the bullseye counter, now that we've hit 10
				PlayerPrefs.SetInt("track_StringOfBullseyes_Archery" + playerID, 0);
			}
		}
		
		
		// Archery player didnt hit a bullseye, reset the counter
		else if (targetType == Types.target_Archery)
		{
			// Only archery shots break the archery run; darts shots leave it untouched.
			PlayerPrefs.SetInt("track_StringOfBullseyes_Archery" + playerID, 0);
		}
	



		///////////////////////////////////////////////////////////////////////////////////////
		///
		///									DART ONLY
		///
		///////////////////////////////////////////////////////////////////////////////////////

		// First bullseye, and 3, 6 and 10 bullseyes in a row
		bool didHitDartsBullsEye = (targetType == Types.target_Darts) && (bullsEye || doubleBullsEye);
		if (didHitDartsBullsEye)
		{
			// First darts bullseye
			int hitDartsBullseyeYet = PlayerPrefs.GetInt(Types.achieve_FirstBullseye_Darts.prefKey + playerID, 0);
			if (hitDartsBullseyeYet == 0)
			{
				PlayerPrefs.SetInt (Types.achieve_FirstBullseye_Darts.prefKey + playerID, 1);
				QueueAchievement (Types.achieve_FirstBullseye_Darts);
			}


			// Track that in a row - if it gets to 3, add the achievement. If it gets to 6, add the second achievement. If it gets to 10, add the third achievement.
			int numBullseyes = PlayerPrefs.GetInt("track_StringOfBullseyes_Darts" + playerID, 0);
			numBullseyes++;
			PlayerPrefs.SetInt("track_StringOfBullseyes_Darts" + playerID, numBullseyes);

			if (numBullseyes == 3)
			{
				int num3Bullseyes = PlayerPrefs.GetInt (Types.achieve_3BullseyesInARow_Darts.prefKey + playerID, 0);

				PlayerPrefs.SetInt (Types.achieve_3BullseyesInARow_Darts.prefKey + playerID, num3Bullseyes + 1);

				if (num3Bullseyes > 0)
				{
					multiplierString = "X" + (num3Bullseyes + 1);
				}
				
				QueueAchievement (Types.achieve_3BullseyesInARow_Darts, multiplierString);
			}
			
			else if (numBullseyes == 6)
			{
				int num6Bullseyes =  PlayerPrefs.GetInt (Types.achieve_6BullseyesInARow_Darts.prefKey + playerID, 0);

				PlayerPrefs.SetInt (Types.achieve_6BullseyesInARow_Darts.prefKey + playerID, num6Bullseyes + 1);
				
				if (num6Bullseyes > 0)
				{
					multiplierString = "X" + (num6Bullseyes + 1);
				}
				
				QueueAchievement (Types.achieve_6BullseyesInARow_Darts, multiplierString);					
			}
			
			else if (numBullseyes == 10)
			{
				int num10Bullseyes = PlayerPrefs.GetInt (Types.achieve_10BullseyesInARow_Darts.prefKey + playerID, 0);

				PlayerPrefs.SetInt (Types.achieve_10BullseyesInARow_Darts.prefKey + playerID, num10Bullseyes + 1);

				if (num10Bullseyes > 0)
				{
					multiplierString = "X" + (num10Bullseyes + 1);
				}
				
				QueueAchievement (Types.achieve_10BullseyesInARow_Darts, multiplierString);			
				
				// Reset the bullseye counter, now that we've hit 10
				PlayerPrefs.SetInt("track_StringOfBullseyes_Darts" + playerID, 0);
			}
		}


		// Dart player didnt hit a bullseye, reset the counter
		else if (targetType == Types.target_Darts)
		{
			PlayerPrefs.SetInt("track_StringOfBullseyes_Darts" + playerID, 0);
		}


		// Triple 20 3x in a row: track "track_StringOfTriple20s"
		bool isTriple20 = (targetType == Types.target_Darts) && hitTriple && (scoreBase == 20);
		if (isTriple20)
		{
			int tripleTwentys = PlayerPrefs.GetInt("track_StringOfTriple20s" + playerID, 0);
			tripleTwentys++;
			PlayerPrefs.SetInt("track_StringOfTriple20s" + playerID, tripleTwentys);
			
			if (tripleTwentys == 3)
			{
				int num3Tripple20s = PlayerPrefs.GetInt (Types.achieve_3Triple20InARow.prefKey + playerID, 0);

				PlayerPrefs.SetInt (Types.achieve_3Triple20InARow.prefKey + playerID, num3Tripple20s + 1);

				if (num3Tripple20s > 0)
				{
					multiplierString = "X" + (num3Tripple20s + 1);
				}
				
				QueueAchievement (Types.achieve_3Triple20InARow, multiplierString);

				PlayerPrefs.SetInt("track_StringOfTriple20s" + playerID, 0);
			}
		}

		// Darts player didnt hit a triple 20, reset the counter
		else if (targetType == Types.target_Darts)
		{
			// Any other darts shot, including a bullseye, breaks the triple-20 run.
			PlayerPrefs.SetInt("track_StringOfTriple20s" + playerID, 0);
		}




		// Hit EVERY score array - only while we dont have the achievement yet
		if (scoreBase > 0 && targetType == Types.target_Archery && PlayerPrefs.GetInt(Types.achieve_HitEveryScore_Archery.prefKey + playerID, 0) == 0)
		{
			if (PlayerPrefs.GetInt(Types.prefs_track_HitScore_Archery_Array[scoreBase - 1] + playerID, 0) == 0)
			{
				PlayerPrefs.SetInt (Types.prefs_track_HitScore_Archery_Array[scoreBase - 1] + playerID, 1);
				CheckForEveryValueHasBeenHitAchievement_Archery(playerID);
			}
		}
		// Already has achievement - the only thing we need to do is update the count
		else if (scoreBase > 0 && targetType == Types.target_Archery && PlayerPrefs.GetInt(Types.achieve_HitEveryScore_Archery.prefKey + playerID, 0) > 0)
		{
			// Once the award is held, slots become hit counts instead of flags. GetInt returns 0
			// for a key that is missing.
			int trackNum = PlayerPrefs.GetInt(Types.prefs_track_HitScore_Archery_Array[scoreBase - 1] + playerID);
			PlayerPrefs.SetInt(Types.prefs_track_HitScore_Archery_Array[scoreBase - 1] + playerID, trackNum + 1);
		}

		
		// Hit EVERY score array - only while we dont have the achievement yet
		if (scoreBase > 0 && targetType == Types.target_Darts && PlayerPrefs.GetInt(Types.achieve_HitEveryScore_Darts.prefKey + playerID, 0) == 0)
		{
			// We always need an array position. If it's 25, we have to handle it special.
			if (scoreBase == 25)
			{
				// They hit a plain 25
				if (!hitDouble && !hitTriple)
				{
					// Array 20 is 25 bull, so convert scoreBase to 20 for single bull...
					if (PlayerPrefs.GetInt(Types.prefs_track_HitScore_Darts_Array[20] + playerID, 0) == 0)
					{
						PlayerPrefs.SetInt (Types.prefs_track_HitScore_Darts_Array[20] + playerID, 1);
						CheckForEveryValueHasBeenHitAchievement_Darts(playerID);
					}
				}

				// They hit a double bull. Array 41 is 50 bull, so convert scoreBase to 41 for double bull...
				else
				{
					// A bull with hitTriple set records nothing.
					if (hitDouble)
					{
						if (PlayerPrefs.GetInt(Types.prefs_track_HitScore_Darts_Array[41] + playerID, 0) == 0)
						{
							PlayerPrefs.SetInt (Types.prefs_track_HitScore_Darts_Array[41] + playerID, 1);
							CheckForEveryValueHasBeenHitAchievement_Darts(playerID);
						}
					}
				}
			}

			// Not a 25 (bull)
			else
			{
				// Plain one point number?
				if (!hitDouble && !hitTriple)
				{
					if (PlayerPrefs.GetInt(Types.prefs_track_HitScore_Darts_Array[scoreBase - 1] + playerID, 0) == 0)
					{
						PlayerPrefs.SetInt (Types.prefs_track_HitScore_Darts_Array[scoreBase - 1] + playerID, 1);
						CheckForEveryValueHasBeenHitAchievement_Darts(playerID);
					}
				}

				// Double - array is 20 + that number...
				else if (hitDouble)
				{
					if (PlayerPrefs.GetInt(Types.prefs_track_HitScore_Darts_Array[scoreBase + 20] + playerID, 0) == 0)
					{
						PlayerPrefs.SetInt (Types.prefs_track_HitScore_Darts_Array[scoreBase + 20] + playerID, 1);
						CheckForEveryValueHasBeenHitAchievement_Darts(playerID);
					}
				}

				// Triple - array is 41 + that number...
				else if (hitTriple)
				{
					if (PlayerPrefs.GetInt(Types.prefs_track_HitScore_Darts_Array[scoreBase + 41] + playerID, 0) == 0)
					{
						PlayerPrefs.SetInt (Types.prefs_track_HitScore_Darts_Array[scoreBase + 41] + playerID, 1);
						CheckForEveryValueHasBeenHitAchievement_Darts(playerID);
					}
				}
			}
		}
		// Already has achievement - the only thing we need to do is update the count
		else if (scoreBase > 0 && targetType == Types.target_Darts && PlayerPrefs.GetInt(Types.achieve_HitEveryScore_Darts.prefKey + playerID, 0) > 0)
		{
			// Special case for 25 bull, to grab proper array
			if (scoreBase == 25)
			{
				// They hit a plain 25
				if (!hitDouble && !hitTriple)
				{
					// Array 20 is 25, so convert scoreBase to 20
					int trackNum = PlayerPrefs.GetInt(Types.prefs_track_HitScore_Darts_Array[20] + playerID);
					PlayerPrefs.SetInt(Types.prefs_track_HitScore_Darts_Array[20] + playerID, trackNum + 1);
				}

				// Double?
				else
				{
					// Array 41 is double bull, so convert scoreBase to 41
					if (hitDouble)
					{
						int trackNum = PlayerPrefs.GetInt(Types.prefs_track_HitScore_Darts_Array[41] + playerID);
						PlayerPrefs.SetInt(Types.prefs_track_HitScore_Darts_Array[41] + playerID, trackNum + 1);
					}
				}
				
			}

			// Not a 25 (bull)
			else
			{
				// One point number
				if(!hitDouble && !hitTriple)
				{
	 				int trackNum = PlayerPrefs.GetInt(Types.prefs_track_HitScore_Darts_Array[scoreBase - 1] + playerID);
					PlayerPrefs.SetInt(Types.prefs_track_HitScore_Darts_Array[scoreBase - 1] + playerID, trackNum + 1);
				}

				// Double?
				else if (hitDouble)
				{
					int trackNum = PlayerPrefs.GetInt(Types.prefs_track_HitScore_Darts_Array[scoreBase + 20] + playerID);
					PlayerPrefs.SetInt(Types.prefs_track_HitScore_Darts_Array[scoreBase + 20] + playerID, trackNum + 1);
				}

				// Triple
				else if (hitTriple)
				{
					int trackNum = PlayerPrefs.GetInt(Types.prefs_track_HitScore_Darts_Array[scoreBase + 41] + playerID);
					PlayerPrefs.SetInt(Types.prefs_track_HitScore_Darts_Array[scoreBase + 41] + playerID, trackNum + 1);
				}
			}
		}
	}



	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Check to see if THIS hit means we've hit every normal archery score, in which case do achievement
	////////////////////////////////////////////////////////////////////////////////////////////////////
	private void CheckForEveryValueHasBeenHitAchievement_Archery(int id)
	{
		// Returns early when the award is already held, and again at the first slot still 0, so
		// the award is queued at most once.
		if (PlayerPrefs.GetInt(Types.achieve_HitEveryScore_Archery.prefKey + id, 0) > 0) return;


		for (int i = 0; i < Types.prefs_track_HitScore_Archery_Array.Length; i++)
		{
			if (PlayerPrefs.GetInt(Types.prefs_track_HitScore_Archery_Array[i] + id, 0) == 0) return;
		}

		PlayerPrefs.SetInt(Types.achieve_HitEveryScore_Archery.prefKey + id, 1);
		QueueAchievement (Types.achieve_HitEveryScore_Archery);
	}


	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Check to see if THIS hit means we've hit every normal dart score, in which case do achievement
	////////////////////////////////////////////////////////////////////////////////////////////////////
	private void CheckForEveryValueHasBeenHitAchievement_Darts(int id)
	{
		if (PlayerPrefs.GetInt(Types.achieve_HitEveryScore_Darts.prefKey + id, 0) > 0) return;
		
		// Reads one PlayerPrefs value per slot, which is affordable because it runs only when a
		// slot is set for the first time.
		for (int i = 0; i < Types.prefs_track_HitScore_Darts_Array.Length; i++)
		{
			if (PlayerPrefs.GetInt(Types.prefs_track_HitScore_Darts_Array[i] + id, 0) == 0) return;
		}
		
		PlayerPrefs.SetInt(Types.achieve_HitEveryScore_Darts.prefKey + id, 1);
		QueueAchievement (Types.achieve_HitEveryScore_Darts);
	}


	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Called for each hit a sheep
	////////////////////////////////////////////////////////////////////////////////////////////////////
	public void HitASheep (Player player)
	{
		int playerID = player.persistentID;

		// First sheep
		bool hittingTheFirstSheepEver = 0 == PlayerPrefs.GetInt(Types.achieve_ShootYourFirstSheep.prefKey + playerID, 0);
		if (hittingTheFirstSheepEver)
		{
			PlayerPrefs.SetInt("track_NumTimesHitASheep" + playerID, 1);
			PlayerPrefs.SetInt(Types.achieve_ShootYourFirstSheep.prefKey + playerID, 1);
			QueueAchievement (Types.achieve_ShootYourFirstSheep);
		}

		// 10, 20 30 etc. sheep...
		else
		{
			int numTimesHitASheep = PlayerPrefs.GetInt("track_NumTimesHitASheep" + playerID);
			PlayerPrefs.SetInt("track_NumTimesHitASheep" + playerID, numTimesHitASheep + 1);

			// Every 10th hit queues the award, with the multiplier taken from the hit count.
			// Example: a stored 29 plus this hit makes 30, which shows "X3".
			if ((numTimesHitASheep + 1) % 10 == 0)
			{
				int num10Sheeps =( numTimesHitASheep + 1)/10;

				if (num10Sheeps > 1)
				{
					QueueAchievement (Types.achieve_Shoot10Sheep, "X" + num10Sheeps);
				}

				else
				{
					QueueAchievement (Types.achieve_Shoot10Sheep);
				}
			}
		}
	}



	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Called for each game ending (a bunch of times for team mode)
	////////////////////////////////////////////////////////////////////////////////////////////////////
	public void GameIsOver(Player player, bool didThisPlayerWin, List <int> beatenAITypes, int isGameAdventure, int levelNumber)
	{
		// Finished-games counts are kept for every player. Wins, beaten AI types and adventure
		// levels count only when didThisPlayerWin is true.
		int playerID = player.persistentID;


		// Finish 10 games, then every 100 games
		int oldNumGamesFinished = PlayerPrefs.GetInt("track_NumGamesFinished" + playerID, 0);
		oldNumGamesFinished ++;
		PlayerPrefs.SetInt("track_NumGamesFinished" + playerID, oldNumGamesFinished);
		
		// Got 10 games
		if (oldNumGamesFinished == 10)
		{
			PlayerPrefs.SetInt(Types.achieve_Finish10Games.prefKey + playerID, 1);
			
			QueueAchievement (Types.achieve_Finish10Games);
		}

		// Got 100/200/300 etc games
		else if ((oldNumGamesFinished % 100) == 0)
		{
			// The stored value is set from the total rather than incremented. Example: the 300th
			// game stores 3 and shows "X3".
			int numGroup100s = oldNumGamesFinished / 100;
			PlayerPrefs.SetInt(Types.achieve_Finish100Games.prefKey + playerID, numGroup100s);

			if (numGroup100s > 1)
			{
				QueueAchievement (Types.achieve_Finish100Games, "X" + numGroup100s);
			}

			else
			{
				QueueAchievement (Types.achieve_Finish100Games);
			}
		}
			



		// didThisPlayerWin test...
		if (didThisPlayerWin)
		{
			// Win first game, 10 games, then every 100 games
			int oldNumGamesWon = PlayerPrefs.GetInt("track_NumGamesWon" + playerID, 0);
			oldNumGamesWon ++;
			PlayerPrefs.SetInt("track_NumGamesWon" + playerID, oldNumGamesWon);
			
			// Won first game
			if (oldNumGamesWon == 1)
			{
				PlayerPrefs.SetInt(Types.achieve_WinFirstGame.prefKey + playerID, 1);
				
				QueueAchievement (Types.achieve_WinFirstGame);
			}
			
			// Won 10 games
			else if (oldNumGamesWon == 10)
			{
				PlayerPrefs.SetInt(Types.achieve_Win10Games.prefKey + playerID, 1);
				
				QueueAchievement (Types.achieve_Win10Games);
			}

			// Won 100/200/300 games
			else if (oldNumGamesWon % 100 == 0)
			{
				int numGroup100s = oldNumGamesWon / 100;
				PlayerPrefs.SetInt(Types.achieve_Win100Games.prefKey + playerID, numGroup100s);
				
				if (numGroup100s > 1)
				{
					QueueAchievement (Types.achieve_Win100Games, "X" + numGroup100s);
				}

				else
				{
					QueueAchievement (Types.achieve_Win100Games);
				}
			}


			// AI types are 1-based: type n uses beatAIAchieveArray[n - 1], so 0 or a value above
			// the array length throws. Every defeat is counted, but only the first is queued.
			for (int i = 0; i < beatenAITypes.Count; i++)
			{
				int beatenAIType = beatenAITypes[i];

				int numTimesDefeated = PlayerPrefs.GetInt(Types.beatAIAchieveArray[beatenAIType - 1].prefKey + playerID, 0);
				numTimesDefeated ++;
				PlayerPrefs.SetInt(Types.beatAIAchieveArray[beatenAIType - 1].prefKey + playerID, numTimesDefeated);

				if (numTimesDefeated == 1)
				{
					QueueAchievement (Types.beatAIAchieveArray[beatenAIType - 1]);
				}
			}


			// Level-specific achievements
			// Adventure Level 10, 20, 30, 40, 50
			if (isGameAdventure == 1)
			{
				// Only wins on levels 10, 20, 30, 40 and 50 count; other levels change nothing.
				// Repeat wins raise the count but queue nothing.
				int hasAccomplishedAchievement = 0;

				switch (levelNumber)
				{
				case 10:
					hasAccomplishedAchievement = PlayerPrefs.GetInt(Types.achieve_AdventureLevel10.prefKey + playerID, 0);
					hasAccomplishedAchievement ++;
					PlayerPrefs.SetInt(Types.achieve_AdventureLevel10.prefKey + playerID, hasAccomplishedAchievement);
					
					if (hasAccomplishedAchievement == 1)
					{
						QueueAchievement (Types.achieve_AdventureLevel10);
					}
					break;

				case 20:
					hasAccomplishedAchievement = PlayerPrefs.GetInt(Types.achieve_AdventureLevel20.prefKey + playerID, 0);
					hasAccomplishedAchievement ++;
					PlayerPrefs.SetInt(Types.achieve_AdventureLevel20.prefKey + playerID, hasAccomplishedAchievement);
					
					if (hasAccomplishedAchievement == 1)
					{
						QueueAchievement (Types.achieve_AdventureLevel20);
					}
					break;

				case 30:
					hasAccomplishedAchievement = PlayerPrefs.GetInt(Types.achieve_AdventureLevel30.prefKey + playerID, 0);
					hasAccomplishedAchievement ++;
					PlayerPrefs.SetInt(Types.achieve_AdventureLevel30.prefKey + playerID, hasAccomplishedAchievement);
					
					if (hasAccomplishedAchievement == 1)
					{
						QueueAchievement (Types.achieve_AdventureLevel30);
					}
					break;

				case 40:
					hasAccomplishedAchievement = PlayerPrefs.GetInt(Types.achieve_AdventureLevel40.prefKey + playerID, 0);
					hasAccomplishedAchievement ++;
					PlayerPrefs.SetInt(Types.achieve_AdventureLevel40.prefKey + playerID, hasAccomplishedAchievement);
					
					if (hasAccomplishedAchievement == 1)
					{
						QueueAchievement (Types.achieve_AdventureLevel40);
					}
					break;

				case 50:
					hasAccomplishedAchievement = PlayerPrefs.GetInt(Types.achieve_AdventureLevel50.prefKey + playerID, 0);
					hasAccomplishedAchievement ++;
					PlayerPrefs.SetInt(Types.achieve_AdventureLevel50.prefKey + playerID, hasAccomplishedAchievement);
					
					if (hasAccomplishedAchievement == 1)
					{
						QueueAchievement (Types.achieve_AdventureLevel50);
					}
					break;
				}
			}
		}
	}



	

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Show an achievement earned...
	////////////////////////////////////////////////////////////////////////////////////////////////////
	private void QueueAchievement(AchievementInfo p)
	{
		// An empty multiplier leaves the multiplier label blank.
		QueueAchievement (p, string.Empty);
	}

	// With multiplier
	private void QueueAchievement(AchievementInfo p, string multiplier)
	{
		awaitingAchievementMultipliers.Add(multiplier);
		awaitingAchievementTitles.Add(p.title);
		awaitingAchievementDescriptions.Add(p.description);
		awaitingAchievementIcons_Main.Add(p.iconName_Main);
		awaitingAchievementIcons_Top.Add(p.iconName_Overlay);
	
		// While the panel is animating, the new entry waits; FinishedPanelAnimation shows it after
		// the current one is dequeued.
		if (!panelTween.IsPlaying)
		{
			ShowNextAchievement();
		}
	}


	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Show the achievement at index 0. Called either by QueueAchievement because
	// we werent tweening, and we found out we have to display, or by the code above that finds
	// out we JUST finished tweening, and now need to display the next one
	////////////////////////////////////////////////////////////////////////////////////////////////////
	private void ShowNextAchievement()
	{
		// Guard against indexing into an empty queue.
		if (awaitingAchievementDescriptions.Count == 0) return;

		spriteIcon_Cover.IsVisible = false;
		titleLabel.Text = awaitingAchievementTitles[0];
		multiplierLabel.Text = awaitingAchievementMultipliers[0];
		descriptionLabel.Text = awaitingAchievementDescriptions[0];
		spriteIcon_Main.SpriteName = awaitingAchievementIcons_Main[0];
		spriteIcon_Top.SpriteName = awaitingAchievementIcons_Top[0];

		// The animation is expected to call FinishedPanelAnimation when it ends, and that call is
		// what advances the queue.
		panelTween.Play();
	}
}
