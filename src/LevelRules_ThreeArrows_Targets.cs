/*
 * Runs one archery level as a per-frame state machine: an outside caller drives
 * OnControlledUpdate, which switches on the int levelState and advances multi-frame states through
 * the currentStep counter. levelState is changed by this class's own methods, by Message
 * broadcasts handled in OnBroadcast, and by callbacks such as arrow hits and fade completion.
 * Player switches and round changes pass through HandleCameraTransistion, which hides the swap
 * behind a crossfade or colour fade before running the action. Call SetLevelMaster, SetScoreKeeper
 * and PassInInitialValues first, then RunInitialSteps or RunInitialStepsFromResumingQuitGame.
 * SaveYourStateToThePrefs stores levelState, levelStateBeforePause and currentStep so a quit game
 * can be resumed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LevelRules_ThreeArrows_Targets : MonoBehaviour
{

	/// <summary>
	/// Level state codes held in levelState. They are saved to PlayerPrefs as plain ints under
	/// "oqLevelState" and read back on resume, so renumbering one changes how an earlier save
	/// resumes. The values are not contiguous; 3, 4, 6 and others are unused.
	/// </summary>
	const int gLevelStatePaused = -1;
	const int gLevelStatePreRound = 0;
	const int gLevelStateWaitingOnCutSceneCameraToPanDownToPlayerModel = 1;
	const int gLevelStatePlayerIsHuman = 2;
	const int gLevelStateArrowInFlight = 5;
	const int gLevelStateCutScene_HitCenter = 7;
	const int gLevelStateCutScene_NonBullseyeScore_NameIsX = 8;
	const int gLevelStatePostRound = 9;
	const int gLevelStatePostGame = 11;
	const int gLevelStatePlayerModelAnimationComplete = 12;
	const int gLevelStateSwitchingToOtherPlayer = 15;
	const int gLevelStateAIPlayerModelIsMoving = 17;
	const int gLevelStateWaitingOnAINotShooting = 18;
	const int gLevelStateCutScene_WaitingOnHumanToSwitchToAI = 19;
	const int gLevelStateCutScene_WaitingOnAIToSwitchToHuman = 20;
	const int gLevelStateCutScene_WaitingOnFastAIToSwitchToHuman = 21;
	const int gLevelStateCutScene_FastAIScoreStuff = 22;
	const int gLevelStateCutScene_WaitingOnHumanToShoot = 23;
	const int gLevelStateCutScene_WaitingOnAIToShoot = 24;
	const int gLevelStateCutScene_WaitingOnFastAIToShoot = 25;
	const int gLevelStatePaused_WaitingOnSwitchToHumanSplashScreen = 26;
	const int gLevelStateCutScene_xOutScoreForPlayer = 27;
	const int gLevelStateCutScene_Base_Modifier_TotalScore = 28;
	const int gLevelStateCutScene_NotDancingBase = 29;
	const int gLevelStateCutScene_NotDancingBase_Modifier_TotalScore = 30;
	const int gLevelStatePostGame_ChoseAdventureQuit = 31;
	const int gLevelStateChoseAdventureQuitGame = 32;
	const int gLevelStateWaitingOnCameraToZoomOutToShowScoreCutScene = 33;
	const int gLevelStateSwitchToOtherPlayer_AfterBuyingKeepPlaying = 34;
	const int gLevelStateSwitchToOtherPlayer_BlankScreenBeforeAdventureFinale = 35;

	/// <summary>
	/// PlayerPrefs has no bool type, so flags are stored and compared as these ints.
	/// </summary>
	const int gNo = 0;
	const int gYes = 1;
	const int gGameTypeHighestScore = 0;
	const int gTargetTypeArchery = 0;
	const int gPlayerTypeIsHuman = 0;
	const int gNoStateQuit = 0;
	/// <summary>
	/// Level number passed to ArrangePropsForThisLevelNumber when the adventure finale layout is
	/// wanted instead of the round's own level.
	/// </summary>
	const int gLevelNumberFinale = -1;
	/// <summary>
	/// Gravity handed to the AI shot solver; it is not applied to physics here.
	/// </summary>
	const float gGravityRegular = -9.8f;
	const int gProjectileTypeARROW = 0;

	/// <summary>
	/// Action codes for HandleCameraTransistion. CallPassedMethodName runs the matching action only
	/// once the chosen transition has covered the screen.
	/// </summary>
	const int gcallMethod_SwitchToHumanPlayer = 0;
	const int gcallMethod_SwitchToAIPlayer = 1;
	const int gcallMethod_CurrentStepPlusPlus = 2;

	/// <summary>
	/// Possible values of cameraTransistionToUse, read from the "cameraTransistionToUse" pref. When
	/// the key is absent it defaults to FadeToTan.
	/// </summary>
	const int gCameraTransition_CrossFade = 0;
	const int gCameraTransition_FadeToWhite = 1;
	const int gCameraTransition_FadeToBlack = 2;
	const int gCameraTransition_FadeToTan = 3;
	const int gCameraTransition_NoneAtAll = 4;

	/// <summary>
	/// PlayerPrefs keys: the round index to resume at, and two adventure power-up flags read in
	/// SwitchToHumanPlayer.
	/// </summary>
	const string gPrefsCurrentRoundIndex = "prefsCurrentRoundIndex";
	const string gPrefsPowerUpSlowMotion = "prefsPowerUpSlowMotion";
	const string gPrefsPowerUpRemoveBarriers = "prefsPowerUpRemoveBarriers";

	ScoreKeeper scoreKeeper;

	public GUI_SplashScreens gui_SplashScreens;
	public GUI_HUD gui_HUD;

	public GameObject allBarriers;

	public GameObject crossHair;
	Color tempColor;

	public GameObject groundAndSky;

	public List<GameObject> targets = new List<GameObject>();

	/// <summary>
	/// Level number for each round, indexed by currentRoundIndex. It is filled from the list given
	/// to PassInInitialValues.
	/// </summary>
	List<int> listOfLevelNumbers = new List<int>();
	/// <summary>
	/// Sub-step counter for states that take several frames (PostRound, PostGame, the switch-player
	/// cut scenes and the finale). SetLevelState, the "switchToNextPlayer" text and several resume
	/// paths reset it to 1. A direct SetLevelState broadcast does not reset it.
	/// </summary>
	int currentStep = 1;

	public GameObject playerModel;
	Animator playerModelAnimator;

	public GameObject playerModel_Head;
	public GameObject playerModel_Body;

	public GameObject smallPlayerModel_Head;
	public GameObject smallPlayerModel_Body;
	
	int currentRoundIndex = 0;
	int levelNumber = 0;
	
	int gameType = 0;
	int targetType = 0;
	bool fastAI = false;
	
	Message tempMessage;
	
	/// <summary>
	/// Current state code. Every frame OnControlledUpdate dispatches on it.
	/// </summary>
	[SerializeField] int levelState = 0; // doing [SerializeField] for debugging
	/// <summary>
	/// State to return to when unpausing. It is saved and restored along with levelState.
	/// </summary>
	int levelStateBeforePause = gLevelStatePreRound;
	
	LevelMaster lm;
	
	/// <summary>
	/// Flips on each call of StartCrossFadingCamera so that the first call starts the capture and
	/// the next one reports it ready.
	/// </summary>
	bool grabbedScreenShotYet = false;
	public JaltaVan.USSequencer sequenceFinale;
	public GameObject finalePanelGameObject;
	public dfPanel finalePanel;
	public dfLabel finalePlayerName;
	public ParticleSystem finaleParticleSystemFromPlayer;
	
	/// <summary>
	/// Chosen transition style; see the gCameraTransition_ values. It is reloaded when the
	/// "messageChangedCameraTransistionType" text arrives.
	/// </summary>
	int cameraTransistionToUse = 1;
	
	/// <summary>
	/// When the switch-player splash screen is not facing a human-to-AI switch, it advances by
	/// itself after this many seconds of Time.time.
	/// </summary>
	float autoSwitchToNextPlayer_Delay = 2.0f;
	float autoSwitchToNextPlayer_Target = 0.0f;
	
	/// <summary>
	/// While true, each OnControlledUpdate calls CameraCrossFade.CrossFade and keeps its return
	/// value, so the crossfade stops by itself once that returns false.
	/// </summary>
	bool isCameraCrossFading = false;
	bool readyToDrawModifiedCamera = false;
	
	/// <summary>
	/// Sends the restart and loading-screen messages exactly once, on the first update after lm is
	/// set.
	/// </summary>
	bool didDelayedInitialSteps = false;
	
	/// <summary>
	/// The score cut scenes count a tap only when both the press and the release are seen while in
	/// a cut-scene state. A bare release left over from an earlier tap therefore does not dismiss
	/// them.
	/// </summary>
	bool mouseWasPressedDownDuringThisState = false;
	
	bool fadeUpComplete = false;
	
	LevelPropArranger levelPropArranger;
	/// <summary>
	/// The AI keeps a back-reference to this object, which is set in PassInInitialValues.
	/// </summary>
	AI_Archery_Darts ai_Archery_Darts = new AI_Archery_Darts();
	ArrowBotControls arrowBotControls = new ArrowBotControls();
	
	CameraCrossFade cameraCrossFade;
	/// <summary>
	/// This flag and fadeInCoverIsNowComplete form a two-phase fade handshake in
	/// HandleCameraTransistion. true means no colour fade is in progress.
	/// </summary>
	bool noFadeYetStarted = true;
	
	public MovingHittableObject movingBarrier1;
	public MovingHittableObject movingBarrier2;
	public MovingHittableObject movingBarrier3;
	public MovingHittableObject movingBarrier4;
	public MovingHittableObject movingBarrier5;
	public ArcheryTarget movingTarget;
	
	public Texture face01;
	public Texture face02;
	public Texture face03;
	public Texture face04;
	public Texture face05;
	public Texture face06;
	public Texture face07;
	public Texture face08;
	public Texture face09;
	public Texture outfit01;
	public Texture outfit02;
	public Texture outfit03;
	public Texture outfit04;
	public Texture outfit05;
	public Texture outfit06;
	public Texture outfit07;
	public Texture outfit08;
	
	/// <summary>
	/// AI bow-draw timer used by WatchAIShoot. A value of 0 for timeAIBowWillBeFullyDrawn means no
	/// draw timer has been started yet.
	/// </summary>
	bool isAIBowFullyDrawn = false;
	float timeAIBowWillBeFullyDrawn = 0.0f;
	
	/// <summary>
	/// Set by FadeInCoverComplete when the outgoing colour fade fully covers the screen.
	/// HandleCameraTransistion consumes it and clears it again.
	/// </summary>
	bool fadeInCoverIsNowComplete = false;
	
	public CameraController cameraController;
	public GameObject go_Camera_Main;
	public GameObject go_FirstPerson;
	public Transform cam_LookAtTarget;
	
	public LevelRules_ThreeArrows_Targets()
	{
		
	}
	
	/// <summary>
	/// Subscribes to broadcasts and loads the saved type, AI speed, step and state values, so a
	/// resumed game starts from them. It copies the round list and picks the level number for the
	/// saved round index. The list must have more entries than that index, or the list indexer
	/// throws ArgumentOutOfRangeException; an empty list always throws.
	/// </summary>
	public void PassInInitialValues( List<int> p_listOfLevelNumbers ) {
	
		// The only unsubscription is the "removeYourselfFromTheBroadcast" text in
		// HandleTextMessage.
		Message.Broadcast += OnBroadcast;
		
		// grab prefs values, just in case
		gameType = PlayerPrefs.GetInt("gameType", gGameTypeHighestScore);
		targetType = PlayerPrefs.GetInt("targetType", gTargetTypeArchery);
		// Fast AI counts as on when the key has never been written.
		fastAI = ( gYes == PlayerPrefs.GetInt("isFastAIEnabled", gYes) );
		currentStep = PlayerPrefs.GetInt("oqLevelRulesCurrentStep", 1);
		levelState = PlayerPrefs.GetInt("oqLevelState", gLevelStatePreRound);
		levelStateBeforePause = PlayerPrefs.GetInt("oqLevelStateBeforePause", gLevelStatePreRound);
		
		listOfLevelNumbers.Clear();
		listOfLevelNumbers.AddRange( p_listOfLevelNumbers );
		
		currentRoundIndex = PlayerPrefs.GetInt( gPrefsCurrentRoundIndex, 0 );
		levelNumber = listOfLevelNumbers[currentRoundIndex];
		
		ai_Archery_Darts.lr = this;
		
		// used to set the level up, like target possitions, etc
		levelPropArranger = GameObject.Find("_LevelPropArranger").GetComponent<LevelPropArranger>();
	}
	
	/// <summary>
	/// Starts a round from scratch. It resets arrows and props through ResetRules_Round, sets
	/// PreRound so the next update starts the opening cut scene, and readies the player model and
	/// HUD. PostRound step 4 also calls it for each later round.
	/// </summary>
	public void RunInitialSteps() {
		
		cameraTransistionToUse = PlayerPrefs.GetInt("cameraTransistionToUse", gCameraTransition_FadeToTan);
		
		cameraCrossFade = go_Camera_Main.GetComponent<CameraCrossFade>();
		
		playerModelAnimator = playerModel.GetComponent<Animator>();
		
		lm.Set_NumSecondsBeforeReuse_Projectile(-1);
		// PreRound is set before ResetRules_Round, so the next OnControlledUpdate starts the
		// opening cut scene whatever state was loaded from prefs.
		levelState = gLevelStatePreRound;
		
		ResetRules_Round();
		
		lm.isPaused = false;
		
		PutCorrectSkinOnPlayerModel();
		AnimatePlayerModel("ready");
		
		gui_HUD.RunInitialSteps();
	}
	
	/// <summary>
	/// Resume path. It keeps the levelState loaded in PassInInitialValues and arranges props for
	/// levelNumber directly. Unlike ResetRules_Round, it neither reuses arrows nor checks the
	/// finale pref. It finishes by mapping the saved state to a safe restart point.
	/// </summary>
	public void RunInitialStepsFromResumingQuitGame() {
		
		cameraTransistionToUse = PlayerPrefs.GetInt("cameraTransistionToUse", gCameraTransition_FadeToTan);
		
		cameraCrossFade = go_Camera_Main.GetComponent<CameraCrossFade>();
		
		playerModelAnimator = playerModel.GetComponent<Animator>();
		
		// Set up everything like normal
		lm.Set_NumSecondsBeforeReuse_Projectile(-1);
		go_FirstPerson.transform.position = new Vector3(0.0f, 3.0f, -10.0f);
		levelPropArranger.ArrangePropsForThisLevelNumber( levelNumber, targetType, 0 );
		
		lm.isPaused = false;
		
		PutCorrectSkinOnPlayerModel();
		
		gui_HUD.RunInitialSteps();
		// The score keeper must already be set; the star bar shows the restored scores before any
		// state runs.
		scoreKeeper.UpdateStarBarFillAmount();
		
		// Move the Camera(s) to their correct positions and state
		MoveCameraBasedOnStateAfterResumeFromQuit();
		
	}
	
	public void SetScoreKeeper( ScoreKeeper sc ) {
		scoreKeeper = sc;
	}
	
	/// <summary>
	/// A SetLevelState message overwrites levelState directly. Unlike the public SetLevelState, it
	/// neither resets currentStep nor records levelStateBeforePause.
	/// </summary>
	void OnBroadcast(Message message) {
		switch(message.type) {
		case Message.MessageType.SetLevelState :
			levelState = ( message as Message_SetLevelState ).levelState;
			break;
		case Message.MessageType.Text :
			HandleTextMessage(message);
			break;
		}
	}
	
	/// <summary>
	/// Handles text commands. An unrecognised text is ignored.
	/// </summary>
	void HandleTextMessage(Message message) {
		switch(message.text) {
		case "removeYourselfFromTheBroadcast" :
			Message.Broadcast -= OnBroadcast;
			break;
		case "switchToNextPlayer" :
			// The switch state counts its steps from 1, so the counter is reset before entering
			// it.
			currentStep = 1;
			levelState = gLevelStateSwitchingToOtherPlayer;
			break;
		case "arrowFired" :
			levelState = gLevelStateArrowInFlight;
			break;
		case "switchToHumanPlayerAfterBoughtKeepPlayingAdventure" :
			currentStep = 1;
			levelState = gLevelStateSwitchToOtherPlayer_AfterBuyingKeepPlaying;
			break;
		case "showingSplashScreenBeforePlayerShoots" :
			levelState = gLevelStatePaused_WaitingOnSwitchToHumanSplashScreen;
			break;
		case "boughtKeepPlayingAdventure" :
			// After a keep-playing purchase, the turn goes back to player index 0 and the model is
			// reskinned to match.
			scoreKeeper.SetCurrentPlayerIndexTo0();
			PutCorrectSkinOnPlayerModel();
			break;
		case "messageChangedCameraTransistionType" :
			cameraTransistionToUse = PlayerPrefs.GetInt("cameraTransistionToUse", gCameraTransition_FadeToTan);
			break;
		}
	}
	
	/// <summary>
	/// Saves enough to resume. When quitting from the blank screen before the adventure finale, it
	/// writes a fresh PreRound state with step 1 and sets the left-a-game and quit-state prefs
	/// instead. A resume then replays the round start rather than landing mid-finale.
	/// </summary>
	public void SaveYourStateToThePrefs() {
	
		if ( gLevelStateSwitchToOtherPlayer_BlankScreenBeforeAdventureFinale == levelState ) {
			PlayerPrefs.SetInt( "prefsPlayerLeftAGame", 1 );
			PlayerPrefs.SetInt( "oqLevelState", gLevelStatePreRound );
			PlayerPrefs.SetInt( "oqLevelStateBeforePause", gLevelStatePreRound );
			PlayerPrefs.SetInt( "oqLevelRulesCurrentStep", 1 );
			PlayerPrefs.SetInt( "prefsStateOnQuit", gNoStateQuit );
		} else {
			PlayerPrefs.SetInt( "oqLevelState", levelState );
			PlayerPrefs.SetInt( "oqLevelStateBeforePause", levelStateBeforePause );
			PlayerPrefs.SetInt( "oqLevelRulesCurrentStep", currentStep );
		}
	}
	
	/// <summary>
	/// Turns any saved state into one of a few restart points: PreRound, waiting to shoot, waiting
	/// to switch players, an unchanged post-round or post-game state, or the pre-pause state paused
	/// again. Any state code not listed here, such as the human-to-AI or AI-to-human switch cut
	/// scenes, keeps its value unchanged.
	/// </summary>
	void MoveCameraBasedOnStateAfterResumeFromQuit() {
		
		switch( levelState ) {
		// The opening pan cannot be resumed partway through, so it collapses to PreRound and the
		// opening cut scene replays.
		case gLevelStateWaitingOnCutSceneCameraToPanDownToPlayerModel:
		case gLevelStatePreRound :
			levelState = gLevelStatePreRound;
			break;
		case gLevelStatePlayerIsHuman :
		case gLevelStateArrowInFlight :
		case gLevelStatePlayerModelAnimationComplete :
		case gLevelStateAIPlayerModelIsMoving :
		case gLevelStateWaitingOnAINotShooting :
		case gLevelStateCutScene_WaitingOnHumanToShoot :
		case gLevelStateCutScene_WaitingOnAIToShoot :
		case gLevelStateCutScene_WaitingOnFastAIToShoot :
			// Which waiting-to-shoot state to use depends on the current player's type and the
			// fastAI setting; the three-way choice below repeats this pattern.
			if ( scoreKeeper.GetCurrentPlayerType() == gPlayerTypeIsHuman ) {
				levelState = gLevelStateCutScene_WaitingOnHumanToShoot;
			} else if ( fastAI ) {
				levelState = gLevelStateCutScene_WaitingOnFastAIToShoot;
			} else {
				levelState = gLevelStateCutScene_WaitingOnAIToShoot;
			}
			new Message("showHUD_RightAway");
			break;
		case gLevelStateCutScene_HitCenter :
		case gLevelStateCutScene_NonBullseyeScore_NameIsX :
		case gLevelStateCutScene_FastAIScoreStuff :
		case gLevelStateCutScene_xOutScoreForPlayer :
		case gLevelStateCutScene_Base_Modifier_TotalScore :
		case gLevelStateCutScene_NotDancingBase :
		case gLevelStateCutScene_NotDancingBase_Modifier_TotalScore :
		case gLevelStateWaitingOnCameraToZoomOutToShowScoreCutScene :
			// show score
			if( 0 == scoreKeeper.GetNumberOfArrowsLeftInTurnOfCurrentPlayer() ) {
				if ( scoreKeeper.GetIsGameOver() == true || scoreKeeper.GetIsRoundOver() == true ) {
					cameraController.MoveCutSceneCameraToViewTargetBasedOnRound( levelPropArranger.GetTargetPosition() );
					currentStep = 1;
				} else {
					if ( scoreKeeper.GetCurrentPlayerType() == gPlayerTypeIsHuman ) {
						levelState = gLevelStateCutScene_WaitingOnHumanToSwitchToAI;
					} else if ( fastAI ) {
						levelState = gLevelStateCutScene_WaitingOnFastAIToSwitchToHuman;
					} else {
						levelState = gLevelStateCutScene_WaitingOnAIToSwitchToHuman;
					}
					
					cameraController.MoveCutSceneCameraToViewTargetBasedOnRound(levelPropArranger.GetTargetPosition());
					// Calls the same end-of-shot handling a dismissed cut scene would, so the
					// score keeper moves past the interrupted shot.
					EndOfShotHitCutScene();
				}
			} else {
				if ( scoreKeeper.GetCurrentPlayerType() == gPlayerTypeIsHuman ) {
					levelState = gLevelStateCutScene_WaitingOnHumanToShoot;
				} else if ( fastAI ) {
					levelState = gLevelStateCutScene_WaitingOnFastAIToShoot;
				} else {
					levelState = gLevelStateCutScene_WaitingOnAIToShoot;
				}
				EndOfShotHitCutScene();
			}
			new Message("showHUD_RightAway");
			break;
		case gLevelStateSwitchingToOtherPlayer :
		case gLevelStateCutScene_WaitingOnHumanToSwitchToAI :
		case gLevelStateCutScene_WaitingOnAIToSwitchToHuman :
		case gLevelStateCutScene_WaitingOnFastAIToSwitchToHuman :
		case gLevelStatePaused_WaitingOnSwitchToHumanSplashScreen :
		case gLevelStateSwitchToOtherPlayer_AfterBuyingKeepPlaying :
			if ( scoreKeeper.GetCurrentPlayerType() == gPlayerTypeIsHuman ) {
				levelState = gLevelStateCutScene_WaitingOnHumanToSwitchToAI;
			} else if ( fastAI ) {
				levelState = gLevelStateCutScene_WaitingOnFastAIToSwitchToHuman;
			} else {
				levelState = gLevelStateCutScene_WaitingOnAIToSwitchToHuman;
			}
			cameraController.MoveCutSceneCameraToViewTargetBasedOnRound( levelPropArranger.GetTargetPosition() );
			new Message("showHUD_RightAway");
			break;
		case gLevelStateChoseAdventureQuitGame :
		case gLevelStatePostRound :
		case gLevelStatePostGame :
		case gLevelStatePostGame_ChoseAdventureQuit :
			cameraController.MoveCutSceneCameraToViewTargetBasedOnRound( levelPropArranger.GetTargetPosition() );
			new Message("showHUD_RightAway");
			currentStep = 1;
			break;
		// The pre-pause state is restored first so the camera and HUD match it. The "pauseGame"
		// message then pauses again.
		case gLevelStatePaused :
			levelState = levelStateBeforePause;
			// get levelState back first
			cameraController.MoveCutSceneCameraToViewTargetBasedOnRound( levelPropArranger.GetTargetPosition() );
			new Message("showHUD_RightAway");
			new Message("pauseGame");
			break;
		}
	}
	
	/// <summary>
	/// Per-frame entry point, called by the owner rather than by Unity. It does nothing until
	/// SetLevelMaster has given it lm. It runs the crossfade if one is active, then the handler for
	/// levelState.
	/// </summary>
	public void OnControlledUpdate() {
		
		if ( null == lm ) {
			return;
		}
		
		// Done here rather than during setup, so the listeners receive these messages on the first
		// driven frame.
		if ( false == didDelayedInitialSteps ) {
			didDelayedInitialSteps = true;
			new Message("messageRestartedFromQuittingDuringAGame");
			new Message("fadeDownLoadingScreenIfVisible");
		}
		
		if ( isCameraCrossFading ) {
			isCameraCrossFading = cameraCrossFade.CrossFade();
		}
		
		switch(levelState) {
		
		case gLevelStatePaused :
			break;
			
		// One-frame state. It starts the opening cut scene aimed 2 units above the target centre,
		// then parks in the waiting state. Nothing in this switch leaves that waiting state; only
		// a SetLevelState call or broadcast moves it on.
		case gLevelStatePreRound: // Fade in start, player NOT shooting
		
			new Message("fadeDownLoadingScreenIfVisible");
			
			Vector3 vOffSet = new Vector3(0.0f, 2.0f, 0.0f);
			Vector3 targetCenter = levelPropArranger.GetTargetPosition();
			cameraController.Show_CutScene_Opening(targetCenter + vOffSet);
			levelState = gLevelStateWaitingOnCutSceneCameraToPanDownToPlayerModel;
			break;
		case gLevelStateWaitingOnCutSceneCameraToPanDownToPlayerModel:
			break;
		// After a keep-playing purchase, a mouse release shows the pre-shot splash screen. The
		// next state only hides it on release and also waits for an outside state change.
		case gLevelStateSwitchToOtherPlayer_AfterBuyingKeepPlaying :
			if ( Input.GetMouseButtonUp(0) ) {
				new Message("showSplashScreen_BeforePlayerShoots");
				levelState = gLevelStatePaused_WaitingOnSwitchToHumanSplashScreen;
			}
			break;
			
		case gLevelStatePaused_WaitingOnSwitchToHumanSplashScreen :
			if ( Input.GetMouseButtonUp(0) ) {
				new Message("hideSplashScreen_BeforePlayerShoots");
			}
			break;
		
		// Repeats every frame until a Switch* method sets a new state. With a colour fade, that
		// happens a few frames later once the fade covers the screen.
		case gLevelStateSwitchingToOtherPlayer:
			if ( scoreKeeper.GetIsCurrentPlayerHuman() ) {
				
				HandleCameraTransistion(gcallMethod_SwitchToHumanPlayer);
				
			} else if ( false == fastAI ) {
				
				new Message("messageHideDrawBowButtons");
				HandleCameraTransistion(gcallMethod_SwitchToAIPlayer);
				
			} else if ( fastAI ) {
				// specifically check to see if the next player is ai, because this code runs first
				new Message("messageHideDrawBowButtons");
				// Fast-AI branch. It looks at the player index before the current one, wrapping at
				// 0. For example, with 3 players and current index 0, k is 2. If that player is
				// not human it switches instantly with no transition; otherwise it switches behind
				// a transition.
				int j = scoreKeeper.GetCurrentPlayerIndex();
				int k = j - 1;
				if ( k < 0 ) {
					k = scoreKeeper.GetNumberOfPlayers() - 1;
				}
				int playerType = scoreKeeper.GetPlayerType(k);
				if ( playerType != gPlayerTypeIsHuman ) {
					SwitchToAIPlayer();
				} else {
					HandleCameraTransistion(gcallMethod_SwitchToAIPlayer);
				}
			}
			break;
		
		// While a human aims, LevelMaster reads the bow controls each frame.
		case gLevelStatePlayerIsHuman:
			lm.UpdateArrowBotControls();
			break;
			
		// AnimatePlayerModel only moves to aim from the ready or fired pose, so calling it every
		// frame is harmless.
		case gLevelStatePlayerModelAnimationComplete:
			AnimatePlayerModel("aim");
			lm.UpdateArrowBotControls();
			break;
			
		// Only a human's shot gets per-frame crosshair fading and a camera that follows the arrow.
		// No branch here leaves this state; the change comes from outside this switch.
		case gLevelStateArrowInFlight:
			if ( scoreKeeper.GetCurrentPlayerType() == gPlayerTypeIsHuman ) {
				new Message("messageHideDrawBowButtons");
				FadeOutCrossHairs();
				cameraController.MoveFirstPersonCamera_TowardsArrowInFlight();
			}
			break;
			
		case gLevelStateWaitingOnCameraToZoomOutToShowScoreCutScene:
			EndOfShotHitCutScene();
			break;
			
		// Score cut-scene pattern. Show_CutScene_Score's result is OR'ed with a press-then-release
		// tap, and either one ends the shot. EndOfShotHitCutScene does not set levelState, so the
		// next state comes from elsewhere. This case frames nonTargetHitPoint, the last recorded
		// miss point, with the zero score type.
		case gLevelStateCutScene_HitCenter:
			bool wasTouchedSingle0 = cameraController.Show_CutScene_Score( nonTargetHitPoint, Types.scoreType_Zero );
			if (Input.GetMouseButtonDown(0)) {
				mouseWasPressedDownDuringThisState = true;
			}
			if (mouseWasPressedDownDuringThisState && Input.GetMouseButtonUp(0)) {
				mouseWasPressedDownDuringThisState = false;
				wasTouchedSingle0 = true;
			}
			if ( wasTouchedSingle0 ) {
				EndOfShotHitCutScene();
			}
			break;
		case gLevelStateCutScene_xOutScoreForPlayer:
			// After a non-target hit, the cut scene frames the contact point and clears the flag
			// on dismissal. Otherwise it frames the current target.
			if ( true == hitANonTarget ) {
				bool wasTouchedSingle1 = cameraController.Show_CutScene_Score( nonTargetHitPoint, Types.scoreType_Bad );
				if (Input.GetMouseButtonDown(0)) {
					mouseWasPressedDownDuringThisState = true;
				}
				if (mouseWasPressedDownDuringThisState && Input.GetMouseButtonUp(0)) {
					mouseWasPressedDownDuringThisState = false;
					wasTouchedSingle1 = true;
				}
				if ( wasTouchedSingle1 ) {
					hitANonTarget = false;
					EndOfShotHitCutScene();
				}
			} else {
				bool wasTouchedSingle1 = cameraController.Show_CutScene_Score(levelPropArranger.GetTargetPosition(), Types.scoreType_Bad);
				if (Input.GetMouseButtonDown(0)) {
					mouseWasPressedDownDuringThisState = true;
				}
				if (mouseWasPressedDownDuringThisState && Input.GetMouseButtonUp(0)) {
					mouseWasPressedDownDuringThisState = false;
					wasTouchedSingle1 = true;
				}
				if ( wasTouchedSingle1 ) {
					EndOfShotHitCutScene();
				}
			}
			break;
		case gLevelStateCutScene_NonBullseyeScore_NameIsX:
			bool wasTouchedSingle2 = cameraController.Show_CutScene_Score(levelPropArranger.GetTargetPosition(), Types.scoreType_Normal);
			if (Input.GetMouseButtonDown(0)) {
				mouseWasPressedDownDuringThisState = true;
			}
			if (mouseWasPressedDownDuringThisState && Input.GetMouseButtonUp(0)) {
				mouseWasPressedDownDuringThisState = false;
				wasTouchedSingle2 = true;
			}
			if ( wasTouchedSingle2 ) {
				EndOfShotHitCutScene();
			}
			break;
		case gLevelStateCutScene_Base_Modifier_TotalScore:
			bool wasTouchedSingle3 = cameraController.Show_CutScene_Score(levelPropArranger.GetTargetPosition(), Types.scoreType_Good);
			if (Input.GetMouseButtonDown(0)) {
				mouseWasPressedDownDuringThisState = true;
			}
			if (mouseWasPressedDownDuringThisState && Input.GetMouseButtonUp(0)) {
				mouseWasPressedDownDuringThisState = false;
				wasTouchedSingle3 = true;
			}
			if ( wasTouchedSingle3 ) {
				EndOfShotHitCutScene();
			}
			break;
		
		case gLevelStateCutScene_NotDancingBase:
			bool wasTouchedSingle4 = cameraController.Show_CutScene_Score(levelPropArranger.GetTargetPosition(), Types.scoreType_Great);
			if (Input.GetMouseButtonDown(0)) {
				mouseWasPressedDownDuringThisState = true;
			}
			if (mouseWasPressedDownDuringThisState && Input.GetMouseButtonUp(0)) {
				mouseWasPressedDownDuringThisState = false;
				wasTouchedSingle4 = true;
			}
			if ( wasTouchedSingle4 ) {
				EndOfShotHitCutScene();
			}
			break;
		
		case gLevelStateCutScene_NotDancingBase_Modifier_TotalScore:
			bool wasTouchedSingle5 = cameraController.Show_CutScene_Score(levelPropArranger.GetTargetPosition(), Types.scoreType_Excellent);
			if (Input.GetMouseButtonDown(0)) {
				mouseWasPressedDownDuringThisState = true;
			}
			if (mouseWasPressedDownDuringThisState && Input.GetMouseButtonUp(0)) {
				mouseWasPressedDownDuringThisState = false;
				wasTouchedSingle5 = true;
			}
			if ( wasTouchedSingle5 ) {
				EndOfShotHitCutScene();
			}
			break;
			
		case gLevelStateCutScene_FastAIScoreStuff:
			// The fast-AI variant takes only the target position, with no score type.
			bool wasTouchedSingle6 = cameraController.Show_CutScene_Score_FastAI(levelPropArranger.GetTargetPosition());
			if (Input.GetMouseButtonDown(0)) {
				mouseWasPressedDownDuringThisState = true;
			}
			if (mouseWasPressedDownDuringThisState && Input.GetMouseButtonUp(0)) {
				mouseWasPressedDownDuringThisState = false;
				wasTouchedSingle6 = true;
			}
			if ( wasTouchedSingle6 ) {
				EndOfShotHitCutScene();
			}
			break;
			
		// Steps: (1) update the HUD and show the round-over splash; (2) wait for a press; (3) run
		// the transition, whose action increments currentStep; (4) start the next round if one
		// remains. On the last round, step 4 only resets currentStep to 1 and hides/shows
		// splashes, so the state stays PostRound and step 1 runs again next frame.
		case gLevelStatePostRound: // Round over, show panel with gameState Text, show next round button
			if ( 1 == currentStep ) {
				new Message("updateHUD"); // now they can see the old score instead of having a jump cut
				new Message("showSplashScreen_RoundOver");
				currentStep++;
			} else if ( 2 == currentStep ) {
				// wait for tab
				if ( Input.GetMouseButtonDown(0) ) {
					currentStep++;
				}
			} else if ( 3 == currentStep ) {
				// cross fade
				HandleCameraTransistion(gcallMethod_CurrentStepPlusPlus);
			} else if ( 4 == currentStep ) {
				// reset round and give out the new targetPositions
				currentStep = 1;
				new Message("hideSplashScreen_RoundOver_RightAway");
				new Message("showSplashScreen_PreGame_RightAway");
				
				// For example, with 3 levels and currentRoundIndex 1, 2 < 3, so round index 2
				// starts; at index 2, 3 < 3 fails.
				if ( currentRoundIndex + 1 < listOfLevelNumbers.Count ) {
					// new round
					scoreKeeper.ReadyForNextRound();
					currentRoundIndex++;
					// Saved immediately so that quitting now resumes at the new round.
					PlayerPrefs.SetInt(gPrefsCurrentRoundIndex, currentRoundIndex);
					
					levelNumber = listOfLevelNumbers[currentRoundIndex];
					RunInitialSteps();
				}
			}
			break;
			
		// Both quit-choice states fold into the ordinary game-over sequence on the next frame.
		case gLevelStatePostGame_ChoseAdventureQuit:
			levelState = gLevelStatePostGame;
			break;
			
		case gLevelStateChoseAdventureQuitGame:
			levelState = gLevelStatePostGame;
			break;
			
		// Step 1 runs once to hide the HUD and show the game-over splash. Step 2 then runs every
		// frame with no exit here, updating fireworks only when a single player won and that
		// player is human.
		case gLevelStatePostGame: // Game over, show panel with gameState Text, show play again button
			if ( 1 == currentStep ) {
				// don't update the HUD here, we using the players updated scores so we can use them to figure out who won
				
				new Message("fadeOutCrossHairs");
				new Message("hideHUD_FadeDown");
				new Message("showSplashScreen_GameOver");
				currentStep++;
			} else if ( 2 == currentStep ) {
				if( scoreKeeper.DidOnePlayerWin() && scoreKeeper.GetWinningPlayerType() == gPlayerTypeIsHuman ) {
					gui_SplashScreens.UpdateFireworks();
				}
			}
			break;
			
		case gLevelStateAIPlayerModelIsMoving:
			WatchAIShoot();
			break;
		// Uses realtimeSinceStartup, so the 0.5 s retry delay ignores Time.timeScale. Afterwards
		// WatchAIShoot asks the AI for a shot again.
		case gLevelStateWaitingOnAINotShooting:
			if ( Time.realtimeSinceStartup >= timeToEndStep ) {
				levelState = gLevelStateAIPlayerModelIsMoving;
			}
			break;
			
		// Steps: (1) show the splash with the new player's skin and start a 2 s timer; (2) wait
		// for a press, or, except for human-to-AI, for the timer; (3) hide the splash; (4) idle
		// until an outside state change. A release during steps 1–2 jumps straight to 3. For
		// example, step 1 at Time.time 10 sets the target to 12.
		case gLevelStateCutScene_WaitingOnAIToSwitchToHuman:
		case gLevelStateCutScene_WaitingOnHumanToSwitchToAI:
		case gLevelStateCutScene_WaitingOnFastAIToSwitchToHuman:
			if ( currentStep < 3 ) {
				if ( Input.GetMouseButtonUp(0) ) {
					currentStep = 3;
					PutCorrectSkinOnPlayerModel();
				}
			}
			if ( 1 == currentStep ) {
				new Message("fadeOutCrossHairs");
				PutCorrectSkinOnPlayerModel();
				new Message("showSplashScreen_BeforePlayerShoots");
				autoSwitchToNextPlayer_Target = Time.time + autoSwitchToNextPlayer_Delay;
				currentStep++;
			} else if ( 2 == currentStep ) {
				if ( gLevelStateCutScene_WaitingOnHumanToSwitchToAI == levelState ) {
					if ( Input.GetMouseButtonDown(0) ) {
						currentStep++;
					}
				} else {
					if ( Input.GetMouseButtonDown(0) || Time.time >= autoSwitchToNextPlayer_Target ) {
						currentStep++;
					}
				}
			} else if ( 3 == currentStep ) {
				new Message("hideSmallPlayerOnSplashScreen");
				new Message("hideSplashScreen_BeforePlayerShoots");
				currentStep++;
			}
			break;
			
		// Called again each frame until the transition finishes and the Switch* method changes
		// levelState.
		case gLevelStateCutScene_WaitingOnHumanToShoot:
			HandleCameraTransistion(gcallMethod_SwitchToHumanPlayer);
			break;
		case gLevelStateCutScene_WaitingOnAIToShoot:
			HandleCameraTransistion(gcallMethod_SwitchToAIPlayer);
			break;
		case gLevelStateCutScene_WaitingOnFastAIToShoot:
			SwitchToFastAIPlayer();
			break;
		// The finale-open pref is written every frame of this state for the adventure player's
		// persistent ID. Step 1 transitions, step 2 hides the props and plays the finale sequence
		// for player 0, and step 3 waits for a press to load the main menu.
		case gLevelStateSwitchToOtherPlayer_BlankScreenBeforeAdventureFinale:
			int playerMasterIndex = scoreKeeper.GetAdventurePlayerMasterListIndex();
			// The player's persistent ID is stored under "playerPersistentID" plus the master-list
			// index. With no such key, GetInt returns 0.
			int playerPersistentIDForThisIndex = PlayerPrefs.GetInt( "playerPersistentID" + playerMasterIndex );
			PlayerPrefs.SetInt("prefsAdventureFinaleOpen_"+playerPersistentIDForThisIndex, 1);
			if ( 1 == currentStep ) {
				
				HandleCameraTransistion(gcallMethod_CurrentStepPlusPlus);
				
			} else if ( 2 == currentStep ) {
				scoreKeeper.SetCurrentPlayerIndexTo0();
				PutCorrectSkinOnPlayerModel();
				levelPropArranger.SetEverythingToNotActiveAndDefaultLayouts();
				
				finalePanel.IsVisible = true;
				finalePlayerName.Text = scoreKeeper.GetPlayerName(0);
				
				// Note: Be sure the panels with the scripts are not active
				finalePanelGameObject.SetActive(false);
				sequenceFinale.Play();
				
				currentStep++;
			} else if ( 3 == currentStep ) {
				// wait for input
				if ( Input.GetMouseButtonDown(0) ) {
					new Message("messageShowLoadingScreen");
					sequenceFinale.Stop();
					// Unsubscribes before the scene load, so this object stops receiving
					// broadcasts.
					new Message("removeYourselfFromTheBroadcast");
					Application.LoadLevel("MainMenu");
				}
			}
			break;
		}
	}
	
	public void ClearFinalePlayerStreamParticleSystem() {
		finaleParticleSystemFromPlayer.Clear();
	}
	
	/// <summary>
	/// Two-call protocol. The first call asks CameraCrossFade to capture the screen, starts the
	/// per-frame crossfade and returns false. The next call resets the flag and returns true, so
	/// the transition's action runs one call after the capture was requested.
	/// </summary>
	bool StartCrossFadingCamera() {
		if( false == grabbedScreenShotYet ) {
			cameraCrossFade.grabScreenCapture = true;
			isCameraCrossFading = true;
			grabbedScreenShotYet = true;
			return false;
		} else {
			grabbedScreenShotYet = false;
			return true;
		}
	}
	
	bool StartFadeToWhiteCamera() {
		if ( false == fadeUpComplete ) {
			cameraCrossFade.grabScreenCapture = true;
			isCameraCrossFading = true;
			grabbedScreenShotYet = true;
			return false;
		} else {
			grabbedScreenShotYet = false;
			return true;
		}
	}
	
	public void SetLevelMaster( LevelMaster passed ) {
		lm = passed;
	}
	
	/// <summary>
	/// Reuses every arrow, puts the first-person rig back at (0, 3, -10) and lays out the props.
	/// When the adventure finale pref is set, it uses the finale level and archery targets instead
	/// of the round's level.
	/// </summary>
	public void ResetRules_Round() {
		lm.ReuseAllArrows();
		
		go_FirstPerson.transform.position = new Vector3(0.0f, 3.0f, -10.0f);
		
		int levelBeaten = PlayerPrefs.GetInt("prefsAdventureShowFinaleNow", gNo);
		
		if ( gYes == levelBeaten ) {
			levelPropArranger.ArrangePropsForThisLevelNumber( gLevelNumberFinale, gTargetTypeArchery, 0 );
		} else {
			levelPropArranger.ArrangePropsForThisLevelNumber( levelNumber, targetType, 0 );
		}
	}
	
	void ResetRules_Level() {
		ResetRules_Round();
		
		// Start over at the beginning, just pretend this is the first time
		currentRoundIndex = 0;
		PlayerPrefs.SetInt(gPrefsCurrentRoundIndex, currentRoundIndex);
		levelNumber = listOfLevelNumbers[currentRoundIndex];
	}
	
	/// <summary>
	/// Each frame multiplies the crosshair alpha by 0.8 and snaps it to 0 once it drops below 0.1.
	/// From 1.0 that gives 0.8, 0.64, … 0.086 after 11 frames, and 0 on the 12th.
	/// </summary>
	void FadeOutCrossHairs () {
		tempColor = crossHair.GetComponent<MeshRenderer>().materials[0].color;
		if ( tempColor.a == 0.0f ) {
		} else if ( tempColor.a < 0.1f ) {
			crossHair.GetComponent<MeshRenderer>().materials[0].color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.0f);
		} else {
			crossHair.GetComponent<MeshRenderer>().materials[0].color = new Color(tempColor.r, tempColor.g, tempColor.b, tempColor.a * 0.8f);
		}
	}
	
	/// <summary>
	/// Always returns true. The fire pose is only entered from the aim pose.
	/// </summary>
	public bool fireProjectileRequested () {
		AnimatePlayerModel("fire");
		return true;
	}
	
	/// <summary>
	/// Every explicit state change restarts the sub-step counter. For a pause,
	/// SetLevelStateToPaused records the current state before levelState is overwritten with the
	/// same paused value.
	/// </summary>
	public void SetLevelState( int p ) {
		currentStep = 1;
		
		if ( gLevelStatePaused == p ) {
			SetLevelStateToPaused();
		}
		
		levelState = p;
	}
	
	/// <summary>
	/// Hides the small splash-screen model if the pause happens during a switch cut scene;
	/// SetLevelStateToNotPaused shows it again in the same states.
	/// </summary>
	public void SetLevelStateToPaused() {
		if ( gLevelStateCutScene_WaitingOnHumanToSwitchToAI == levelState || gLevelStateCutScene_WaitingOnAIToSwitchToHuman == levelState || gLevelStateCutScene_WaitingOnFastAIToSwitchToHuman == levelState ) {
			gui_SplashScreens.HideSmallPlayerModel();
		}
		
		levelStateBeforePause = levelState;
		levelState = gLevelStatePaused;
	}
	
	public void SetLevelStateToNotPaused() {
		levelState = levelStateBeforePause;
		
		if ( gLevelStateCutScene_WaitingOnHumanToSwitchToAI == levelState || gLevelStateCutScene_WaitingOnAIToSwitchToHuman == levelState || gLevelStateCutScene_WaitingOnFastAIToSwitchToHuman == levelState ) {
			gui_SplashScreens.ShowSmallPlayerModel();
		}
	}
	
	public int GetLevelState() {
		return levelState;
	}
	
	public int GetLevelStateBeforePause() {
		return levelStateBeforePause;
	}
	
	/// <summary>
	/// Unlike SwitchToAIPlayer, this leaves the first-person rig's position and rotation as they
	/// are. It always uses the fast-AI camera.
	/// </summary>
	void SwitchToFastAIPlayer() {
		AnimatePlayerModel("ready");
		
		allBarriers.SetActive(true);
		ResetTargetAndBarrierAnimationSpeedsToOriginal();
		scoreKeeper.DetermineAndSetCurrentPlayersNextIdealScore();
		RecycleExtraArrows();
	
		new Message("setBowToRelaxed");
		Vector3 vecTargetCenter = levelPropArranger.GetTargetPosition();
		cameraController.MoveCameraToWatchFastAIShoot( vecTargetCenter );
		levelState = gLevelStateAIPlayerModelIsMoving;
		new Message("showHUD_RightAway");
	}
	
	void SwitchToAIPlayer() {		
		AnimatePlayerModel("ready");
		
		allBarriers.SetActive(true);
		ResetTargetAndBarrierAnimationSpeedsToOriginal();
		scoreKeeper.DetermineAndSetCurrentPlayersNextIdealScore();
		RecycleExtraArrows();
		
		// The rig is reset because WatchAIShoot uses its position as the shooter's origin.
		go_FirstPerson.transform.rotation = Quaternion.identity;
		go_FirstPerson.transform.position = new Vector3( 0, 3, -10 );
		new Message("setBowToRelaxed");
		
		levelState = gLevelStateAIPlayerModelIsMoving;
		if ( fastAI ) {
			Vector3 vecTargetCenter = levelPropArranger.GetTargetPosition();
			cameraController.MoveCameraToWatchFastAIShoot( vecTargetCenter );
		} else {
			cameraController.MoveCameraToWatchSlowAIShoot(levelPropArranger.GetTargetPosition());
		}
		new Message("showHUD_RightAway");
	}
	
	void ResetTargetAndBarrierAnimationSpeedsToOriginal() {
		movingBarrier1.ResetAnimationSpeedToOriginal();
		movingBarrier2.ResetAnimationSpeedToOriginal();
		movingBarrier3.ResetAnimationSpeedToOriginal();
		movingBarrier4.ResetAnimationSpeedToOriginal();
		movingBarrier5.ResetAnimationSpeedToOriginal();
		movingTarget.ResetAnimationSpeedToOriginal();
	}
	
	/// <summary>
	/// Readies the human's turn. In adventure games, the power-up prefs can slow every moving
	/// barrier and the moving target via SlowAnimationSpeedToOneThird, or hide all barriers;
	/// otherwise barriers show at normal speed. It then resets the rig, switches to first person
	/// and sets PlayerIsHuman.
	/// </summary>
	void SwitchToHumanPlayer() {
		
		AnimatePlayerModel("ready");
		
		int isGameAdventure = PlayerPrefs.GetInt("isGameAdventure");
		if ( gYes == isGameAdventure ) {
			int prefsPowerUpSlowMotion = PlayerPrefs.GetInt(gPrefsPowerUpSlowMotion, gNo);
			if ( prefsPowerUpSlowMotion == gYes ) {
				movingBarrier1.SlowAnimationSpeedToOneThird();
				movingBarrier2.SlowAnimationSpeedToOneThird();
				movingBarrier3.SlowAnimationSpeedToOneThird();
				movingBarrier4.SlowAnimationSpeedToOneThird();
				movingBarrier5.SlowAnimationSpeedToOneThird();
				movingTarget.SlowAnimationSpeedToOneThird();
			} else {
				ResetTargetAndBarrierAnimationSpeedsToOriginal();
			}
			
			int prefsPowerUpRemoveBarriers = PlayerPrefs.GetInt(gPrefsPowerUpRemoveBarriers, gNo);
			if ( prefsPowerUpRemoveBarriers == gYes ) {
				allBarriers.SetActive(false);
			} else {
				allBarriers.SetActive(true);
			}
		} else {
			allBarriers.SetActive(true);
			ResetTargetAndBarrierAnimationSpeedsToOriginal();
		}
		
		cameraController.SetFirstTimeToTrue();
		scoreKeeper.DetermineAndSetCurrentPlayersNextIdealScore();
		RecycleExtraArrows();
		
		go_FirstPerson.transform.rotation = Quaternion.identity;
		go_FirstPerson.transform.position = new Vector3( 0, 3, -10 );
		new Message("setBowToRelaxed");
		
		cameraController.MoveCameraToFirstPersonView();
		levelState = gLevelStatePlayerIsHuman;
		new Message("messageShowDrawBowButtons");
		new Message("showHUD_RightAway");
	}
	
	/// <summary>
	/// Animator transitions on "playerAnimState": ready moves 0 or 5 to 1, aim moves 1 or 3 to 2,
	/// fire moves 2 to 3, and still always sets 5. Other requests are ignored, so per-frame calls
	/// cannot skip a pose.
	/// </summary>
	void AnimatePlayerModel( string newState ) {
		int playerAnimationState = playerModelAnimator.GetInteger("playerAnimState");
		switch (newState) {
		case "ready":
			if ( playerAnimationState == 0 || playerAnimationState == 5 ) {
				playerModelAnimator.SetInteger("playerAnimState", 1);
			}
			break;
		case "aim":
			if ( playerAnimationState == 1 || playerAnimationState == 3 ) {
				playerModelAnimator.SetInteger("playerAnimState", 2);
			}
			break;
		case "fire":
			if ( playerAnimationState == 2 ) {
				playerModelAnimator.SetInteger("playerAnimState", 3);
			}
			break;
		case "still":
			playerModelAnimator.SetInteger("playerAnimState", 5);
			break;
		}
	}
	
	/// <summary>
	/// Face numbers 1–9 and outfit numbers 1–8 choose textures; any other number falls back to
	/// face01 or outfit01. The same textures go on both the full-size model and the small
	/// splash-screen model.
	/// </summary>
	void PutCorrectSkinOnPlayerModel() {
		int curPlayerIndex = scoreKeeper.GetCurrentPlayerIndex();
		int faceNumber = scoreKeeper.GetFaceNumberForPlayer( curPlayerIndex );
		int outFitNumber = scoreKeeper.GetOutfitNumberForPlayer( curPlayerIndex );
		
		Texture faceTexture = face01;
		switch( faceNumber ) {
		case 1:
			faceTexture = face01;
			break;
		case 2:
			faceTexture = face02;
			break;
		case 3:
			faceTexture = face03;
			break;
		case 4:
			faceTexture = face04;
			break;
		case 5:
			faceTexture = face05;
			break;
		case 6:
			faceTexture = face06;
			break;
		case 7:
			faceTexture = face07;
			break;
		case 8:
			faceTexture = face08;
			break;
		case 9:
			faceTexture = face09;
			break;
		}
		
		Texture outfitTexture = outfit01;
		switch( outFitNumber ) {
		case 1:
			outfitTexture = outfit01;
			break;
		case 2:
			outfitTexture = outfit02;
			break;
		case 3:
			outfitTexture = outfit03;
			break;
		case 4:
			outfitTexture = outfit04;
			break;
		case 5:
			outfitTexture = outfit05;
			break;
		case 6:
			outfitTexture = outfit06;
			break;
		case 7:
			outfitTexture = outfit07;
			break;
		case 8:
			outfitTexture = outfit08;
			break;
		}
		
		playerModel_Head.renderer.materials[0].SetTexture("_MainTex", faceTexture);
		playerModel_Body.renderer.materials[0].SetTexture("_MainTex", outfitTexture);
		
		smallPlayerModel_Head.renderer.materials[0].SetTexture("_MainTex", faceTexture);
		smallPlayerModel_Body.renderer.materials[0].SetTexture("_MainTex", outfitTexture);
	}
	
	/// <summary>
	/// Arrows are returned to the pool only at the start of a player's turn, so arrows from earlier
	/// shots in the same turn stay visible.
	/// </summary>
	void RecycleExtraArrows() {
		if ( scoreKeeper.GetIsThisTheFirstShotOfThePlayersTurn() ) {
			lm.ReuseAllArrows();
		}
	}
	
	/// <summary>
	/// Runs every frame of the AI turn. It holds the aim pose until the draw duration has passed,
	/// then asks the AI for a shot. If the AI fires, it launches the arrow; if not, it waits 0.5 s
	/// of real time and tries again.
	/// </summary>
	void WatchAIShoot() {
		AnimatePlayerModel("aim");
		if ( false == isAIBowFullyDrawn ) {
			float curTime = Time.time;
			// The timer starts on the first frame only. For example, at Time.time 5 with a 1.5 s
			// draw, it returns every frame until time reaches 6.5.
			if ( 0.0f == timeAIBowWillBeFullyDrawn ) {
				if ( fastAI ) {
					timeAIBowWillBeFullyDrawn = curTime + lm.Get_DrawBow_Duration( LevelMaster.fastAI );
				} else {
					timeAIBowWillBeFullyDrawn = curTime + lm.Get_DrawBow_Duration( LevelMaster.ai );
				}
			}
			
			if ( curTime < timeAIBowWillBeFullyDrawn ) {
				return;
			} else {
				isAIBowFullyDrawn = true;
				timeAIBowWillBeFullyDrawn = 0.0f;
			}
		}
		
		float fireStrengthMax = arrowBotControls.GetFireStrengthMax();
		GameObject currentTarget = levelPropArranger.GetCurrentTarget();
		ArcheryTarget currentTargetAT = currentTarget.GetComponent<ArcheryTarget>();
		float currentTargetRadius = currentTarget.GetComponent<ArcheryTarget>().targetRadius;
		int pType = scoreKeeper.GetCurrentPlayerType();
		Vector3 targetVelocity = currentTarget.GetComponent<ArcheryTarget>().GetVelocity();
		Vector3 targetAcceleration = currentTarget.GetComponent<ArcheryTarget>().GetAcceleration();
		Vector3 iPlayerPos = go_FirstPerson.transform.position;
		Vector3 iTargetPosition = currentTarget.transform.position;
		Vector3 iTargetCenter = currentTarget.GetComponent<ArcheryTarget>().targetCenter;
		int curPlayerIndex = scoreKeeper.GetCurrentPlayerIndex();
		int roundScore = scoreKeeper.GetRoundScoreForPlayer(currentRoundIndex, curPlayerIndex);
		int idealScoreBase = scoreKeeper.GetNextIdealScore_BaseForPlayer(curPlayerIndex);
		int idealScoreModi = scoreKeeper.GetNextIdealScore_ModifierForPlayer(curPlayerIndex);
		
		Description_Shot description_Shot = ai_Archery_Darts.GetNextShot(iPlayerPos, iTargetPosition, iTargetCenter, targetType, gameType, fireStrengthMax, gGravityRegular, levelPropArranger.GetWindSpeed(), pType, roundScore, idealScoreBase, idealScoreModi, currentTargetRadius, targetVelocity, targetAcceleration, currentTargetAT);
		
		if (description_Shot.fire) {
			// A throwaway object turns the AI's rotation into a forward vector. At full strength
			// that gives the launch force, and the object is destroyed in the same frame.
			GameObject tempRotationGO = new GameObject();
			
			tempRotationGO.transform.position = go_FirstPerson.transform.position;
			tempRotationGO.transform.rotation = description_Shot.playerRotation;
			Vector3 tempForce = tempRotationGO.transform.forward * fireStrengthMax;
			
			// The AI's target location is added to the shooter position before it is handed to
			// LevelMaster.
			lm.FireProjectile(gProjectileTypeARROW, tempForce, tempRotationGO.transform.position, tempRotationGO.transform.rotation, Projectile.smartType_Dumb, description_Shot.targetLocation + go_FirstPerson.transform.position, description_Shot.predictedAgeAtImpact, fireStrengthMax);
			GameObject.Destroy(tempRotationGO);
			
			levelState = gLevelStateArrowInFlight;
			// Clearing the flag makes the next AI shot wait through a fresh draw time.
			isAIBowFullyDrawn = false;
		} else {
			timeToEndStep = Time.realtimeSinceStartup + delayToWaitForAClearShot;
			levelState = gLevelStateWaitingOnAINotShooting;
		}
	}
	
	/// <summary>
	/// Called every frame until it finishes. A crossfade runs the action on the second call. A
	/// colour fade starts on the first call, waits for FadeInCoverComplete, then runs the action
	/// and fades back in. "None" runs the action at once. Any other value does nothing.
	/// </summary>
	void HandleCameraTransistion( int methodName ) {
		if ( gCameraTransition_CrossFade == cameraTransistionToUse ) {
			readyToDrawModifiedCamera = StartCrossFadingCamera();
			
			if ( readyToDrawModifiedCamera ) {
				CallPassedMethodName( methodName );
			}
		} else if ( gCameraTransition_FadeToWhite == cameraTransistionToUse ) {
			if( noFadeYetStarted ) {
				noFadeYetStarted = false;
				cameraController.FadeToWhite();
			} else if ( fadeInCoverIsNowComplete ) {
				fadeInCoverIsNowComplete = false;
				CallPassedMethodName( methodName );
				cameraController.FadeFromWhite();
				noFadeYetStarted = true;
			}
		} else if ( gCameraTransition_FadeToBlack == cameraTransistionToUse ) {
			if( noFadeYetStarted ) {
				noFadeYetStarted = false;
				cameraController.FadeToBlack();
			} else if ( fadeInCoverIsNowComplete ) {
				fadeInCoverIsNowComplete = false;
				CallPassedMethodName( methodName );
				cameraController.FadeFromBlack();
				noFadeYetStarted = true;
			}
		} else if ( gCameraTransition_FadeToTan == cameraTransistionToUse ) {
			if( noFadeYetStarted ) {
				noFadeYetStarted = false;
				cameraController.FadeToTan();
			} else if ( fadeInCoverIsNowComplete ) {
				fadeInCoverIsNowComplete = false;
				CallPassedMethodName( methodName );
				cameraController.FadeFromTan();
				noFadeYetStarted = true;
			}
		} else if ( gCameraTransition_NoneAtAll == cameraTransistionToUse ) {
			CallPassedMethodName( methodName );
		}
	}
	
	/// <summary>
	/// Maps the transition's action code to work. gcallMethod_CurrentStepPlusPlus only bumps
	/// currentStep, which moves the PostRound and finale step sequences to their next step.
	/// </summary>
	void CallPassedMethodName( int methodName ) {
		
		if ( gcallMethod_SwitchToHumanPlayer == methodName ) {
			SwitchToHumanPlayer();
		} else if ( gcallMethod_SwitchToAIPlayer == methodName ) {
			SwitchToAIPlayer();
		} else if ( gcallMethod_CurrentStepPlusPlus == methodName ) {
			currentStep++;
		}
	}
	
	/// <summary>
	/// Callback for the end of the covering fade. The next HandleCameraTransistion call runs the
	/// pending action.
	/// </summary>
	public void FadeInCoverComplete() {
		fadeInCoverIsNowComplete = true;
	}
	
	void UpdateCutSceneCameraRotation_LookAtTarget() {
		Quaternion rot;
		rot = Quaternion.LookRotation( cam_LookAtTarget.position - go_Camera_Main.transform.position );
		go_Camera_Main.transform.rotation = Quaternion.Lerp( go_Camera_Main.transform.rotation, rot, Time.deltaTime * 3.0f );
	}
	
	/// <summary>
	/// Returns to the plain aiming state; AnimatePlayerModel is not called here.
	/// </summary>
	public void OnRelease_Aim() {
		levelState = gLevelStatePlayerIsHuman;
	}
	
	/// <summary>
	/// Records the shot score, then recomputes the player's next ideal score, which the AI uses.
	/// </summary>
	public void ArrowHitATarget( int passedScore ) {
		scoreKeeper.SetNewShotScore(passedScore);
		scoreKeeper.DetermineAndSetCurrentPlayersNextIdealScore();
	}
	
	/// <summary>
	/// An arrow that expires in the air counts as a miss at the target's position, so the miss cut
	/// scene frames the target.
	/// </summary>
	public void ArrowDiedInAir_New() {
		Vector3 currentTargetPosition = levelPropArranger.GetTargetPosition();
		ArrowHitANonTarget(currentTargetPosition);
	}
	
	/// <summary>
	/// Set by every miss path and cleared when the x-out cut scene is dismissed. nonTargetHitPoint
	/// keeps the last miss point.
	/// </summary>
	bool hitANonTarget = false;
	Vector3 nonTargetHitPoint = Vector3.zero;
	public void ArrowHitANonTarget( Vector3 contactPoint ) {
		hitANonTarget = true;
		scoreKeeper.SetNewShotScore(0);
		
		nonTargetHitPoint = contactPoint;
	}
	
	Transform specialTargetTransform;
	/// <summary>
	/// Stops the cut-scene camera from following, then scores the hit as a zero-point miss at the
	/// contact point.
	/// </summary>
	public void ArrowHitASpecialTarget( GameObject projectileGO, Vector3 contactPoint, string targetName, Transform targetTransform ) {
		specialTargetTransform = targetTransform;
		cameraController.SetFollowTransformWithCutSceneCamera(false);
		ArrowHitANonTarget( contactPoint );
	}
	
	/// <summary>
	/// Shared end of every score cut scene. It resets the camera's first-time flag, refreshes the
	/// HUD and tells the score keeper to move on.
	/// </summary>
	void EndOfShotHitCutScene() {
		cameraController.SetFirstTimeToTrue();
		new Message("updateHUD");
		scoreKeeper.ReadyForNextShot();
	}
	
	/// <summary>
	/// Real-time deadline for the AI's retry after declining to shoot, set to realtimeSinceStartup
	/// plus delayToWaitForAClearShot.
	/// </summary>
	float timeToEndStep;
	float delayToWaitForAClearShot = 0.5f;
}
