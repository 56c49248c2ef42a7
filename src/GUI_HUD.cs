/*
 * Drives an in-game score display built from dfControl widgets. RunInitialSteps finds every label,
 * sprite, panel and tween by its scene object name. It fills the star bar and best-result line
 * from PlayerPrefs, subscribes OnBroadcast to Message.Broadcast, and rebinds every dfButton's
 * event binding to this component. After that, messages arriving through OnBroadcast drive the
 * display: UpdateHUD redraws names, turns, shots and either the score table or the cricket board
 * from the ScoreKeeper, and DisplayLastHitScore animates the big per-hit score. SetScoreKeeper
 * must run before any message that reads the ScoreKeeper, and the star-bar fill travels through
 * PlayerPrefs so each UpdateHUD redraws the last broadcast value.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUI_HUD : MonoBehaviour 
{
	
	/// <summary>
	/// One slot per possible player; slot i is bound in RunInitialSteps to the scene object whose
	/// name ends in i + 1, and rows past the current player count are hidden rather than removed.
	/// </summary>
	private dfLabel[] score_PlayerNames = new dfLabel[6];
	private dfLabel[] score_PlayerScores = new dfLabel[6];
	private dfLabel[] score_Cricket_PlayerNames = new dfLabel[6];
	private dfLabel[] score_Cricket_PlayerScores = new dfLabel[6];
	/// <summary>
	/// Per-player mark sprites for the cricket numbers; each array is indexed by player slot, and
	/// the number is fixed by which array it is.
	/// </summary>
	private dfSprite[] score_Cricket_20 = new dfSprite[6];
	private dfSprite[] score_Cricket_19 = new dfSprite[6];
	private dfSprite[] score_Cricket_18 = new dfSprite[6];
	private dfSprite[] score_Cricket_17 = new dfSprite[6];
	private dfSprite[] score_Cricket_16 = new dfSprite[6];
	private dfSprite[] score_Cricket_15 = new dfSprite[6];
	private dfSprite[] score_Cricket_Bull = new dfSprite[6];
	private dfPanel[] score_Cricket_Backgrounds = new dfPanel[6];
	private dfSprite[] score_Cricket_HorizontalLines = new dfSprite[6];
	/// <summary>
	/// Seven entries filled in RunInitialSteps in the order 20, 19, 18, 17, 16, 15, bull;
	/// UpdateCricketScoreHUD relies on this order when it shows a cross-out for a closed number.
	/// </summary>
	private dfSprite[] crossOuts = new dfSprite[7];
		
	/// <summary>
	/// Set only through SetScoreKeeper; UpdateHUD, UpdateCricketScoreHUD, DisplayLastHitScore and
	/// the aiming and player-switch messages all read it.
	/// </summary>
	private ScoreKeeper scoreKeeper;
	
	private GameObject hud_go;
	private dfPanel hud_Panel;
	/// <summary>
	/// Every dfTweenFloat on the hud object; only the one named fadeIn is kept, in hud_FadeIn.
	/// </summary>
	private dfTweenFloat[] hud_Fades;
	private dfTweenFloat hud_FadeIn;
	
	/// <summary>
	/// The two groups below are faded separately: one while a shot is being aimed, the other while
	/// a non-human player has the turn.
	/// </summary>
	private GameObject itemsThatFadeOutOnAiming_go;
	private dfTweenFloat[] itemsThatFadeOutOnAiming_Fades;
	private dfTweenFloat itemsThatFadeOutOnAiming_FadeOut;
	private dfTweenFloat itemsThatFadeOutOnAiming_FadeIn;
	private GameObject itemsThatFadeOutOnAI_go;
	private dfTweenFloat[] itemsThatFadeOutOnAI_Fades;
	private dfTweenFloat itemsThatFadeOutOnAI_FadeOut;
	private dfTweenFloat itemsThatFadeOutOnAI_FadeIn;

	
	private dfButton pauseButton;
	
	private dfPanel scorePanel_HighestScore;
	private dfPanel scorePanel_Cricket;
	private dfPanel hud_Cricket_HorizontalLines;
	private dfPanel crossOutPanel;
	private dfLabel current_PlayerName;
	private dfLabel current_LevelName;
	private dfLabel current_GameName;
	private dfLabel turnsLeftLabel;
	private dfLabel numTurnsLeft;
	private dfLabel numShotsLeft;
	private dfLabel scoreType;
	private dfSprite score_background;

	
	private dfLabel largeHitScore;
	private dfTweenGroup[] largeHitScore_TweenGroups;
	private dfTweenGroup largeHitScore_FadeUp_FadeDown;
	private dfTweenGroup largeHitScore_FadeUp_FadeDown_Fast;
	private dfTweenGroup largeHitScore_FadeIn_Hold_FadeOut;
	private dfTweenFloat[] largeHitScore_TweenFloats;
	private dfTweenFloat largeHitScore_ScaleUp;
	
	private dfPanel starBar_Panel;
	private dfSprite starBar_Filled;
	private dfPanel starBar_StarOnePanel;
	private dfPanel starBar_StarTwoPanel;
	private dfPanel starBar_StarThreePanel;
	private dfSprite starBar_StarOneSprite;
	private dfSprite starBar_StarTwoSprite;
	private dfSprite starBar_StarThreeSprite;
	
	private dfSprite largeHitScore_Background;
	private dfTweenGroup[] largeHitScore_Background_TweenGroups;
	private dfTweenGroup largeHitScore_Background_TweenGroup03;
	private dfTweenGroup largeHitScore_Background_FadeIn_Hold_FadeOut;
	
	private dfLabel windLabel;
	private dfSprite windSprite;
	
	private dfLabel highScore;
	
	/// <summary>
	/// These strings travel from HandleTextMessage to DisplayLastHitScore, and they must be const
	/// because C# allows only constants as switch case labels.
	/// </summary>
	const string score_Normal = "score_Normal";
	const string score_Good = "score_Good";
	const string score_Bad = "score_Bad";
	const string score_Zero = "score_Zero";
	
	const string score_Great = "score_Great";
	const string score_Excellent = "score_Excellent";
	
	const string score_Bad_Fast = "score_Bad_Fast";
	const string score_Normal_Fast = "score_Normal_Fast";
	const string score_Good_Fast = "score_Good_Fast";
	
	/// <summary>
	/// Converts a 0 to 1 star fraction into a horizontal position on the bar; starPanelWidthHalf is
	/// subtracted from that position when each star panel is placed.
	/// </summary>
	private float starBarWidth 			= 295f;
	private float starPanelWidthHalf	= 50f;
	
	/// <summary>
	/// Fractions of the bar at which each star is earned, set in the adventure branch of
	/// RunInitialSteps and compared in UpdateStarBarFilledAmount. Outside adventure mode they keep
	/// their default of 0, and there the bar panel is hidden.
	/// </summary>
	private float starOnePercent;
	private float starTwoPercent;
	private float starThreePercent;

	/// <summary>
	/// Refreshed from PlayerPrefs by UpdateHUD and UpdateControlType; ShowDrawBowButtons reads
	/// whatever value was stored last.
	/// </summary>
	private int controlType;
	public dfButton button_DrawBow;
	public dfButton button_Zoom;
	
	/// <summary>
	/// Must run before any message arrives, since every handler uses the references it sets. Each
	/// GameObject.Find name has to match the scene exactly.
	/// </summary>
	public void RunInitialSteps ()
	{
		// A matching -= in HandleTextMessage removes this handler again; that works because
		// delegates built from the same instance method compare equal.
		Message.Broadcast += new System.Action<Message>(OnBroadcast);
		
		scorePanel_HighestScore = GameObject.Find("hud_ScorePanel_HighestScore").GetComponent<dfPanel>();
		scorePanel_Cricket = GameObject.Find("hud_ScorePanel_Cricket").GetComponent<dfPanel>();
		
		hud_go = GameObject.Find("hud");
		if (hud_go)
		{
			hud_Panel = hud_go.GetComponent<dfPanel>();
			// GetComponents returns every tween on the object, so each one is picked out by its
			// TweenName; if no name matches, the field keeps its previous value.
			hud_Fades = hud_go.GetComponents<dfTweenFloat>();
			foreach(dfTweenFloat tween in hud_Fades)
			{
				if (tween.TweenName == "fadeIn")
					hud_FadeIn = tween;
			}
		}
		
		itemsThatFadeOutOnAiming_go = GameObject.Find("hud_ItemsThatFadeOutOnAiming");
		// Unlike hud_go, this object and the AI group below are used without a presence check, so
		// both must exist in the scene.
		itemsThatFadeOutOnAiming_Fades = itemsThatFadeOutOnAiming_go.GetComponents<dfTweenFloat>();
		foreach(dfTweenFloat tween in itemsThatFadeOutOnAiming_Fades)
		{
			if (tween.TweenName == "fadeIn")
				itemsThatFadeOutOnAiming_FadeIn = tween;
			else if (tween.TweenName == "fadeOut")
				itemsThatFadeOutOnAiming_FadeOut = tween;
		}
		itemsThatFadeOutOnAI_go = GameObject.Find("hud_ItemsThatFadeOutOnAI");
		itemsThatFadeOutOnAI_Fades = itemsThatFadeOutOnAI_go.GetComponents<dfTweenFloat>();
		foreach(dfTweenFloat tween in itemsThatFadeOutOnAI_Fades)
		{
			if (tween.TweenName == "fadeIn")
				itemsThatFadeOutOnAI_FadeIn = tween;
			else if (tween.TweenName == "fadeOut")
				itemsThatFadeOutOnAI_FadeOut = tween;
		}
		
		current_PlayerName = GameObject.Find("hud_CurrentPlayerName").GetComponent<dfLabel>();
		current_LevelName = GameObject.Find("hud_CurrentLevel").GetComponent<dfLabel>();
		current_GameName = GameObject.Find("hud_GameName").GetComponent<dfLabel>();
		turnsLeftLabel		= GameObject.Find("hud_HighestScore_Label_TurnsLeft").GetComponent<dfLabel>();
		numTurnsLeft = GameObject.Find("hud_HighestScore_NumTurnsLeft").GetComponent<dfLabel>();
		numShotsLeft = GameObject.Find("hud_HighestScore_NumShotsLeft").GetComponent<dfLabel>();
		scoreType = GameObject.Find("hud_HighestScore_Label_ScoreType").GetComponent<dfLabel>();
		score_background = GameObject.Find("hud_HighestScore_Background").GetComponent<dfSprite>();
		
		largeHitScore = GameObject.Find("hud_LargeHitScore").GetComponent<dfLabel>();
		largeHitScore_Background = GameObject.Find("hud_LargeHitScore_Background").GetComponent<dfSprite>();
		
		hud_Cricket_HorizontalLines = GameObject.Find("hud_Cricket_HorizontalLines").GetComponent<dfPanel>();
		crossOutPanel = GameObject.Find("cross outs").GetComponent<dfPanel>();
		
		
		// Index order here sets the meaning used later: 0 is 20, down to 5 for 15, and 6 for bull.
		crossOuts[0] = GameObject.Find("crossOut20").GetComponent<dfSprite>();
		crossOuts[1] = GameObject.Find("crossOut19").GetComponent<dfSprite>();
		crossOuts[2] = GameObject.Find("crossOut18").GetComponent<dfSprite>();
		crossOuts[3] = GameObject.Find("crossOut17").GetComponent<dfSprite>();
		crossOuts[4] = GameObject.Find("crossOut16").GetComponent<dfSprite>();
		crossOuts[5] = GameObject.Find("crossOut15").GetComponent<dfSprite>();
		crossOuts[6] = GameObject.Find("crossOutBull").GetComponent<dfSprite>();
		
		// The label carries three tween groups and a separate scale tween; DisplayLastHitScore
		// picks a group by score type and changes the scale tween's end value.
		largeHitScore_TweenGroups = GameObject.Find("hud_LargeHitScore").GetComponents<dfTweenGroup>();
		foreach(dfTweenGroup tween in largeHitScore_TweenGroups)
		{
			if (tween.TweenName == "fadeUp_FadeDown")
				largeHitScore_FadeUp_FadeDown = tween;
			else if (tween.TweenName == "fadeUp_FadeDown_Fast")
				largeHitScore_FadeUp_FadeDown_Fast = tween;
			else if (tween.TweenName == "fadeIn_Hold_FadeOut")
				largeHitScore_FadeIn_Hold_FadeOut = tween;
		}
		largeHitScore_Background_TweenGroups = GameObject.Find("hud_LargeHitScore_Background").GetComponents<dfTweenGroup>();
		foreach(dfTweenGroup tween in largeHitScore_Background_TweenGroups)
		{
			if (tween.TweenName == "in_hold_out03")
				largeHitScore_Background_TweenGroup03 = tween;
			else if (tween.TweenName == "fadeIn_Hold_FadeOut")
				largeHitScore_Background_FadeIn_Hold_FadeOut = tween;
		}
		largeHitScore_TweenFloats = GameObject.Find("hud_LargeHitScore").GetComponents<dfTweenFloat>();
		foreach(dfTweenFloat tween in largeHitScore_TweenFloats)
		{
			if (tween.TweenName == "scaleUp")
				largeHitScore_ScaleUp = tween;
		}
		
		// Six player slots, with object names numbered 1 to 6; the cricket sprites follow the
		// pattern hud_Cricket_p<slot>_<number>.
		for (int i = 0; i < 6; i++)
		{	
			score_PlayerNames[i] = GameObject.Find("hud_HighestScore_PlayerName" + (i + 1)).GetComponent<dfLabel>();
			score_PlayerScores[i] = GameObject.Find("hud_HighestScore_PlayerScore" + (i + 1)).GetComponent<dfLabel>();
			
			score_Cricket_PlayerNames[i] = GameObject.Find("hud_Cricket_PlayerName" + (i + 1)).GetComponent<dfLabel>();
			score_Cricket_PlayerScores[i] = GameObject.Find("hud_Cricket_p"+(i+1)+"_score").GetComponent<dfLabel>();
			
			score_Cricket_15[i] = GameObject.Find("hud_Cricket_p"+(i+1)+"_15").GetComponent<dfSprite>();
			score_Cricket_16[i] = GameObject.Find("hud_Cricket_p"+(i+1)+"_16").GetComponent<dfSprite>();
			score_Cricket_17[i] = GameObject.Find("hud_Cricket_p"+(i+1)+"_17").GetComponent<dfSprite>();
			score_Cricket_18[i] = GameObject.Find("hud_Cricket_p"+(i+1)+"_18").GetComponent<dfSprite>();
			score_Cricket_19[i] = GameObject.Find("hud_Cricket_p"+(i+1)+"_19").GetComponent<dfSprite>();
			score_Cricket_20[i] = GameObject.Find("hud_Cricket_p"+(i+1)+"_20").GetComponent<dfSprite>();
			score_Cricket_Bull[i] = GameObject.Find("hud_Cricket_p"+(i+1)+"_bull").GetComponent<dfSprite>();
			score_Cricket_Backgrounds[i] = GameObject.Find("hud_Cricket_Background" + (i+1)).GetComponent<dfPanel>();
			score_Cricket_HorizontalLines[i] = GameObject.Find("hud_Cricket_Line" + (i+1)).GetComponent<dfSprite>();
		}
		
		windLabel = GameObject.Find("hud_Label_Wind").GetComponent<dfLabel>();
		windSprite = GameObject.Find("hud_Sprite_Wind").GetComponent<dfSprite>();
		highScore = GameObject.Find("hud_HighScore").GetComponent<dfLabel>();
		
		// -99999 is passed as the default, so the wind display is set here only when a wind value
		// was stored earlier; otherwise it waits for an UpdatedWind message.
		float wind_x = PlayerPrefs.GetFloat("windVector3X", -99999f);
		if (wind_x != -99999f)
		{
			Vector3 windVector3 = new Vector3(wind_x,0f,0f);
			UpdateWindIconAndLabel(windVector3);
		}
		
		
		starBar_Panel = GameObject.Find("hud_StarBar_Panel").GetComponent<dfPanel>();
		starBar_Filled = GameObject.Find("hud_StarBar_Filled").GetComponent<dfSprite>();
		starBar_StarOnePanel = GameObject.Find("hud_StarBar_StarOnePanel").GetComponent<dfPanel>();
		starBar_StarTwoPanel = GameObject.Find("hud_StarBar_StarTwoPanel").GetComponent<dfPanel>();
		starBar_StarThreePanel = GameObject.Find("hud_StarBar_StarThreePanel").GetComponent<dfPanel>();
		starBar_StarOneSprite = GameObject.Find("hud_StarBar_StarOneSprite").GetComponent<dfSprite>();
		starBar_StarTwoSprite = GameObject.Find("hud_StarBar_StarTwoSprite").GetComponent<dfSprite>();
		starBar_StarThreeSprite = GameObject.Find("hud_StarBar_StarThreeSprite").GetComponent<dfSprite>();
		
		// A missing key reads as 0, which hides the star bar and best-result line. Any nonzero
		// value shows them and computes the star marks.
		int is_GameAdventure = PlayerPrefs.GetInt("isGameAdventure");
		if (is_GameAdventure == 0)
		{
			starBar_Panel.IsVisible = false;
			highScore.IsVisible = false;
		}
		else
		{
			starBar_Panel.IsVisible = true;
			highScore.IsVisible = true;
			
			int starRatingType = PlayerPrefs.GetInt("starRatingType");
			
			// This text is built the same way by UpdateHighestScoreDisplay, so a change to one
			// should be made in both.
			if (starRatingType == 1) // 1 = highest score
			{
				int highestScoreForThisAdventure = PlayerPrefs.GetInt("prefsThisAdventureHighestScore");
				highScore.Text = "High Score: " + highestScoreForThisAdventure;
			}
			else // 2 == fewerArrows
			{
				int fewestArrowsUsed = PlayerPrefs.GetInt("prefsThisAdventureFewestArrowsUsed");
				// A stored 1 gives the singular "Arrow", and a stored 9999 leaves the count out
				// entirely.
				if (fewestArrowsUsed == 1)
				{
					highScore.Text = "Your Best: " + fewestArrowsUsed + " Arrow";
				}
				else if (fewestArrowsUsed == 9999)
				{
					highScore.Text = "Your Best: ";
				}
				else
				{
					highScore.Text = "Your Best: " + fewestArrowsUsed + " Arrows";
				}
			}
			
			float minStarScoreOfThisLevel = PlayerPrefs.GetFloat("minStarScoreForThisLevel");
			float oneStarScoreOfThisLevel = PlayerPrefs.GetFloat("oneStarScoreForThisLevel");
			float twoStarScoreOfThisLevel = PlayerPrefs.GetFloat("twoStarScoreForThisLevel");
			float threeStarScoreOfThisLevel = PlayerPrefs.GetFloat("threeStarScoreForThisLevel");
			float maxStarScoreOfThisLevel = PlayerPrefs.GetFloat("maxStarScoreForThisLevel");
			float amountToFill;
			
			// handle score bars
			
			if (minStarScoreOfThisLevel < maxStarScoreOfThisLevel) // this is for normal scoring, higher scores are better
			{
				// Higher-is-better bar: star marks sit at (threshold - min) / span. Example: min 0,
				// max 200, one star 50 gives a mark at 0.25 of the bar, 73.75 pixels from its left
				// edge.
				amountToFill = (maxStarScoreOfThisLevel - minStarScoreOfThisLevel);
				
				// The bar starts empty here and full in the lower-is-better branch, once the
				// stars' marks are set.
				starOnePercent = (oneStarScoreOfThisLevel - minStarScoreOfThisLevel) / amountToFill;
				starTwoPercent = (twoStarScoreOfThisLevel - minStarScoreOfThisLevel) / amountToFill;
				starThreePercent = (threeStarScoreOfThisLevel - minStarScoreOfThisLevel) / amountToFill;
				UpdateStarBarFilledAmount(0f);
			}
			else // this if for cricket where lower scores are better
			{
				// Lower-is-better bar: the span is min minus max and each mark sits at 1 minus
				// (threshold - max) / span. Example: min 100, max 20, two star 40 gives a span of
				// 80 and a mark at 0.75.
				amountToFill = (minStarScoreOfThisLevel - maxStarScoreOfThisLevel);
				
				starOnePercent = 1f - (oneStarScoreOfThisLevel - maxStarScoreOfThisLevel) / amountToFill;
				starTwoPercent = 1f - (twoStarScoreOfThisLevel - maxStarScoreOfThisLevel) / amountToFill;
				starThreePercent = 1f - (threeStarScoreOfThisLevel - maxStarScoreOfThisLevel) / amountToFill;
				UpdateStarBarFilledAmount(1f);
			}
			
			// Each star panel is placed at its fraction of the 295-wide bar, less 50. For example,
			// a mark at 0.5 gives 0.5 * 295 - 50 = 97.5.
			starBar_StarOnePanel.RelativePosition = new Vector2(starOnePercent * starBarWidth - starPanelWidthHalf, 0);
			starBar_StarTwoPanel.RelativePosition = new Vector2(starTwoPercent * starBarWidth - starPanelWidthHalf, 0);
			starBar_StarThreePanel.RelativePosition = new Vector2(starThreePercent * starBarWidth - starPanelWidthHalf, 0);
			
			// The pause button is looked up only in adventure mode, which is why UpdateHUD checks
			// it for null before showing it.
			pauseButton = GameObject.Find("hud_Button_Pause").GetComponent<dfButton>();
		}
		
		dfEventBinding eb;
		// Every dfButton in the scene, not just those under the HUD, is rerouted to
		// SendMessage_ButtonWasClicked on this component. Each button must carry a dfEventBinding.
		dfButton[] allTheButtons = FindObjectsOfType(typeof(dfButton)) as dfButton[];
	    foreach(dfButton aButton in allTheButtons)
		{
			eb = aButton.GetComponent<dfEventBinding>();
			// The binding is released before its target changes and bound again afterwards, so the
			// new component and member name take effect.
			eb.Unbind();
			eb.DataTarget.Component = this;
			eb.DataTarget.MemberName = "SendMessage_ButtonWasClicked";
			eb.Bind();
		}
		
		// The hit-score label and its burst start invisible; only the tweens played by
		// DisplayLastHitScore raise their opacity.
		largeHitScore.Opacity = 0f;
		largeHitScore_Background.Opacity = 0f;
	}
	
	/// <summary>
	/// Called for the highScoreHasBeenUpdated message. It always makes the line visible, whatever
	/// the adventure setting read at startup.
	/// </summary>
	private void UpdateHighestScoreDisplay()
	{
		highScore.IsVisible = true;
		int starRatingType = PlayerPrefs.GetInt("starRatingType");

		if (starRatingType == 1) // highest score
		{
			int highestScoreForThisAdventure = PlayerPrefs.GetInt("prefsThisAdventureHighestScore");
			highScore.Text = "High Score: " + highestScoreForThisAdventure;
		}
		else
		{
			int fewestArrowsUsed = PlayerPrefs.GetInt("prefsThisAdventureFewestArrowsUsed");
			if (fewestArrowsUsed == 1)
			{
				highScore.Text = "Your Best: " + fewestArrowsUsed + " Arrow";
			}
			else if (fewestArrowsUsed == 9999)
			{
				highScore.Text = "Your Best: ";
			}
			else
			{
				highScore.Text = "Your Best: " + fewestArrowsUsed + " Arrows";
			}
		}
	}
	
	/// <summary>
	/// Target of every rebound button event; it only constructs the message and does not keep it,
	/// so any effect comes from that constructor.
	/// </summary>
	public void SendMessage_ButtonWasClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
		new Message_ButtonClicked(control, mouseEvent);
	}
	
	/// <summary>
	/// Only the four message types below are handled; any other type is ignored.
	/// </summary>
	private void OnBroadcast(Message message)
	{
		switch (message.type) 
		{
			case Message.MessageType.ButtonClicked:
				OnClick_Button(((Message_ButtonClicked) message).control, ((Message_ButtonClicked) message).mouseEvent);
				break;
			case Message.MessageType.Text:
				HandleTextMessage(message);
				break;
			case Message.MessageType.UpdatedWind:
				UpdateWindIconAndLabel(((Message_UpdatedWind) message).windVector3);
				break;
			// The fill is written to PlayerPrefs before it is drawn, because UpdateHUD redraws the
			// bar from that stored value and not from the message.
			case Message.MessageType.UpdatedStarBarFillAmount:
				float updatedStarBarFillAmount = ((Message_UpdatedStarBarFillAmount) message).fillAmount;
				PlayerPrefs.SetFloat("starBarFillAmount", updatedStarBarFillAmount);
				UpdateStarBarFilledAmount(updatedStarBarFillAmount);
				break;
		}
	}
	
	/// <summary>
	/// Text commands are matched exactly, and unknown text does nothing. Many branches read
	/// scoreKeeper, so SetScoreKeeper must have run first.
	/// </summary>
	private void HandleTextMessage(Message message)
	{
		switch (message.text)
		{
			case "removeYourselfFromTheBroadcast":
				// Stops all further messages to this component, including later updateHUD
				// requests.
				Message.Broadcast -= new System.Action<Message>(OnBroadcast);
				break;
			case "showHUD_FadeUp":
				// Content is refreshed before the fade starts, so the panel does not fade in
				// showing stale values.
				UpdateHUD();
				hud_FadeIn.Play();
				break;
			case "showHUD_RightAway":
				// The panel is enabled before it is updated and made opaque, which reverses the
				// splash-screen branch below.
				hud_Panel.Enable();
				UpdateHUD();
				hud_Panel.Opacity = 1f;
				break;
			case "showSplashScreen_PreGame_RightAway":
				// Hidden by opacity and also disabled; showHUD_RightAway re-enables it.
				hud_Panel.Opacity = 0f;
				hud_Panel.Disable();
				break;
			case "updateHUD":
				UpdateHUD();
				break;
			case "displayLastHitScore_Zero":
				DisplayLastHitScore(score_Zero);
				break;
			case "displayLastHitScore_Bad":
				DisplayLastHitScore(score_Bad);
				break;
			case "displayLastHitScore_Normal":
				DisplayLastHitScore(score_Normal);
				break;
			case "displayLastHitScore_Good":
				DisplayLastHitScore(score_Good);
				break;
			case "displayLastHitScore_Great":
				DisplayLastHitScore(score_Great);
				break;
			case "displayLastHitScore_Excellent":
				DisplayLastHitScore(score_Excellent);
				break;
			
			case "displayLastHitScore_Bad_Fast":
				DisplayLastHitScore(score_Bad_Fast);
				break;
			case "displayLastHitScore_Normal_Fast":
				DisplayLastHitScore(score_Normal_Fast);
				break;
			case "displayLastHitScore_Good_Fast":
				DisplayLastHitScore(score_Good_Fast);
				break;
			
			case "startingToDrawBow":
				// Fast AI players skip the aiming fade-out, while the fade-in when the arrow lands
				// plays for everyone.
				if (!scoreKeeper.GetIsCurrentPlayerFastAI())
				{
					itemsThatFadeOutOnAiming_FadeOut.Play();
				}
				break;
			case "arrowIsNoLongerInFlight":
				itemsThatFadeOutOnAiming_FadeIn.Play();
				break;
			case "switchToNextPlayer":
				// The AI-faded group is shown for a human player and faded out for anyone else,
				// each time the turn passes.
				if (scoreKeeper.GetIsCurrentPlayerHuman())
				{
					itemsThatFadeOutOnAI_FadeIn.Play();
				}
				else
				{
					itemsThatFadeOutOnAI_FadeOut.Play();
				}
				break;
				
			case "highScoreHasBeenUpdated":
				UpdateHighestScoreDisplay();
				break;
				
			case "controlTypeChanged":
				UpdateControlType();
				break;
				
			case "messageShowDrawBowButtons":
				ShowDrawBowButtons();
				break;
			case "messageHideDrawBowButtons":
				// Both buttons are disabled here, whereas showing them goes through
				// ShowDrawBowButtons, which keeps zoom off under touch control.
				button_DrawBow.Disable();
				button_Zoom.Disable();
				break;
				
			case "messageShowFinale":
				hud_Panel.Opacity = 0f;
				break;
		}
	}
	
	/// <summary>
	/// The draw button is always enabled here, and zoom is enabled for every control type except
	/// touch.
	/// </summary>
	private void ShowDrawBowButtons()
	{
		button_DrawBow.Enable();
		if (controlType == Types.controlType_Touch)
		{
			button_Zoom.Disable();
		}
		else
			button_Zoom.Enable();
	}
	
	private void OnClick_Button(dfControl control, dfMouseEventArgs mouseEvent) 
	{
	}
	
	private void UpdateControlType()
	{
		// Falls back to gyroscope when no control type was chosen, then reapplies the button rule
		// right away.
		controlType = PlayerPrefs.GetInt("controlTypeChosen",Types.controlType_Gyroscope);
		
		ShowDrawBowButtons();
	}
	
	/// <summary>
	/// Only sends a pauseGame message; pausing itself happens wherever that message is handled.
	/// </summary>
	public void MouseDown_PauseButton(dfControl control, dfMouseEventArgs mouseEvent)
	{
		new Message("pauseGame");
	}

	public void SetScoreKeeper(ScoreKeeper p)
	{
		scoreKeeper = p;
	}
	
	/// <summary>
	/// Redraws every score widget from the ScoreKeeper. Names, level, game name and turns come
	/// first, then the table for the current game type.
	/// </summary>
	private void UpdateHUD ()
	{
		int numberOfPlayers = scoreKeeper.GetNumberOfPlayers();
		int currentPlayerIndex = scoreKeeper.GetCurrentPlayerIndex();
		
		// pauseButton is assigned only in adventure mode, so outside it this step is skipped.
		if (pauseButton != null)
		{
			pauseButton.IsVisible = true;
		}
		
		current_PlayerName.Text = scoreKeeper.GetCurrentPlayerName();
		current_LevelName.Text = "Level: " + scoreKeeper.GetCurrentLevelName();
		current_GameName.Text = scoreKeeper.GetGameName();
		
		// With unlimited turns, the turns label and count are hidden rather than showing a number.
		bool isInifinite = scoreKeeper.GetIsNumberOfTurnsInfinite();
		
		if (isInifinite)
		{
			turnsLeftLabel.IsVisible = false;
			numTurnsLeft.IsVisible = false;
		}
		else
		{
			numTurnsLeft.Text = scoreKeeper.GetNumberOfTurnsLeftForCurrentPlayer().ToString();
			turnsLeftLabel.IsVisible = true;
			numTurnsLeft.IsVisible = true;
		}

		// Reads back the fill stored by the UpdatedStarBarFillAmount handler; a missing key gives
		// 0, an empty bar.
		float starBarFillAmount = PlayerPrefs.GetFloat("starBarFillAmount");
		UpdateStarBarFilledAmount(starBarFillAmount);
		
		// Here zoom is only ever disabled under touch, never enabled; enabling happens in
		// ShowDrawBowButtons.
		controlType = PlayerPrefs.GetInt("controlTypeChosen",Types.controlType_Gyroscope);
		if (controlType == Types.controlType_Touch)
		{
			button_Zoom.Disable();
		}
		
		// HighestScore and 301 share the total-score table, AroundTheWorld reuses it for each
		// player's next target, and Cricket switches to its own board. Any other value leaves the
		// panels unchanged.
		int gameType = scoreKeeper.GetGameType();
		switch (gameType)
		{
			case Types.game_HighestScore:
			case Types.game_301:
				scorePanel_HighestScore.IsVisible = true;
				scorePanel_Cricket.IsVisible = false;
				if (numberOfPlayers == 1)
				{
					scoreType.Text = "Total Score";
				}
				else
				{
					scoreType.Text = "Total Scores";	
				}
				break;
			case Types.game_AroundTheWorld:
				scorePanel_HighestScore.IsVisible = true;
				scorePanel_Cricket.IsVisible = false;
				scoreType.Text = "Next Number to Hit";
				break;
			case Types.game_Cricket:
				UpdateCricketScoreHUD();
				break;
		}
		
		if (gameType != Types.game_Cricket) // Cricket is the only game type that does not use the HightestScoreHUD
		{
			
			
			// The background grows 30 per player from a base of 130; for example, 3 players give
			// 130 + 90 = 220.
			score_background.Height = 130 + (numberOfPlayers * 30);
			numShotsLeft.Text = scoreKeeper.GetNumberOfArrowsLeftInTurnOfCurrentPlayer().ToString();
			
			
			if (gameType == Types.game_AroundTheWorld) // show next ideal score of the round
			{
				
				int[] nextIdealScores = scoreKeeper.GetNextIdealScoresOfAllPlayers();
				
				// Rows past the array length are hidden. With 2 players and current index 1, rows
				// 0 and 1 show, only row 1 gets the color03 highlight, and rows 2 to 5 are hidden.
				for (int i = 0; i < 6; i ++)
				{
					if (nextIdealScores.Length > i)
					{
						if (i == currentPlayerIndex)
						{
							score_PlayerNames[i].BackgroundSprite = "color03";
							score_PlayerScores[i].BackgroundSprite = "color03";
						}
						else
						{
							score_PlayerNames[i].BackgroundSprite = "None";
							score_PlayerScores[i].BackgroundSprite = "None";
						}
						
						score_PlayerNames[i].Text = scoreKeeper.GetPlayerName(i);
						score_PlayerNames[i].IsVisible = true;
						score_PlayerScores[i].Text = nextIdealScores[i].ToString();
						score_PlayerScores[i].IsVisible = true;
					}
					else
					{
						score_PlayerNames[i].IsVisible = false;
						score_PlayerScores[i].IsVisible = false;
					}
				}
				
			}
			else
			{
				// go ahead and show total scores
				
				int[] totalScores = scoreKeeper.GetTotalScoresOfAllPlayers();
				
				// Same row logic as above, but it shows each player's total score instead of their
				// next target.
				for (int i = 0; i < 6; i ++)
				{
					if (totalScores.Length > i)
					{
						if (i == currentPlayerIndex)
						{
							score_PlayerNames[i].BackgroundSprite = "color03";
							score_PlayerScores[i].BackgroundSprite = "color03";
						}
						else
						{
							score_PlayerNames[i].BackgroundSprite = "None";
							score_PlayerScores[i].BackgroundSprite = "None";
						}
						
						score_PlayerNames[i].Text = scoreKeeper.GetPlayerName(i);
						score_PlayerNames[i].IsVisible = true;
						score_PlayerScores[i].Text = totalScores[i].ToString();
						score_PlayerScores[i].IsVisible = true;
					}
					else
					{
						score_PlayerNames[i].IsVisible = false;
						score_PlayerScores[i].IsVisible = false;	
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Swaps the score table for the cricket board, sizes the board to the player count, and sets
	/// each player's mark for 15 to 20 and bull.
	/// </summary>
	private void UpdateCricketScoreHUD ()
	{
		scorePanel_HighestScore.IsVisible = false;
		scorePanel_Cricket.IsVisible = true;
		
		int numberOfPlayers = scoreKeeper.GetNumberOfPlayers();
		
		// 50 per player plus 50, with the cross-out panel 50 narrower; for example, 4 players give
		// widths of 250 and 200.
		hud_Cricket_HorizontalLines.Width = 50 + (numberOfPlayers * 50);
		crossOutPanel.Width = hud_Cricket_HorizontalLines.Width - 50;
		
		int currentPlayerIndex = scoreKeeper.GetCurrentPlayerIndex();
		string cs1 = "cricket_slash1_c";
		string cs2 = "cricket_slash2_c";
		string cc = "cricket_circle_c";
		// Maps the ScoreKeeper's hit status to a mark sprite. Statuses 0, 1 and 2 show nothing,
		// one slash and two slashes, and the opponent-opened statuses reuse those sprites by their
		// closed count. Open-by-me and closed both show the circle, and the board must hold every
		// status the ScoreKeeper can return.
		Dictionary<int,string> markSpriteForHitStatus = new Dictionary<int, string>(){{0, string.Empty}, {1, cs1}, {2,cs2}, {Types.cricket_openByMe,cc},{Types.cricket_closed,cc},{Types.cricket_openByOpponent_closed0,string.Empty},{Types.cricket_openByOpponent_closed1, cs1}, {Types.cricket_openByOpponent_closed2, cs2}};

		int[] totalScores = scoreKeeper.GetTotalScoresOfAllPlayers();
		int hitStatus;
		
		// All cross-outs are reset first, so after the loop one shows only if some listed player's
		// status for that number is closed right now.
		for (int i = 0; i < 7; i ++)
		{
			crossOuts[i].IsVisible = false;
		}
		
		// The background panel doubles as the current-player highlight, so only the current
		// player's is visible.
		for (int i = 0; i < 6; i ++)
		{
			if (totalScores.Length > i)
			{
				if (i == currentPlayerIndex)
				{
					score_Cricket_Backgrounds[i].IsVisible = true;
				}
				else
				{
					score_Cricket_Backgrounds[i].IsVisible = false;
				}
				
				
				score_Cricket_PlayerNames[i].Text = scoreKeeper.GetPlayerName(i);
				score_Cricket_PlayerNames[i].IsVisible = true;
				score_Cricket_PlayerScores[i].Text = totalScores[i].ToString();
				score_Cricket_PlayerScores[i].IsVisible = true;
				
				score_Cricket_HorizontalLines[i].IsVisible = true;
				
				// Bull is requested as number 25 below; each number's closed status shows the
				// cross-out at the index set up in RunInitialSteps.
				hitStatus = scoreKeeper.GetCricketHitStatus(i, 15);
				score_Cricket_15[i].SpriteName = markSpriteForHitStatus[hitStatus];
				if(hitStatus == Types.cricket_closed)
					crossOuts[5].IsVisible = true;
				
				hitStatus = scoreKeeper.GetCricketHitStatus(i, 16);
				score_Cricket_16[i].SpriteName = markSpriteForHitStatus[hitStatus];
				if(hitStatus == Types.cricket_closed)
					crossOuts[4].IsVisible = true;
				
				hitStatus = scoreKeeper.GetCricketHitStatus(i, 17);
				score_Cricket_17[i].SpriteName = markSpriteForHitStatus[hitStatus];
				if(hitStatus == Types.cricket_closed)
					crossOuts[3].IsVisible = true;
				
				hitStatus = scoreKeeper.GetCricketHitStatus(i, 18);
				score_Cricket_18[i].SpriteName = markSpriteForHitStatus[hitStatus];
				if(hitStatus == Types.cricket_closed)
					crossOuts[2].IsVisible = true;
				
				hitStatus = scoreKeeper.GetCricketHitStatus(i, 19);
				score_Cricket_19[i].SpriteName = markSpriteForHitStatus[hitStatus];
				if(hitStatus == Types.cricket_closed)
					crossOuts[1].IsVisible = true;
				
				hitStatus = scoreKeeper.GetCricketHitStatus(i, 20);
				score_Cricket_20[i].SpriteName = markSpriteForHitStatus[hitStatus];
				if(hitStatus == Types.cricket_closed)
					crossOuts[0].IsVisible = true;
				
				hitStatus = scoreKeeper.GetCricketHitStatus(i, 25);
				score_Cricket_Bull[i].SpriteName = markSpriteForHitStatus[hitStatus];
				if(hitStatus == Types.cricket_closed)
					crossOuts[6].IsVisible = true;

				score_Cricket_15[i].IsVisible = true;
				score_Cricket_16[i].IsVisible = true;
				score_Cricket_17[i].IsVisible = true;
				score_Cricket_18[i].IsVisible = true;
				score_Cricket_19[i].IsVisible = true;
				score_Cricket_20[i].IsVisible = true;
				score_Cricket_Bull[i].IsVisible = true;
			}
			else
			{
				score_Cricket_PlayerNames[i].IsVisible = false;
				score_Cricket_PlayerScores[i].IsVisible = false;
				score_Cricket_HorizontalLines[i].IsVisible = false;
				score_Cricket_15[i].IsVisible = false;
				score_Cricket_16[i].IsVisible = false;
				score_Cricket_17[i].IsVisible = false;
				score_Cricket_18[i].IsVisible = false;
				score_Cricket_19[i].IsVisible = false;
				score_Cricket_20[i].IsVisible = false;
				score_Cricket_Bull[i].IsVisible = false;
				score_Cricket_Backgrounds[i].IsVisible = false;
			}
		}
		
	}
	
	/// <summary>
	/// Only the x component is used. Zero hides the arrow and reads "No Wind", a positive value
	/// leaves the arrow unrotated, and a negative one turns it 180 degrees about z.
	/// </summary>
	private void UpdateWindIconAndLabel (Vector3 v3)
	{
		if (v3.x == 0f)
		{
			windSprite.IsVisible = false;
			windLabel.Text = "No Wind";
		}
		else
		{
			if (v3.x > 0f)
			{
				windSprite.transform.rotation = Quaternion.identity;
			}
			else
			{
				windSprite.transform.rotation = Quaternion.Euler(new Vector3(0f,0f,180f));
			}
			
			// The label shows the magnitude only, since direction comes from the arrow. The "#.0"
			// format gives 12.34 as "12.3" and 0.5 as ".5", because # drops the leading zero.
			float windSpeed = Mathf.Abs(v3.x);
			windSprite.IsVisible = true;
			windLabel.Text = "Wind: " + windSpeed.ToString("#.0") + " MPH";
		}
	}
	
	/// <summary>
	/// fillAmount is a 0 to 1 fraction of the bar. The checks run from the third star down, so the
	/// highest threshold reached decides how many stars are filled.
	/// </summary>
	private void UpdateStarBarFilledAmount (float fillAmount)
	{
		starBar_Filled.FillAmount = fillAmount;
		
		// For example, with marks at 0.25, 0.5 and 0.75, a fill of 0.6 fails this check and passes
		// the next one, giving two filled stars and one empty.
		if (fillAmount >= starThreePercent)
		{
			starBar_StarThreeSprite.SpriteName = "star_filled01";
			starBar_StarTwoSprite.SpriteName = "star_filled01";
			starBar_StarOneSprite.SpriteName = "star_filled01";
		}
		else if (fillAmount >= starTwoPercent)
		{
			starBar_StarThreeSprite.SpriteName = "star_empty01";
			starBar_StarTwoSprite.SpriteName = "star_filled01";
			starBar_StarOneSprite.SpriteName = "star_filled01";
		}
		else if (fillAmount >= starOnePercent)
		{
			starBar_StarThreeSprite.SpriteName = "star_empty01";
			starBar_StarTwoSprite.SpriteName = "star_empty01";
			starBar_StarOneSprite.SpriteName = "star_filled01";
		}
		else
		{
			starBar_StarThreeSprite.SpriteName = "star_empty01";
			starBar_StarTwoSprite.SpriteName = "star_empty01";
			starBar_StarOneSprite.SpriteName = "star_empty01";
		}
	}
	
	/// <summary>
	/// Public and not called from this class. It disables the HUD panel without touching its
	/// opacity.
	/// </summary>
	public void FadeOutComplete_HUD ()
	{
		hud_Panel.Disable();
	}
	
	/// <summary>
	/// type must be one of the score_ constants; a string without a case still sets the label text
	/// and scale end value but plays nothing.
	/// </summary>
	private void DisplayLastHitScore (string type)
	{
		largeHitScore.Text = scoreKeeper.GetLastHitScoreToShow();
		// The burst is reset to blank first, so only the Good, Great and Excellent cases show one
		// and no earlier burst lingers.
		largeHitScore_Background.SpriteName = "blank";
		
		int gameType = scoreKeeper.GetGameType();
		// Only HighestScore and 301 size the scale by points; every other game type uses 1.0.
		if ((gameType == Types.game_HighestScore) || (gameType == Types.game_301))
		{
			int lastHitScore = scoreKeeper.GetLastHitScoreInt();
			// Bands are at most 3 → 0.8, 4 to 6 → 1.0, 7 to 9 → 1.2, and 10 or more → 1.4; for
			// example, a hit worth 8 ends at 1.2, and any negative value falls in the first band.
			if (lastHitScore <= 3)
			{
				largeHitScore_ScaleUp.EndValue = 0.8f;
			}
			else if (lastHitScore <= 6)
			{
				largeHitScore_ScaleUp.EndValue = 1.0f;
			}
			else if (lastHitScore <= 9)
			{
				largeHitScore_ScaleUp.EndValue = 1.2f;
			}
			else if (lastHitScore >= 10) 
			{
				largeHitScore_ScaleUp.EndValue = 1.4f;
			}
		
		}
		else
		{
			largeHitScore_ScaleUp.EndValue = 1.0f;
		}

		// Each case picks a colour and a tween group; the Fast variants all use the shorter fade
		// group and reset TextScale to 1.
		switch (type)
		{
			case score_Zero:
				largeHitScore.Color = Types.darkRed;
				largeHitScore.TextScale = 1.0f;
				largeHitScore_FadeUp_FadeDown.Play();
				break;
				
			case score_Bad:
				largeHitScore.Color = Types.darkRed;
				largeHitScore.TextScale = 1.0f;
				largeHitScore_FadeUp_FadeDown.Play();
				break;
				
			case score_Normal:
				largeHitScore.Color = Types.beige;
				largeHitScore_FadeIn_Hold_FadeOut.Play();
				break;
				
			case score_Good:
				largeHitScore.Color = Types.green;
				largeHitScore_FadeIn_Hold_FadeOut.Play();
				largeHitScore_Background.SpriteName = "burst_good";
				largeHitScore_Background_FadeIn_Hold_FadeOut.Play();
				break;
				
			case score_Great:
				largeHitScore.Color = Types.green;
				largeHitScore_FadeIn_Hold_FadeOut.Play();
				largeHitScore_Background.SpriteName = "burst_great";
				largeHitScore_Background_FadeIn_Hold_FadeOut.Play();
				break;
				
			// Excellent uses the in_hold_out03 group for its burst instead of the
			// fadeIn_Hold_FadeOut group used by Good and Great.
			case score_Excellent:
				largeHitScore.Color = Types.gold;
				largeHitScore_FadeIn_Hold_FadeOut.Play();
				largeHitScore_Background.SpriteName = "burst_excellent";
				largeHitScore_Background_TweenGroup03.Play();
				break;
			
			case score_Bad_Fast:
				largeHitScore.Color = Types.darkRed;
				largeHitScore.TextScale = 1.0f;
				largeHitScore_FadeUp_FadeDown_Fast.Play();
				break;
				
			case score_Normal_Fast:
				largeHitScore.Color = Types.beige;
				largeHitScore.TextScale = 1.0f;
				largeHitScore_FadeUp_FadeDown_Fast.Play();
				break;
				
			case score_Good_Fast:
				largeHitScore.Color = Types.green;
				largeHitScore.TextScale = 1.0f;
				largeHitScore_FadeUp_FadeDown_Fast.Play();
				break;
		}
	}
}
