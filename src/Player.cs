/*
 * Serializable per-player record: identity, per-round scores and shot counts, cricket hits and
 * arrow budgets. PassInInitialValues must run first because it sizes the round lists; every
 * round-indexed method indexes those lists directly and throws past their end. Scores can either
 * accumulate shot by shot or be overwritten as a round total.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Player {

	// Player skill
	public int playerType
	{
		get;
		set;
	}

	// Player name
	public string playerName
	{
		get;
		set;
	}

	// PlayerPrefs ID
	public int persistentID
	{
		get;
		set;
	}

	/// <summary>
	/// Both default to 1 until PassInInitialValues overwrites them.
	/// </summary>
	public int faceNumber = 1;
	public int outfitNumber = 1;

	// Index in current player masterlist
	public int playerMasterListIndex
	{
		get;
		set;
	}
	
	[SerializeField] int numArrowsPerTurn;
	[SerializeField] int numArrowsPerRound;
	[SerializeField] int numTurns;
	
	[SerializeField] List<int> roundScores = new List<int>();
	[SerializeField] List<int> numArrowsFired = new List<int>();
	[SerializeField] int[] cricketHits = new int[7]; // This should have the leftover number at the end [6]
	
	/// <summary>
	/// Stay at -1 until their setters are called.
	/// </summary>
	[SerializeField] int nextIdealScore_Base = -1;
	[SerializeField] int nextIdealScore_Modifier = -1;
	
	[SerializeField] int numArrowsLeftInRound = -1;
	[SerializeField] int numArrowsLeftInTurn = -1;
	
	public void PassInInitialValues(
		int p_playerType, 
		string p_playerName,
		int p_face,
		int p_outfit,
		int p_playerMasterListIndex, 
		int p_persistentID, 
		int p_numRounds)
	{
		// A master list index of -99 skips everything, leaving the round lists empty.
		if(p_playerMasterListIndex == -99) return;
		playerType = p_playerType;
		playerName = p_playerName;
		faceNumber = p_face;
		outfitNumber = p_outfit;
		playerMasterListIndex = p_playerMasterListIndex;
		persistentID = p_persistentID;
		
		int i = 0;
		
		// Adds one zero entry per round to both lists, e.g. 3 rounds give roundScores [0,0,0].
		for(i = 0; i < p_numRounds; i++)
		{
			roundScores.Add(0);
			numArrowsFired.Add(0);
		}
	}
	
	public int GetCricketHitStatus(int scoreBase)
	{
		// Maps scoreBase 15–20 to slots 0–5 and 25 to slot 6, so 18 reads slot 3; anything under
		// 15 reports 0.
		if(scoreBase < 15) return 0;
		if(scoreBase == 25) return cricketHits[6];
		return cricketHits[scoreBase - 15];
	}
	
	public void SetCricketHitStatus(int scoreBase, int newStatus)
	{
		if(scoreBase < 15) return;
		
		if(scoreBase == 25)
		{
			cricketHits[6] = newStatus;
		}
		else
		{
			cricketHits[scoreBase - 15] = newStatus;
		}
	}
	
	// Used for next score. Tells the player how many times they used their bow this round total.
	public void ThisPlayerFiredAShotInThisRound(int p_roundIndex)
	{
		numArrowsFired[p_roundIndex]++;
	}
	
	public void SetNewShotScore(int p_roundIndex, int p_score)
	{
		// Adds to the round's running score, whereas SetTotalRoundScore replaces it.
		roundScores[p_roundIndex] += p_score;
	}
	
	public void SetTotalRoundScore(int p_roundIndex, int p_score)
	{
		roundScores[p_roundIndex] = p_score;
	}
	
	public int GetNumArrowsFiredInThisRound(int p_roundIndex)
	{
		return numArrowsFired[p_roundIndex];
	}
	
	public int GetPlayerType()
	{
		return playerType;
	}
	
	public void SetNextIdealScore_Base(int p_score)
	{
		nextIdealScore_Base = p_score;
	}
	
	public void SetNextIdealScore_Modifier(int p_score)
	{
		nextIdealScore_Modifier = p_score;
	}
	
	public int GetNextIdealScore_Base()
	{
		return nextIdealScore_Base;
	}
	
	public int GetNextIdealScore_Modifier()
	{
		return nextIdealScore_Modifier;
	}
	
	public int GetRoundScore(int roundIndex)
	{
		// Out-of-range indexes at or past the count return -1 instead of throwing.
		if(roundIndex >= roundScores.Count) return -1;
		
		return roundScores[roundIndex];
	}
	
	public int GetTotalScore()
	{
		int total = 0;
		
		int i = 0;
		for(i = 0; i < roundScores.Count; i++)
		{
			total += roundScores[i];
		}
		
		return total;
	}
	
	public void SetNumArrowsPerTurn(int p)
	{
		// Setting the per-turn count also refills the arrows left in the turn; the per-round
		// setter does the same for the round.
		numArrowsPerTurn = p;
		numArrowsLeftInTurn = numArrowsPerTurn;
	}
	
	public int GetNumArrowsPerTurn()
	{
		return numArrowsPerTurn;
	}
	
	public void SetNumArrowsPerRound(int p)
	{
		numArrowsPerRound = p;
		numArrowsLeftInRound = numArrowsPerRound;
	}
	
	public void SetNumTurns(int p)
	{
		numTurns = p;
	}
	
	public void SetNumArrowsLeftInRound(int p)
	{
		numArrowsLeftInRound = p;
	}
	
	public int GetNumArrowsLeftInRound()
	{
		return numArrowsLeftInRound; 
	}
	
	public void SetNumArrowsLeftInTurn(int p)
	{
		numArrowsLeftInTurn = p;
	}
	
	public int GetNumArrowsLeftInTurn()
	{
		return numArrowsLeftInTurn; 
	}
	
	// Used for View Aim Bar...
	public bool GetIsPlayerHighSkill()
	{
		// Types 8 and above count as high skill.
		if(playerType >= 8)
		{
			return true;
		}
		
		return false;
	}
	
	// Used for Trick Shot external display.
	public int GetNumTurnsLeft()
	{
		int returnNum = 0;
		
		// infinite turns...
		if(numTurns == Types.numberOfTurns_unlimited)
		{
			returnNum = numTurns;
		}
		// With one round, you show the number of left arrows in this round / turn
		else if(numArrowsLeftInRound == 0)
		{
			returnNum = 0;
		}
		else
		{
			// Rounds up, so 7 arrows left at 3 per turn gives 3 turns.
			returnNum = Mathf.CeilToInt(numArrowsLeftInRound / (float)numArrowsPerTurn);
		}
		return returnNum;
	}
}
