/*
 * Gathers the game's shared constants and fixed tables in one static class, with no logic of its
 * own. Most groups are integer codes: targets, game types, dart rings, cricket states, control,
 * score, zoom, bow and camera-transition states, and purchase items. Strings name PlayerPrefs
 * keys, statistics counters, Unity tags and messages passed between components. The AI
 * dictionaries, colours, key arrays and AchievementInfo objects are built by static field
 * initializers, which run top to bottom before any static field is first used. The arrays at the
 * end are assembled from the constants and fields above them, so their contents and order follow
 * those declarations.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Members are either consts, which are fixed at compile time in every place that uses them, or
/// static fields, which are read at run time and set once by their initializers. Being a static
/// class, it can't be instantiated, so every member is reached as Types.name.
/// </summary>
public static class Types {
    // DO NOT CHANGE THE ORDER OF THESE!!! OR OTHER BAD THINGS WILL HAPPEN!
    // Types of things
    public const int target_Archery = 0;
    public const int target_Darts = 1;   // Mmmm, DARTS!

    // Game Types
    public const int game_HighestScore = 0;
    public const int game_AroundTheWorld = 1;
    public const int game_301 = 2;
    public const int game_Cricket = 3;
    public const int game_Baseball = 4;
    public const int game_Golf = 5;
    public const int game_Mulligan = 6;
    public const int game_TicTacToe = 7;

    // Player Types
    public const int highest = 999;
    public const int human = 0;

    /// <summary>
    /// Two separate constants hold 50 for the adventure level count, this one and
    /// maxNumberOfAdventureLevels. Editing one leaves the other at 50. The adventure achievements
    /// near the end name levels 10 to 50 in their text, so they don't follow a change to either.
    /// </summary>
    public const int totalNumberOfAdventureLevels = 50;

    /// <summary>
    /// none shares the value -1 with numberOfTurns_unlimited and numberOfArrowsPerRoundUnlimited. A
    /// test against none is therefore also true for an unlimited count, and code that must tell
    /// them apart can't do it by value.
    /// </summary>
    public const int none = -1;

    /// <summary>
    /// Dart ring codes run 0 to 5 without gaps, from inner through doubleBull. They overlap the
    /// game type and score type numbers, but not the cricket codes, which start at 100 and 200.
    /// </summary>
    public const int darts_inner = 0;
    public const int darts_outer = 1;
    public const int darts_double = 2;
    public const int darts_triple = 3;
    public const int darts_bull = 4;
    public const int darts_doubleBull = 5;

    /// <summary>
    /// Cricket marking states sit in the 100s, so they can't be mistaken for ring codes 0 to 5. The
    /// three closed variants step by one, so suffix n maps to 101 plus n: closed0 is 101 and
    /// closed2 is 103, with cricket_closed following at 104.
    /// </summary>
    public const int cricket_openByMe = 100;
    public const int cricket_openByOpponent_closed0 = 101;
    public const int cricket_openByOpponent_closed1 = 102;
    public const int cricket_openByOpponent_closed2 = 103;
    public const int cricket_closed = 104;

    /// <summary>
    /// Shooting choices use the 200s, apart from the marking states in the 100s, so a value alone
    /// shows its group: 202 is shootForScore and can't be a marking state.
    /// </summary>
    public const int cricket_shootForOpen = 200;
    public const int cricket_shootForClosed = 201;
    public const int cricket_shootForScore = 202;

    /// <summary>
    /// Both unlimited markers are negative. A plain count test such as greater than zero is false
    /// for -1, so an unlimited count needs its own comparison rather than being read as a count.
    /// </summary>
    public const int numberOfTurns_unlimited = -1;
    public const int numberOfArrowsPerRoundUnlimited = -1;

    public const int maxNumberOfAdventureLevels = 50;

    /// <summary>
    /// Stored as ints, these give a bow camera start of (0, 3, -10) in whole world units when put
    /// into a Vector3, whose float components accept ints implicitly. A fractional position would
    /// need the type changed to float.
    /// </summary>
    public const int camera_Bow_StartPosition_X = 0;
    public const int camera_Bow_StartPosition_Y = 3;
    public const int camera_Bow_StartPosition_Z = -10;

    // Control Types
    public const int controlType_Touch = 3;
    public const int controlType_Gyroscope = 1;
    public const int controlType_Accelerometer = 2;

    // Score Types
    public const int scoreType_Zero = 0;
    public const int scoreType_Bad = 1;
    public const int scoreType_Normal = 2;
    public const int scoreType_Good = 3;
    public const int scoreType_Great = 4;
    public const int scoreType_Excellent = 5;

    // Font Sizes
    public const int fontSize_Small = 40;
    public const int fontSize_Medium = 60;
    public const int fontSize_Large = 80;
    public const int fontSize_XLarge = 100;

    /// <summary>
    /// Text scales step evenly by 0.2 around Medium's 1.0, so multiplying by Medium leaves a size
    /// unchanged and Large is 1.0 plus 0.2.
    /// </summary>
    public const float textScale_Small = 0.8f;
    public const float textScale_Medium = 1.0f;
    public const float textScale_Large = 1.2f;
    public const float textScale_XLarge = 1.4f;

    // Player Tags
    public const string tag_playerSlotButton = "playerSlotButton";
    public const string tag_playerNameButton = "playerNameButton";
    public const string tag_deletePlayerSlotButton = "deletePlayerSlotButton";
    public const string tag_aiNameButton = "aiNameButton";

    // Zoom Types
    public const int zoomingIn = 1; 
    public const int zoomedAllTheWayIn = 2; 
    public const int zoomingOut = 3;
    public const int zoomedAllTheWayOut = 4;

    // Bow State Types
    public const int drawingBow = 1;
    public const int fullyDrawn = 2;
    public const int reloading = 3;
    public const int atRest = 4;

    // Camera Transition Types
    public const int cameraTransistionCrossFade = 0;
    public const int cameraTransistionFadeToWhite = 1;
    public const int cameraTransistionFadeToBlack = 2;
    public const int cameraTransistionFadeToTan = 3;
    public const int cameraTransistionJumpCut = 4;

    // PlayerPrefs Variables
    public const string prefsCurrentRoundIndex = "prefsCurrentRoundIndex";

    /// <summary>
    /// Here and in several keys below, the constant's name and its text differ: this name starts
    /// with prefs, its text does not. A search by constant name won't find the stored key text.
    /// </summary>
    public const string prefsCameraTransistionToUse = "cameraTransistionToUse";

    public const string prefsQualitySettingsChosen = "qualitySettingsChosen";
    public const string prefsMusicVolume = "prefsMusicVolume";
    public const string prefsEffectsVolume = "prefsEffectsVolume";

    public const string prefs_numberOfUniqueIdsCreated = "numberOfUniqueIdsCreated";

    /// <summary>
    /// The lastCustom_ keys further down mirror this set-up group, differing in their text only by
    /// the lastCustom_ prefix.
    /// </summary>
    public const string prefs_numberOfChosenLevels = "numberOfChosenLevels";
    public const string prefs_chosenLevelNameBase = "chosenLevelNameBase";
    public const string prefs_gameType = "gameType";
    public const string prefs_gameName = "gameName";
    public const string prefs_targetType = "targetType";
    public const string prefs_numArrowsPerTurn = "numArrowsPerTurn";
    /// <summary>
    /// Unlike its neighbours, this key keeps the prefs prefix in its text. It is a different key
    /// from numArrowsPerTurn, so the two hold separate values, and it has no lastCustom_ copy.
    /// </summary>
    public const string prefsNumArrowsPerRound = "prefsNumArrowsPerRound";
    public const string prefs_numTurns = "numTurns";
    public const string prefs_numPlayersLoadedIntoPlayerSlots = "numPlayersLoadedIntoPlayerSlots";
    public const string prefs_playerName = "playerName";
    public const string prefs_playerPersistentID = "playerPersistentID";
    public const string prefs_playerMasterListIndexInSlot = "playerMasterListIndexInSlot";
    public const string prefs_playerType = "playerType";
    public const string prefs_playerFace = "playerFace";
    public const string prefs_playerOutfit = "playerOutfit";
    public const string prefs_numHumanPlayersSavedInPrefs = "numHumanPlayersSavedInPrefs";
    public const string prefs_numAIPlayersSavedInPrefs = "numAIPlayersSavedInPrefs";

    /// <summary>
    /// Gyroscope and accelerometer each have an availability key, kept apart from the chosen
    /// control type; Touch has no availability key.
    /// </summary>
    public const string prefs_isControlAvailable_Gyroscope = "isControlAvailable_Gyroscope";
    public const string prefs_isControlAvailable_Accelerometer = "isControlAvailable_Accelerometer";
    public const string prefsControlTypeChosen = "controlTypeChosen";

    public const string prefsCrossHairChosen = "crossHairChosen";

    public const string prefs_CurrentPlayerIndex = "currentPlayerIndex";
    public const string prefs_CurrentPlayerName = "currentPlayerName";
    public const string prefs_CurrentPlayerType = "currentPlayerType";  
    public const string prefs_IsFastAIEnabled = "isFastAIEnabled";
    public const string prefs_IsFewerCutScenesEnabled = "isFewerCutScenesEnabled";
    public const string prefs_WindVector3X = "windVector3X";

    /// <summary>
    /// The ThisAdventure keys again differ between name and text. OneStarScore is stored as
    /// oneStarScoreForThisLevel, StarRatingType as starRatingType and PlayerMasterListIndex as
    /// adventureLevelPlayerMasterListIndex, while HighestScore and FewestArrowsUsed keep their
    /// prefs prefix in the text.
    /// </summary>
    public const string prefs_IsGameAdventure = "isGameAdventure";
    public const string prefsThisAdventureOneStarScore = "oneStarScoreForThisLevel";
    public const string prefsThisAdventureTwoStarScore = "twoStarScoreForThisLevel";
    public const string prefsThisAdventureThreeStarScore = "threeStarScoreForThisLevel";
    public const string prefsThisAdventureMinStarScore = "minStarScoreForThisLevel";
    public const string prefsThisAdventureMaxStarScore = "maxStarScoreForThisLevel";
    public const string prefsThisAdventureStarRatingType = "starRatingType";
    public const string prefsThisAdventurePlayerMasterListIndex = "adventureLevelPlayerMasterListIndex";
    public const string prefsThisAdventureStarBarFillAmount = "starBarFillAmount";
    /// <summary>
    /// These are different keys from adventureHighestScore_ and adventureFewestArrowsUsed_ further
    /// down, so values written under one pair are not read under the other.
    /// </summary>
    public const string prefsThisAdventureHighestScore = "prefsThisAdventureHighestScore";
    public const string prefsThisAdventureFewestArrowsUsed = "prefsThisAdventureFewestArrowsUsed";

    /// <summary>
    /// The trailing underscore is part of each stored text. It sets these four apart from the
    /// opponent keys just below, which have none.
    /// </summary>
    public const string prefs_Adventure_Game_ = "adventure_Game_";
    public const string prefs_Adventure_Target_ = "adventure_Target_";
    public const string prefs_Adventure_Turns_ = "adventure_Turns_";
    public const string prefs_Adventure_Arrows_ = "adventure_Arrows_";
    public const string prefsAdventureNumOpponents = "adventure_NumOpponents";
    public const string prefs_Adventure_Opponent = "adventure_Opponent";

    /// <summary>
    /// Star keys come in threes, one per star, for points per shot and for number of arrows, plus a
    /// rating type and a minimum-arrows key. Every one ends in an underscore.
    /// </summary>
    public const string prefs_Adventure_StarRatingType_ = "adventure_StarRatingType_";
    public const string prefs_Adventure_Star1PointsPerShot_ = "adventure_Star1PointsPerShot_";
    public const string prefs_Adventure_Star2PointsPerShot_ = "adventure_Star2PointsPerShot_";
    public const string prefs_Adventure_Star3PointsPerShot_ = "adventure_Star3PointsPerShot_";
    public const string prefs_Adventure_Star1NumArrows_ = "adventure_Star1NumArrows_";
    public const string prefs_Adventure_Star2NumArrows_ = "adventure_Star2NumArrows_";
    public const string prefs_Adventure_Star3NumArrows_ = "adventure_Star3NumArrows_";
    public const string prefs_Adventure_StarMinNumArrows_ = "adventure_StarMinNumArrows_";

    public const string prefsAdventureHighestScore_ = "adventureHighestScore_";
    public const string prefsAdventureFewestArrowsUsed_ = "adventureFewestArrowsUsed_";
    /// <summary>
    /// adventureLevelStarRating is its own key, with text different from both starRatingType and
    /// adventure_StarRatingType_, so the three don't share a value.
    /// </summary>
    public const string prefs_AdventureLevelStarRating = "adventureLevelStarRating";

    public const string prefsAdventureCurrentLevel = "prefsAdventureCurrentLevel";
    /// <summary>
    /// The constant name ends without an underscore, but its text ends with one.
    /// </summary>
    public const string prefsAdventureFinaleOpen = "prefsAdventureFinaleOpen_";
    public const string prefsAdventureShowFinaleNow = "prefsAdventureShowFinaleNow";

    public const string prefsAdventureLevelUsesWind = "prefsAdventureLevelUsesWind";
    public const string prefsAdventureLevelUsesBarriers = "prefsAdventureLevelUsesBarriers";
    public const string prefsAdventureLevelUsesMotion = "prefsAdventureLevelUsesMotion";

    /// <summary>
    /// The five power-up keys run in the same order as the five bought-power-up messages and
    /// purchase codes 0 to 4, RemoveGravity first and TwoExtraArrowsPerTurn last. The nth entry of
    /// one list matches the nth of the others.
    /// </summary>
    public const string prefsPowerUpRemoveGravity = "prefsPowerUpRemoveGravity";
    public const string prefsPowerUpRemoveWind = "prefsPowerUpRemoveWind";
    public const string prefsPowerUpRemoveBarriers = "prefsPowerUpRemoveBarriers";
    public const string prefsPowerUpSlowMotion = "prefsPowerUpSlowMotion";
    public const string prefsPowerUpTwoExtraArrowsPerTurn = "prefsPowerUpTwoExtraArrowsPerTurn";

    public const string prefs_LastPlayedAdventureLevel = "lastPlayedAdventureLevel";
    public const string prefs_LastPlayerMasterListIndexToPlayAdventure = "lastPlayerMasterListIndexToPlayAdventure";
    public const string prefsLastPersistentIDToPlayAdventure = "lastPersistentIDToPlayAdventure";

    /// <summary>
    /// Nine lastCustom_ keys mirror the set-up keys above by prefixing their text, so gameType
    /// becomes lastCustom_gameType. The same holds for game name, target type, arrows per turn,
    /// turns, number of chosen levels, level name base, players loaded and master list index in
    /// slot.
    /// </summary>
    public const string prefs_lastCustom_gameType = "lastCustom_gameType";
    public const string prefs_lastCustom_gameName = "lastCustom_gameName";
    public const string prefs_lastCustom_targetType = "lastCustom_targetType";
    public const string prefs_lastCustom_numArrowsPerTurn = "lastCustom_numArrowsPerTurn";
    public const string prefs_lastCustom_numTurns = "lastCustom_numTurns";
    public const string prefs_lastCustom_numberOfChosenLevels = "lastCustom_numberOfChosenLevels";
    public const string prefs_lastCustom_chosenLevelNameBase = "lastCustom_chosenLevelNameBase";
    public const string prefs_lastCustom_numPlayersLoadedIntoPlayerSlots = "lastCustom_numPlayersLoadedIntoPlayerSlots";
    public const string prefs_lastCustom_playerMasterListIndexInSlot = "lastCustom_playerMasterListIndexInSlot";

    /// <summary>
    /// These seven counters are the first seven entries of trackerPrefsArray, in this order.
    /// </summary>
    public const string prefs_track_StringOfBullseyes_Archery = "track_StringOfBullseyes_Archery";
    public const string prefs_track_StringOfBullseyes_Darts = "track_StringOfBullseyes_Darts";
    public const string prefs_track_StringOfTriple20s = "track_StringOfTriple20s";
    public const string prefs_track_NumTimesHitASheep = "track_NumTimesHitASheep";
    public const string prefs_track_TotalPointsScored = "track_TotalPointsScored";
    public const string prefs_track_NumGamesFinished = "track_NumGamesFinished";
    public const string prefs_track_NumGamesWon = "track_NumGamesWon";

    /// <summary>
    /// Archery hit keys cover scores 1 to 10, and each text ends in an underscore.
    /// prefs_track_HitScore_Archery_Array lists them in score order, so score n sits at index n
    /// minus 1; for example, 7 is at index 6.
    /// </summary>
    public const string prefs_track_HitScore_Archery_1 = "track_HitScore_Archery_1_";
    public const string prefs_track_HitScore_Archery_2 = "track_HitScore_Archery_2_";
    public const string prefs_track_HitScore_Archery_3 = "track_HitScore_Archery_3_";
    public const string prefs_track_HitScore_Archery_4 = "track_HitScore_Archery_4_";
    public const string prefs_track_HitScore_Archery_5 = "track_HitScore_Archery_5_";
    public const string prefs_track_HitScore_Archery_6 = "track_HitScore_Archery_6_";
    public const string prefs_track_HitScore_Archery_7 = "track_HitScore_Archery_7_";
    public const string prefs_track_HitScore_Archery_8 = "track_HitScore_Archery_8_";
    public const string prefs_track_HitScore_Archery_9 = "track_HitScore_Archery_9_";
    public const string prefs_track_HitScore_Archery_10 = "track_HitScore_Archery_10_";

    /// <summary>
    /// Single darts hit keys cover 1 to 20 plus 25, with nothing for 21 to 24. Like the archery
    /// keys, their text ends in an underscore.
    /// </summary>
    public const string prefs_track_HitScore_Darts_1 = "track_HitScore_Darts_1_";
    public const string prefs_track_HitScore_Darts_2 = "track_HitScore_Darts_2_";
    public const string prefs_track_HitScore_Darts_3 = "track_HitScore_Darts_3_";
    public const string prefs_track_HitScore_Darts_4 = "track_HitScore_Darts_4_";
    public const string prefs_track_HitScore_Darts_5 = "track_HitScore_Darts_5_";
    public const string prefs_track_HitScore_Darts_6 = "track_HitScore_Darts_6_";
    public const string prefs_track_HitScore_Darts_7 = "track_HitScore_Darts_7_";
    public const string prefs_track_HitScore_Darts_8 = "track_HitScore_Darts_8_";
    public const string prefs_track_HitScore_Darts_9 = "track_HitScore_Darts_9_";
    public const string prefs_track_HitScore_Darts_10 = "track_HitScore_Darts_10_";
    public const string prefs_track_HitScore_Darts_11 = "track_HitScore_Darts_11_";
    public const string prefs_track_HitScore_Darts_12 = "track_HitScore_Darts_12_";
    public const string prefs_track_HitScore_Darts_13 = "track_HitScore_Darts_13_";
    public const string prefs_track_HitScore_Darts_14 = "track_HitScore_Darts_14_";
    public const string prefs_track_HitScore_Darts_15 = "track_HitScore_Darts_15_";
    public const string prefs_track_HitScore_Darts_16 = "track_HitScore_Darts_16_";
    public const string prefs_track_HitScore_Darts_17 = "track_HitScore_Darts_17_";
    public const string prefs_track_HitScore_Darts_18 = "track_HitScore_Darts_18_";
    public const string prefs_track_HitScore_Darts_19 = "track_HitScore_Darts_19_";
    public const string prefs_track_HitScore_Darts_20 = "track_HitScore_Darts_20_";
    public const string prefs_track_HitScore_Darts_25 = "track_HitScore_Darts_25_";

    /// <summary>
    /// Double keys cover the same 1 to 20 plus 25. Their text ends in Double with no trailing
    /// underscore, so track_HitScore_Darts_1_ and track_HitScore_Darts_1_Double are separate keys.
    /// </summary>
    public const string prefs_track_HitScore_Darts_1_Double      = "track_HitScore_Darts_1_Double";
    public const string prefs_track_HitScore_Darts_2_Double      = "track_HitScore_Darts_2_Double";
    public const string prefs_track_HitScore_Darts_3_Double      = "track_HitScore_Darts_3_Double";
    public const string prefs_track_HitScore_Darts_4_Double      = "track_HitScore_Darts_4_Double";
    public const string prefs_track_HitScore_Darts_5_Double      = "track_HitScore_Darts_5_Double";
    public const string prefs_track_HitScore_Darts_6_Double      = "track_HitScore_Darts_6_Double";
    public const string prefs_track_HitScore_Darts_7_Double      = "track_HitScore_Darts_7_Double";
    public const string prefs_track_HitScore_Darts_8_Double      = "track_HitScore_Darts_8_Double";
    public const string prefs_track_HitScore_Darts_9_Double      = "track_HitScore_Darts_9_Double";
    public const string prefs_track_HitScore_Darts_10_Double     = "track_HitScore_Darts_10_Double";
    public const string prefs_track_HitScore_Darts_11_Double     = "track_HitScore_Darts_11_Double";
    public const string prefs_track_HitScore_Darts_12_Double     = "track_HitScore_Darts_12_Double";
    public const string prefs_track_HitScore_Darts_13_Double     = "track_HitScore_Darts_13_Double";
    public const string prefs_track_HitScore_Darts_14_Double     = "track_HitScore_Darts_14_Double";
    public const string prefs_track_HitScore_Darts_15_Double     = "track_HitScore_Darts_15_Double";
    public const string prefs_track_HitScore_Darts_16_Double     = "track_HitScore_Darts_16_Double";
    public const string prefs_track_HitScore_Darts_17_Double     = "track_HitScore_Darts_17_Double";
    public const string prefs_track_HitScore_Darts_18_Double     = "track_HitScore_Darts_18_Double";
    public const string prefs_track_HitScore_Darts_19_Double     = "track_HitScore_Darts_19_Double";
    public const string prefs_track_HitScore_Darts_20_Double     = "track_HitScore_Darts_20_Double";
    public const string prefs_track_HitScore_Darts_25_Double     = "track_HitScore_Darts_25_Double";

    /// <summary>
    /// Triples stop at 20 with no 25 key, so this block has 20 entries against 21 for singles and
    /// doubles.
    /// </summary>
    public const string prefs_track_HitScore_Darts_1_Triple      = "track_HitScore_Darts_1_Triple";
    public const string prefs_track_HitScore_Darts_2_Triple      = "track_HitScore_Darts_2_Triple";
    public const string prefs_track_HitScore_Darts_3_Triple      = "track_HitScore_Darts_3_Triple";
    public const string prefs_track_HitScore_Darts_4_Triple      = "track_HitScore_Darts_4_Triple";
    public const string prefs_track_HitScore_Darts_5_Triple      = "track_HitScore_Darts_5_Triple";
    public const string prefs_track_HitScore_Darts_6_Triple      = "track_HitScore_Darts_6_Triple";
    public const string prefs_track_HitScore_Darts_7_Triple      = "track_HitScore_Darts_7_Triple";
    public const string prefs_track_HitScore_Darts_8_Triple      = "track_HitScore_Darts_8_Triple";
    public const string prefs_track_HitScore_Darts_9_Triple      = "track_HitScore_Darts_9_Triple";
    public const string prefs_track_HitScore_Darts_10_Triple     = "track_HitScore_Darts_10_Triple";
    public const string prefs_track_HitScore_Darts_11_Triple     = "track_HitScore_Darts_11_Triple";
    public const string prefs_track_HitScore_Darts_12_Triple     = "track_HitScore_Darts_12_Triple";
    public const string prefs_track_HitScore_Darts_13_Triple     = "track_HitScore_Darts_13_Triple";
    public const string prefs_track_HitScore_Darts_14_Triple     = "track_HitScore_Darts_14_Triple";
    public const string prefs_track_HitScore_Darts_15_Triple     = "track_HitScore_Darts_15_Triple";
    public const string prefs_track_HitScore_Darts_16_Triple     = "track_HitScore_Darts_16_Triple";
    public const string prefs_track_HitScore_Darts_17_Triple     = "track_HitScore_Darts_17_Triple";
    public const string prefs_track_HitScore_Darts_18_Triple     = "track_HitScore_Darts_18_Triple";
    public const string prefs_track_HitScore_Darts_19_Triple     = "track_HitScore_Darts_19_Triple";
    public const string prefs_track_HitScore_Darts_20_Triple     = "track_HitScore_Darts_20_Triple";


    //  DO NOT CHANGE THE VALUES OF THESE AT ALL BECAUSE THEY ARE WAY USED OTHER BAD THINGS WILL HAPPEN
    public const int methodSwitchToHumanPlayer = 0;
    public const int methodSwitchToAIPlayer = 1;
    public const int methodCurrentStepPlusPlus = 2;

    public const string string_ItsATie = "It's a Tie!";

    /// <summary>
    /// Message names from here on are plain strings. The compiler checks neither that two differ
    /// nor that a typed-out copy matches, so using the constant rather than the literal keeps
    /// senders and users in step.
    /// </summary>
    public const string message_PauseGame            = "pauseGame";
    public const string message_UnPauseGame          = "unpauseGame";
    public const string message_RestartGame          = "restartGame";
    public const string messageControlTypeChanged    = "controlTypeChanged";

    /// <summary>
    /// The other splash screens pair show with hide and a RightAway hide, while this pre-game set
    /// puts RightAway on show instead and has no RightAway hide.
    /// </summary>
    public const string message_ShowSplashScreen_PreGame = "showSplashScreen_PreGame";
    public const string message_ShowSplashScreen_PreGame_RightAway = "showSplashScreen_PreGame_RightAway";
    public const string message_HideSplashScreen_PreGame = "hideSplashScreen_PreGame";

    public const string message_ShowSplashScreen_BeforePlayerShoots = "showSplashScreen_BeforePlayerShoots";
    public const string message_HideSplashScreen_BeforePlayerShoots = "hideSplashScreen_BeforePlayerShoots";
    public const string message_HideSplashScreen_BeforePlayerShoots_RightAway = "hideSplashScreen_BeforePlayerShoots_RightAway";

    public const string message_ShowSplashScreen_RoundOver = "showSplashScreen_RoundOver";
    public const string message_HideSplashScreen_RoundOver = "hideSplashScreen_RoundOver";
    public const string message_HideSplashScreen_RoundOver_RightAway = "hideSplashScreen_RoundOver_RightAway";
    
    public const string message_SwitchToNextPlayer = "switchToNextPlayer";

    /// <summary>
    /// The covers have up and down fades, but only fading up has a completion message.
    /// </summary>
    public const string message_FadeUpCover = "fadeUpCover";
    public const string message_FadeDownCover = "fadeDownCover";

    public const string message_FadeUpCoverComplete  = "fadeUpCoverComplete";

    /// <summary>
    /// HUD show and hide each have an immediate RightAway form and a fading form, FadeUp going with
    /// show and FadeDown with hide.
    /// </summary>
    public const string message_ShowHUD_RightAway    = "showHUD_RightAway";
    public const string message_ShowHUD_FadeUp       = "showHUD_FadeUp";
    public const string message_HideHUD_RightAway    = "hideHUD_RightAway";
    public const string message_HideHUD_FadeDown     = "hideHUD_FadeDown";

    public const string message_HideAllUI            = "hideAllUI";

    public const string message_ArrowFired           = "arrowFired";
    
    public const string message_UpdateHUD            = "updateHUD";

    /// <summary>
    /// These six messages run in the same order as scoreType_Zero to scoreType_Excellent, so score
    /// type v matches the message at position v counting from zero; for example, 3 is Good.
    /// </summary>
    public const string message_DisplayLastHitScore_Zero        = "displayLastHitScore_Zero";
    public const string message_DisplayLastHitScore_Bad         = "displayLastHitScore_Bad";
    public const string message_DisplayLastHitScore_Normal      = "displayLastHitScore_Normal";
    public const string message_DisplayLastHitScore_Good        = "displayLastHitScore_Good";
    public const string message_DisplayLastHitScore_Great       = "displayLastHitScore_Great";
    public const string message_DisplayLastHitScore_Excellent   = "displayLastHitScore_Excellent";

    /// <summary>
    /// The Fast score messages further on exist only for Bad, Normal and Good, with no Fast form
    /// for Zero, Great or Excellent.
    /// </summary>
    public const string message_RemoveYourselfFromTheBroadcast          = "removeYourselfFromTheBroadcast";
    public const string message_SetBowToRelaxed                         = "setBowToRelaxed";
    public const string message_DisplayLastHitScore_Bad_Fast            = "displayLastHitScore_Bad_Fast";
    public const string message_DisplayLastHitScore_Normal_Fast         = "displayLastHitScore_Normal_Fast";
    public const string message_DisplayLastHitScore_Good_Fast           = "displayLastHitScore_Good_Fast";
    public const string message_AllPreferencesWereJustReset             = "allPreferencesWereJustReset";
    public const string message_AllPlayersWereJustSetBackToDefaults     = "allPlayersWereJustSetBackToDefaults";
    public const string message_PlayerJustDeletedFromPrefs              = "playerJustDeletedFromPrefs";
    public const string message_FadeOutCrossHairs                       = "fadeOutCrossHairs";

    /// <summary>
    /// Running out of arrows has both a round-over and a game-over message, while reaching a
    /// winning score has only a game-over one.
    /// </summary>
    public const string message_RoundIsOver_DueToNumArrows           = "roundIsOver_DueToNumArrows";
    public const string message_GameIsOver_DueToNumArrows           = "gameIsOver_DueToNumArrows";
    public const string message_GameIsOver_DueToWinningScore        = "gameIsOver_DueToWinningScore";
    public const string message_ShowSplashScreen_GameOver           = "showSplashScreen_GameOver";
    public const string message_HideSplashScreen_GameOver           = "hideSplashScreen_GameOver";
    public const string message_HideSplashScreen_GameOver_RightAway = "hideSplashScreen_GameOver_RightAway";

    public const string message_QuitToMainMenu          = "quitToMainMenu";
    public const string message_ContinueOnAdventureFromAWin = "continueOnAdventureFromAWin";

    /// <summary>
    /// messageShowLoadingScreen keeps the message prefix inside its text, unlike
    /// message_FadeDownLoadingScreenIfVisible beside it, so the two texts follow different
    /// patterns.
    /// </summary>
    public const string messageShowLoadingScreen            = "messageShowLoadingScreen";
    public const string message_FadeDownLoadingScreenIfVisible    = "fadeDownLoadingScreenIfVisible";

    public const string message_StartingToDrawBow                       = "startingToDrawBow";
    public const string message_ArrowIsNoLongerInFlight                 = "arrowIsNoLongerInFlight";
    public const string message_RemoveAllCollidersFromListOfTargets     = "removeAllCollidersFromListOfTargets";
    public const string message_HighScoreHasBeenUpdated                 = "highScoreHasBeenUpdated";

    /// <summary>
    /// The five bought-power-up messages below the keep-playing pair follow the power-up order of
    /// RemoveGravity, RemoveWind, RemoveBarriers, SlowMotion and TwoExtraArrowsPerTurn.
    /// </summary>
    public const string message_BoughtKeepPlayingAdventure              = "boughtKeepPlayingAdventure";
    public const string message_SwitchToHumanPlayerAfterBoughtKeepPlayingAdventure = "switchToHumanPlayerAfterBoughtKeepPlayingAdventure";

    public const string message_BoughtPowerUpRemoveGravity              = "boughtPowerUpRemoveGravity";
    public const string message_BoughtPowerUpRemoveWind                 = "boughtPowerUpRemoveWind";
    public const string message_BoughtPowerUpRemoveBarriers             = "boughtPowerUpRemoveBarriers";
    public const string message_BoughtPowerUpSlowMotion                 = "boughtPowerUpSlowMotion";
    public const string message_BoughtPowerUpTwoExtraArrowsPerTurn      = "boughtPowerUpTwoExtraArrowsPerTurn";

    /// <summary>
    /// Three near-identical texts: showingSplashScreenBeforePlayerShoots here,
    /// showSplashScreenBeforePlayerShoots next, and showSplashScreen_BeforePlayerShoots earlier.
    /// They differ only by ing or an underscore and are three distinct messages.
    /// </summary>
    public const string message_ShowingSplashScreenBeforePlayerShoots  = "showingSplashScreenBeforePlayerShoots";
    public const string message_ShowSplashScreenBeforePlayerShoots      = "showSplashScreenBeforePlayerShoots";
    public const string message_CheckForTwoExtraArrowsPerTurnPowerUp    = "checkForTwoExtraArrowsPerTurnPowerUp";

    public const string messageHideSmallPlayerOnSplashScreen    = "hideSmallPlayerOnSplashScreen";

    /// <summary>
    /// From here to messageGoBackOneScreen, each text repeats its constant name including the
    /// message prefix, whereas messageHideSmallPlayerOnSplashScreen just above drops it.
    /// </summary>
    public const string messageChangedCameraTransistionType     = "messageChangedCameraTransistionType";

    public const string messageChangedMusicVolume               = "messageChangedMusicVolume";
    public const string messageChangedEffectsVolume             = "messageChangedEffectsVolume";

    public const string messageCheckBoxClicked                  = "messageCheckBoxClicked";
    public const string messageCheckBoxUnClicked                = "messageCheckBoxUnClicked";

    public const string messageDropDownBoxClicked               = "messageDropDownBoxClicked";

    public const string messageHumanPlayerWon                   = "messageHumanPlayerWon";
    public const string messageHumanPlayerTied                  = "messageHumanPlayerTied";
    public const string messageHumanPlayerLost                  = "messageHumanPlayerLost"; 

    public const string messageRestartedFromQuittingDuringAGame     = "messageRestartedFromQuittingDuringAGame";

    public const string messageShowPauseMenuAndAreYouSureYouWantToQuitScreen   = "messageShowPauseMenuAndAreYouSureYouWantToQuitScreen";

    public const string messageShowFinale      = "messageShowFinale";

    public const string messageHideDrawBowButtons  = "messageHideDrawBowButtons";
    public const string messageShowDrawBowButtons  = "messageShowDrawBowButtons";

    public const string messageShowMainMenu     = "messageShowMainMenu";
    public const string messageShowOptionsMenu  = "messageShowOptionsMenu";
    public const string messageShowAchievementsMenu     = "messageShowAchievementsMenu";
    public const string messageShowHelpMenu     = "messageShowHelpMenu";

    /// <summary>
    /// Only two menu transitions have a second NowThatItsLoaded form: levels from the custom game
    /// menu, and choose-player from the custom game menu. The other transitions have just one
    /// message each.
    /// </summary>
    public const string messageShowLevelsMenuFromCustomGameMenu     = "messageShowLevelsMenuFromCustomGameMenu";
    public const string messageShowLevelsMenuFromCustomGameMenuNowThatItsLoaded     = "messageShowLevelsMenuFromCustomGameMenuNowThatItsLoaded";
    public const string messageShowCustomGameMenuFromLevelsMenu     = "messageShowCustomGameMenuFromLevelsMenu";
    public const string messageShowCustomGameMenuFromChoosePlayerMenu     = "messageShowCustomGameMenuFromChoosePlayerMenu";

    public const string messageShowCustomGameMenu               = "messageShowCustomGameMenu";
    public const string messageShowChoosePlayerMenuFromCustomGameMenu     = "messageShowChoosePlayerMenuFromCustomGameMenu";
    public const string messageShowChoosePlayerMenuFromCustomGameMenuNowThatItsLoaded     = "messageShowChoosePlayerMenuFromCustomGameMenuNowThatItsLoaded";

    public const string messageShowChoosePlayerMenuForAdventure = "messageShowChoosePlayerMenuForAdventure";
    public const string messageShowChoosePlayerMenuFromAdventureMenu = "messageShowChoosePlayerMenuFromAdventureMenu";

    public const string messageHideCustomGameMenuRightAway               = "messageHideCustomGameMenuRightAway";
    public const string messageHideCustomGameMenu               = "messageHideCustomGameMenu";

    public const string messageHideAllMenusExceptMainRightAway  = "messageHideAllMenusExceptMainRightAway";
    public const string messageHideAllMenusRightAway            = "messageHideAllMenusRightAway";

    public const string messageChoosePlayerStarted              = "messageChoosePlayerStarted";

    public const string messageGoBackOneScreen                  = "messageGoBackOneScreen";

    /// <summary>
    /// The four oq strings and the two prefs strings after them have text identical to their
    /// constant names, so searching for either finds both.
    /// </summary>
    public const string oqLevelState                            = "oqLevelState";
    public const string oqLevelStateBeforePause                 = "oqLevelStateBeforePause";
    public const string oqNumberOfPlayers                       = "oqNumberOfPlayers";
    public const string oqLevelRulesCurrentStep                 = "oqLevelRulesCurrentStep";

    public const string prefsPlayerLeftAGame                    = "prefsPlayerLeftAGame";
    public const string prefsStateOnQuit                        = "prefsStateOnQuit";

    /// <summary>
    /// These codes run 0 to 9, then jump to 11 and 12, and 10 is not used. A table indexed by them
    /// would need 13 slots with one left empty.
    /// </summary>
    public const int soqMainMenu                                = 0;
    public const int soqAchievementsMenu                        = 1;
    public const int soqAdventureMenuChoosePlayer               = 2;
    public const int soqAdventureMenuChooseLevel                = 3;
    public const int soqOptionsMenu                             = 4;
    public const int soqHelpMenu                                = 5;
    public const int soqCustomGameMenu                          = 6;
    public const int soqPlayingCustomGame                       = 7;
    public const int soqPlayingAdventureGame                    = 8;
    public const int soqMainMenuDoYouWantToQuit                 = 9;
    public const int soqCustomGameMenuChooseLevel               = 11;
    public const int soqCustomGameMenuChoosePlayer              = 12;

    /// <summary>
    /// Of these four save-data strings, only serializedPlayer_ ends with an underscore, which is
    /// part of its text.
    /// </summary>
    public const string theOnlySavedGameData                    = "theOnlySavedGameData";
    public const string serializedDataTheOnlySavedGame          = "serializedDataTheOnlySavedGame";
    public const string serializedPlayer_                       = "serializedPlayer_";
    public const string serializedScoreKeeper                   = "serializedScoreKeeper";

    /// <summary>
    /// Purchase codes run 0 to 8 without gaps. 0 to 4 are the five power-ups in the same order as
    /// their keys and messages. 5 to 8 are keep-playing items for HighestScore, 301, AroundTheWorld
    /// and Cricket, an order that differs from the game type codes, where AroundTheWorld is 1 and
    /// 301 is 2.
    /// </summary>
    public const int itemBeingBoughtRemoveGravity               = 0;
    public const int itemBeingBoughtRemoveWind                  = 1;
    public const int itemBeingBoughtRemoveBarriers              = 2;
    public const int itemBeingBoughtSlowMotion                  = 3;
    public const int itemBeingBoughtTwoExtraArrowsPerTurn       = 4;
    public const int itemBeingBoughtKeepPlayingHighestScore     = 5;
    public const int itemBeingBoughtKeepPlaying301              = 6;
    public const int itemBeingBoughtKeepPlayingAroundTheWorld   = 7;
    public const int itemBeingBoughtKeepPlayingCricket          = 8;


    /// <summary>
    /// The three AI tables share exactly the keys 1001 to 1011, so a new AI level needs an entry in
    /// each, or indexer lookups for it throw KeyNotFoundException. Outfit values repeat; for
    /// example, 1004 and 1009 both get 2. readonly fixes the dictionary reference, not its entries,
    /// which can still be changed at run time.
    /// </summary>
    public static readonly Dictionary<int, int> aiOutfits = new Dictionary<int, int>()
    {
        {1001, 4},    // Easy
        {1002, 6},
        {1003, 7},
        {1004, 2},
        {1005, 7},   // Medium
        {1006, 1},
        {1007, 3},
        {1008, 5},
        {1009, 2},
        {1010, 3},  // Hard
        {1011, 8}  // Perfect
    };

    /// <summary>
    /// Same keys as aiOutfits. Face values repeat, 4 for 1004 and 1010 and 1 for 1003 and 1011, so
    /// a face number alone doesn't identify an AI.
    /// </summary>
    public static readonly Dictionary<int, int> aiFaces = new Dictionary<int, int>()
    {
        {1001, 2},
        {1002, 3},
        {1003, 1},
        {1004, 4},
        {1005, 5},
        {1006, 6},
        {1007, 7},
        {1008, 8},
        {1009, 9},
        {1010, 4},
        {1011, 1}
    };

    /// <summary>
    /// Key minus 1000 gives the level in each name, so 1005 is AI Level 5. Key minus 1001 gives
    /// that level's index in beatAIAchieveArray, so 1005 maps to index 4, achieve_BeatAILevel5.
    /// </summary>
    public static readonly Dictionary<int, string> aiNames = new Dictionary<int, string>()
    {
        {1001, "AI Level 1, Easy"},
        {1002, "AI Level 2"},
        {1003, "AI Level 3"},
        {1004, "AI Level 4"},
        {1005, "AI Level 5, Medium"},
        {1006, "AI Level 6"},
        {1007, "AI Level 7"},
        {1008, "AI Level 8"},
        {1009, "AI Level 9"},
        {1010, "AI Level 10, Hard"},
        {1011, "AI Level 11, Perfect"}
    };


    /// <summary>
    /// Unity's Color takes channels from 0 to 1, hence the division by 255. Its three-argument
    /// constructor sets alpha to 1, so these colours are fully opaque once converted implicitly to
    /// Color32 bytes. They are static fields rather than consts because a struct such as Color32
    /// can't be const.
    /// </summary>
    public static Color32 beige = new Color(206f / 255f, 200f / 255f, 166f / 255f);  // 206, 200, 166
    public static Color32 darkRed = new Color(125f / 255f, 0f, 0f);  // 125, 0, 0
    public static Color32 green = new Color(65f / 255f, 185f / 255f, 65f / 255f);  // 65, 185, 65
    public static Color32 gold = new Color(1f, 210f / 255f, 50f / 255f);  // 255, 210, 50
    public static Color32 yellow = new Color(1f, 1f, 0f);  // 255, 255, 0
    public static Color32 orange = new Color(1f, 173f / 255f, 0f);  // 255, 173, 0
    public static Color32 black = new Color(0f, 0f, 0f);  // 0, 0, 0
    public static Color32 white = new Color(1f, 1f, 1f);  // 255, 255, 255
    /// <summary>
    /// The greys give the same fraction on all three channels: a quarter, a half and three quarters
    /// of full brightness.
    /// </summary>
    public static Color32 darkGrey = new Color(0.25f, 0.25f, 0.25f);
    public static Color32 middleGrey = new Color(0.5f, 0.5f, 0.5f);
    public static Color32 lightGrey = new Color(0.75f, 0.75f, 0.75f);

    /// <summary>
    /// Ten archery keys in score order, score n at index n minus 1. This array and the other string
    /// arrays read only consts, so their place in the file doesn't change what they hold.
    /// </summary>
    public static string[] prefs_track_HitScore_Archery_Array = { prefs_track_HitScore_Archery_1, prefs_track_HitScore_Archery_2,
        prefs_track_HitScore_Archery_3, prefs_track_HitScore_Archery_4, prefs_track_HitScore_Archery_5,
        prefs_track_HitScore_Archery_6, prefs_track_HitScore_Archery_7, prefs_track_HitScore_Archery_8,
        prefs_track_HitScore_Archery_9, prefs_track_HitScore_Archery_10 };

    /// <summary>
    /// Holds 62 keys in three blocks: singles 1 to 20 then 25 at indices 0 to 20, doubles likewise
    /// at 21 to 41, and triples 1 to 20 at 42 to 61. For s from 1 to 20 the index is s minus 1 plus
    /// 0, 21 or 42, so triple 20 is 42 + 19 = 61, the last entry.
    /// </summary>
    public static string[] prefs_track_HitScore_Darts_Array = { prefs_track_HitScore_Darts_1, prefs_track_HitScore_Darts_2,
        prefs_track_HitScore_Darts_3, prefs_track_HitScore_Darts_4, prefs_track_HitScore_Darts_5,
        prefs_track_HitScore_Darts_6, prefs_track_HitScore_Darts_7, prefs_track_HitScore_Darts_8,
        prefs_track_HitScore_Darts_9, prefs_track_HitScore_Darts_10, prefs_track_HitScore_Darts_11,
        prefs_track_HitScore_Darts_12, prefs_track_HitScore_Darts_13, prefs_track_HitScore_Darts_14,
        prefs_track_HitScore_Darts_15, prefs_track_HitScore_Darts_16, prefs_track_HitScore_Darts_17, 
        prefs_track_HitScore_Darts_18, prefs_track_HitScore_Darts_19, prefs_track_HitScore_Darts_20,
        prefs_track_HitScore_Darts_25,
        prefs_track_HitScore_Darts_1_Double, prefs_track_HitScore_Darts_2_Double,
        prefs_track_HitScore_Darts_3_Double, prefs_track_HitScore_Darts_4_Double, prefs_track_HitScore_Darts_5_Double,
        prefs_track_HitScore_Darts_6_Double, prefs_track_HitScore_Darts_7_Double, prefs_track_HitScore_Darts_8_Double,
        prefs_track_HitScore_Darts_9_Double, prefs_track_HitScore_Darts_10_Double, prefs_track_HitScore_Darts_11_Double,
        prefs_track_HitScore_Darts_12_Double, prefs_track_HitScore_Darts_13_Double, prefs_track_HitScore_Darts_14_Double,
        prefs_track_HitScore_Darts_15_Double, prefs_track_HitScore_Darts_16_Double, prefs_track_HitScore_Darts_17_Double, 
        prefs_track_HitScore_Darts_18_Double, prefs_track_HitScore_Darts_19_Double, prefs_track_HitScore_Darts_20_Double,
        prefs_track_HitScore_Darts_25_Double,
        prefs_track_HitScore_Darts_1_Triple, prefs_track_HitScore_Darts_2_Triple,
        prefs_track_HitScore_Darts_3_Triple, prefs_track_HitScore_Darts_4_Triple, prefs_track_HitScore_Darts_5_Triple,
        prefs_track_HitScore_Darts_6_Triple, prefs_track_HitScore_Darts_7_Triple, prefs_track_HitScore_Darts_8_Triple,
        prefs_track_HitScore_Darts_9_Triple, prefs_track_HitScore_Darts_10_Triple, prefs_track_HitScore_Darts_11_Triple,
        prefs_track_HitScore_Darts_12_Triple, prefs_track_HitScore_Darts_13_Triple, prefs_track_HitScore_Darts_14_Triple,
        prefs_track_HitScore_Darts_15_Triple, prefs_track_HitScore_Darts_16_Triple, prefs_track_HitScore_Darts_17_Triple, 
        prefs_track_HitScore_Darts_18_Triple, prefs_track_HitScore_Darts_19_Triple, prefs_track_HitScore_Darts_20_Triple};

    /// <summary>
    /// Holds 79 keys: the seven counters at 0 to 6, the ten archery keys at 7 to 16, then the 62
    /// darts keys at 17 to 78 in the same order as prefs_track_HitScore_Darts_Array. Darts array
    /// index i therefore sits at i + 17 here; for example, triple 20 is at 78.
    /// </summary>
    public static string[] trackerPrefsArray = {prefs_track_StringOfBullseyes_Archery, prefs_track_StringOfBullseyes_Darts,
        prefs_track_StringOfTriple20s, prefs_track_NumTimesHitASheep, prefs_track_TotalPointsScored,
        prefs_track_NumGamesFinished, prefs_track_NumGamesWon,
        prefs_track_HitScore_Archery_1, prefs_track_HitScore_Archery_2,
        prefs_track_HitScore_Archery_3, prefs_track_HitScore_Archery_4, prefs_track_HitScore_Archery_5,
        prefs_track_HitScore_Archery_6, prefs_track_HitScore_Archery_7, prefs_track_HitScore_Archery_8,
        prefs_track_HitScore_Archery_9, prefs_track_HitScore_Archery_10, prefs_track_HitScore_Darts_1,
        prefs_track_HitScore_Darts_2, prefs_track_HitScore_Darts_3, prefs_track_HitScore_Darts_4, prefs_track_HitScore_Darts_5,
        prefs_track_HitScore_Darts_6, prefs_track_HitScore_Darts_7, prefs_track_HitScore_Darts_8,
        prefs_track_HitScore_Darts_9, prefs_track_HitScore_Darts_10, prefs_track_HitScore_Darts_11,
        prefs_track_HitScore_Darts_12, prefs_track_HitScore_Darts_13, prefs_track_HitScore_Darts_14,
        prefs_track_HitScore_Darts_15, prefs_track_HitScore_Darts_16, prefs_track_HitScore_Darts_17, prefs_track_HitScore_Darts_18,
        prefs_track_HitScore_Darts_19, prefs_track_HitScore_Darts_20, prefs_track_HitScore_Darts_25,
        prefs_track_HitScore_Darts_1_Double, prefs_track_HitScore_Darts_2_Double,
        prefs_track_HitScore_Darts_3_Double, prefs_track_HitScore_Darts_4_Double, prefs_track_HitScore_Darts_5_Double,
        prefs_track_HitScore_Darts_6_Double, prefs_track_HitScore_Darts_7_Double, prefs_track_HitScore_Darts_8_Double,
        prefs_track_HitScore_Darts_9_Double, prefs_track_HitScore_Darts_10_Double, prefs_track_HitScore_Darts_11_Double,
        prefs_track_HitScore_Darts_12_Double, prefs_track_HitScore_Darts_13_Double, prefs_track_HitScore_Darts_14_Double,
        prefs_track_HitScore_Darts_15_Double, prefs_track_HitScore_Darts_16_Double, prefs_track_HitScore_Darts_17_Double, prefs_track_HitScore_Darts_18_Double,
        prefs_track_HitScore_Darts_19_Double, prefs_track_HitScore_Darts_20_Double, prefs_track_HitScore_Darts_25_Double,
        prefs_track_HitScore_Darts_1_Triple, prefs_track_HitScore_Darts_2_Triple,
        prefs_track_HitScore_Darts_3_Triple, prefs_track_HitScore_Darts_4_Triple, prefs_track_HitScore_Darts_5_Triple,
        prefs_track_HitScore_Darts_6_Triple, prefs_track_HitScore_Darts_7_Triple, prefs_track_HitScore_Darts_8_Triple,
        prefs_track_HitScore_Darts_9_Triple, prefs_track_HitScore_Darts_10_Triple, prefs_track_HitScore_Darts_11_Triple,
        prefs_track_HitScore_Darts_12_Triple, prefs_track_HitScore_Darts_13_Triple, prefs_track_HitScore_Darts_14_Triple,
        prefs_track_HitScore_Darts_15_Triple, prefs_track_HitScore_Darts_16_Triple, prefs_track_HitScore_Darts_17_Triple, prefs_track_HitScore_Darts_18_Triple,
        prefs_track_HitScore_Darts_19_Triple, prefs_track_HitScore_Darts_20_Triple};

    /// <summary>
    /// Five of the player keys: name, face, outfit, type and master list index in slot.
    /// prefs_playerPersistentID and the other player keys are not in this list.
    /// </summary>
    public static string[] somePlayerPrefsToDelete = { prefs_playerName, prefs_playerFace, prefs_playerOutfit, prefs_playerType, prefs_playerMasterListIndexInSlot };


    /// <summary>
    /// Each achievement's first string is its field name followed by an underscore, and no two are
    /// the same. Static initializers run top to bottom, so these objects exist before the two
    /// arrays further down that list them.
    /// </summary>
    public static AchievementInfo achieve_FirstBullseye_Archery =       new AchievementInfo(
        "achieve_FirstBullseye_Archery_", "The first of many", "First bullseye in archery!", "icon_Bullseye_Archery", "icon_First");
    public static AchievementInfo achieve_3BullseyesInARow_Archery =    new AchievementInfo(
        "achieve_3BullseyesInARow_Archery_", "Turkey!", "3 archery bullseyes in a row!", "icon_Bullseye_Archery", "icon_x3");
    public static AchievementInfo achieve_6BullseyesInARow_Archery =    new AchievementInfo(
        "achieve_6BullseyesInARow_Archery_", "Double Turkey!!", "6 archery bullseyes in a row!", "icon_Bullseye_Archery", "icon_x6");
    public static AchievementInfo achieve_10BullseyesInARow_Archery =   new AchievementInfo(
        "achieve_10BullseyesInARow_Archery_", "Wow! 10, really?! Wow!", "10 archery bullseyes in a row!", "icon_Bullseye_Archery", "icon_x10");

    public static AchievementInfo achieve_FirstBullseye_Darts =         new AchievementInfo(
        "achieve_FirstBullseye_Darts_", "The first of many in darts", "First bullseye in darts!", "icon_Bullseye_Darts", "icon_First");
    public static AchievementInfo achieve_3BullseyesInARow_Darts =      new AchievementInfo(
        "achieve_3BullseyesInARow_Darts_", "Turkey!", "3 darts bullseyes in a row!", "icon_Bullseye_Darts", "icon_x3");
    public static AchievementInfo achieve_6BullseyesInARow_Darts =      new AchievementInfo(
        "achieve_6BullseyesInARow_Darts_", "Double Turkey!!", "6 darts bullseyes in a row!", "icon_Bullseye_Darts", "icon_x6");
    public static AchievementInfo achieve_10BullseyesInARow_Darts =     new AchievementInfo(
        "achieve_10BullseyesInARow_Darts_", "Wow! 10, really?! Wow!", "10 darts bullseyes in a row!", "icon_Bullseye_Darts", "icon_x10");

    /// <summary>
    /// Entries take either four strings or five. The five-string ones are the bullseye, triple-20
    /// and ten-sheep achievements, whose last string names a First or x-count icon.
    /// </summary>
    public static AchievementInfo achieve_HitEveryScore_Archery =       new AchievementInfo(
        "achieve_HitEveryScore_Archery_", "I'll have one of each", "Hit every score in archery.", "icon_Straight_Archery");

    public static AchievementInfo achieve_HitEveryScore_Darts =         new AchievementInfo(
        "achieve_HitEveryScore_Darts_", "I'll have one of each, darts", "Hit every score in darts.", "icon_Straight_Darts");

    public static AchievementInfo achieve_3Triple20InARow =             new AchievementInfo(
        "achieve_3Triple20InARow_", "Triple Triple 20!", "3 triple 20s in a row!", "icon_Triple20", "icon_x3");

    public static AchievementInfo achieve_ShootYourFirstSheep =         new AchievementInfo(
        "achieve_ShootYourFirstSheep_", "Baaaa that hurt!", "Shoot your first sheep", "icon_Sheep");
    public static AchievementInfo achieve_Shoot10Sheep =                new AchievementInfo(
        "achieve_Shoot10Sheep_", "You have something against sheep?", "Shoot 10 sheep", "icon_Sheep", "icon_x10");

    public static AchievementInfo achieve_Score1KPoints =               new AchievementInfo(
        "achieve_Score1KPoints_", "You're grand!", "Score a total of 1,000 points!", "icon_1K");
    public static AchievementInfo achieve_Score10KPoints =              new AchievementInfo(
        "achieve_Score10KPoints_", "So many points!", "Score a total of 10,000 points!", "icon_10K");

    public static AchievementInfo achieve_Finish10Games =               new AchievementInfo(
        "achieve_Finish10Games_", "Having fun", "Complete 10 games", "icon_Checkered_Flag_10");
    public static AchievementInfo achieve_Finish100Games =              new AchievementInfo(
        "achieve_Finish100Games_", "I'm glad you like the game so much!", "Complete 100 games", "icon_Checkered_Flag_100");

    public static AchievementInfo achieve_WinFirstGame =                new AchievementInfo(
        "achieve_WinFirstGame_", "Way to go!", "You won your first game!", "icon_Trophy_1");
    public static AchievementInfo achieve_Win10Games =                  new AchievementInfo(
        "achieve_Win10Games_", "10 WIns!", "You've won 10 games!", "icon_Trophy_10");
    public static AchievementInfo achieve_Win100Games =                 new AchievementInfo(
        "achieve_Win100Games_", "You are awesome!", "You've won 100 games!", "icon_Trophy_100");

    /// <summary>
    /// The eleven beat-AI achievements all use icon_Trophy and cover levels 1 to 11, one per AI key
    /// from 1001 to 1011.
    /// </summary>
    public static AchievementInfo achieve_BeatAILevel1 =                new AchievementInfo(
        "achieve_BeatAILevel1_", "It's a start.", "You won a game against AI level 1", "icon_Trophy");
    public static AchievementInfo achieve_BeatAILevel2 =                new AchievementInfo(
        "achieve_BeatAILevel2_", "Moving up the ranks.", "You won a game against AI level 2", "icon_Trophy");
    public static AchievementInfo achieve_BeatAILevel3 =                new AchievementInfo(
        "achieve_BeatAILevel3_", "Win win win.", "You won a game against AI level 3", "icon_Trophy");
    public static AchievementInfo achieve_BeatAILevel4 =                new AchievementInfo(
        "achieve_BeatAILevel4_", "Four the win... get it?...", "You won a game against AI level 4", "icon_Trophy");
    public static AchievementInfo achieve_BeatAILevel5 =                new AchievementInfo(
        "achieve_BeatAILevel5_", "Good solid win.", "You won a game against AI level 5", "icon_Trophy");
    public static AchievementInfo achieve_BeatAILevel6 =                new AchievementInfo(
        "achieve_BeatAILevel6_", "Now you're above average!.", "You won a game against AI level 6", "icon_Trophy");
    public static AchievementInfo achieve_BeatAILevel7 =                new AchievementInfo(
        "achieve_BeatAILevel7_", "Way to go!", "You won a game against AI level 7!", "icon_Trophy");
    public static AchievementInfo achieve_BeatAILevel8 =                new AchievementInfo(
        "achieve_BeatAILevel8_", "That wasn't too easy, but you did it!", "You won a game against AI level 8!", "icon_Trophy");
    public static AchievementInfo achieve_BeatAILevel9 =                new AchievementInfo(
        "achieve_BeatAILevel9_", "You're a pro!", "You won a game against AI level 9!", "icon_Trophy");
    public static AchievementInfo achieve_BeatAILevel10 =               new AchievementInfo(
        "achieve_BeatAILevel10_", "Excellent job!", "You won a game against AI level 10!", "icon_Trophy");
    public static AchievementInfo achieve_BeatAILevel11 =               new AchievementInfo(
        "achieve_BeatAILevel11_", "I didn't think that was possible!", "You won a game against AI level 11!", "icon_Trophy");

    /// <summary>
    /// These are fixed at levels 10, 20, 30, 40 and 50. They agree with the 50-level constants
    /// above only because the numbers match, and the level-50 text says every level was beaten.
    /// </summary>
    public static AchievementInfo achieve_AdventureLevel10 =            new AchievementInfo(
        "achieve_AdventureLevel10_", "The first 10 down.", "You beat Adventure Level 10", "icon_Trophy");
    public static AchievementInfo achieve_AdventureLevel20 =            new AchievementInfo(
        "achieve_AdventureLevel20_", "Keep going!", "You beat Adventure Level 20", "icon_Trophy");
    public static AchievementInfo achieve_AdventureLevel30 =            new AchievementInfo(
        "achieve_AdventureLevel30_", "Way to go!", "You beat Adventure Level 30", "icon_Trophy");
    public static AchievementInfo achieve_AdventureLevel40 =            new AchievementInfo(
        "achieve_AdventureLevel40_", "You're doing awesome!", "You beat Adventure Level 40", "icon_Trophy");
    public static AchievementInfo achieve_AdventureLevel50 =            new AchievementInfo(
        "achieve_AdventureLevel50_", "Adventure Complete!!!", "You beat all Adventure levels!!!", "icon_Trophy");

    /// <summary>
    /// Eleven entries with level 1 at index 0, so level L is at L minus 1. This initializer reads
    /// the achieve_ fields above, and static initializers run in textual order, so moving this
    /// array above them would fill it with nulls.
    /// </summary>
    public static AchievementInfo[] beatAIAchieveArray = { achieve_BeatAILevel1,
                                                           achieve_BeatAILevel2,    achieve_BeatAILevel3,
                                                           achieve_BeatAILevel4,    achieve_BeatAILevel5,
                                                           achieve_BeatAILevel6,    achieve_BeatAILevel7,
                                                           achieve_BeatAILevel8,    achieve_BeatAILevel9,
                                                           achieve_BeatAILevel10,   achieve_BeatAILevel11 };

    /// <summary>
    /// Lists all 36 achievement fields, each once, in declaration order, with the beat-AI block at
    /// indices 20 to 30 and the adventure block at 31 to 35. Like beatAIAchieveArray, it must stay
    /// below the fields it lists. A new achievement field appears here only if it is added by hand.
    /// </summary>
    public static AchievementInfo[] achievementInfoArray = { achieve_FirstBullseye_Archery, achieve_3BullseyesInARow_Archery,
        achieve_6BullseyesInARow_Archery, achieve_10BullseyesInARow_Archery, achieve_FirstBullseye_Darts, achieve_3BullseyesInARow_Darts,
        achieve_6BullseyesInARow_Darts, achieve_10BullseyesInARow_Darts, achieve_HitEveryScore_Archery, achieve_HitEveryScore_Darts,
        achieve_3Triple20InARow, achieve_ShootYourFirstSheep, achieve_Shoot10Sheep, achieve_Score1KPoints, achieve_Score10KPoints,
        achieve_Finish10Games, achieve_Finish100Games, achieve_WinFirstGame, achieve_Win10Games, achieve_Win100Games,
        achieve_BeatAILevel1, achieve_BeatAILevel2, achieve_BeatAILevel3, achieve_BeatAILevel4, achieve_BeatAILevel5,
        achieve_BeatAILevel6, achieve_BeatAILevel7, achieve_BeatAILevel8, achieve_BeatAILevel9, achieve_BeatAILevel10, achieve_BeatAILevel11,
        achieve_AdventureLevel10, achieve_AdventureLevel20, achieve_AdventureLevel30, achieve_AdventureLevel40, achieve_AdventureLevel50
    };

    /// <summary>
    /// Twelve values for indices 0 to 11, never decreasing. Index 0 holds 0, indices 1 and 2 hold 2
    /// and 2.5, and from index 3 up the value equals the index, so index 7 is 7. Index 12 or above
    /// is out of range and throws IndexOutOfRangeException.
    /// </summary>
    public static float[] skillLevelAdjuster = { 0f, 2f, 2.5f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f, 11f };

}
