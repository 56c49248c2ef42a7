/*
 * Drives the game's splash overlays: the pre-game summary, the before-shot player banner, the
 * round-over and game-over screens, the power-up and keep-playing purchase panels, a full-screen
 * fade cover and a game-over fireworks display. Start looks up every panel, label, button and
 * tween by scene object name, subscribes to the Unibiller billing events and the static
 * Message.Broadcast, and ends with every panel hidden. From then on, text messages arriving
 * through OnBroadcast choose which screen to fill and fade in, and button clicks come back through
 * the same broadcast as ButtonClicked messages. A purchase stores its item index in
 * itemBeingBought, and the completion event turns that index back into a text message whose
 * matching case records the purchase in PlayerPrefs. Tween-completion callbacks chain the screens
 * together, and UpdateFireworks must be polled by a caller to keep the fireworks going.
 */
using System;
using UnityEngine;
using System.Text;

public class GUI_SplashScreens : MonoBehaviour 
{
	/// <summary>
	/// Selectors for DisableAndFade; only these two screens fade out through that method.
	/// </summary>
	public const int type_PreGame = 0;
	public const int type_BeforePlayerShoots = 1;
		
	/// <summary>
	/// Set in the inspector rather than found by name; HideAllPanels hides it, so it must be
	/// assigned before Start runs.
	/// </summary>
	public dfPanel finalePanel;

	#region Splash Screen GameObjects, Panels, Tweens etc
	GameObject preGame_go;
	dfPanel preGame_Panel;
	
	/// <summary>
	/// Each screen's tween array is searched once in Start by TweenName, so the single fade fields
	/// stay null if the scene has no tween with that exact name.
	/// </summary>
	dfTweenFloat[] preGame_Fades;
	dfTweenFloat preGame_FadeOut;
	dfTweenFloat preGame_FadeIn;
		
	GameObject beforePlayerShoots_go;
	dfPanel beforePlayerShoots_Panel;
	
	dfTweenFloat[] beforePlayerShoots_Fades;
	dfTweenFloat beforePlayerShoots_FadeOut;
	dfTweenFloat beforePlayerShoots_FadeIn;
		
	GameObject roundOver_go;
	dfPanel roundOver_Panel;
	
	dfTweenFloat[] roundOver_Fades;
	dfTweenFloat roundOver_FadeIn;
		
	GameObject gameOver_go;
	dfPanel gameOver_Panel;

	dfTweenFloat[] gameOver_Fades;
	dfTweenFloat gameOver_FadeIn;
	
	GameObject go_AdventureKeepPlaying;
	dfPanel panel_AdventureKeepPlaying;
	
	dfTweenFloat[] fades_AdventureKeepPlaying;
	dfTweenFloat fadeOut_AdventureKeepPlaying;
	dfTweenFloat fadeIn_AdventureKeepPlaying;
	
	GameObject go_GetPowerUps;
	dfPanel panel_GetPowerUps;
	
	dfTweenFloat[] fades_GetPowerUps;
	dfTweenFloat fadeOut_GetPowerUps;
	dfTweenFloat fadeIn_GetPowerUps;
	
	GameObject fadeCover_go;

	dfTweenFloat[] fadeCover_Fades;
	dfTweenFloat fadeCover_FadeOut;
	dfTweenFloat fadeCover_FadeIn;
	
	dfPanel loadingPanel;
	#endregion
	
	#region gui items
		dfLabel preGame_RoundNumOfTotal;
		dfLabel preGame_GameName;
		dfLabel preGame_NumTurns;
		dfLabel preGame_ArrowsPerTurn;
		dfLabel preGame_LevelName;

		dfLabel roundOverLabel;

		dfLabel whoWins;
		dfLabel gameOverTitle;
	
		dfPanel starsPanel;
		dfSprite star1;
		dfSprite star2;
		dfSprite star3;

		/// <summary>
		/// One slot per seat in the pre-game table, so at most six players can be shown; the scene
		/// objects are numbered 1 to 6 while these indexes run 0 to 5.
		/// </summary>
		dfLabel[] preGame_PlayerNums = new dfLabel[6];
		dfLabel[] preGame_PlayerNames = new dfLabel[6];
		dfLabel[] preGame_PlayerScores = new dfLabel[6];
		dfSprite[] preGame_PlayerBackgrounds = new dfSprite[6];
		
		dfPanel buttonPanel_AdventureWin;
		dfPanel buttonPanel_AdventureLose;
		dfPanel buttonPanel_AdventureEndGame;
		dfPanel buttonPanel_Custom;
		
		dfButton button_KeepPlaying;
	#endregion
	
	#region Finale variables
		GameObject firework1_go;
		GameObject firework2_go;
		GameObject firework3_go;

		dfSprite firework1_sprite;	
		dfSprite firework2_sprite;
		dfSprite firework3_sprite;
		
		dfTweenGroup[] firework1_Tweens;
		dfTweenGroup firework1_burst1;
		dfTweenGroup firework1_burst2;
		
		dfTweenGroup[] firework2_Tweens;
		dfTweenGroup firework2_burst1;
		dfTweenGroup firework2_burst2;
		
		dfTweenGroup[] firework3_Tweens;
		dfTweenGroup firework3_burst1;
		dfTweenGroup firework3_burst2;
		
		/// <summary>
		/// A firework is ready until it is launched, and only its FireworkNFinished callback makes
		/// it ready again.
		/// </summary>
		bool isFirework1Ready = true;
		bool isFirework2Ready = true;
		bool isFirework3Ready = true;
		
		/// <summary>
		/// Starts at zero, so the first UpdateFireworks call launches a firework at once because
		/// Time.time is never below zero.
		/// </summary>
		float timeOfNextFirework;
		
		/// <summary>
		/// Bounds in seconds for the random gap after each launch; the gap is drawn from the closed
		/// range 0.2 to 2.0.
		/// </summary>
		float minDelayBetweenFireworks = 0.2f;
		float maxDelayBetweenFireworks = 2.0f;
	#endregion
	
	private ScoreKeeper scoreKeeper;
	
	dfSprite preGame_Target;
	dfLabel beforePlayerShoots_PlayerName;
		
	dfButton pauseButton;

	dfButton button_Start;
	dfButton button_GetPowerUps;
	
	dfButton button_GetPowerUps_RemoveGravity;
	dfButton button_GetPowerUps_RemoveWind;
	dfButton button_GetPowerUps_RemoveBarriers;
	dfButton button_GetPowerUps_SlowMotion;
	dfButton button_GetPowerUps_TwoExtraArrowsPerTurn;
	
	dfLabel label_GetPowerUps_RemoveGravity;
	dfLabel label_GetPowerUps_RemoveWind;
	dfLabel label_GetPowerUps_RemoveBarriers;
	dfLabel label_GetPowerUps_SlowMotion;
	dfLabel label_GetPowerUps_TwoExtraArrowsPerTurn;
	
	PurchasableItem[] items;
	/// <summary>
	/// Index into items of the purchase in progress, or -1 before any purchase starts. Indexes 0 to
	/// 4 are the five power-ups and 5 to 8 are the keep-playing items, one per game type, and the
	/// completion handler reads the same numbering back.
	/// </summary>
	int itemBeingBought = -1;
	
	Message message;
	
	public dfLabel labelKeepPlayingDescription;
	
	/// <summary>
	/// Sprite names swapped onto the three game-over stars to show how many were reached.
	/// </summary>
	string largeStarSpriteName_Filled = "star_filled_01_150";
	string largeStarSpriteName_Empty = "star_empty_01_150";
	
	Message tempMessage;
	
	public GameObject playerModelSmall;
	public SkinnedMeshRenderer playerBodyRenderer;
	public SkinnedMeshRenderer playerHeadRenderer;
	
	/// <summary>
	/// Needed before any show message arrives, because every UpdateAllValues method reads counts,
	/// names and scores from this ScoreKeeper.
	/// </summary>
	public void SetScoreKeeper(ScoreKeeper p)
	{
		this.scoreKeeper = p;
	}

	/// <summary>
	/// The billing events are hooked before Unibiller.Initialise is called, so the ready event
	/// cannot fire before a handler is attached.
	/// </summary>
	void Start () 
	{
		Unibiller.onBillerReady += Unibiller_OnInitialised;
		Unibiller.onPurchaseCompleteEvent += Unibiller_OnPurchaseCompleteEvent;
		Unibiller.onPurchaseCancelled += Unibiller_OnPurchaseCancelled;
		Unibiller.onPurchaseFailed += Unibiller_OnPurchaseFailed;
		Message.Broadcast += OnBroadcast;

		// Lookups in this method depend on exact scene object names; the screens that are wrapped
		// in an if stay unset when missing, while the unwrapped lookups below throw if their
		// object is absent.
		loadingPanel = GameObject.Find("loadingPanel").GetComponent<dfPanel>();
		
		preGame_go = GameObject.Find("splashScreen_PreGame");
		if ( preGame_go )
		{
			preGame_Panel = preGame_go.GetComponent<dfPanel>();
		
			// Picks the fade tweens out by TweenName; a tween with any other name is ignored, and
			// if two share a name the later one wins.
			preGame_Fades = preGame_go.GetComponents<dfTweenFloat>();
			foreach ( dfTweenFloat preGame_Fade in preGame_Fades )
			{
				switch ( preGame_Fade.TweenName )
				{
					case "fadeIn":
						preGame_FadeIn = preGame_Fade;
						break;
					case "fadeOut":
						preGame_FadeOut = preGame_Fade;
						break;
				}
			}
		}
			
		beforePlayerShoots_go = GameObject.Find("splashScreen_BeforePlayerShoots");
		if ( beforePlayerShoots_go )
		{
			beforePlayerShoots_Panel = beforePlayerShoots_go.GetComponent<dfPanel>();

			beforePlayerShoots_Fades = beforePlayerShoots_go.GetComponents<dfTweenFloat>();
			foreach ( dfTweenFloat beforePlayerShoots_Fade in beforePlayerShoots_Fades )
			{
				switch ( beforePlayerShoots_Fade.TweenName )
				{
					case "fadeIn":
						beforePlayerShoots_FadeIn = beforePlayerShoots_Fade;
						break;
					case "fadeOut":
						beforePlayerShoots_FadeOut = beforePlayerShoots_Fade;
						break;
				}
			}
		}
			
		roundOver_go = GameObject.Find("splashScreen_RoundOver");
		if ( roundOver_go )
		{
			roundOver_Panel = roundOver_go.GetComponent<dfPanel>();

			roundOver_Fades = roundOver_go.GetComponents<dfTweenFloat>();
			foreach ( dfTweenFloat roundOver_Fade in roundOver_Fades )
			{
				switch ( roundOver_Fade.TweenName )
				{
					case "fadeIn":
						roundOver_FadeIn = roundOver_Fade;
						break;
				}
			}
		}

		gameOver_go = GameObject.Find("splashScreen_GameOver");
		if ( gameOver_go )
		{
			gameOver_Panel = gameOver_go.GetComponent<dfPanel>();

			gameOver_Fades = gameOver_go.GetComponents<dfTweenFloat>();
			foreach ( dfTweenFloat gameOver_Fade in gameOver_Fades )
			{
				switch ( gameOver_Fade.TweenName )
				{
					case "fadeIn":
						gameOver_FadeIn = gameOver_Fade;
						break;
				}
			}
		}

		// The keep-playing and power-up panels and the fireworks are looked up without a presence
		// check, so the scene must contain them.
		go_AdventureKeepPlaying = GameObject.Find("splashScreen_GameOver_Panel_AdventureKeepPlaying");
		panel_AdventureKeepPlaying = go_AdventureKeepPlaying.GetComponent<dfPanel>();
			
		fades_AdventureKeepPlaying = go_AdventureKeepPlaying.GetComponents<dfTweenFloat>();
		foreach ( dfTweenFloat fade_AdventureKeepPlaying in fades_AdventureKeepPlaying )
		{
			switch ( fade_AdventureKeepPlaying.TweenName )
			{
				case "fadeIn":
					fadeIn_AdventureKeepPlaying = fade_AdventureKeepPlaying;
					break;
				case "fadeOut":
					fadeOut_AdventureKeepPlaying = fade_AdventureKeepPlaying;
					break;
			}
		}

		go_GetPowerUps = GameObject.Find("splashScreen_PreGame_Panel_GetPowerUps");
		panel_GetPowerUps = go_GetPowerUps.GetComponent<dfPanel>();
		
		fades_GetPowerUps = go_GetPowerUps.GetComponents<dfTweenFloat>();
		foreach ( dfTweenFloat fade_GetPowerUps in fades_GetPowerUps )
		{
			switch ( fade_GetPowerUps.TweenName )
			{
				case "fadeIn":
					fadeIn_GetPowerUps = fade_GetPowerUps;
					break;
				case "fadeOut":
					fadeOut_GetPowerUps = fade_GetPowerUps;
					break;
			}
		}

		fadeCover_go = GameObject.Find("fadeCover");
		if ( fadeCover_go )
		{
			fadeCover_Fades = fadeCover_go.GetComponents<dfTweenFloat>();
			foreach ( dfTweenFloat fadeCover_Fade in fadeCover_Fades )
			{
				switch ( fadeCover_Fade.TweenName )
				{
					case "fadeIn":
						fadeCover_FadeIn = fadeCover_Fade;
						break;
					case "fadeOut":
						fadeCover_FadeOut = fadeCover_Fade;
						break;
				}
			}
		}

		// Each firework sprite has two burst tween groups, and DisplayFirework picks one of the
		// two at random for every launch.
		firework1_go = GameObject.Find("splashScreen_GameOver_Firework1");
		firework1_sprite = firework1_go.GetComponent<dfSprite>();

		firework1_Tweens = firework1_go.GetComponents<dfTweenGroup>();
		foreach ( dfTweenGroup firework1_Tween in firework1_Tweens )
		{
			switch ( firework1_Tween.TweenName )
			{
				case "ScaleUp_FadeIn01":
					firework1_burst1 = firework1_Tween;
					break;
				case "ScaleUp_FadeIn02":
					firework1_burst2 = firework1_Tween;
					break;
			}
		}

		firework2_go = GameObject.Find("splashScreen_GameOver_Firework2");
		firework2_sprite = firework2_go.GetComponent<dfSprite>();

		firework2_Tweens = firework2_go.GetComponents<dfTweenGroup>();
		foreach ( dfTweenGroup firework2_Tween in firework2_Tweens )
		{
			switch ( firework2_Tween.TweenName )
			{
				case "ScaleUp_FadeIn01":
					firework2_burst1 = firework2_Tween;
					break;
				case "ScaleUp_FadeIn02":
					firework2_burst2 = firework2_Tween;
					break;
			}
		}

		firework3_go = GameObject.Find("splashScreen_GameOver_Firework3");
		firework3_sprite = firework3_go.GetComponent<dfSprite>();

		firework3_Tweens = firework3_go.GetComponents<dfTweenGroup>();
		foreach ( dfTweenGroup firework3_Tween in firework3_Tweens )
		{
			switch ( firework3_Tween.TweenName )
			{
				case "ScaleUp_FadeIn01":
					firework3_burst1 = firework3_Tween;
					break;
				case "ScaleUp_FadeIn02":
					firework3_burst2 = firework3_Tween;
					break;
			}
		}

		preGame_RoundNumOfTotal = GameObject.Find("splashScreen_PreGame_RoundNumber").GetComponent<dfLabel>();
		preGame_GameName = GameObject.Find("splashScreen_PreGame_GameName").GetComponent<dfLabel>();
		preGame_NumTurns = GameObject.Find("splashScreen_PreGame_NumTurns").GetComponent<dfLabel>();
		preGame_ArrowsPerTurn = GameObject.Find("splashScreen_PreGame_ArrowsPerTurn").GetComponent<dfLabel>();
		preGame_LevelName = GameObject.Find("splashScreen_PreGame_LevelName").GetComponent<dfLabel>();
		
		button_GetPowerUps = GameObject.Find("splashScreen_PreGame_Button_GetPowerUps").GetComponent<dfButton>();
		button_Start = GameObject.Find("splashScreen_PreGame_Button_Start").GetComponent<dfButton>();
		button_GetPowerUps_RemoveGravity = GameObject.Find("button_GetPowerUps_RemoveGravity").GetComponent<dfButton>();
		button_GetPowerUps_RemoveWind = GameObject.Find("button_GetPowerUps_RemoveWind").GetComponent<dfButton>();
		button_GetPowerUps_RemoveBarriers = GameObject.Find("button_GetPowerUps_RemoveBarriers").GetComponent<dfButton>();
		button_GetPowerUps_SlowMotion = GameObject.Find("button_GetPowerUps_SlowMotion").GetComponent<dfButton>();
		button_GetPowerUps_TwoExtraArrowsPerTurn = GameObject.Find("button_GetPowerUps_TwoExtraArrowsPerTurn").GetComponent<dfButton>();
		
		button_KeepPlaying = GameObject.Find("splashScreen_GameOver_Button_AdventureLose_KeepPlaying").GetComponent<dfButton>();
		
		label_GetPowerUps_RemoveGravity = GameObject.Find("label_GetPowerUps_RemoveGravity").GetComponent<dfLabel>();
		label_GetPowerUps_RemoveWind = GameObject.Find("label_GetPowerUps_RemoveWind").GetComponent<dfLabel>();
		label_GetPowerUps_RemoveBarriers = GameObject.Find("label_GetPowerUps_RemoveBarriers").GetComponent<dfLabel>();
		label_GetPowerUps_SlowMotion = GameObject.Find("label_GetPowerUps_SlowMotion").GetComponent<dfLabel>();
		label_GetPowerUps_TwoExtraArrowsPerTurn = GameObject.Find("label_GetPowerUps_TwoExtraArrowsPerTurn").GetComponent<dfLabel>();

		roundOverLabel = GameObject.Find("splashScreen_RoundOver_Label").GetComponent<dfLabel>();

		whoWins = GameObject.Find("splashScreen_GameOver_WhoWins").GetComponent<dfLabel>();
		gameOverTitle = GameObject.Find("splashScreen_GameOver_Title").GetComponent<dfLabel>();

		starsPanel = GameObject.Find("splashScreen_GameOver_Stars").GetComponent<dfPanel>();
		star1 = GameObject.Find("splashScreen_GameOver_Star1").GetComponent<dfSprite>();
		star2 = GameObject.Find("splashScreen_GameOver_Star2").GetComponent<dfSprite>();
		star3 = GameObject.Find("splashScreen_GameOver_Star3").GetComponent<dfSprite>();
		
		// Builds the names splashScreen_PreGame_PlayerNum1 to PlayerNum6 and the like from i+1, so
		// index 0 holds the objects whose names end in 1.
		int i = 0;
		for ( i = 0; i < 6; i++ )
		{
			preGame_PlayerNums[i] = GameObject.Find("splashScreen_PreGame_PlayerNum" + (i+1)).GetComponent<dfLabel>();
			preGame_PlayerNames[i] = GameObject.Find("splashScreen_PreGame_PlayerName" + (i+1)).GetComponent<dfLabel>();
			preGame_PlayerScores[i] = GameObject.Find("splashScreen_PreGame_Score" + (i+1)).GetComponent<dfLabel>();
			preGame_PlayerBackgrounds[i] = GameObject.Find("splashScreen_PreGame_Back" + (i+1)).GetComponent<dfSprite>();
		}
		
		beforePlayerShoots_PlayerName = GameObject.Find("splashScreen_BeforePlayerShoots_PlayerName").GetComponent<dfLabel>();
		
		buttonPanel_AdventureWin = GameObject.Find("splashScreen_GameOver_Buttons_AdventureWin").GetComponent<dfPanel>();
		buttonPanel_AdventureLose = GameObject.Find("splashScreen_GameOver_Buttons_AdventureLose").GetComponent<dfPanel>();
		buttonPanel_AdventureEndGame = GameObject.Find("splashScreen_GameOver_Buttons_AdventureEndGame").GetComponent<dfPanel>();
		buttonPanel_Custom = GameObject.Find("splashScreen_GameOver_Buttons_Custom").GetComponent<dfPanel>();

		pauseButton = GameObject.Find("hud_Button_Pause").GetComponent<dfButton>();
		
		// Purchase buttons stay disabled until billing reports a usable state through
		// EnablePurchaseButtonsBasedOnLevelAndUnibill.
		button_GetPowerUps.Disable();
		button_GetPowerUps.Text = "Connecting...";
		
		button_KeepPlaying.Disable();
		button_KeepPlaying.Text = "Connecting...";
	
		// Initialise runs only once; when billing is already up, the ready event may not come
		// again, which is why the screen updates check Unibiller.Initialised themselves.
		if(!Unibiller.Initialised)
		{
			Unibiller.Initialise();
		}
	
		// The purchase handlers index this array directly with 0 to 8, so the order of the billing
		// item list must match the itemBeingBought numbering.
		items = Unibiller.AllPurchasableItems;	
		// Every screen begins fully transparent and the small player model is hidden; screens
		// appear only when a show message arrives.
		HideAllPanels();
	}
	
	// The billing events are static: a destroyed splash screen would still answer the next
	// scene's purchases with its own itemBeingBought.
	void OnDestroy()
	{
		Unibiller.onBillerReady -= Unibiller_OnInitialised;
		Unibiller.onPurchaseCompleteEvent -= Unibiller_OnPurchaseCompleteEvent;
		Unibiller.onPurchaseCancelled -= Unibiller_OnPurchaseCancelled;
		Unibiller.onPurchaseFailed -= Unibiller_OnPurchaseFailed;
	}
	
	/// <summary>
	/// Both success states enable the two purchase buttons, a critical error disables them with an
	/// explanatory text, and any other state leaves the buttons exactly as they were.
	/// </summary>
	private void EnablePurchaseButtonsBasedOnLevelAndUnibill(UnibillState result)
	{
		if ( result == UnibillState.SUCCESS || result == UnibillState.SUCCESS_WITH_ERRORS )
		{
			button_GetPowerUps.Enable();
			button_GetPowerUps.Text = "Get PowerUps!";
			
			button_KeepPlaying.Enable();
			button_KeepPlaying.Text = "Keep Playing";
		}
		else if ( result == UnibillState.CRITICAL_ERROR )
		{
			button_GetPowerUps.Disable();
			button_GetPowerUps.Text = "Purchases Unavailable";
			
			button_KeepPlaying.Disable();
			button_KeepPlaying.Text = "Purchases Unavailable";
		}
	}
	
	/// <summary>
	/// Handler for the billing ready event; it forwards the reported state unchanged.
	/// </summary>
	void Unibiller_OnInitialised(UnibillState result)
	{
		EnablePurchaseButtonsBasedOnLevelAndUnibill(result);
	}

	/// <summary>
	/// The purchase event itself is not read; the outcome depends only on itemBeingBought. With it
	/// at -1 or any number above 8 nothing is sent. Indexes 5 to 8 all send the same keep-playing
	/// text, so the game type only matters when choosing what to buy.
	/// </summary>
	void Unibiller_OnPurchaseCompleteEvent(PurchaseEvent purchaseEvent) 
    {
		switch ( itemBeingBought )
		{
			// Each text below matches a bought case in HandleTextMessage, which disables the
			// button, fills the label and stores the flag in PlayerPrefs.
			case 0:
				new Message("boughtPowerUpRemoveGravity");
				break;
			case 1:
				new Message("boughtPowerUpRemoveWind");
				break;
			case 2:
				new Message("boughtPowerUpRemoveBarriers");
				break;
			case 3:
				new Message("boughtPowerUpSlowMotion");
				break;
			case 4:
				new Message("boughtPowerUpTwoExtraArrowsPerTurn");
				break;
			case 5:
				new Message("boughtKeepPlayingAdventure");
				break;
			case 6:
				new Message("boughtKeepPlayingAdventure");
				break;
			case 7:
				new Message("boughtKeepPlayingAdventure");
				break;
			case 8:
				new Message("boughtKeepPlayingAdventure");
				break;
		}
    }
	
	/// <summary>
	/// Cancelled and failed purchases change nothing; the buttons stay usable and itemBeingBought
	/// keeps its last value.
	/// </summary>
	void Unibiller_OnPurchaseCancelled(PurchasableItem purchasableItem)
	{
	}
	
	void Unibiller_OnPurchaseFailed(PurchasableItem purchasableItem)
	{
	}
	
	/// <summary>
	/// Fills the pre-game summary from PlayerPrefs and the ScoreKeeper: game name, turn and arrow
	/// limits, level name, round counter and up to six player rows.
	/// </summary>
	void UpdateAllValues_PreGame()
	{
		// Reapplies the button state on every show, since the ready event may have fired while
		// this screen was hidden, and passes SUCCESS when billing is already up.
		if ( !Unibiller.Initialised )
		{
			button_GetPowerUps.Disable();
			button_GetPowerUps.Text = "Connecting...";
			
			button_KeepPlaying.Disable();
			button_KeepPlaying.Text = "Connecting...";
		}
		else
		{
			EnablePurchaseButtonsBasedOnLevelAndUnibill(UnibillState.SUCCESS);
		}
		
		string temp_GameName = PlayerPrefs.GetString("gameName");
		int temp_NumTurns = PlayerPrefs.GetInt("numTurns");
		int temp_NumArrowsPerTurn = PlayerPrefs.GetInt("numArrowsPerTurn");

		int temp_RoundNumber = scoreKeeper.GetNumberOfCurrentRound();
		int temp_TotalNumOfRounds = scoreKeeper.GetTotalNumberOfRounds();

		int temp_GameType = scoreKeeper.GetGameType();
		
		int[] temp_Scores = scoreKeeper.GetTotalScoresOfAllPlayers();
		
		// Adventure games stored as 1 show the power-up button, and the start button moves right
		// to x 670 to make room; otherwise the start button sits alone at x 500.
		int temp_IsAdventureGame = PlayerPrefs.GetInt("isGameAdventure");
		
		button_Start.IsVisible = true;
		
		if ( temp_IsAdventureGame == 1 )
		{
			button_GetPowerUps.IsVisible = true;
			button_Start.RelativePosition = new Vector2(670, 691);
		}
		else
		{
			button_GetPowerUps.IsVisible = false;
			button_Start.RelativePosition = new Vector2(500, 691);
		}
		
		preGame_GameName.Text = temp_GameName;
		
		// Each limit shows the word Unlimited when it equals the matching Types marker, and the
		// stored number otherwise.
		if ( temp_NumTurns == Types.numberOfTurns_unlimited )
		{
			preGame_NumTurns.Text = "Unlimited";
		}
		else
		{
			preGame_NumTurns.Text = temp_NumTurns.ToString();
		}
		if ( temp_NumArrowsPerTurn == Types.numberOfArrowsPerRoundUnlimited )
		{
			preGame_ArrowsPerTurn.Text = "Unlimited";
		}
		else
		{
			preGame_ArrowsPerTurn.Text = temp_NumArrowsPerTurn.ToString();
		}
		
		preGame_LevelName.Text = "Level " + scoreKeeper.GetCurrentLevelName();
		
		// The round counter only appears for the highest-score game type; for any other type the
		// label is blanked.
		if ( temp_GameType != Types.game_HighestScore )
		{
			preGame_RoundNumOfTotal.Text = string.Empty;
		}
		else
		{
			// A total of -1 means the round count has no limit, for example "Round 2 of
			// unlimited."; otherwise it reads like "Round 2 of 5".
			if ( temp_TotalNumOfRounds == -1 )
			{
				preGame_RoundNumOfTotal.Text = "Round " + temp_RoundNumber + " of unlimited.";
			}
			else
			{
				preGame_RoundNumOfTotal.Text = "Round " + temp_RoundNumber + " of " + temp_TotalNumOfRounds;
			}
		}
				
		// Rows below the player count are filled and shown, and the rest are hidden; with 3
		// players, rows 0 to 2 show and rows 3 to 5 are hidden.
		int temp_NumOfPlayers = scoreKeeper.GetNumberOfPlayers();
		
		int i = 0;
		for ( i = 0; i < 6; i++ )
		{
			if ( temp_NumOfPlayers > i )
			{
				preGame_PlayerNames[i].Text = scoreKeeper.GetPlayerName(i);
				preGame_PlayerNames[i].IsVisible = true;
				
				// Scores are shown only for the highest-score and 301 game types, and temp_Scores
				// must hold at least as many entries as there are players.
				if ( temp_GameType == Types.game_HighestScore || temp_GameType == Types.game_301 )
				{
					preGame_PlayerScores[i].IsVisible = true;
					preGame_PlayerScores[i].Text = temp_Scores[i].ToString();
				}
				else
				{
					preGame_PlayerScores[i].IsVisible = false;
				}
				preGame_PlayerNums[i].IsVisible = true;
				
				preGame_PlayerBackgrounds[i].IsVisible = true;
			}
			else
			{
				preGame_PlayerNames[i].IsVisible = false;
				preGame_PlayerNums[i].IsVisible = false;
				preGame_PlayerBackgrounds[i].IsVisible = false;
				preGame_PlayerScores[i].IsVisible = false;
			}
		}
	}
	
	/// <summary>
	/// Picks the banner text: the first turn with several players says First Player, a single
	/// player always gets Get Ready, and every other case says Next Player.
	/// </summary>
	void UpdateAllValues_BeforePlayerShoots()
	{
		string temp_PlayerName = scoreKeeper.GetCurrentPlayerName();
		
		int temp_PlayerCount = scoreKeeper.GetNumberOfPlayers();
		
		// A one-player game on turn 0 fails the player-count test here and so falls to the Get
		// Ready branch.
		if ( scoreKeeper.GetCurrentOverallTurnNumber() == 0 && temp_PlayerCount > 1 )
		{
			beforePlayerShoots_PlayerName.Text = "First Player:\n" + temp_PlayerName;
		}
		else if ( temp_PlayerCount == 1 )
		{
			beforePlayerShoots_PlayerName.Text = "Get Ready\n" + temp_PlayerName;
		}
		else
		{
			beforePlayerShoots_PlayerName.Text = "Next Player:\n" + temp_PlayerName;
		}
	}
	
	/// <summary>
	/// Public toggles for the small player model shown beside the before-shot banner.
	/// </summary>
	public void HideSmallPlayerModel()
	{
		playerModelSmall.SetActive(false);
	}
	
	public void ShowSmallPlayerModel()
	{
		playerModelSmall.SetActive(true);
	}
	
	/// <summary>
	/// Builds the round-over text from the rounds still to play, with one of three random wordings.
	/// </summary>
	void UpdateAllValues_RoundOver()
	{
		// The integer overload excludes the upper bound, so randomNum is 1, 2 or 3, matching the
		// three cases in each switch.
		int randomNum = UnityEngine.Random.Range(1,4);
		string randomString = string.Empty;
		
		int temp_RoundNumber = scoreKeeper.GetNumberOfCurrentRound();
		int temp_TotalNumOfRounds = scoreKeeper.GetTotalNumberOfRounds();
		// For example, round 3 of 5 leaves 2 and shows "Round 3 is over.\n2 to go."; round 4 of 5
		// leaves 1 and uses the final-round wording; round 5 of 5 leaves 0 and shows Game Over.
		int temp_RoundsLeft = temp_TotalNumOfRounds - temp_RoundNumber;
		
		if ( temp_RoundsLeft == 1 )
		{
			//final round!
			switch ( randomNum )
			{
				case 1:
					randomString = "Final round.";
					break;
				case 2:
					randomString = "One left.";
					break;
				case 3:
					randomString = "Last one.";
					break;
			}
			roundOverLabel.Text = "Round " + temp_RoundNumber + " is over.\n" + randomString;
		}
		else if ( temp_RoundsLeft == 0 )
		{
			//game over message
			roundOverLabel.Text = "Game Over";
			
		}
		else
		{
			switch ( randomNum )
			{
				case 1:
					randomString = " to go.";
					break;
				case 2:
					randomString = " left.";
					break;
				case 3:
					randomString = " more.";
					break;
			}
			roundOverLabel.Text = "Round " + temp_RoundNumber + " is over.\n" + temp_RoundsLeft + randomString;
		}
	}
	
	/// <summary>
	/// Prepares the game-over screen: hides the HUD pause button and the pre-game buttons, clears
	/// the fireworks, styles the winner text, sends a win, loss or tie message, and chooses which
	/// button panel and star display to show.
	/// </summary>
	void UpdateAllValues_GameOver()
	{
		if ( !Unibiller.Initialised )
		{
			button_GetPowerUps.Disable();
			button_GetPowerUps.Text = "Connecting...";
			
			button_KeepPlaying.Disable();
			button_KeepPlaying.Text = "Connecting...";
		}
		else
		{
			EnablePurchaseButtonsBasedOnLevelAndUnibill(UnibillState.SUCCESS);
		}
		
		// These buttons were just made visible by UpdateAllValues_PreGame during the game-over
		// message, so this method must run after it to hide them again.
		pauseButton.IsVisible = false;
		button_GetPowerUps.IsVisible = false;
		button_Start.IsVisible = false;
		
		// Fireworks start invisible; their burst tweens bring them into view once UpdateFireworks
		// launches them.
		firework1_sprite.Opacity = 0.0f;
		firework2_sprite.Opacity = 0.0f;
		firework3_sprite.Opacity = 0.0f;
		
		int temp_WinningPlayerType = scoreKeeper.GetWinningPlayerType();
		string temp_WinningPlayerString = scoreKeeper.GetWinningPlayerString();

		int temp_NumOfPlayers = scoreKeeper.GetNumberOfPlayers();
		bool temp_IsAHumanPlaying = scoreKeeper.GetIsAHumanPlaying();
		
		// With one player or no human playing, the winner text gets the neutral beige style and no
		// win, loss or tie message is sent.
		if ( temp_NumOfPlayers == 1 || !temp_IsAHumanPlaying )
		{
			this.whoWins.Color = Types.beige;
			this.whoWins.Outline = true;
			this.whoWins.OutlineColor = Types.black;
			this.whoWins.OutlineSize = 2;
		}
		else if ( temp_WinningPlayerString == "It's a Tie!" || temp_WinningPlayerType != Types.human )
		{
			// A tie is recognised only by this exact winner string from the ScoreKeeper; a tie, or
			// a winner who is not human, gets the neutral style plus a tied or lost message.
			this.whoWins.Color = Types.beige;
			this.whoWins.Outline = true;
			this.whoWins.OutlineColor = Types.black;
			this.whoWins.OutlineSize = 2;
			if ( temp_WinningPlayerString != "It's a Tie!" )
			{
				new Message("messageHumanPlayerLost");
			}
			else
			{
				new Message("messageHumanPlayerTied");
			}
		}
		else
		{
			whoWins.Color = Types.yellow;
			whoWins.Outline = true;
			whoWins.OutlineColor = Types.orange;
			whoWins.OutlineSize = 2;
			
			new Message("messageHumanPlayerWon");
		}
		// The remaining case is a human winner among several players, which gets the yellow and
		// orange style and the won message before the text is set.
		whoWins.Text = temp_WinningPlayerString;

		// Custom games show the title and the custom button panel. Adventure games hide the title
		// and show either the win panel with stars or the lose panel, keyed on the winner's player
		// type.
		bool isAdventureGame = (PlayerPrefs.GetInt("isGameAdventure") == 1);
		
		if ( !isAdventureGame )
		{
			starsPanel.IsVisible = false;
			gameOverTitle.IsVisible = true;
			
			buttonPanel_Custom.enabled = true;
			buttonPanel_Custom.IsVisible = true;
			
			buttonPanel_AdventureWin.enabled = false;
			buttonPanel_AdventureWin.IsVisible = false;
			
			buttonPanel_AdventureLose.enabled = false;
			buttonPanel_AdventureLose.IsVisible = false;
			
			buttonPanel_AdventureEndGame.enabled = false;
			buttonPanel_AdventureEndGame.IsVisible = false;
			
		}
		else
		{
			gameOverTitle.IsVisible = false;
			
			if ( temp_WinningPlayerType == Types.human )
			{
				buttonPanel_Custom.enabled = false;
				buttonPanel_Custom.IsVisible = false;
				
				buttonPanel_AdventureWin.enabled = true;
				buttonPanel_AdventureWin.IsVisible = true;
				
				buttonPanel_AdventureLose.enabled = false;
				buttonPanel_AdventureLose.IsVisible = false;
				
				buttonPanel_AdventureEndGame.enabled = false;
				buttonPanel_AdventureEndGame.IsVisible = false;
				
				int temp_NumberOfStarsReached = scoreKeeper.GetNumberOfStarsReached();
			
				starsPanel.IsVisible = true;
				// Fills stars from the left, for example 2 stars gives filled, filled, empty; a
				// count outside 0 to 3 leaves the sprites as they were last set.
				switch ( temp_NumberOfStarsReached )
				{
					case 3:
						star1.SpriteName = largeStarSpriteName_Filled;
						star2.SpriteName = largeStarSpriteName_Filled;
						star3.SpriteName = largeStarSpriteName_Filled;
						break;
					case 2:
						star1.SpriteName = largeStarSpriteName_Filled;
						star2.SpriteName = largeStarSpriteName_Filled;
						star3.SpriteName = largeStarSpriteName_Empty;
						break;
					case 1:
						star1.SpriteName = largeStarSpriteName_Filled;
						star2.SpriteName = largeStarSpriteName_Empty;
						star3.SpriteName = largeStarSpriteName_Empty;
						break;
					case 0:
						star1.SpriteName = largeStarSpriteName_Empty;
						star2.SpriteName = largeStarSpriteName_Empty;
						star3.SpriteName = largeStarSpriteName_Empty;
						break;
				}
	
			}
			else
			{
				buttonPanel_Custom.enabled = false;
				buttonPanel_Custom.IsVisible = false;
				
				buttonPanel_AdventureWin.enabled = false;
				buttonPanel_AdventureWin.IsVisible = false;
				
				buttonPanel_AdventureLose.enabled = true;
				buttonPanel_AdventureLose.IsVisible = true;
				
				buttonPanel_AdventureEndGame.enabled = false;
				buttonPanel_AdventureEndGame.IsVisible = false;
				
				starsPanel.IsVisible = false;
			}
		}
	}
	
	/// <summary>
	/// Wraps a GUI click into a ButtonClicked message, so clicks reach OnClick_Button through the
	/// broadcast rather than by a direct call.
	/// </summary>
	public void SendMessage_ButtonWasClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
		new Message_ButtonClicked(control, mouseEvent);
	}

	/// <summary>
	/// Entry point for every broadcast message; only ButtonClicked and Text types are handled, and
	/// any other type is ignored.
	/// </summary>
	void OnBroadcast(Message message)
	{
		switch ( message.type )
		{
			case Message.MessageType.ButtonClicked:
				// The cast assumes every ButtonClicked message is a Message_ButtonClicked
				// instance.
				this.OnClick_Button((message as Message_ButtonClicked).control, (message as Message_ButtonClicked).mouseEvent);
				break;
			case Message.MessageType.Text:
				this.HandleTextMessage(message);
				break;
		}
	}
	
	/// <summary>
	/// Dispatches on the exact message text; any text with no matching case is ignored.
	/// </summary>
	void HandleTextMessage(Message message)
	{
		switch ( message.text )
		{
			// After this, no broadcast reaches this component, including its own button clicks.
			case "removeYourselfFromTheBroadcast":
				Message.Broadcast -= OnBroadcast;
				break;
			
			// Enables and refills the pre-game panel and power-up states before starting the fade,
			// so the panel fades in with current values.
			case "showSplashScreen_PreGame":
				
				preGame_Panel.Enable();
				
				UpdateAllValues_PreGame();
				SetAllPowerUpButtonsAndLabels();
				preGame_FadeIn.Play();
				break;
			
			case "hideSplashScreen_PreGame":
				
				DisableAndFade(type_PreGame);
				break;
			
			case "showSplashScreen_BeforePlayerShoots":
				
				beforePlayerShoots_Panel.Enable();
				
				UpdateAllValues_BeforePlayerShoots();
				beforePlayerShoots_FadeIn.Play();
				break;
				
			case "hideSplashScreen_BeforePlayerShoots":
				
				DisableAndFade(type_BeforePlayerShoots);
				break;
			// Hides the banner at once by opacity instead of fading, so
			// FadeOutComplete_BeforePlayerShoots is not involved and no player switch message is
			// sent from here.
			case "hideSplashScreen_BeforePlayerShoots_RightAway":
				beforePlayerShoots_Panel.Opacity = 0.0f;
				playerModelSmall.SetActive(false);
				break;
			
			case "fadeUpCover":
				fadeCover_FadeIn.Play();
				break;
				
			case "fadeDownCover":
				fadeCover_FadeOut.Play();
				break;
				
			// Same refill as the faded pre-game show, but sets full opacity directly instead of
			// playing the tween.
			case "showSplashScreen_PreGame_RightAway":
				
				preGame_Panel.Enable();
				UpdateAllValues_PreGame();
				SetAllPowerUpButtonsAndLabels();
				preGame_Panel.Opacity = 1.0f;
				break;
			
			case "showSplashScreen_RoundOver":
				
				UpdateAllValues_RoundOver();
				roundOver_FadeIn.Play();
				break;
			
			case "hideSplashScreen_RoundOver_RightAway":
				roundOver_Panel.Opacity = 0.0f;
				break;
				
			// The game-over screen is layered on the pre-game panel: the player table is refilled,
			// the round counter cleared, and then the game-over values are applied on top.
			case "showSplashScreen_GameOver":
				
				preGame_Panel.Enable();
				UpdateAllValues_PreGame();
				
				preGame_RoundNumOfTotal.Text = string.Empty;
				
				preGame_FadeIn.Play();
				
				// Clears the stored power-up flags once the game ends; the button states
				// themselves are redrawn the next time the pre-game screen is shown.
				RemoveAllPowerUps();
				
				UpdateAllValues_GameOver();
				gameOver_FadeIn.Play();
				break;
			
			case "hideSplashScreen_GameOver":
				
				preGame_FadeOut.Play();
				break;
			
			case "hideSplashScreen_GameOver_RightAway":
				preGame_Panel.Opacity = 0.0f;
				break;
				
			// Both restart and continue-after-win hide every screen, and continuing also clears
			// the power-up flags first.
			case "restartGame":
				
				HideAllPanels();
				break;
			
			case "continueOnAdventureFromAWin":
				RemoveAllPowerUps();
				HideAllPanels();
				break;
			
			// A completed keep-playing purchase only hides the screens here.
			case "boughtKeepPlayingAdventure":
				HideAllPanels();
				break;
			
			// The five bought cases mark the power-up as owned in three places: the button is
			// disabled, the label gets the filled background in black, and a PlayerPrefs flag set
			// to 1 lets SetAllPowerUpButtonsAndLabels restore that look later.
			case "boughtPowerUpRemoveGravity":
					
				button_GetPowerUps_RemoveGravity.IsEnabled = false;
					
				label_GetPowerUps_RemoveGravity.BackgroundSprite = "star-bar-filled";
				label_GetPowerUps_RemoveGravity.Color = Types.black;
					
				PlayerPrefs.SetInt("prefsPowerUpRemoveGravity", 1);
				break;

			case "boughtPowerUpRemoveWind":
					
				button_GetPowerUps_RemoveWind.IsEnabled = false;
					
				label_GetPowerUps_RemoveWind.BackgroundSprite = "star-bar-filled";
				label_GetPowerUps_RemoveWind.Color = Types.black;
					
				PlayerPrefs.SetInt("prefsPowerUpRemoveWind", 1);
				break;

			case "boughtPowerUpRemoveBarriers":
					
				button_GetPowerUps_RemoveBarriers.IsEnabled = false;
					
				label_GetPowerUps_RemoveBarriers.BackgroundSprite = "star-bar-filled";
				label_GetPowerUps_RemoveBarriers.Color = Types.black;
					
				PlayerPrefs.SetInt("prefsPowerUpRemoveBarriers", 1);
				break;

			case "boughtPowerUpSlowMotion":
					
				button_GetPowerUps_SlowMotion.IsEnabled = false;
					
				label_GetPowerUps_SlowMotion.BackgroundSprite = "star-bar-filled";
				label_GetPowerUps_SlowMotion.Color = Types.black;
					
				PlayerPrefs.SetInt("prefsPowerUpSlowMotion", 1);
				break;

			case "boughtPowerUpTwoExtraArrowsPerTurn":
					
				button_GetPowerUps_TwoExtraArrowsPerTurn.IsEnabled = false;
					
				label_GetPowerUps_TwoExtraArrowsPerTurn.BackgroundSprite = "star-bar-filled";
				label_GetPowerUps_TwoExtraArrowsPerTurn.Color = Types.black;
					
				PlayerPrefs.SetInt("prefsPowerUpTwoExtraArrowsPerTurn", 1);
				break;
				
			// Lets a message skip the pre-game fade and run the same chain that its fade-out
			// completion would trigger.
			case "showSplashScreenBeforePlayerShoots":
				FadeOutComplete_PreGame();
				break;
				
			case "hideSmallPlayerOnSplashScreen":
				playerModelSmall.SetActive(false);
				break;
		}
	}
	
	/// <summary>
	/// Matches on the name of the clicked control's GameObject, so renaming a button in the scene
	/// silently disconnects it.
	/// </summary>
	void OnClick_Button(dfControl control, dfMouseEventArgs mouseEvent)
	{
		int gameType = 0;

	    switch ( mouseEvent.Source.name )
	    {
			// Ending an adventure after a loss swaps the lose panel for the end-game panel and
			// hides the others.
			case "splashScreen_GameOver_Button_AdventureLose_EndGame":
				
				buttonPanel_Custom.enabled = false;
				buttonPanel_Custom.IsVisible = false;
				
				buttonPanel_AdventureWin.enabled = false;
				buttonPanel_AdventureWin.IsVisible = false;
				
				buttonPanel_AdventureLose.enabled = false;
				buttonPanel_AdventureLose.IsVisible = false;
				
				buttonPanel_AdventureEndGame.enabled = true;
				buttonPanel_AdventureEndGame.IsVisible = true;
				break;
				
			// The description text depends on the game type code 0 to 3; any other code leaves the
			// previous text before the panel fades in.
			case "splashScreen_GameOver_Button_AdventureLose_KeepPlaying":
				gameType = scoreKeeper.GetGameType();
				switch ( gameType )
				{
					case 0:
						labelKeepPlayingDescription.Text = "Buy two bonus shots, your opponents get none.";
						break;
					case 2:
						labelKeepPlayingDescription.Text = "Keep playing, your opponents each lose 100 points.";
						break;
					case 1:
						labelKeepPlayingDescription.Text = "Keep playing, your opponents each lose 3 numbers.";
						break;
					case 3:
						labelKeepPlayingDescription.Text = "Keep playing, your opponents each lose 50 points. Plus bullseye, 20, and 19 are reopened.";
						break;
				}
				
				fadeIn_AdventureKeepPlaying.Play();
				break;
				
			case "splashScreen_GameOver_Button_AdventureWin_Back":
				new Message("quitToMainMenu");
				break;
				
			case "splashScreen_GameOver_Button_AdventureWin_Continue":
				
				// Compares the first stored chosen level with the number of adventure levels:
				// below it, the loading panel is shown and play continues; at or above it, all
				// screens are hidden and the finale is requested.
				int tempLevelNum = PlayerPrefs.GetInt("chosenLevelNameBase" + 0);
				if ( tempLevelNum < Types.totalNumberOfAdventureLevels ) 
				{
					loadingPanel.Enable();
					loadingPanel.Opacity = 1.0f;
					loadingPanel.IsVisible = true;
					new Message("continueOnAdventureFromAWin");
				}
				else
				{
					HideAllPanels();
					new Message("messageShowFinale");
				}
				
				break;
				
			case "splashScreen_GameOver_Button_AdventureWin_Replay":
				loadingPanel.Enable();
				loadingPanel.Opacity = 1.0f;
				loadingPanel.IsVisible = true;
			
				new Message("restartGame");
				break;
			
			case "splashScreen_GameOver_Button_Custom_Back":
				new Message("quitToMainMenu");
				break;
			
			case "splashScreen_GameOver_Button_Custom_Replay":
				loadingPanel.Enable();
				loadingPanel.Opacity = 1.0f;
				loadingPanel.IsVisible = true;
			
				new Message("restartGame");
				break;
				
			case "button_KeepPlaying_Back":
			
				fadeOut_AdventureKeepPlaying.Play();
				break;
			
			// Game type codes map to keep-playing items out of numeric order: 0 to 5, 2 to 6, 1 to
			// 7 and 3 to 8. Any other code starts no purchase and leaves itemBeingBought
			// unchanged.
			case "button_KeepPlaying_Buy":
				
				gameType = scoreKeeper.GetGameType();
				switch ( gameType )
				{
					case 0:
						itemBeingBought = 5;
						Unibiller.initiatePurchase(items[itemBeingBought], string.Empty);
						break;
					case 2:
						itemBeingBought = 6;
						Unibiller.initiatePurchase(items[itemBeingBought], string.Empty);
						break;
					case 1:
						itemBeingBought = 7;
						Unibiller.initiatePurchase(items[itemBeingBought], string.Empty);
						break;
					case 3:
						itemBeingBought = 8;
						Unibiller.initiatePurchase(items[itemBeingBought], string.Empty);
						break;
				}
				
				break;
			
			// Starting the game both fades out the pre-game screen and asks for the
			// two-extra-arrows power-up to be checked.
			case "splashScreen_PreGame_Button_Start":
					
				new Message("hideSplashScreen_PreGame");
				new Message("checkForTwoExtraArrowsPerTurnPowerUp");
				break;
				
			case "splashScreen_PreGame_Button_GetPowerUps":
				fadeIn_GetPowerUps.Play();
				break;
				
			case "button_GetPowerUps_Back":
				fadeOut_GetPowerUps.Play();
				break;
				
			// Each power-up button records its index before starting the purchase, so the
			// completion handler knows which power-up was bought.
			case "button_GetPowerUps_RemoveGravity":
				itemBeingBought = 0;
				Unibiller.initiatePurchase(items[0], string.Empty);
				break;
			case "button_GetPowerUps_RemoveWind":
				itemBeingBought = 1;
				Unibiller.initiatePurchase(items[1], string.Empty);
				break;
			case "button_GetPowerUps_RemoveBarriers":
				itemBeingBought = 2;
				Unibiller.initiatePurchase(items[2], string.Empty);
				break;
			case "button_GetPowerUps_SlowMotion":
				itemBeingBought = 3;
				Unibiller.initiatePurchase(items[3], string.Empty);
				break;
			case "button_GetPowerUps_TwoExtraArrowsPerTurn":
				itemBeingBought = 4;
				Unibiller.initiatePurchase(items[4], string.Empty);
				break;
	    }
	}	
	
	/// <summary>
	/// Hides screens by setting opacity to 0 rather than disabling them, so later show messages
	/// only need to fade or set opacity back up; the fade cover is left untouched.
	/// </summary>
	void HideAllPanels()
	{
		finalePanel.IsVisible = false;

		// The panel references used here are unguarded, so Start must have found every one of them
		// before this first runs.
		preGame_Panel.Opacity = 0.0f;
		panel_GetPowerUps.Opacity = 0.0f;
		beforePlayerShoots_Panel.Opacity = 0.0f;
		roundOver_Panel.Opacity = 0.0f;
		panel_AdventureKeepPlaying.Opacity = 0.0f;
		gameOver_Panel.Opacity = 0.0f;
		playerModelSmall.SetActive(false);
	}
	    
	/// <summary>
	/// Gives each power-up one of three looks: grey and disabled when the current adventure level
	/// does not use that feature, white and enabled when available, or black on the filled bar and
	/// disabled when already owned.
	/// </summary>
	void SetAllPowerUpButtonsAndLabels()
	{
		// The three level flags default to 0 when absent, which greys out the wind, barrier and
		// slow-motion power-ups.
		int adventureLevelUsesWind = PlayerPrefs.GetInt("prefsAdventureLevelUsesWind", 0);
		int adventureLevelUsesBarriers = PlayerPrefs.GetInt("prefsAdventureLevelUsesBarriers", 0);
		int adventureLevelUsesMotion = PlayerPrefs.GetInt("prefsAdventureLevelUsesMotion", 0);
		
		// Gravity and the two extra arrows have no level flag, so they are either available or
		// owned.
		int temp_PowerUpRemoveGravity = PlayerPrefs.GetInt("prefsPowerUpRemoveGravity", 0);
		if ( temp_PowerUpRemoveGravity == 0 )
		{
			button_GetPowerUps_RemoveGravity.IsEnabled = true;
			
			label_GetPowerUps_RemoveGravity.BackgroundSprite = "blank";
			label_GetPowerUps_RemoveGravity.Color = Types.white;
		}
		else
		{
			//disable button
			button_GetPowerUps_RemoveGravity.IsEnabled = false;
			//disable label
			label_GetPowerUps_RemoveGravity.BackgroundSprite = "star-bar-filled";
			label_GetPowerUps_RemoveGravity.Color = Types.black;
		}
		
		int temp_PowerUpRemoveWind = PlayerPrefs.GetInt("prefsPowerUpRemoveWind", 0);
		// The level flag is tested first, so an owned wind power-up on a level without wind shows
		// grey rather than owned.
		if ( adventureLevelUsesWind == 0 )
		{
			button_GetPowerUps_RemoveWind.IsEnabled = false;
			
			label_GetPowerUps_RemoveWind.BackgroundSprite = "blank";
			label_GetPowerUps_RemoveWind.Color = Types.middleGrey;
		}
		else
		{
			if ( temp_PowerUpRemoveWind == 0 )
			{
				button_GetPowerUps_RemoveWind.IsEnabled = true;
			
				label_GetPowerUps_RemoveWind.BackgroundSprite = "blank";
				label_GetPowerUps_RemoveWind.Color = Types.white;
			}
			else
			{
				//disable button
				button_GetPowerUps_RemoveWind.IsEnabled = false;
				//disable label
				label_GetPowerUps_RemoveWind.BackgroundSprite = "star-bar-filled";
				label_GetPowerUps_RemoveWind.Color = Types.black;
			}
		}
		
		// Same three-way rule for barriers, keyed on the barriers level flag.
		int temp_PowerUpRemoveBarriers = PlayerPrefs.GetInt("prefsPowerUpRemoveBarriers", 0);
		if ( adventureLevelUsesBarriers == 0 )
		{
			button_GetPowerUps_RemoveBarriers.IsEnabled = false;
			
			label_GetPowerUps_RemoveBarriers.BackgroundSprite = "blank";
			label_GetPowerUps_RemoveBarriers.Color = Types.middleGrey;
		}
		else
		{
			if ( temp_PowerUpRemoveBarriers == 0 )
			{
				button_GetPowerUps_RemoveBarriers.IsEnabled = true;
			
				label_GetPowerUps_RemoveBarriers.BackgroundSprite = "blank";
				label_GetPowerUps_RemoveBarriers.Color = Types.white;
			}
			else
			{
				//disable button
				button_GetPowerUps_RemoveBarriers.IsEnabled = false;
				//disable label
				label_GetPowerUps_RemoveBarriers.BackgroundSprite = "star-bar-filled";
				label_GetPowerUps_RemoveBarriers.Color = Types.black;
			}
		}
		
		int temp_PowerUpSlowMotion = PlayerPrefs.GetInt("prefsPowerUpSlowMotion", 0);
		if ( adventureLevelUsesMotion == 0 )
		{
			button_GetPowerUps_SlowMotion.IsEnabled = false;
			
			label_GetPowerUps_SlowMotion.BackgroundSprite = "blank";
			label_GetPowerUps_SlowMotion.Color = Types.middleGrey;
		}
		else
		{
			if ( temp_PowerUpSlowMotion == 0 )
			{
				button_GetPowerUps_SlowMotion.IsEnabled = true;
				
				label_GetPowerUps_SlowMotion.BackgroundSprite = "blank";
				label_GetPowerUps_SlowMotion.Color = Types.white;
			}
			else
			{
				//disable button
				button_GetPowerUps_SlowMotion.IsEnabled = false;
				//disable label
				label_GetPowerUps_SlowMotion.BackgroundSprite = "star-bar-filled";
				label_GetPowerUps_SlowMotion.Color = Types.black;
			}
		}
		
		// Same two-way rule as gravity.
		int temp_PowerUpTwoExtraArrowsPerTurn = PlayerPrefs.GetInt("prefsPowerUpTwoExtraArrowsPerTurn", 0);
		if ( temp_PowerUpTwoExtraArrowsPerTurn == 0 )
		{
			button_GetPowerUps_TwoExtraArrowsPerTurn.IsEnabled = true;
				
			label_GetPowerUps_TwoExtraArrowsPerTurn.BackgroundSprite = "blank";
			label_GetPowerUps_TwoExtraArrowsPerTurn.Color = Types.white;
		}
		else
		{
			//disable button
			button_GetPowerUps_TwoExtraArrowsPerTurn.IsEnabled = false;
			//disable label
			label_GetPowerUps_TwoExtraArrowsPerTurn.BackgroundSprite = "star-bar-filled";
			label_GetPowerUps_TwoExtraArrowsPerTurn.Color = Types.black;
		}
	}
	
	/// <summary>
	/// Resets only the stored flags to 0; the labels and buttons keep their current look until
	/// SetAllPowerUpButtonsAndLabels runs again.
	/// </summary>
	void RemoveAllPowerUps()
	{
		PlayerPrefs.SetInt("prefsPowerUpRemoveGravity", 0);
		PlayerPrefs.SetInt("prefsPowerUpRemoveWind", 0);
		PlayerPrefs.SetInt("prefsPowerUpRemoveBarriers", 0);
		PlayerPrefs.SetInt("prefsPowerUpSlowMotion", 0);
		PlayerPrefs.SetInt("prefsPowerUpTwoExtraArrowsPerTurn", 0);
	}

	/// <summary>
	/// Plays the fade-out for the chosen screen; any other type value does nothing. The before-shot
	/// case hides the player model first so it does not remain over a fading banner.
	/// </summary>
	void DisableAndFade(int type)
	{
		switch ( type )
		{
			case type_PreGame:
				
				preGame_FadeOut.Play();
				break;
			case type_BeforePlayerShoots:
				
				playerModelSmall.SetActive(false);
				beforePlayerShoots_FadeOut.Play();
				break;
		}
	}

	/// <summary>
	/// Public so a fade-out completion can call it; the same chain also runs for the
	/// showSplashScreenBeforePlayerShoots message.
	/// </summary>
	public void FadeOutComplete_PreGame()
	{
		//after we've faded out of the pre game menu, fade into the before player shoots menu
		
		beforePlayerShoots_Panel.Enable();
		
		// The banner text is set before the fade-in starts, so it never shows a stale name.
		UpdateAllValues_BeforePlayerShoots();
		beforePlayerShoots_FadeIn.Play();
		
		new Message("showingSplashScreenBeforePlayerShoots");
	}
	
	/// <summary>
	/// The player switch is sent only after the banner has fully faded out, with the model already
	/// hidden.
	/// </summary>
	public void FadeOutComplete_BeforePlayerShoots()
	{
		//when it has completely faded out, exchange players
		playerModelSmall.SetActive(false);
		new Message("switchToNextPlayer");
	}
	
	/// <summary>
	/// Announces that the cover is fully opaque, so listeners can change the scene behind it; the
	/// matching fade-out completion sends nothing.
	/// </summary>
	public void FadeInComplete_FadeCover()
	{
		new Message("fadeUpCoverComplete");
	}
	
	public void FadeInComplete_BeforePlayerShoots()
	{
		playerModelSmall.SetActive(true);
	}
	
	public void FadeOutComplete_FadeCover()
	{
	}
	
	/// <summary>
	/// Each FireworkNFinished call marks that firework free for UpdateFireworks to launch again.
	/// </summary>
	public void Firework1Finished()
	{
		isFirework1Ready = true;
	}
	
	public void Firework2Finished()
	{
		isFirework2Ready = true;
	}
	
	public void Firework3Finished()
	{
		isFirework3Ready = true;
	}
	
	/// <summary>
	/// Must be called repeatedly. Once the scheduled time is reached, it launches at most one
	/// firework per call, preferring 1, then 2, then 3. If none is ready, the schedule is not
	/// moved, so the next call tries again.
	/// </summary>
	public void UpdateFireworks()
	{
		float timeNow = Time.time;
				
		if ( timeNow >= timeOfNextFirework )
		{
			if ( isFirework1Ready )
			{
				DisplayFirework(1);
			}
			else if ( isFirework2Ready )
			{
				DisplayFirework(2);
			}
			else if ( isFirework3Ready )
			{
				DisplayFirework(3);
			}
		}
	}
	
	/// <summary>
	/// Launches one firework: marks it busy, gives it a random hue, rotation, width scale and
	/// position, plays one of its two bursts, and schedules the next launch.
	/// </summary>
	void DisplayFirework(int fireworkNum)
	{
		// For example, a drawn gap of 1.3 at Time.time 10 schedules the next launch for 11.3.
		float nextTime = UnityEngine.Random.Range(minDelayBetweenFireworks, maxDelayBetweenFireworks);
		
		// Integer range with an exclusive upper bound, so this is 1 or 2 and picks burst1 or
		// burst2 with equal chance.
		int random1and2 = UnityEngine.Random.Range (1,3);
		
		// Integer arguments select the integer overload, so positions are whole numbers from -350
		// to 1099 and from -400 to 599.
		float ranPosX = UnityEngine.Random.Range(-350,1100);
		float ranPosY = UnityEngine.Random.Range(-400, 600);
		
		dfSprite tempSprite = new dfSprite();
		dfTweenGroup tempGroup = new dfTweenGroup();
		
		float rotAngle = UnityEngine.Random.Range(0.0f,359.0f);
		
		float randomScale = UnityEngine.Random.Range(0.5f, 1.2f); 
		
		//rgb colours don't do strange colours (orange, red etc). Use HSB. Where hue is value 0-1 which gets all colours.
		float RandomValue = UnityEngine.Random.Range(0.0f,1.0f);
		
		// Only 1, 2 and 3 are handled; UpdateFireworks never passes anything else.
		switch ( fireworkNum )
		{
			case 1:
	
				isFirework1Ready = false;
				
				tempSprite = firework1_sprite;
				
				if ( random1and2 == 1 )
				{
					tempGroup = firework1_burst1;
				}
				else
				{
					tempGroup = firework1_burst2;
				}
				break;
				
			case 2:
	
				isFirework2Ready = false;
				
				tempSprite = firework2_sprite;
				
				if ( random1and2 == 1 )
				{
					tempGroup = firework2_burst1;
				}
				else
				{
					tempGroup = firework2_burst2;
				}
				break;
				
			case 3:
	
				isFirework3Ready = false;
				
				tempSprite = firework3_sprite;
				
				if ( random1and2 == 1 )
				{
					tempGroup = firework3_burst1;
				}
				else
				{
					tempGroup = firework3_burst2;
				}
				break;
		}
		
		HSBColor hsbCol = new HSBColor(RandomValue, 0.8f, 1.0f);
		tempSprite.Color = hsbCol.ToColor();
		// Rotate adds to the current rotation, so each launch turns the sprite further from
		// wherever its previous launch left it.
		tempSprite.transform.Rotate(0.0f,0.0f,rotAngle);
		// Only the x scale is randomised, from 0.5 to 1.2, and y and z are reset to 1.
		tempSprite.transform.localScale = new Vector3(randomScale, 1.0f, 1.0f);

		tempSprite.RelativePosition = new Vector3(ranPosX, ranPosY);
		
		tempGroup.Play();
		
		// Measured from the moment of launch, not from when the previous firework finished.
		timeOfNextFirework = Time.time + nextTime;
	}
}
