/*
 * Runs one archery level: at startup it rebuilds the players, the level list and the ScoreKeeper
 * from PlayerPrefs, or deserializes the saved players and ScoreKeeper after a mid-game quit. It
 * then hands the ScoreKeeper to the GUI, the arrow bot and the level rules, and drives the level
 * rules every frame from Update. FireProjectile launches a pooled arrow from cache_Arrows; the
 * arrow later reports back through ReportProjectileHit, ReportProjectileHitANonTarget or
 * ReportProjectileDiedInAir, which play pooled positional sounds and pass the outcome to the level
 * rules. Target colliders arrive by broadcast message and are tested against flight segments in
 * CheckLineAndAllTargetsIntersect, whose collider index ReportProjectileHit later looks up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;


public class LevelMaster : MonoBehaviour
{

	/// <summary>
	/// Replaced wholesale in RunInitialSteps, either by a fresh ScoreKeeper or by one deserialized
	/// from prefs, so any reference other objects hold must be handed out again after every run.
	/// </summary>
	[SerializeField]
	ScoreKeeper									scoreKeeper;
	
	public ArcheryTarget						stillTarget;
	public ArcheryTarget						movingTarget;
	private PrefUtilities						prefUtilities;
	/// <summary>
	/// Fetched from levelRulesGO in RunInitialSteps and used for pausing, firing and hit reporting;
	/// it stays null until the first run, which OnApplicationFocus relies on.
	/// </summary>
	private LevelRules_ThreeArrows_Targets		levelRules;
	
	public GameObject							arrowCamera;
	private ArrowBotControls					arrowBotControls;
	
	/// <summary>
	/// Gate for Update: only true once RunInitialSteps has finished, and cleared before a restart
	/// so the level rules are not driven while they are being rebuilt.
	/// </summary>
	private bool								updateLevelRules;
	
	/// <summary>
	/// Assigned through the inspector and used for saving state, initial values, level state
	/// changes and the per-frame update, separately from levelRules.
	/// </summary>
	public LevelRules_ThreeArrows_Targets lr;
	
	/// <summary>
	/// Stored as 1 or 0 in RunInitialSteps from SystemInfo and written to prefs under the
	/// isControlAvailable keys.
	/// </summary>
	int available_Gyroscope;
	int available_Accelerometer;
	
	Message 									tempMessage;
	
	float										musicVolumeLevel;
	float										effectsVolumeLevel;
	
	public GameObject							finaleCam1;
	public GameObject							finaleCam2;
	
	public Camera								mainCamera;
	
	/// <summary>
	/// Labels for the control schemes; filled in RunInitialSteps, the three-entry version adding
	/// "Look Around" to the two shared ones.
	/// </summary>
	private string[]							controlTypes_2 = new string[2];
	private string[]							controlTypes_3 = new string[3];
	
	int											gameType;
	int											targetType;
	
	/// <summary>
	/// Updated by UpdatedWind broadcasts and copied into each arrow at launch unless the adventure
	/// remove-wind powerup is on.
	/// </summary>
	Vector3										wind_Vector3;										// Wind vector3 that applies to all projectiles
	
	public GameObject							levelRulesGO;										// The LevelRules game object that is placed in the level. Must assign through the inspector.
	
	/// <summary>
	/// Divisor for the effects volume setting, so a setting of 5 plays clips at 5 / 10 = 0.5
	/// volume.
	/// </summary>
	private float								maxVolumeLevel = 10f;
	public GameObject							arrowPrefab;										// Arrow prefab that is instantiated whenever an arrow is created. Must assign through inspector.
			
	/// <summary>
	/// A cached arrow carries the tag "ready" when it may be reused and "inFlight" once
	/// GetFromCache_Arrow hands it out.
	/// </summary>
	public  List<GameObject>					all_Projectiles = new List<GameObject>();			// List of spawned projectiles that are currently in the world
	public List<GameObject>						cache_Arrows = new List<GameObject>();				// List of all arrows ever spawned, set to null on new game
	public List<GameObject>						cache_3DText = new List<GameObject>();				// List of all 3D text messages ever spawned, set to null on new game
	public List<GameObject>						cache_AudioSources = new List<GameObject>();		// List of all dynamic audio sources ever spawned, set to null on new game
	
	public GameObject							prefab_Text_HitScore;								// 3D text gameobject prefab that is instantiated at arrow hits. Must assign through inspector.
	
	public GameObject							arrowInFlight;
	
	/// <summary>
	/// Player type codes; Get_DrawBow_Duration switches on the same values 0, 1 and 2.
	/// </summary>
	public static int human = 0;
	public static int ai = 1;
	public static int fastAI = 2;
	
	/// <summary>
	/// 1 when the isGameAdventure pref is 1; enables the powerup checks in FireProjectile and
	/// decides which quit state SaveGameDataToResumeLater records.
	/// </summary>
	int											isGameAdventure;
	
	/// <summary>
	/// Where the next round-robin search of cache_Arrows begins; it is the index of the last arrow
	/// handed out, or Count after a new arrow is appended.
	/// </summary>
	int											currentCacheIndex_Arrows = 0;						// Keeps track of the current cache index for arrows
	
	/// <summary>
	/// Copied only into arrows created after the value is set, since GetFromCache_Arrow assigns it
	/// only on instantiation.
	/// </summary>
	private int									numSecondsBeforeReuse_Projectile = 5;				// How many seconds after an arrow comes to rest before it can be reused
	
	public GameObject							prefab_AudioSource;									// Audio source prefab gameobject
	int											currentCacheIndex_AudioSources = 0;					// Keep track of the current cache index for the AudioSource gameobjects
	
	Color										tempColor;
	
	public CameraController						cameraController;
	
	/// <summary>
	/// Maps each clip field's name as a string to its clip, so callers can pick a variant by
	/// appending a random number to the name.
	/// </summary>
	System.Collections.Hashtable                audioClips = new System.Collections.Hashtable();
	public AudioClip							audioClip_ArrowHitTarget1;
	public AudioClip							audioClip_ArrowHitTarget2;
	public AudioClip							audioClip_ArrowHitTarget3;
	public AudioClip							audioClip_ArrowHitTarget4;
	
	public AudioClip							audioClip_ArrowHitSpring1;
	public AudioClip							audioClip_ArrowHitSpring2;
	
	public AudioClip							audioClip_ArrowHitStone1;
	public AudioClip							audioClip_ArrowHitStone2;
	
	public AudioClip							audioClip_ArrowHitWood1;
	public AudioClip							audioClip_ArrowHitWood2;
	public AudioClip							audioClip_ArrowHitWood3;
	
	public AudioClip							audioClip_ArrowHitGround1;
	public AudioClip							audioClip_ArrowHitGround2;
	
	public AudioClip							audioClip_ArrowHitFlesh1;
	
	public AudioClip							audioClip_ArrowHitWater1;
	
	public AudioClip							audioClip_ArrowRelease1;
	public AudioClip							audioClip_ArrowRelease2;
	public AudioClip							audioClip_ArrowRelease3;
	public AudioClip							audioClip_ArrowRelease4;
	
	public AudioClip							audioClip_ArrowWhiz1;
	public AudioClip							audioClip_ArrowWhiz2;
	
	public AudioClip							audioClip_BowCreak1;
	public AudioClip							audioClip_BowCreak2;
	public AudioClip							audioClip_BowCreak3;
	public AudioClip							audioClip_BowCreak4;
	
	public AudioClip							audioClip_TargetCreak1;
	public AudioClip							audioClip_TargetCreak2;
	public AudioClip							audioClip_TargetCreak3;
	
	public AudioSource							audioSource_FirstPerson;
	public AudioSource							audioSource_EffectsAlwaysWithTheOnlyCamera;
	
	/// <summary>
	/// Mirrors Time.timeScale: true while the time scale is 0; the Escape handler and the pauseGame
	/// message both read it.
	/// </summary>
	public bool									isPaused;
	
	/// <summary>
	/// -1 means the finale pref has not been read yet; Update reads it once and it is not reset by
	/// a restart, so the check runs only once per component lifetime.
	/// </summary>
	int											shouldWeShowTheFinaleNow = -1;
	
	/// <summary>
	/// Shared serializer state; RunInitialSteps replaces memoryStream with a stream over the
	/// decoded bytes each time it resurrects a player or the ScoreKeeper.
	/// </summary>
	MemoryStream								memoryStream = new MemoryStream ();
	BinaryFormatter								binaryFormatter = new BinaryFormatter();
	
	
	void Start()
	{
		// Subscription is required before RunInitialSteps because that run itself broadcasts
		// messages and this component must receive its own and others' replies.
		Message.Broadcast += new System.Action<Message>(OnBroadcast);	// Subscribe to messages that get broadcasted
		
		RunInitialSteps();
	}
	
	
	public void OnApplicationQuit()
	{	
		// Records the current players and ScoreKeeper so the next RunInitialSteps can resume the
		// game.
		SaveGameDataToResumeLater();
	}
	
	public void OnApplicationPause(bool isPausing)
	{
	}
	
	public void OnApplicationFocus(bool obtainingFocus)
	{
		// If the level rules are null it means the level is loading and not up and running yet
		// We need to just get out of here
		if(levelRules == null)
		{
			return;
		}
		
		if(obtainingFocus)
		{
			// The game just obtained focus so we need to set everything to active
			isPaused = false;
			// Setting the time scale to 1 restarts physics and time-driven updates that the
			// loss-of-focus branch froze at 0.
			Time.timeScale = 1;
			levelRules.SetLevelStateToNotPaused();
			
		}
		else
		{		
			// The game just lost focus so we need to set everything to inactive
			isPaused = true;
			Time.timeScale = 0;
			// The bow is relaxed before pausing so a draw in progress is not left held while time
			// is frozen.
			arrowBotControls.SetToRelaxed();
			levelRules.SetLevelStateToPaused();
			
		}
	}
	
	
	void SaveGameDataToResumeLater()
	{
		// The player count is stored first because RunInitialSteps reads it back to know how many
		// serializedPlayer_ keys to deserialize.
		PlayerPrefs.SetInt ( "oqNumberOfPlayers", scoreKeeper.GetNumberOfPlayers() );
		
		// Save the level rules data
		lr.SaveYourStateToThePrefs();
		
		// Determine if we are in adventure mode or not and adjust state accordingly
		if(isGameAdventure == 1)
		{
			// Either gameplay state makes the next RunInitialSteps take the resume branch;
			// RunInitialSteps resets it to the main menu state once it has used it.
			PlayerPrefs.SetInt ( "prefsStateOnQuit", Types.soqPlayingAdventureGame );		// Quit while in adventure mode
		}
		else
		{
			PlayerPrefs.SetInt ( "prefsStateOnQuit", Types.soqPlayingCustomGame );		// Quit while in versus mode
		}
		
		
		
		MemoryStream memoryStreams;
		string serializedStringData = string.Empty;
		
		// Save all the players
		int i;
		Player tempPlayer;
		int numPlayers = scoreKeeper.GetNumberOfPlayers();
		// Each player is serialized with BinaryFormatter, which requires the Player type to be
		// serializable, then stored as Base64 under serializedPlayer_0, serializedPlayer_1 and so
		// on; null players are skipped and write no key.
		for(i = 0; i < numPlayers; i++)
		{
			tempPlayer = scoreKeeper.GetPlayerAtIndex (i);
			if(tempPlayer != null)
			{
				memoryStreams = new MemoryStream();
				binaryFormatter.Serialize(memoryStreams, tempPlayer);
				serializedStringData = Convert.ToBase64String(memoryStreams.GetBuffer());
				
				// Set on prefs
				PlayerPrefs.SetString ( "serializedPlayer_" + i.ToString(), serializedStringData );
			}
		}
		
		// Save the scorekeeper
		memoryStreams = new MemoryStream();
		// The whole ScoreKeeper object graph is serialized the same way under a single key.
		binaryFormatter.Serialize(memoryStreams, scoreKeeper);
		serializedStringData = Convert.ToBase64String(memoryStreams.GetBuffer());
		PlayerPrefs.SetString ( "serializedScoreKeeper", serializedStringData );
		
		// Persist it to the prefs so it can be resurrected when you come back
		PlayerPrefs.Save ();
	}
	
	
	public void RunInitialSteps()
	{
		// Set the gravity
		Physics.gravity = new Vector3(0,-9.8f,0);
		
		
		finaleCam1.SetActive (false);
		finaleCam2.SetActive (false);
		
		// Get and cache the level rules off the game object this component is attached to
		levelRules = levelRulesGO.GetComponent< LevelRules_ThreeArrows_Targets >();
		// The level rules receive this component before anything else so they can call back into
		// it during their own setup.
		levelRules.SetLevelMaster( this );
		
		// Create the PrefUtilities class
		prefUtilities = new PrefUtilities();
		
		// Determine whether we are in adventure mode or mot
		isGameAdventure = PlayerPrefs.GetInt ( "isGameAdventure" );
		
		
		// Get and cache the ArrowBotControls
		arrowBotControls = arrowCamera.GetComponent< ArrowBotControls >();
		
		// Add all the audioClips to the hashtable
		AddAllAudioClipsToHashTable();
		
		
		
		controlTypes_2[0] = "Touch";
		controlTypes_2[1] = "Tilt";
		
		controlTypes_3[0] = "Touch";
		controlTypes_3[1] = "Tilt";
		controlTypes_3[2] = "Look Around";
		
		
		// Stored as 1 or 0 so other scenes can read control availability from prefs.
		if ( SystemInfo.supportsGyroscope )
		{
			available_Gyroscope = 1;
		}
		else
		{
			available_Gyroscope = 0;
		}
		
		if ( SystemInfo.supportsAccelerometer )
		{
			available_Accelerometer = 1;
		}
		else
		{
			available_Accelerometer = 0;
		}
		
		PlayerPrefs.SetInt ( "isControlAvailable_Gyroscope", available_Gyroscope );
		PlayerPrefs.SetInt ( "isControlAvailable_Accelerometer", available_Accelerometer );
		
		
		// A star rating type of 1 starts the star bar empty; any other value starts it full.
		int starType = PlayerPrefs.GetInt ( "starRatingType" );
		if(starType == 1)
		{
			// It is worth 5 points per round, start off with 0%
			PlayerPrefs.SetFloat ( "starBarFillAmount", 0.0f );
		}
		else
		{
			PlayerPrefs.SetFloat ( "starBarFillAmount", 1.0f );
		}
		
		
		
		int numArrowsInRound = -1;
		
		List<Properties_Level> allLevelData = new List<Properties_Level> ();
		
		List<int> levelNumberList = new List<int> ();
		
		
		int i;
		
		// Get the properties for the chosen levels
		for(i = 0; i < PlayerPrefs.GetInt ("numberOfChosenLevels"); i++)
		{
			int curLevelNameBase = PlayerPrefs.GetInt ( "chosenLevelNameBase" + i );
			
			Properties_Level props_CL = new Properties_Level ();
			
			
			props_CL.levelNumber = curLevelNameBase;
			
			allLevelData.Add (props_CL);
			
			levelNumberList.Add (props_CL.levelNumber);
			
		}
		
		
		
		// Create the player list, this is where we check to make sure step 2 is completed. Player slots and such
		List<Player> all_Players = new List<Player> ();
		
		// Filled will be all of the space in the player select slots that were filled in step 2
		int numFilledPlayerSelectSlots = 0;
		
		// A missing slot count means the game was started without filled player slots, so startup
		// is stopped with an exception instead of building an empty game.
		if(PlayerPrefs.HasKey ( "numPlayersLoadedIntoPlayerSlots" ))
		{
			numFilledPlayerSelectSlots = PlayerPrefs.GetInt ( "numPlayersLoadedIntoPlayerSlots" );
		}
		else
		{
			throw new KeyNotFoundException("No players are loaded into the player slots and the game is trying to start");
		}
		
		
		List<int> playerMasterListIndex_InPlayerSlot = new List<int> ();
		
		for(i = 0; i < numFilledPlayerSelectSlots; i++)
		{
			playerMasterListIndex_InPlayerSlot.Add( PlayerPrefs.GetInt ("playerMasterListIndexInSlot" + i) );
		}
		
		// Run through the master list index. If it is less than 1000, it is a player
		// so patch the player to a id number otherwise, just set it to its ai ID number
		List<int> player_PersistantIDs = new List<int> ();
		for(i = 0; i < numFilledPlayerSelectSlots; i++)
		{
			int curMasterListIndex = playerMasterListIndex_InPlayerSlot[i];
			
			int idToUse = 0;
			// Master list indices below 1000 are human slots whose persistent ID is looked up in
			// prefs; 1000 or above is already the ID, for example index 1002 stays ID 1002.
			if(curMasterListIndex < 1000)
			{
				idToUse = PlayerPrefs.GetInt ("playerPersistentID" + curMasterListIndex);
			}
			else
			{
				idToUse = curMasterListIndex;
			}
			
			player_PersistantIDs.Add ( idToUse );
		}
		
		List<int> unique_PlayerType = new List<int>();
		List<string> unique_PlayerNames = new List<string> ();
		List<int> unique_PlayerFace = new List<int> ();
		List<int> unique_PlayerOutfit = new List<int> ();
		
		// Add all the players
		for(i = 0; i < numFilledPlayerSelectSlots; i++)
		{
			// Players
			int curPlayerID = player_PersistantIDs[i];
			
			
			// IDs above 1100 load name, face, outfit and type from per-ID prefs, such as
			// playerName1105 for ID 1105; any other ID is an AI whose type is the ID minus 1000,
			// so 1002 gives type 2, the fastAI code.
			if(curPlayerID > 1100)
			{
				unique_PlayerNames.Add ( PlayerPrefs.GetString ("playerName" + curPlayerID) );
				unique_PlayerFace.Add ( PlayerPrefs.GetInt ("playerFace" + curPlayerID) );
				unique_PlayerOutfit.Add ( PlayerPrefs.GetInt ("playerOutfit" + curPlayerID) );
				unique_PlayerType.Add ( PlayerPrefs.GetInt ("playerType" + curPlayerID) );
			}
			else
			{
				unique_PlayerType.Add ( (curPlayerID - 1000) );
				// The AI lookup tables are indexed by the full ID, not by the type.
				unique_PlayerNames.Add ( Types.aiNames[curPlayerID] );
				unique_PlayerFace.Add ( Types.aiFaces[curPlayerID] );
				unique_PlayerOutfit.Add ( Types.aiOutfits[curPlayerID] );
				
			}
		}
		
		
		// Create the players
		for(i = 0; i < unique_PlayerType.Count; i++)
		{
			Player tempPlayer = new Player();
			
			tempPlayer.PassInInitialValues(
				unique_PlayerType[i],
				unique_PlayerNames[i],
				unique_PlayerFace[i],
				unique_PlayerOutfit[i],
				playerMasterListIndex_InPlayerSlot[i],
				player_PersistantIDs[i],
				levelNumberList.Count
				);
			
			all_Players.Add (tempPlayer);
		}
		
		
		gameType = PlayerPrefs.GetInt ( "gameType" );
		targetType = PlayerPrefs.GetInt ( "targetType" );
		
		
		
		// Get the num arrow and num rounds
		int numArrowsPerTurn = PlayerPrefs.GetInt ( "numArrowsPerTurn" );
		int numRounds = PlayerPrefs.GetInt ( "numTurns" );
		
		
		// If numRounds == -1, it means we are in the AroundTheWorld mode where they play until they lose so just set it to numArrowsInRound to -1
		if(numRounds == Types.numberOfTurns_unlimited)
		{
			PlayerPrefs.SetInt ( "prefsNumArrowsPerRound", Types.numberOfArrowsPerRoundUnlimited );
		}
		else
		{
			numArrowsInRound = numArrowsPerTurn * numRounds;
			
			PlayerPrefs.SetInt ( "prefsNumArrowsPerRound", numArrowsInRound );
		}
		
		
		// Determine how the game state was when it ended, and if it was in a gameplay state,
		// Then we are going to resurrect the players and scorekeeper and everyone from the quit state
		int stateOnQuit = PlayerPrefs.GetInt ( "prefsStateOnQuit", Types.soqMainMenu );
		
		
		if(stateOnQuit == Types.soqPlayingCustomGame	||	stateOnQuit == Types.soqPlayingAdventureGame)
		{
			new Message ( "messageShowLoadingScreen" );
			
			
			// Resurrect the players
			
			string resurrectSerializedString = string.Empty;
			
			Player loadedInPlayer;
			int numberOfPlayers = PlayerPrefs.GetInt ( "oqNumberOfPlayers", 0 );
			// Saved players overwrite the freshly built ones by index, so the saved player count
			// must not exceed the number of filled slots or the assignment throws.
			for(i = 0; i < numberOfPlayers; i++)
			{
				resurrectSerializedString = PlayerPrefs.GetString ( "serializedPlayer_" + i.ToString (), string.Empty );
				if(!string.IsNullOrEmpty(resurrectSerializedString))
				{
					memoryStream = new MemoryStream(System.Convert.FromBase64String(resurrectSerializedString));
					loadedInPlayer = (Player)binaryFormatter.Deserialize(memoryStream);
					
					all_Players[i] = loadedInPlayer;
				}
			}
			
			
			// Resurrect the score keeper
			
			resurrectSerializedString = PlayerPrefs.GetString ( "serializedScoreKeeper", string.Empty );
			if(!string.IsNullOrEmpty(resurrectSerializedString))
			{
				memoryStream = new MemoryStream(System.Convert.FromBase64String(resurrectSerializedString));
				// If the ScoreKeeper key is empty, this branch keeps the inspector-assigned
				// scoreKeeper and continues with it.
				scoreKeeper = (ScoreKeeper)binaryFormatter.Deserialize(memoryStream);
				
			}
			
			
			// Pass in initial values and kick it into gear
			scoreKeeper.PassInInitialValuesWhenResumeFromQuit(levelNumberList, all_Players);
			
		}
		else
		{
			// Set the prefs round index to 0
			PlayerPrefs.SetInt ( "prefsCurrentRoundIndex", 0 );
			
			// Create the scorekeeper
			scoreKeeper = new ScoreKeeper();
			scoreKeeper.PassInInitialValues ( levelNumberList, all_Players );
		}
		
		
		// Runs after either branch, so the targets are attached to whichever ScoreKeeper survived.
		scoreKeeper.SetStillAndMovingTargets ( stillTarget, movingTarget );
		
		
		// Game type 1 is the AroundTheWorld mode
		if(gameType != Types.game_AroundTheWorld)
		{
			scoreKeeper.HideHighlightsOnTargetsUsedForAroundTheWorld();
		}
		
		
		// Pass over the scorekeeper to the GUI components
		GameObject go_DF = GameObject.Find ( "_DFGUI_Scripts" );
		go_DF.GetComponent< GUI_SplashScreens >().SetScoreKeeper(scoreKeeper);
		go_DF.GetComponent< GUI_HUD >().SetScoreKeeper(scoreKeeper);
		
		
		// Pass over the score keeper to the arrow bot
		go_DF = GameObject.Find ( "ArrowBot" );
		go_DF.GetComponent< ArrowBotControls >().SetScoreKeeper(scoreKeeper);
		
		
		// Put initial values into the level rules
		// Num arrows, rounds, etc
		lr.SetScoreKeeper (scoreKeeper);
		// The level rules get the ScoreKeeper and level list before choosing between their resume
		// and fresh setup, which both depend on them.
		lr.PassInInitialValues (levelNumberList);
		
		if(stateOnQuit == Types.soqPlayingCustomGame	||	stateOnQuit == Types.soqPlayingAdventureGame)
		{
			lr.RunInitialStepsFromResumingQuitGame();
		}
		else
		{
			// Run the initial steps like reset, etc
			lr.RunInitialSteps();
		}
		
		new Message ( "messageChangedMusicVolume" );
		
		
		// Get the effects volume and write it back to the prefs
		effectsVolumeLevel = PlayerPrefs.GetInt ( "prefsEffectsVolume", 5 );
		// Writing the value back makes sure the key exists, defaulting to 5, for other readers.
		PlayerPrefs.SetInt ( "prefsEffectsVolume", (int)effectsVolumeLevel );
		
		
		// Consumes the resume state so that a crash or a reload without a new save starts a fresh
		// game next time.
		PlayerPrefs.SetInt ( "prefsStateOnQuit", Types.soqMainMenu );
		
		Time.timeScale = 1;
		
		// Only now may Update start driving the level rules.
		updateLevelRules = true;
	}
	
	
	
	void Update()
	{
		// On Android the back button reports as Escape; one press pauses, and a second press while
		// paused shows the quit confirmation.
		if ( Input.GetKeyUp(KeyCode.Escape) ) 
		{ 
			Debug.Log ("Android back button pressed");
			
			// Pause the game
			
			// Since the game is NOT paused, pause it
			if(!isPaused)
			{
				new Message ( "pauseGame" );
			}
			else
			{
				// The game is already paused, so take them back to the main menu automatically, they don't need to see "Are you sure you want to quit"
				// because it returns to the same place as pressing resume
				new Message ( "messageShowPauseMenuAndAreYouSureYouWantToQuitScreen" );
			}
		}
		
		
		if(updateLevelRules)
		{	
			// Read once after startup; a pref of 1 means an adventure finale was earned but not
			// shown before quitting, so the main camera is disabled and the finale is requested.
			if(shouldWeShowTheFinaleNow == -1)
			{
				// See if we need to show the finale
				shouldWeShowTheFinaleNow = PlayerPrefs.GetInt ( "prefsAdventureShowFinaleNow", 0 );
				if(shouldWeShowTheFinaleNow == 1)
				{
					// Just show the finale, we won and quit out before seeing, show it now
					mainCamera.enabled = false;
					new Message ( "messageShowFinale" );
					
				}
			}
		
			// The level rules are updated from here instead of their own Update, which ties their
			// frame work to the updateLevelRules gate.
			lr.OnControlledUpdate();
		}
	}
	
	
	public int GetLevelNumber()
	{
		return scoreKeeper.GetLevelNumber();
	}
	

	
	/// <summary>
	/// Lets the level rules decide when the arrow bot's per-frame logic runs.
	/// </summary>
	public void UpdateArrowBotControls()
	{
		arrowBotControls.OnControlledUpdate();
	}
	
	
	/// <summary>
	/// Handles every broadcast; typed messages carry wind and target collider data, and plain text
	/// messages go to HandleTextMessage.
	/// </summary>
	void OnBroadcast( Message message )
	{
		switch(message.type)
		{		
			case Message.MessageType.Text:
				HandleTextMessage(message);
			break;
			
			case Message.MessageType.UpdatedWind:
				wind_Vector3 = ((Message_UpdatedWind)message).windVector3;
			break;
			
			case Message.MessageType.AddColliderToListOfTargets:
				BoxCollider bcToAdd = ((Message_AddColliderToListOfTargets)message).boxCollider;
				// Colliders are kept in arrival order, and that order gives the indices
				// CheckLineAndAllTargetsIntersect returns and ReportProjectileHit looks up.
				allTargetColliders.Add ( bcToAdd );
			break;
		}					
	}
	
	void HandleTextMessage( Message message )
	{
		switch(message.text)
		{
			case "removeYourselfFromTheBroadcast":
				// A new delegate instance still removes the subscription because delegates compare
				// equal by target and method.
				Message.Broadcast -= new System.Action<Message>(OnBroadcast);		// Unsubscribe to messages that get broadcasted
			break;
			
			case "restartGame":
				// Stopping the per-frame update first keeps Update from driving the level rules
				// while RunInitialSteps rebuilds them.
				updateLevelRules = false;
				RunInitialSteps ();
			break;
			
			case "continueOnAdventureFromAWin":
				
				// Get the adventure mode status, all we need is the level name base, player name isn't needed
				int adventure_LevelNameBase = PlayerPrefs.GetInt ( "chosenLevelNameBase" + 0 );
				
				updateLevelRules = false;
				
				// First get the player master list index in the slot
				int playerMasterListIndex = PlayerPrefs.GetInt ( "playerMasterListIndexInSlot" + 0 );
				
				PlayerPrefs.SetInt ( "prefsAdventureCurrentLevel", (adventure_LevelNameBase + 1) );
				
				// Copies the adventure prefs for the next level into the regular prefs that
				// RunInitialSteps reads, so it must run before the restart below.
				prefUtilities.TransferPrefsFromAdventureLevelToRegularPrefs ( 
					(adventure_LevelNameBase + 1),
					playerMasterListIndex
					);
				
				RunInitialSteps ();
				
			break;
			
			
			case "messageShowFinale":
				lr.SetLevelState ( 35 );		// Level end finale state
			break;
			
			
			case "pauseGame":
				// Guarded so a repeated pause message does not call the pause steps on the bow and
				// level rules twice.
				if(!isPaused)
				{
					isPaused = true;
					Time.timeScale = 0;
					arrowBotControls.SetToRelaxed();
					levelRules.SetLevelStateToPaused();
				}
			break;
			
			
			case "unpauseGame":
				// Unpausing is not guarded and always resets the time scale and level state.
				isPaused = false;
				Time.timeScale = 1;
				levelRules.SetLevelStateToNotPaused();
			break;
			
			case "messageChangedEffectsVolume":
				effectsVolumeLevel = PlayerPrefs.GetInt ( "prefsEffectsVolume", 5 );
			break;
			
			case "removeAllCollidersFromListOfTargets":
				// Emptied so the next level's targets can register fresh; indices from before the
				// clear no longer refer to the right colliders.
				allTargetColliders.Clear ();
			break;
		}
		
	}
	
	
	
	public void Set_NumSecondsBeforeReuse_Projectile( int passedNum )
	{
		// Takes effect only for arrows instantiated afterwards, not for arrows already in
		// cache_Arrows.
		numSecondsBeforeReuse_Projectile = passedNum;
	}
	
	
	
	
	// This forces all arrows to be able to be reused immediately 
	public void ReuseAllArrows()
	{
		int i;
		
		// Every cached arrow is handed to its Projectile, whether or not it is currently active.
		for(i = 0; i < cache_Arrows.Count; i++)
		{
			GameObject arrowCheck = cache_Arrows[i];
			
			arrowCheck.GetComponent< Projectile >().ReuseThisProjectile();
		}
	}
	

	
	
	/// <summary>
	/// Counts cached arrows active in the hierarchy; an empty cache returns 0.
	/// </summary>
	public int GetNumArrowsVisible()
	{
		int retCount = 0;
		
		int cacheCount = cache_Arrows.Count;
		
		if(cacheCount == 0)
		{
			retCount = 0;
		}
		else
		{
			foreach(GameObject go_Arrow in cache_Arrows)
			{
				if(go_Arrow.activeInHierarchy)
				{
					retCount = retCount + 1;
				}
			}
		}
		
		return retCount;
	}

	
	public float Get_DrawBow_Duration( int playerType )
	{	
		// Maps the human, ai and fastAI codes to the arrow bot's draw durations; any other code
		// falls back to 1 second.
		switch(playerType)
		{
			case 0:
				return arrowBotControls.bowDraw_Duration_Human;
			
			case 1:
				return arrowBotControls.bowDraw_Duration_AI;
			
			case 2:
				return arrowBotControls.bowDraw_Duration_FastAI;
			
			
			default:
				return 1.0f;
		}
	}
	
	
	// Final code for firing a projectile
	public void FireProjectile( int projectileType, Vector3 force, Vector3 startingPos, Quaternion startingRot, int smartType, Vector3 p_target, float predictedAgeAtImpact, float p_fireStrengthMax )
	{		
		// The level rules decide whether a shot is allowed; if they refuse, no arrow is taken from
		// the pool and no sound or message is sent.
		if(levelRules.fireProjectileRequested())
		{
			audioSource_FirstPerson.Stop();
			
			GameObject fab = GetFromCache_Arrow(startingPos, startingRot);
			
			//		Fire it off
			fab.transform.localScale = Vector3.one;
			
			// VelocityChange applies the force directly as a velocity, ignoring the arrow's mass.
			fab.GetComponent< Rigidbody >().AddForce ( force, ForceMode.VelocityChange );
			
			
			
			// If it is adventure mode, check for powerups
			if(isGameAdventure == 1 && scoreKeeper.GetIsCurrentPlayerHuman() == true)
			{
				int powerup_RemoveGravityInt = PlayerPrefs.GetInt ( "prefsPowerUpRemoveGravity", 0 );
				int powerup_RemoveWindInt = PlayerPrefs.GetInt ( "prefsPowerUpRemoveWind", 0 );
				
				
				// GetFromCache_Arrow just turned gravity on, so this has to come after it to
				// switch gravity off for the shot.
				if(powerup_RemoveGravityInt == 1)
				{
					fab.GetComponent< Rigidbody >().useGravity = false;
				}
				
				if(powerup_RemoveWindInt == 0)
				{
					fab.GetComponent< Projectile >().Set_Wind_Vector3 ( wind_Vector3 );
				}
				else
				{
					fab.GetComponent< Projectile >().Set_Wind_Vector3 ( Vector3.zero );
				}
			}
			else
			{
				fab.GetComponent< Projectile >().Set_Wind_Vector3 ( wind_Vector3 );
			}
			
			
			fab.GetComponent< Projectile >().Set_Smart ( smartType, p_target, predictedAgeAtImpact, p_fireStrengthMax );
			
			arrowInFlight = fab;
			
			audioSource_EffectsAlwaysWithTheOnlyCamera.Stop();
			
			if(effectsVolumeLevel > 0)
			{
				// Random.Range with integers excludes the upper bound, so (1,5) picks one of the
				// four release clips; a volume setting of 0 skips the sound.
				audioSource_EffectsAlwaysWithTheOnlyCamera.PlayOneShot ( (AudioClip)audioClips[("audioClip_ArrowRelease" + UnityEngine.Random.Range (1,5))], (effectsVolumeLevel / maxVolumeLevel) );
			}
			
			// Broadcast after the arrow is configured so listeners see it already in flight.
			new Message ( "arrowFired" );
		}
		
		
	}
	
	
	public Vector3 GetArrowInFlight_Position()
	{
		// Returns the origin when no arrow has been fired yet.
		if(arrowInFlight != null)
		{
			return arrowInFlight.transform.position;
		}
		else
		{
			return new Vector3(0.0f, 0.0f, 0.0f);
		}
	}
	
	
	/// <summary>
	/// Hands out an arrow positioned and enabled for flight, reusing a "ready" cached arrow when
	/// one exists and instantiating a new one otherwise.
	/// </summary>
	GameObject GetFromCache_Arrow ( Vector3 startingPos, Quaternion startingRot )
	{
		int i;
		
		// First try the cache starting at the currentCacheIndex, this should start us off in the general area where a ready one should be to find
		
		for(i = currentCacheIndex_Arrows; i < cache_Arrows.Count; i++)
		{
			GameObject arrowCheck = cache_Arrows[i];
			
			if(arrowCheck.tag == "ready")
			{
				arrowCheck.transform.position = startingPos;
				arrowCheck.transform.rotation = startingRot;
				
				// A reused arrow may have been left kinematic, without gravity or with its
				// collider off after landing, so all of these are switched back on.
				arrowCheck.rigidbody.isKinematic = false;
				arrowCheck.rigidbody.useGravity = true;

				arrowCheck.GetComponent< BoxCollider >().enabled = true;
				arrowCheck.GetComponent< Projectile >().enabled = true;
				
				arrowCheck.SetActive (true);
				// Retagging stops this arrow from being handed out again until it is tagged
				// "ready".
				arrowCheck.tag = "inFlight";
				
				currentCacheIndex_Arrows = i;
				
				return arrowCheck;
			}
		}
		
		// If we made it here, we need to start the loop over at the beginning and go until we get to the current cache index
		for(i = 0; i < currentCacheIndex_Arrows; i++)
		{
			GameObject arrowCheck = cache_Arrows[i];
			
			if(arrowCheck.tag == "ready")
			{
				arrowCheck.transform.position = startingPos;
				arrowCheck.transform.rotation = startingRot;
				
				arrowCheck.rigidbody.isKinematic = false;
				arrowCheck.rigidbody.useGravity = true;

				arrowCheck.GetComponent< BoxCollider >().enabled = true;
				arrowCheck.GetComponent< Projectile >().enabled = true;
				
				arrowCheck.SetActive (true);
				arrowCheck.tag = "inFlight";
				
				currentCacheIndex_Arrows = i;
				
				return arrowCheck;
			}
		}
	
		// If we made it here, there are no ready arrows ready to be used, so we need to create a new one
		GameObject go_CreatedArrow = (GameObject)Instantiate (arrowPrefab, startingPos, startingRot);
		go_CreatedArrow.transform.position = startingPos;
		go_CreatedArrow.transform.rotation = startingRot;
		
		go_CreatedArrow.rigidbody.isKinematic = false;
		go_CreatedArrow.rigidbody.useGravity = true;
			
		go_CreatedArrow.GetComponent< BoxCollider >().enabled = true;
		go_CreatedArrow.GetComponent< Projectile >().enabled = true;
		
		go_CreatedArrow.GetComponent< Projectile >().numSecondsBeforeReuse = numSecondsBeforeReuse_Projectile;
		
		go_CreatedArrow.SetActive (true);
		go_CreatedArrow.tag = "inFlight";
		
		cache_Arrows.Add ( go_CreatedArrow );
		
		// Setting the index to Count makes the next search skip the first loop and scan the whole
		// cache from 0.
		currentCacheIndex_Arrows = cache_Arrows.Count;
		
		return go_CreatedArrow;
	}
	
	
	/// <summary>
	/// Returns a pooled sound emitter at the given point, treating any source that is not playing
	/// as free and instantiating a new one when all are busy.
	/// </summary>
	GameObject GetFromCache_AudioSource ( Vector3 startingPos )
	{
		int i;
		
		// First try the cache starting at the currentCacheIndex_AudioSources, this should start us off in the general area where a ready one should be to find
		
		for(i = currentCacheIndex_AudioSources; i < cache_AudioSources.Count; i++)
		{
			GameObject audioSourceCheck = cache_AudioSources[i];
			AudioSource as_Check = audioSourceCheck.GetComponent< AudioSource >();
			
			if(as_Check.isPlaying == false)
			{
				audioSourceCheck.transform.position = startingPos;
				audioSourceCheck.SetActive (true);
				
				currentCacheIndex_AudioSources = i;
				
				return audioSourceCheck;
			}
		}
		
		// If we made it here, we need to start the loop over at the beginning and go until we get to the current cache index
		for(i = 0; i < currentCacheIndex_AudioSources; i++)
		{
			GameObject audioSourceCheck = cache_AudioSources[i];
			AudioSource as_Check = audioSourceCheck.GetComponent< AudioSource >();
			
			if(as_Check.isPlaying == false)
			{
				audioSourceCheck.transform.position = startingPos;
				
				audioSourceCheck.SetActive (true);
				
				currentCacheIndex_AudioSources = i;
				
				return audioSourceCheck;
			}
		}
	
		// If we made it here, there are no free audio sources ready to be used, so we need to create a new one
		GameObject go_CreatedAudioSource = (GameObject)Instantiate (prefab_AudioSource, startingPos, Quaternion.identity);
		go_CreatedAudioSource.transform.position = startingPos;
		
		go_CreatedAudioSource.SetActive (true);
		
		cache_AudioSources.Add ( go_CreatedAudioSource );
		
		// As with arrows, the next search then scans the whole cache from 0.
		currentCacheIndex_AudioSources = cache_AudioSources.Count;
		
		return go_CreatedAudioSource;
	}
	

	
	
	/// <summary>
	/// colliderIndex is an index into allTargetColliders; the hit and creak sounds play from pooled
	/// sources at the intersection point, and the target's score is forwarded to the level rules.
	/// </summary>
	public void ReportProjectileHit ( 
		GameObject projectileGO,
		int colliderIndex,
		Vector3 intersectPoint,
		Vector3 velocityOnImpact
		)
	{
		new Message ( "arrowIsNoLongerInFlight" );
		
		Projectile proj = projectileGO.GetComponent< Projectile >();
		
		if(proj.projectileType == Projectile.projectileType_Arrow)
		{
			audioSource_EffectsAlwaysWithTheOnlyCamera.Stop();
			
			if(effectsVolumeLevel > 0)
			{	
				// Two sources are requested in a row; the first is already playing when the second
				// search runs, so the hit and the creak play on different sources.
				GameObject go_AudioSource = GetFromCache_AudioSource(intersectPoint);
				go_AudioSource.GetComponent< AudioSource >().PlayOneShot ( 
					(AudioClip)audioClips[("audioClip_ArrowHitTarget" + UnityEngine.Random.Range (1,5))], 
					(effectsVolumeLevel / maxVolumeLevel)
					);
				
				go_AudioSource = GetFromCache_AudioSource(intersectPoint);
				// (1,4) picks one of the three target creak clips.
				go_AudioSource.GetComponent< AudioSource >().PlayOneShot ( 
					(AudioClip)audioClips[("audioClip_TargetCreak" + UnityEngine.Random.Range (1,4))], 
					(effectsVolumeLevel / maxVolumeLevel)
					);
				
			}
			
			
			
			ArcheryTarget at = allTargetColliders[colliderIndex].GetComponent< ArcheryTarget >();
			
			if(at != null)
			{
				// Check to see if it was fired by a fast AI, if it was, send true over so the cut-scene camera is left alone
				bool hitByAFastAI = false;
				
				// Check to see if human (type 0) is the currently shooting player type
				if(scoreKeeper.GetCurrentPlayerType() != Types.human)
				{
					if(scoreKeeper.GetIsCurrentPlayerFastAI())
					{
						hitByAFastAI = true;
					}
				}
				
				// The target type is reapplied before each hit so scoring follows the current
				// setting.
				at.SetTargetType ( targetType );
				
				int hitScore = at.OnHit ( cameraController, projectileGO, intersectPoint, hitByAFastAI );
				levelRules.ArrowHitATarget ( hitScore );
			}

		}
	}
	
	/// <summary>
	/// Handles an arrow that ended without hitting anything: the cut-scene camera stops following
	/// it, the flight sound stops, and the level rules are told.
	/// </summary>
	public void ReportProjectileDiedInAir ( GameObject projectileGO )
	{
		new Message ( "arrowIsNoLongerInFlight" );
		
		cameraController.SetFollowTransformWithCutSceneCamera ( false );
		audioSource_EffectsAlwaysWithTheOnlyCamera.Stop();
		levelRules.ArrowDiedInAir_New ();
	}
	
	
	void AddAllAudioClipsToHashTable()
	{
		// Filled only once; restarts call this again and find the table already populated, which
		// avoids duplicate-key exceptions from Hashtable.Add.
		if(audioClips.Count == 0)
		{
			audioClips.Add ( "audioClip_ArrowHitStone1", audioClip_ArrowHitStone1 );
			audioClips.Add ( "audioClip_ArrowHitStone2", audioClip_ArrowHitStone2 );
			
			audioClips.Add ( "audioClip_ArrowHitWood1", audioClip_ArrowHitWood1 );
			audioClips.Add ( "audioClip_ArrowHitWood2", audioClip_ArrowHitWood2 );
			audioClips.Add ( "audioClip_ArrowHitWood3", audioClip_ArrowHitWood3 );
			
			audioClips.Add ( "audioClip_ArrowHitGround1", audioClip_ArrowHitGround1 );
			audioClips.Add ( "audioClip_ArrowHitGround2", audioClip_ArrowHitGround2 );
			
			audioClips.Add ( "audioClip_ArrowHitFlesh1", audioClip_ArrowHitFlesh1 );
			
			audioClips.Add ( "audioClip_ArrowHitWater1", audioClip_ArrowHitWater1 );
			
			audioClips.Add ( "audioClip_ArrowHitTarget1", audioClip_ArrowHitTarget1 );
			audioClips.Add ( "audioClip_ArrowHitTarget2", audioClip_ArrowHitTarget2 );
			audioClips.Add ( "audioClip_ArrowHitTarget3", audioClip_ArrowHitTarget3 );
			audioClips.Add ( "audioClip_ArrowHitTarget4", audioClip_ArrowHitTarget4 );
			
			audioClips.Add ( "audioClip_ArrowHitSpring1", audioClip_ArrowHitSpring1 );
			audioClips.Add ( "audioClip_ArrowHitSpring2", audioClip_ArrowHitSpring2 );
			
			audioClips.Add ( "audioClip_ArrowRelease1", audioClip_ArrowRelease1 );
			audioClips.Add ( "audioClip_ArrowRelease2", audioClip_ArrowRelease2 );
			audioClips.Add ( "audioClip_ArrowRelease3", audioClip_ArrowRelease3 );
			audioClips.Add ( "audioClip_ArrowRelease4", audioClip_ArrowRelease4 );
			
			audioClips.Add ( "audioClip_ArrowWhiz1", audioClip_ArrowWhiz1 );
			audioClips.Add ( "audioClip_ArrowWhiz2", audioClip_ArrowWhiz2 );
			
			audioClips.Add ( "audioClip_BowCreak1", audioClip_BowCreak1 );
			audioClips.Add ( "audioClip_BowCreak2", audioClip_BowCreak2 );
			audioClips.Add ( "audioClip_BowCreak3", audioClip_BowCreak3 );
			audioClips.Add ( "audioClip_BowCreak4", audioClip_BowCreak4 );
			
			audioClips.Add ( "audioClip_TargetCreak1", audioClip_TargetCreak1 );
			audioClips.Add ( "audioClip_TargetCreak2", audioClip_TargetCreak2 );
			audioClips.Add ( "audioClip_TargetCreak3", audioClip_TargetCreak3 );
		}
	}
	
	
	/// <summary>
	/// Colliders of the scoring targets, registered by broadcast; the list order fixes the indices
	/// used by the hit methods.
	/// </summary>
	public List<Collider>						allTargetColliders = new List<Collider>();
	
	/// <summary>
	/// Plays a material sound chosen by the object's tag, then sends special targets to the level
	/// rules and treats everything else as a miss.
	/// </summary>
	public void ReportProjectileHitANonTarget (
		GameObject projectileGO,
		Vector3 contactPoint,
		string targetName,
		Transform targetTransform,
		string targetTag
		)
	{
		new Message ( "arrowIsNoLongerInFlight" );
		
		audioSource_FirstPerson.Stop();
		if(effectsVolumeLevel > 0)
		{
			switch(targetTag)
			{
				case "playsSoundOnHit_Wood":
					GameObject go_AudioSource = GetFromCache_AudioSource(contactPoint);
					// Upper bounds match the clip counts: three wood clips, two ground and stone,
					// and one flesh and water clip, so (1,2) always picks clip 1.
					go_AudioSource.GetComponent< AudioSource >().PlayOneShot ( 
						(AudioClip)audioClips["audioClip_ArrowHitWood" + UnityEngine.Random.Range (1,4)],
						(effectsVolumeLevel / maxVolumeLevel)
						);
				break;
				
				
				case "playsSoundOnHit_Ground":
					go_AudioSource = GetFromCache_AudioSource(contactPoint);
					go_AudioSource.GetComponent< AudioSource >().PlayOneShot ( 
						(AudioClip)audioClips["audioClip_ArrowHitGround"  + UnityEngine.Random.Range (1,3)],
						(effectsVolumeLevel / maxVolumeLevel)
						);
				break;
				
				
				case "playsSoundOnHit_Stone":
					go_AudioSource = GetFromCache_AudioSource(contactPoint);
					go_AudioSource.GetComponent< AudioSource >().PlayOneShot ( 
						(AudioClip)audioClips["audioClip_ArrowHitStone"+ UnityEngine.Random.Range (1,3)],
						(effectsVolumeLevel / maxVolumeLevel)
						);
				break;
				
				
				case "playsSoundOnHit_Flesh":
					go_AudioSource = GetFromCache_AudioSource(contactPoint);
					go_AudioSource.GetComponent< AudioSource >().PlayOneShot ( 
						(AudioClip)audioClips["audioClip_ArrowHitFlesh"+ UnityEngine.Random.Range (1,2)],
						(effectsVolumeLevel / maxVolumeLevel)
						);
				break;
				
				
				case "playsSoundOnHit_Water":
					go_AudioSource = GetFromCache_AudioSource(contactPoint);
					go_AudioSource.GetComponent< AudioSource >().PlayOneShot ( 
						(AudioClip)audioClips["audioClip_ArrowHitWater"+ UnityEngine.Random.Range (1,2)],
						(effectsVolumeLevel / maxVolumeLevel)
						);
				break;
				
				
				case "playsSoundOnHit_Target":
					go_AudioSource = GetFromCache_AudioSource(contactPoint);
					go_AudioSource.GetComponent< AudioSource >().PlayOneShot ( 
						(AudioClip)audioClips["audioClip_ArrowHitTarget"+ UnityEngine.Random.Range (1,5)],
						(effectsVolumeLevel / maxVolumeLevel)
						);
				break;
				
				
				case "playsSoundOnHit_BoardSwing":
					
					// A swinging board gets both a wood hit and a target creak, on separate pooled
					// sources.
					go_AudioSource = GetFromCache_AudioSource(contactPoint);
					go_AudioSource.GetComponent< AudioSource >().PlayOneShot ( 
						(AudioClip)audioClips["audioClip_ArrowHitWood"+ UnityEngine.Random.Range (1,4)],
						(effectsVolumeLevel / maxVolumeLevel)
						);
					
					go_AudioSource = GetFromCache_AudioSource(contactPoint);
					go_AudioSource.GetComponent< AudioSource >().PlayOneShot ( 
						(AudioClip)audioClips["audioClip_TargetCreak" + UnityEngine.Random.Range (1,4)], 
						(effectsVolumeLevel / maxVolumeLevel)
						);
					
				break;
			}
		}
		
		
		// Check for a special target
		switch(targetName)
		{
			case "birds_fly_outoftree1":
				levelRules.ArrowHitASpecialTarget ( projectileGO, contactPoint, targetName, targetTransform );
			break;
			
			case "special_flag":
				levelRules.ArrowHitASpecialTarget ( projectileGO, contactPoint, targetName, targetTransform );
			break;
			
			default:
			
				if(targetName.Contains ("sheep"))
				{
					// Sheep are ruining my game experience and causing the camera to not follow the arrow
					// Just set the following of transform to stop when an arrow hits a sheep
					cameraController.SetTransformToParentCutSceneCameraTo ( targetTransform );
					cameraController.SetFollowTransformWithCutSceneCamera ( true );

					scoreKeeper.HitASheep ();
				}
				else
				{
					cameraController.SetFollowTransformWithCutSceneCamera ( false );
				}
			
				levelRules.ArrowHitANonTarget ( contactPoint );
			break;
		}
	}
	
	
	/// <summary>
	/// Tests the segment from firstPoint to secondPoint against each target collider's axis-aligned
	/// bounds and returns the nearest hit's distance and collider index.
	/// </summary>
	public void CheckLineAndAllTargetsIntersect(
		Vector3 firstPoint, 
		Vector3 secondPoint,
		out bool hitOccured,
		out float distanceToHit,
		out int colliderHitIndex
		)
	{
		
		// Defaults for a miss: index 0 and distance -1.
		colliderHitIndex = 0;
		distanceToHit = -1;
		
		int i;
		
		float distance_Between_First_And_SecondPoint = Vector3.Distance ( firstPoint, secondPoint );
		
		// Create the list of possible hit inidces
		List<float> hitDistances = new List<float> ();
		List<int> possibleHitIndices = new List<int> ();
		
		// Ray normalizes its direction, so IntersectRay distances are in world units and can be
		// compared with the segment length.
		Ray ray = new Ray ( firstPoint, (secondPoint - firstPoint) );
		
		for(i = 0; i < allTargetColliders.Count; i++)
		{
			Collider c = allTargetColliders[i];
			
			c.bounds.IntersectRay (ray, out distanceToHit);
			
			// Only hits strictly in front of firstPoint and no farther than secondPoint count; for
			// a segment of length 10, a hit at 12 is ignored.
			if(distanceToHit > 0 && distanceToHit <= distance_Between_First_And_SecondPoint)
			{
				hitDistances.Add (distanceToHit);
				possibleHitIndices.Add (i);
			}
			
			// Reset so a value left by this collider's test is not carried into the next
			// iteration.
			distanceToHit = -1;
		}
		
		// Determine if anything was hit on this section of the segment
		int closestDistanceIndex = 0;
		float closestDistance = 0;
		if(hitDistances.Count > 0)
		{
			hitOccured = true;
			
			
			// With hits at distances 7 and 4 from colliders 2 and 5, the scan below picks 4 and
			// reports collider 5.
			if(hitDistances.Count == 1)
			{
				closestDistanceIndex = 0;
			}
			else
			{
				// Determine which is the closest
				closestDistance = hitDistances[0];
				for(i = 1; i < hitDistances.Count; i++)
				{
					if(hitDistances[i] < closestDistance)
					{
						closestDistance = hitDistances[i];
						
						closestDistanceIndex = i;
					}
				}
			}
			
			
			// Determine which was the closest and write it to the out variables
			distanceToHit = hitDistances[closestDistanceIndex];
			colliderHitIndex = possibleHitIndices[closestDistanceIndex];
		}
		else
		{
			hitOccured = false;
		}
	}
	
	
	
	public void SetLevelState( int passedState )
	{
		// Passes the state straight to the level rules fetched at startup.
		levelRules.SetLevelState ( passedState );
	}
	
	
	/// <summary>
	/// Plays one of the four bow creak clips on the first-person source, cutting off whatever it
	/// was playing.
	/// </summary>
	public void StartingToDrawBow()
	{
		audioSource_FirstPerson.Stop();
		
		if(effectsVolumeLevel > 0)
		{
			audioSource_FirstPerson.PlayOneShot ( (AudioClip)audioClips[("audioClip_BowCreak" + UnityEngine.Random.Range (1,5))], (effectsVolumeLevel / maxVolumeLevel) );
		}
	}
	

}
