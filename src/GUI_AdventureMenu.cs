/*
 * Shows a grid of adventure level buttons for one chosen player and reacts to the shared Message
 * broadcast: text commands, button clicks, and a request to open for a given player index.
 * OnStartFromMainMenu has to run first, because it subscribes to the broadcast and creates
 * prefUtilities, which the level launch methods need. The first time the menu opens it builds one
 * button per level from that player's star ratings in PlayerPrefs. Later openings only restyle
 * those same buttons. Picking an unlocked level or the finale writes the game settings to
 * PlayerPrefs, broadcasts the unsubscribe text and loads Scene1.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_AdventureMenu : MonoBehaviour
{
	public GameObject prefab_Button_AdventureLevel;

	/// <summary>
	/// Both the button loops and adventureButtons take their size from the same constant, so loop
	/// index i (1-based) always maps to array slot i - 1.
	/// </summary>
	private int totalNumButtons = Types.totalNumberOfAdventureLevels;

	private PrefUtilities prefUtilities;

	public dfPanel main_Panel;
	public dfTweenFloat main_FadeOut;
	public dfTweenFloat main_FadeIn;

	public dfButton finaleButton;

	/// <summary>
	/// CreateLevelButtons fills this, and UpdateLookOfLevelButtons reads it back, so buttons are
	/// made only once.
	/// </summary>
	GameObject[] adventureButtons = new GameObject[Types.totalNumberOfAdventureLevels];

	/// <summary>
	/// This is the index used in the "playerPersistentID" + index key. The persistent ID read from
	/// that key then keys the star ratings and the finale flag.
	/// </summary>
	private int chosenPlayerMasterListIndex;

	private bool buttonsCreated;



	/// <summary>
	/// This must be called before any level or finale is launched, because only this method creates
	/// prefUtilities, which the launch methods call.
	/// </summary>
	public void OnStartFromMainMenu()
	{
		Message.Broadcast += OnBroadcast;

		prefUtilities = new PrefUtilities();
		// Falls back to index 0 when no adventure player was stored. EnableAndShow replaces this
		// value later.
		chosenPlayerMasterListIndex = PlayerPrefs.GetInt("lastPlayerMasterListIndexToPlayAdventure", 0);
	}

	/// <summary>
	/// The level buttons bind to this method by its name as a string, so renaming it breaks every
	/// click. It turns a click into a broadcast Message that OnBroadcast then receives.
	/// </summary>
	public void SendMessage_ButtonWasClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
		new Message_ButtonClicked(control, mouseEvent);
	}

	private void OnBroadcast(Message message)
	{
		switch (message.type)
		{
			case Message.MessageType.Text:
				HandleTextMessage(message);
				break;
			case Message.MessageType.ButtonClicked:
				OnClick_Button((message as Message_ButtonClicked).control, (message as Message_ButtonClicked).mouseEvent);
				break;
			case Message.MessageType.EnableAdvMenuSelButtonIndex:
				EnableAndShow((message as Message_EnableAdvMenuSelButtonIndex).selectedButtonIndex);
				break;
		}
	}

	private void HandleTextMessage(Message message)
	{
		switch (message.text)
		{
			case "removeYourselfFromTheBroadcast":
				Message.Broadcast -= OnBroadcast;
				break;
			case "messageHideAllMenusExceptMainRightAway":
				HideMenuRightAway();
				break;
			case "messageGoBackOneScreen":
				// Only reacts when the panel is fully opaque, so a back request while the menu is
				// hidden is ignored.
				if (main_Panel.Opacity == 1f)
				{
					GoBack();
				}
				break;
		}
	}

	private void OnClick_Button(dfControl control, dfMouseEventArgs mouseEvent)
	{

		// The switch goes by GameObject name. Level buttons have their number at the end of the
		// name, so they fall through to default and are matched with Contains.
		switch (mouseEvent.Source.name)
		{
			case "adventureMenu_Button_Back":
				main_Panel.Opacity = 0f;
				GoBack();
				break;
			case "finaleButton":
				SetPrefsForAndRunTheFinale();
				break;
			default:
				if (mouseEvent.Source.name.Contains("adventureMenu_LevelButton"))
				{

					Properties_AdventureLevelButton buttonInfo = mouseEvent.Source.GetComponent<Properties_AdventureLevelButton>();

					// levelNumber starts at 1, as set in CreateLevelButtons.
					SetPrefsForAndRunThisLevel(buttonInfo.levelNumber);

				}
				break;
		}
	}

	/// <summary>
	/// The field is set before the buttons are built or restyled, because both of those read it to
	/// find the player's persistent ID.
	/// </summary>
	public void EnableAndShow(int p_ChosenPlayerMasterListIndex)
	{
		chosenPlayerMasterListIndex = p_ChosenPlayerMasterListIndex;
		PlayerPrefs.SetInt("adventureLevelPlayerMasterListIndex", p_ChosenPlayerMasterListIndex);

		main_Panel.Enable();
		main_FadeIn.Play();

		// Only the first call builds the buttons. Later calls, which may be for a different
		// player, just restyle the ones already made.
		if (!buttonsCreated)
		{
			CreateLevelButtons();
			buttonsCreated = true;
		}
		else
		{
			UpdateLookOfLevelButtons();
		}

		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqAdventureMenuChooseLevel); //whenever the user pauses and goes to the main menu, we need to know where to send them when they resume, since when they pause, they break out of this singleton. so when tey go back to the main menu, we set prefsAfterPauseReturnMenu to mainMenu, so when they resume, they go back to mainMenu
	}

	/// <summary>
	/// Works like EnableAndShow, but sets full opacity at once instead of playing the fade-in
	/// tween.
	/// </summary>
	public void EnableAndShowRightAway(int p_ChosenPlayerMasterListIndex)
	{
		chosenPlayerMasterListIndex = p_ChosenPlayerMasterListIndex;
		PlayerPrefs.SetInt("adventureLevelPlayerMasterListIndex", p_ChosenPlayerMasterListIndex);

		main_Panel.Enable();
		main_Panel.Opacity = 1f;

		if (!buttonsCreated)
		{
			CreateLevelButtons();
			buttonsCreated = true;
		}
		else
		{
			UpdateLookOfLevelButtons();
		}

		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqAdventureMenuChooseLevel); //whenever the user pauses and goes to the main menu, we need to know where to send them when they resume, since when they pause, they break out of this singleton. so when tey go back to the main menu, we set prefsAfterPauseReturnMenu to mainMenu, so when they resume, they go back to mainMenu
	}

	public void HideMenuRightAway()
	{
		main_Panel.Opacity = 0f;
	}
	public void GoBack()
	{
		main_FadeOut.Play();
		new Message("messageShowChoosePlayerMenuFromAdventureMenu");
	}

	/// <summary>
	/// Copies the current custom game settings into the "lastCustom_" keys. For example, with
	/// numberOfChosenLevels = 3, it copies chosenLevelNameBase0 to 2 into
	/// lastCustom_chosenLevelNameBase0 to 2. Keys that are not set read as 0 or as an empty string.
	/// </summary>
	private void SaveCustomDataToPrefs()
	{
		List<int> ChosenLevelNameBase_SavedPref = new List<int>();
		List<int> playerMasterListIndexInSlot_SavedPref = new List<int>();

		int currentGameType = PlayerPrefs.GetInt("gameType");
		string currentGameName = PlayerPrefs.GetString("gameName");
		int currentTargetType = PlayerPrefs.GetInt("targetType");
		int currentNumTurns = PlayerPrefs.GetInt("numTurns");
		int currentNumberOfArrows = PlayerPrefs.GetInt("numArrowsPerTurn");

		int currentNumberOfChosenLevels = PlayerPrefs.GetInt("numberOfChosenLevels");
		int i = 0;
		for (i = 0; i < currentNumberOfChosenLevels; i++)
		{
			ChosenLevelNameBase_SavedPref.Add(PlayerPrefs.GetInt("chosenLevelNameBase" + i));
		}

		int numPlayersLoadedIntoPlayerSlots = PlayerPrefs.GetInt("numPlayersLoadedIntoPlayerSlots");
		for (i = 0; i < numPlayersLoadedIntoPlayerSlots; i++)
		{
			playerMasterListIndexInSlot_SavedPref.Add(PlayerPrefs.GetInt("playerMasterListIndexInSlot" + i));
		}

		PlayerPrefs.SetInt("lastCustom_gameType", currentGameType);
		PlayerPrefs.SetString("lastCustom_gameName", currentGameName);
		PlayerPrefs.SetInt("lastCustom_targetType", currentTargetType);
		PlayerPrefs.SetInt("lastCustom_numTurns", currentNumTurns);
		PlayerPrefs.SetInt("lastCustom_numArrowsPerTurn", currentNumberOfArrows);

		PlayerPrefs.SetInt("lastCustom_numberOfChosenLevels", currentNumberOfChosenLevels);

		for (i = 0; i < currentNumberOfChosenLevels; i++)
		{
			PlayerPrefs.SetInt("lastCustom_chosenLevelNameBase" + i, ChosenLevelNameBase_SavedPref[i]);
		}

		// The count written is the number of entries actually read, which equals
		// numPlayersLoadedIntoPlayerSlots.
		PlayerPrefs.SetInt("lastCustom_numPlayersLoadedIntoPlayerSlots", playerMasterListIndexInSlot_SavedPref.Count);

		for (i = 0; i < playerMasterListIndexInSlot_SavedPref.Count; i++)
		{
			PlayerPrefs.SetInt("lastCustom_playerMasterListIndexInSlot" + i, playerMasterListIndexInSlot_SavedPref[i]);
		}
	}
	/// <summary>
	/// Lays the buttons out 10 per row. For example, level 13 gives column 12 % 10 = 2 and row 12 /
	/// 10 = 1, so x = 20 + 254 = 274. Then y = 82 + 114 = 196 when the screen is taller than 480,
	/// and 132 + 104 = 236 otherwise.
	/// </summary>
	private void CreateLevelButtons()
	{
		int i = 1;

		int buttonsPerRow = 10;
		int x = 0;
		int y = 0;
		int numStarsReached = 0;
		int currentRow = 0;
		int currentColumn = 0;

		int persistentID = PlayerPrefs.GetInt("playerPersistentID" + chosenPlayerMasterListIndex);


		for (i = 1; i <= totalNumButtons; i++)
		{
			// A missing key returns -1, so any level with no saved rating shows as locked.
			numStarsReached = PlayerPrefs.GetInt("adventureLevelStarRating_" + i + "_" + persistentID, -1); //-1 means locked.

			GameObject tempButton = (GameObject)Instantiate(prefab_Button_AdventureLevel);

			tempButton.AddComponent<Properties_AdventureLevelButton>();
			tempButton.GetComponent<Properties_AdventureLevelButton>().levelNumber = i;
			tempButton.GetComponent<Properties_AdventureLevelButton>().numStarsReached = numStarsReached;

			main_Panel.AddControl(tempButton.GetComponent<dfButton>());

			dfButton tempDfButton = tempButton.GetComponent<dfButton>();

			tempDfButton.name = "adventureMenu_LevelButton" + i;

			if (Screen.height > 480)
			{
				currentColumn = (i - 1) % buttonsPerRow;
				x = 20 + (currentColumn * 127);

				currentRow = (i - 1) / buttonsPerRow;
				y = 82 + (currentRow * 114);
			}
			else
			{
				currentColumn = (i - 1) % buttonsPerRow;
				x = 20 + (currentColumn * 127);

				currentRow = (i - 1) / buttonsPerRow; // to get int division
				y = 132 + (currentRow * 104);
			}

			tempDfButton.RelativePosition = new Vector3(x, y);

			// A locked level shows no number, cannot be clicked and uses the locked sprite.
			if (numStarsReached == -1)
			{
				tempDfButton.Text = string.Empty;
				tempDfButton.IsEnabled = false;
				tempDfButton.DisabledSprite = "adventure_button_locked";
			}
			else
			{
				tempDfButton.Text = i.ToString();

				tempDfButton.IsEnabled = true;
				// A rating outside 0 to 3 leaves the prefab's background sprite unchanged.
				switch (numStarsReached)
				{
					case 0:
						tempDfButton.BackgroundSprite = "adventure_button_0stars";
						break;
					case 1:
						tempDfButton.BackgroundSprite = "adventure_button_1star";
						break;
					case 2:
						tempDfButton.BackgroundSprite = "adventure_button_2stars";
						break;
					case 3:
						tempDfButton.BackgroundSprite = "adventure_button_3stars";
						break;
				}
			}

			// Redirects the button's click binding to this component, so clicks come back through
			// the broadcast.
			dfEventBinding binding = tempDfButton.GetComponent<dfEventBinding>();

			binding.Unbind();
			binding.DataTarget.Component = this;
			binding.DataTarget.MemberName = "SendMessage_ButtonWasClicked";
			binding.Bind();

			adventureButtons[i - 1] = tempButton;
		}

		// Whether the finale button shows depends only on the chosen player's finale flag.
		HideOrShowTheFinaleButton(persistentID);
	}

	/// <summary>
	/// Reads the persistent ID again from the current chosen index, so switching player restyles
	/// each button. Position and binding stay as they were when the button was created.
	/// </summary>
	private void UpdateLookOfLevelButtons() //so we keep from creating them over and over
	{
		int i = 1;

		int persistentID = PlayerPrefs.GetInt("playerPersistentID" + chosenPlayerMasterListIndex);

		for (i = 1; i <= totalNumButtons; i++)
		{
			int numStarsReached = PlayerPrefs.GetInt("adventureLevelStarRating_" + i + "_" + persistentID, -1); //-1 means locked.

			GameObject tempButton = adventureButtons[i - 1];
			dfButton tempDfButton = tempButton.GetComponent<dfButton>();

			tempButton.GetComponent<Properties_AdventureLevelButton>().levelNumber = i;
			tempButton.GetComponent<Properties_AdventureLevelButton>().numStarsReached = numStarsReached;

			if (numStarsReached == -1)
			{
				tempDfButton.Text = string.Empty;
				tempDfButton.IsEnabled = false;
				tempDfButton.DisabledSprite = "adventure_button_locked";
			}
			else
			{
				tempDfButton.Text = i.ToString();

				tempDfButton.IsEnabled = true;
				switch (numStarsReached)
				{
					case 0:
						tempDfButton.BackgroundSprite = "adventure_button_0stars";
						break;
					case 1:
						tempDfButton.BackgroundSprite = "adventure_button_1star";
						break;
					case 2:
						tempDfButton.BackgroundSprite = "adventure_button_2stars";
						break;
					case 3:
						tempDfButton.BackgroundSprite = "adventure_button_3stars";
						break;
				}
			}

		}

		HideOrShowTheFinaleButton(persistentID);
	}
	private void HideOrShowTheFinaleButton(int persistentID)
	{
		// The button is hidden when the flag is 0 or not set, and shown for any other value.
		int finaleButtonOpen = PlayerPrefs.GetInt("prefsAdventureFinaleOpen_" + persistentID, 0);
		if (finaleButtonOpen == 0)
		{
			finaleButton.IsVisible = false;
		}
		else
		{
			finaleButton.IsVisible = true;
		}
	}

	/// <summary>
	/// Custom settings are saved only when the stored last-played level is exactly 0. A missing key
	/// reads as -99 and skips the save. All prefs are written before the scene loads, and the
	/// loaded scene uses them.
	/// </summary>
	public void SetPrefsForAndRunThisLevel(int levelNumber)
	{
		int lastPlayedLevel = PlayerPrefs.GetInt("lastPlayedAdventureLevel", -99);
		if (lastPlayedLevel == 0)
		{
			SaveCustomDataToPrefs();
		}

		PlayerPrefs.SetInt("prefsAdventureCurrentLevel", levelNumber);

		main_Panel.Opacity = 0f;

		prefUtilities.TransferPrefsFromAdventureLevelToRegularPrefs(levelNumber, chosenPlayerMasterListIndex);

		// Every handler that receives this text, including this menu's own, unsubscribes before
		// Scene1 replaces the current scene.
		new Message("removeYourselfFromTheBroadcast");
		Application.LoadLevel("Scene1");
	}

	/// <summary>
	/// Same steps as SetPrefsForAndRunThisLevel, except that no current level number is stored and
	/// the finale prefs are prepared instead.
	/// </summary>
	public void SetPrefsForAndRunTheFinale()
	{
		int lastPlayedLevel = PlayerPrefs.GetInt("lastPlayedAdventureLevel", -99);
		if (lastPlayedLevel == 0)
		{
			SaveCustomDataToPrefs();
		}

		main_Panel.Opacity = 0f;

		prefUtilities.PrepareRegularPrefsToShowFinale(chosenPlayerMasterListIndex);

		new Message("removeYourselfFromTheBroadcast");
		Application.LoadLevel("Scene1");
	}
}
