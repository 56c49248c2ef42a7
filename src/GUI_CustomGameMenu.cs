using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Configures the player's options for the upcoming match. Allows the player to select players, game type, 
/// target, number of turns, number of arrows per turn, and levels in the rotation.
/// </summary>
public class GUI_CustomGameMenu : MonoBehaviour
{
	
	#region Public Variables
	
	public GameObject prefab_Button_50x50;
	public GameObject prefab_Button_75x75;
	public GameObject prefab_Button_300x50;
	
	#endregion
	
	#region Private Variables
	
	private GameObject customGameMenu_go;
	private dfPanel customGameMenu_Panel;
	
	public dfPanel backgroundLoadingPanel;
	
	private dfTweenFloat[]  play_Panel_Fades; 
	private dfTweenFloat  customGameMenu_Panel_FadeOut;
	private dfTweenFloat  customGameMenu_Panel_FadeIn; 
	
	
	
	private dfButton button_AddPlayerSlot;
	private dfPanel panel_Players;
	private dfDropdown dropdown_Game;
	private dfDropdown dropdown_Target;
	private dfDropdown dropdown_NumTurns;
	private dfDropdown dropdown_NumArrowsPerTurn;
	
	private dfLabel onlyTheFirstChosenLevel;
	private dfLabel customGameMenu_Label_ChosenLevels;
	
	private int maxNumChosenLevelsAllowed = 8;
	private int numPlayerSlotsVisible = 0;
	private int numPlayerSlotsMax = 6;
	private int numPlayersLoadedIntoSlots = 0;
	private int index_PlayerSlot_ClickedOn = -1;
	private int[] playerSlotIndexes = new int[6];
	
	private float spaceForPlayerSlotButtons = 85f;
	
	
	private const int index_Game_HighestScore = 0;
	private const int index_Game_AroundTheWorld = 1;
	private const int index_Game_301 = 2;
	private const int index_Game_Cricket = 3;
	
	private const int index_Target_Archery = 0;
	private const int index_Target_Darts = 1;
	
	
	private const int index_NumTurns_Unlimited = 0;
	
	#endregion
	
	
	void Start()
	{
		// Subscribe to the Broadcast event raised by the 'Message' class
		Message.Broadcast += new Action<Message>(OnBroadcast);
		
		
		customGameMenu_go = GameObject.Find("menuCustomGame");
		if (customGameMenu_go)
		{
			customGameMenu_Panel = customGameMenu_go.GetComponent<dfPanel>();
			
			play_Panel_Fades = customGameMenu_go.GetComponents<dfTweenFloat>();
			
			foreach (dfTweenFloat tween in play_Panel_Fades)
			{
				if (tween.TweenName == "fadeIn")
				{
					customGameMenu_Panel_FadeIn = tween;
				}
				else if (tween.TweenName == "fadeOut")
				{
					customGameMenu_Panel_FadeOut = tween;
				}
			}
		}
		
		customGameMenu_Label_ChosenLevels =GameObject.Find("customGameMenu_Label_ChosenLevels").GetComponent<dfLabel>();
		dropdown_Game = GameObject.Find("customGameMenu_Dropdown_Game").GetComponent<dfDropdown>();
		dropdown_Target = GameObject.Find("customGameMenu_Dropdown_Target").GetComponent<dfDropdown>();
		dropdown_NumTurns = GameObject.Find("customGameMenu_Dropdown_NumTurns").GetComponent<dfDropdown>();
		dropdown_NumArrowsPerTurn = GameObject.Find("customGameMenu_Dropdown_Arrows").GetComponent<dfDropdown>();
		
		onlyTheFirstChosenLevel = GameObject.Find("customGameMenu_Label_OnlyTheFirstChosenLevel").GetComponent<dfLabel>();
		
		
		OnGameIndexChanged();

		
		
		button_AddPlayerSlot = GameObject.Find("customGameMenu_Button_AddPlayerSlot").GetComponent<dfButton>();
		panel_Players = GameObject.Find("customGameMenu_Panel_Players").GetComponent<dfPanel>();
		
		
		
		for (int w = 0; w < playerSlotIndexes.Length; w++)
		{
			playerSlotIndexes[w] = -1;
		}
		
		
		LoadInitialPlayersIntoSlots();
		
		UpdateChosenLevelsLabel();
		
		LoadInitialDropDownValues();
		
		EnableAndShow();
	}
	
	public void DropDownBoxMouseDown()
	{
		if (backgroundLoadingPanel.ZOrder > 0)
		{
			backgroundLoadingPanel.ZOrder = 0;	
		}
	}
	
	public void DropDownBoxClicked()
	{
		if (backgroundLoadingPanel.ZOrder > 0)
		{
			backgroundLoadingPanel.ZOrder = 0;	
		}
		new Message("messageDropDownBoxClicked");
	}
	
	public void OnGameIndexChanged()
	{
		
		
		// Each game mode fixes some options and leaves others free. Any index not listed falls
		// through to fully free choice.
		if (dropdown_Game.SelectedIndex == index_Game_HighestScore)
		{
			onlyTheFirstChosenLevel.IsVisible = false;
			FreeToChoose_Target();
			FreeToChoose_NumTurns_SetToThree();
			FreeToChoose_NumArrowsPerTurn();
		}
		else if (dropdown_Game.SelectedIndex == index_Game_AroundTheWorld)
		{
			onlyTheFirstChosenLevel.IsVisible = true;
			MustUse_Target_Darts();
			MustUse_NumTurns_Unlimited();
			FreeToChoose_NumArrowsPerTurn();
		}
		else if (dropdown_Game.SelectedIndex == index_Game_301)
		{
			onlyTheFirstChosenLevel.IsVisible = true;
			FreeToChoose_Target();
			MustUse_NumTurns_Unlimited();
			FreeToChoose_NumArrowsPerTurn();
		}
		else if (dropdown_Game.SelectedIndex == index_Game_Cricket)
		{
			onlyTheFirstChosenLevel.IsVisible = true;
			MustUse_Target_Darts();
			MustUse_NumTurns_Unlimited();
			MustUse_ArrowsPerTurn_Three();
		}
		else
		{
			// Custom
			onlyTheFirstChosenLevel.IsVisible = false;
			FreeToChoose_Target();
			FreeToChoose_NumTurns();
			FreeToChoose_NumArrowsPerTurn();
		}
	}

	
	public void EnableAndShow()
	{
		customGameMenu_Panel.Enable();
		
		
		// A value of 1 means the player came back from a custom match. The "lastCustom_" settings
		// are then copied back into the working keys and the screen is rebuilt from them.
		int fromWhichLevelsMenu = PlayerPrefs.GetInt("lastPlayedAdventureLevel", -99);
		if (fromWhichLevelsMenu == 1)
		{
			// We are coming straight from that level, just load the menu up like it's the first time
			int lastGameType = PlayerPrefs.GetInt("lastCustom_gameType", -99);
			if (lastGameType != -99)
			{
				LoadLastCustomDataFromPrefsToNormalPrefs();
				
				LoadInitialPlayersIntoSlots();
				
				UpdateChosenLevelsLabel();
				
				LoadInitialDropDownValues();
			}
		}
		
		UpdateChosenLevelsLabel();
		
		customGameMenu_Panel_FadeIn.Play();
		
		
		
		// We are also going to put into PlayerPrefs a record of what was just ACTUALLY saved 
		// into PlayerPrefs, should the user decide to go back to the MainMenu screen during gameplay.
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqCustomGameMenu);
	}
	
	private void EnableAndShow_FromLevelsMenu()
	{
		customGameMenu_Panel.Enable();
		
		UpdateChosenLevelsLabel();
		
		
		// we are coming back from the Levels Menu (ie, the Custom game 'ChooseLevel' Menu),
		// so we don't need to try to load in data from the 'lastCustomGameConfiguration' PlayerPref's
		
		customGameMenu_Panel_FadeIn.Play();
		
		
		
		// We are also going to put into PlayerPrefs a record of what was just ACTUALLY saved 
		// into PlayerPrefs, should the user decide to go back to the MainMenu screen during gameplay.
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqCustomGameMenu);
	}

	public void EnableAndShow(int index)
	{
		Properties_PlayerSlot p = CreatePlayerSlotPropertiesFromSavedIndex(index);
		
		
		// need to deal with the people who saved player 1 first, and then just saved
		// the second player to be player 2... ie, we must make sure that the index_PlayerSlot_ClickedOn
		// does not refer to a PlayerSlot that does not yet exist
		
		if (index_PlayerSlot_ClickedOn >= numPlayerSlotsVisible)
		{
			// Check to see if there are any .playerSlotIndex's MISSING...ie, 
			// .playerSlotIndex == 4, but there are only 3 actual PlayerSlots
			
			int j = 0;
			
			// Searches the existing slots from the last one down for an empty one (-1) and reuses
			// it instead of adding a new slot. Setting j to -5 marks that a slot was found,
			// because a normal finish of the loop leaves j at -1.
			for (j = numPlayerSlotsVisible - 1; j >= 0; j--)
			{
				if (playerSlotIndexes[j] == -1)
				{
					index_PlayerSlot_ClickedOn = j;
					j = -5;
					break;
				}
			}
			
			// Adds a slot only when no empty one was found and fewer than six are shown. The new
			// slot is always the last one, at numPlayerSlotsVisible - 1 after the increment.
			if (j != -5 && numPlayerSlotsVisible < numPlayerSlotsMax)
			{
				AddPlayerSlot();
				
				index_PlayerSlot_ClickedOn = numPlayerSlotsVisible - 1;
			}
		}

		
		p.playerSlotIndex = index_PlayerSlot_ClickedOn;
		
		AddPlayerPropertiesIntoSlot(p);

		
		customGameMenu_Panel_FadeIn.Play();
		
		
		
		// We are also going to put into PlayerPrefs a record of what was just ACTUALLY saved 
		// into PlayerPrefs, should the user decide to go back to the MainMenu screen during gameplay.
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqCustomGameMenu);
	}

	public void HideMenuRightAway()
	{
		customGameMenu_Panel.Opacity = 0f;
	}
	
	public void EnableAndShowRightAway()
	{
		customGameMenu_Panel.Enable();
		
		int fromWhichLevelsMenu = PlayerPrefs.GetInt("lastPlayedAdventureLevel", -99);
		
		if (fromWhichLevelsMenu == 1)
		{
			// We are coming straight from that level, just load the menu up like it's the first time
			int lastGameType = PlayerPrefs.GetInt("lastCustom_gameType", -99);
			if (lastGameType != -99)
			{
				LoadLastCustomDataFromPrefsToNormalPrefs();
				
				LoadInitialPlayersIntoSlots();
				
				UpdateChosenLevelsLabel();
			
				LoadInitialDropDownValues();
			}
		}
		
		UpdateChosenLevelsLabel();
		
		customGameMenu_Panel.Opacity = 1f;
			
		
		
		// We are also going to put into PlayerPrefs a record of what was just ACTUALLY saved 
		// into PlayerPrefs, should the user decide to go back to the MainMenu screen during gameplay.
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqCustomGameMenu);
	}
	
	public void EnableAndShowRightAway_FromLevelsMenu()
	{
		customGameMenu_Panel.Enable();
		
		UpdateChosenLevelsLabel();
		
		
		// we are coming back from the Levels Menu (ie, the Custom game 'ChooseLevel' Menu),
		// so we don't need to try to load in data from the 'lastCustomGameConfiguration' PlayerPref's
		
		customGameMenu_Panel.Opacity = 1f;
		
		
		
		// We are also going to put into PlayerPrefs a record of what was just ACTUALLY saved 
		// into PlayerPrefs, should the user decide to go back to the MainMenu screen during gameplay.
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqCustomGameMenu);
	}

	public void EnableAndShowRightAway(int index)
	{
		Properties_PlayerSlot p = CreatePlayerSlotPropertiesFromSavedIndex(index);
		
		// need to deal with the people who saved player 1 first, and then just saved
		// the second player to be player 2... ie, we must make sure that the index_PlayerSlot_ClickedOn
		// does not refer to a PlayerSlot that does not yet exist
		
		if (index_PlayerSlot_ClickedOn >= numPlayerSlotsVisible)
		{
			// Check to see if there are any .playerSlotIndex's MISSING...ie, 
			// .playerSlotIndex == 4, but there are only 3 actual PlayerSlots
			
			int j = 0;
			
			// Same empty-slot search as in EnableAndShow(int). Here j = -5 marks a found slot,
			// since the loop otherwise ends at -1.
			for (j = numPlayerSlotsVisible - 1; j >= 0; j--)
			{
				if (playerSlotIndexes[j] == -1)
				{
					index_PlayerSlot_ClickedOn = j;
					j = -5;
					break;
				}
			}
			
			if (j != -5 && numPlayerSlotsVisible < numPlayerSlotsMax)
			{
				AddPlayerSlot();
				
				index_PlayerSlot_ClickedOn = numPlayerSlotsVisible - 1;
			}
		}

		
		p.playerSlotIndex = index_PlayerSlot_ClickedOn;
		
		AddPlayerPropertiesIntoSlot(p);
		
		customGameMenu_Panel.Opacity = 1f;
		
		// We are also going to put into PlayerPrefs a record of what was just ACTUALLY saved 
		// into PlayerPrefs, should the user decide to go back to the MainMenu screen during gameplay.
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqCustomGameMenu);
	}
	
	
	public void GoBack()
	{	
		customGameMenu_Panel_FadeOut.Play();
		new Message("messageShowMainMenu");
	}
	
	/// <summary>
	/// Copies every "lastCustom_" key to its working counterpart, for example "lastCustom_numTurns"
	/// to "numTurns". Level and slot lists are copied for the counts stored with them.
	/// </summary>
	private void LoadLastCustomDataFromPrefsToNormalPrefs()
	{
		List<int> lastChosenLevels = new List<int>();
		List<int> lastPlayersLoadedIntoSlots = new List<int>();
		
		int lastGameType = PlayerPrefs.GetInt("lastCustom_gameType");
		string lastGameName = PlayerPrefs.GetString("lastCustom_gameName");
		int lastTargetType = PlayerPrefs.GetInt("lastCustom_targetType");
		int lastNumTurns = PlayerPrefs.GetInt("lastCustom_numTurns");
		int lastNumArrowsPerTurn = PlayerPrefs.GetInt("lastCustom_numArrowsPerTurn");
		int lastNumberOfChosenLevels = PlayerPrefs.GetInt("lastCustom_numberOfChosenLevels");
		
		for (int i = 0; i < lastNumberOfChosenLevels; i++)
		{
			lastChosenLevels.Add(PlayerPrefs.GetInt("lastCustom_chosenLevelNameBase"+i));
		}
		
		
		int lastNumPlayersLoadedIntoPlayerSlots = PlayerPrefs.GetInt("lastCustom_numPlayersLoadedIntoPlayerSlots");
		
		for (int s = 0; s < lastNumPlayersLoadedIntoPlayerSlots; s++)
		{
			lastPlayersLoadedIntoSlots.Add(PlayerPrefs.GetInt("lastCustom_playerMasterListIndexInSlot"+s));
		}

		
		PlayerPrefs.SetInt("gameType", lastGameType);
		PlayerPrefs.SetString("gameName", lastGameName);
		PlayerPrefs.SetInt("targetType", lastTargetType);
		PlayerPrefs.SetInt("numTurns", lastNumTurns);
		PlayerPrefs.SetInt("numArrowsPerTurn", lastNumArrowsPerTurn);
		PlayerPrefs.SetInt("numberOfChosenLevels", lastNumberOfChosenLevels);
		
		for (int j = 0; j < lastNumberOfChosenLevels; j++)
		{
			PlayerPrefs.SetInt("chosenLevelNameBase"+j, lastChosenLevels[j]);
		}
		

		PlayerPrefs.SetInt("numPlayersLoadedIntoPlayerSlots", lastPlayersLoadedIntoSlots.Count);

		for (int k = 0; k < lastPlayersLoadedIntoSlots.Count; k++)
		{
			PlayerPrefs.SetInt("playerMasterListIndexInSlot"+k, lastPlayersLoadedIntoSlots[k]);
		}
	}
	
	
	private void OnBroadcast(Message message)
	{
		switch (message.type)
		{
			case Message.MessageType.Text:
				HandleTextMessage(message);
				break;
			case Message.MessageType.ButtonClicked:
				OnClick_Button( (message as Message_ButtonClicked).control, (message as Message_ButtonClicked).mouseEvent);
				break;
			case Message.MessageType.PlayerDeletedFromPrefs:
				DeletePlayerSlot_FromPrefs((message as Message_PlayerDeletedFromPrefs).indexOfPlayerInPrefs);
				break;
			case Message.MessageType.EnableCusMenuSelButtonIndex:
				int indexOfSelectedButton = (message as Message_EnableCusMenuSelButtonIndex).selectedButtonIndex;
				if (indexOfSelectedButton == -1)
				{
					EnableAndShow();
				}
				else
				{
					EnableAndShow(indexOfSelectedButton);
				}
				break;
		}
	}
	
	private void HandleTextMessage(Message message)
	{
		switch (message.text)
		{
			case "removeYourselfFromTheBroadcast":
				Message.Broadcast -= new Action<Message>(OnBroadcast);
				break;
			
			case "messageHideAllMenusExceptMainRightAway":
				HideMenuRightAway();
				
				break;

			
			case "messageHideCustomGameMenu":
				customGameMenu_Panel_FadeOut.Play();
				break;
			case "messageHideCustomGameMenuRightAway":
				customGameMenu_Panel.Opacity = 0f;
				break;
				
						
			// Slots are cleared and reset to -1 before reloading, so LoadInitialPlayersIntoSlots
			// sees a count of 0 and builds the default two slots.
			case "allPreferencesWereJustReset":
				
				DeleteAllPlayerSlots();
				
				for (int i = 0; i < playerSlotIndexes.Length; i++)
				{
					playerSlotIndexes[i] = -1;
				}
				
				LoadInitialPlayersIntoSlots();
				
				ResetAllPlayerPrefsToDefaults();
				
				new Message("allPlayersWereJustSetBackToDefaults");
				break;
				
			
			
			case "messageShowCustomGameMenuFromLevelsMenu":
				EnableAndShow_FromLevelsMenu();
				break;
			
			case "messageShowCustomGameMenu":
				EnableAndShow();
				break;
			
			case "messageGoBackOneScreen":
				// Reacts only when this menu is fully shown, so a back press while another menu is
				// visible does not also close this one.
				if (customGameMenu_Panel.Opacity == 1f)
				{
					GoBack();
				}	
				break;
		}
	}
	
	private void ResetAllPlayerPrefsToDefaults()
	{
		PlayerPrefs.SetInt("isFastAIEnabled", 1);
		PlayerPrefs.SetInt("isFewerCutScenesEnabled", 0);
	}

	public void SendMessage_ButtonWasClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
		new Message_ButtonClicked(control, mouseEvent);
	}
	
	private void OnClick_Button(dfControl control, dfMouseEventArgs mouseEvent)
	{
		switch (mouseEvent.Source.name)
		{
			case "Cancel_Play":
				GoBack();
				break;
			
			case "customGameMenu_Button_Levels":
				customGameMenu_Panel.Opacity = 0f;
				new Message("messageShowLevelsMenuFromCustomGameMenu");
				break;
			
			case "customGameMenu_Button_PlayerSlot":
				// Records which slot was clicked so that EnableAndShow(int) can put the chosen
				// player into it.
				index_PlayerSlot_ClickedOn = mouseEvent.Source.GetComponent<Properties_PlayerSlot>().playerSlotIndex;
				new Message("messageShowChoosePlayerMenuFromCustomGameMenu");
				break;


			case "Start":
				OnClick_Start();
				break;
				
				
			case "customGameMenu_Button_AddPlayerSlot":
				AddPlayerSlot();
				break;
				
			case "customGameMenu_Button_DeletePlayerSlot":
				DeletePlayerSlot(mouseEvent.Source.GetComponent<Properties_PlayerSlot>().playerSlotIndex);
				break;
		}
	}
	
	private void MustUse_Target_Darts()
	{
		dropdown_Target.SelectedIndex = index_Target_Darts;
		
		dropdown_Target.Disable();
	}
	
	private void MustUse_ArrowsPerTurn_Three()
	{
		dropdown_NumArrowsPerTurn.SelectedIndex = 2;
		
		dropdown_NumArrowsPerTurn.Disable();
	}
	
	private void MustUse_NumTurns_Unlimited()
	{
		dropdown_NumTurns.SelectedIndex = index_NumTurns_Unlimited;
		
		dropdown_NumTurns.Disable();
	}
	
	private void FreeToChoose_Target()
	{
		dropdown_Target.Enable();
	}
	
	private void FreeToChoose_NumTurns()
	{
		dropdown_NumTurns.Enable();
	}
	
	private void FreeToChoose_NumTurns_SetToThree()
	{
		dropdown_NumTurns.SelectedIndex = 3;
		
		dropdown_NumTurns.Enable();
	}
	
	private void FreeToChoose_NumArrowsPerTurn()
	{
		dropdown_NumArrowsPerTurn.Enable();
	}
	
	
	private List<int> Load_ChosenLevelsList()
	{
		List<int> chosenLevelsList = new List<int>();
		
		int numberOfChosenLevels = PlayerPrefs.GetInt("numberOfChosenLevels", 0);
		
		// When no levels are chosen, the default is levels 1, 2 and 3, or only level 1 when the
		// maximum allowed is 1.
		if (numberOfChosenLevels == 0)
		{
			if (maxNumChosenLevelsAllowed == 1)
			{
				PlayerPrefs.SetInt("numberOfChosenLevels", 1);
				PlayerPrefs.SetInt("chosenLevelNameBase"+0, 1);
			}
			else
			{
				PlayerPrefs.SetInt("numberOfChosenLevels", 3);	
				for (int f = 0; f < 3; f++)
				{
					PlayerPrefs.SetInt("chosenLevelNameBase"+f, (f + 1 ));
				}
			}
			numberOfChosenLevels = PlayerPrefs.GetInt("numberOfChosenLevels", 0);
		}
		
		// add the level to the local list... we will need it later to populate the menu with controls...
		for (int i = 0; i < numberOfChosenLevels; i++)
		{
			// A missing level key falls back to level 1.
			int levelBase = PlayerPrefs.GetInt("chosenLevelNameBase"+i, 1);
			chosenLevelsList.Add(levelBase);
		}

		return chosenLevelsList;
	}
	
	private void UpdateChosenLevelsLabel()
	{
		string chosenLevelsString = string.Empty;
		List<int> chosenLevelIndexes = Load_ChosenLevelsList();
		for (int c = 0; c < chosenLevelIndexes.Count; c++)
		{
			int chosenLevelIndex = chosenLevelIndexes[c];
			// Joins the levels with ", " and no trailing separator; for example, [1,2,3] gives "1,
			// 2, 3".
			if (c == chosenLevelIndexes.Count - 1)
			{
				chosenLevelsString += chosenLevelIndex.ToString();			
			}
			else
			{
				chosenLevelsString += (chosenLevelIndex.ToString() + ", ");
			}
		}
		customGameMenu_Label_ChosenLevels.Text = chosenLevelsString;
	}
	
	private void AddPlayerSlot()
	{
		if (numPlayerSlotsVisible >= numPlayerSlotsMax)
		{
			button_AddPlayerSlot.IsVisible = false;
			return;
		}

		Vector3 vector3PositionBefore = button_AddPlayerSlot.RelativePosition;
		
		// get the relative position of the other playerslots
		vector3PositionBefore -= new Vector3(button_AddPlayerSlot.RelativePosition.x, 0f);
		
		// update the add Button's position to be lower
		button_AddPlayerSlot.RelativePosition += new Vector3(0f, spaceForPlayerSlotButtons);
		
		// add the new panel to the SCENE(aka the Editor), 
		// its position to be the same as the previous add buttons position
		dfPanel p = panel_Players.AddControl<dfPanel>();
		p.Width = 600f;
		p.Height = 75f;
		p.RelativePosition = vector3PositionBefore;
		
		// add the controllers that will display and select the players
		
		GameObject selectPlayerButton = (GameObject)UnityEngine.Object.Instantiate(prefab_Button_300x50);
		selectPlayerButton.tag = "playerSlotButton";
		selectPlayerButton.AddComponent<Properties_PlayerSlot>();
		selectPlayerButton.GetComponent<Properties_PlayerSlot>().playerSlotIndex = numPlayerSlotsVisible;
		
		p.AddControl(selectPlayerButton.GetComponent<dfButton>());
		
		dfButton b = selectPlayerButton.GetComponent<dfButton>();
		b.Text = "Choose Player";
		b.name = "customGameMenu_Button_PlayerSlot";
		b.RelativePosition = new Vector3(150f, 0f);
		b.Anchor = dfAnchorStyle.CenterHorizontal;
		// The prefab already has an event binding; it is unbound and pointed at this component so
		// that clicks go out through the Message broadcast.
		dfEventBinding binding = b.GetComponent<dfEventBinding>();
		binding.Unbind();
		binding.DataTarget.Component = this;
		binding.DataTarget.MemberName = "SendMessage_ButtonWasClicked";
		binding.Bind();
		
		GameObject removePlayerSlotButton = (GameObject)UnityEngine.Object.Instantiate(prefab_Button_75x75);
		removePlayerSlotButton.tag = "deletePlayerSlotButton";
		removePlayerSlotButton.AddComponent<Properties_PlayerSlot>();
		removePlayerSlotButton.GetComponent<Properties_PlayerSlot>().playerSlotIndex = numPlayerSlotsVisible;
		
		p.AddControl(removePlayerSlotButton.GetComponent<dfButton>());
		
		dfButton rb = removePlayerSlotButton.GetComponent<dfButton>();
		rb.name = "customGameMenu_Button_DeletePlayerSlot";
		rb.RelativePosition = new Vector3(490f, 0f);
		rb.Anchor = dfAnchorStyle.Right;
		
		dfSprite rs = rb.AddControl<dfSprite>();
		rs.SpriteName = "minus01";
		rs.RelativePosition = new Vector3(12f, 12f);
		rs.IsInteractive = false;
		
		
		dfEventBinding removeButtonBinding = rb.GetComponent<dfEventBinding>();
		removeButtonBinding.Unbind();
		removeButtonBinding.DataTarget.Component = this;
		removeButtonBinding.DataTarget.MemberName = "SendMessage_ButtonWasClicked";
		removeButtonBinding.Bind();
		
		
		// Incremented only after both buttons carry the old count as their slot index, so slot
		// numbers run 0, 1, 2 and so on.
		numPlayerSlotsVisible++;
		
		if (numPlayerSlotsVisible >= numPlayerSlotsMax)
		{
			button_AddPlayerSlot.IsVisible = false;
		}
		
		// With more than one slot, the delete buttons turned off by
		// DisableTheFirstRemovePlayerSlotButton are switched back on.
		if (numPlayerSlotsVisible > 1)
		{
			EnableTheFirstRemovePlayerSlotButton();
		}
	}
	
	private void DeleteAllPlayerSlots()
	{
		GameObject[] allPlayerSlotsInScene = GameObject.FindGameObjectsWithTag("playerSlotButton");
		
		for (int j = allPlayerSlotsInScene.Length - 1; j >= 0; j--)
		{
			
			// Destroys the slot panel (the button's parent), which also removes its delete button.
			UnityEngine.Object.Destroy(allPlayerSlotsInScene[j].transform.parent.gameObject);
		}
		
		numPlayerSlotsVisible =  0;
		button_AddPlayerSlot.IsVisible = true;
		
		// VERY IMPORTANT TO DO, OTHERWISE WE WILL NEVER RESET THE NUMBER OF
		// PLAYERS THAT ARE ACTUALLY IN PERSISTENT MEMORY!
		PlayerPrefs.SetInt("numPlayersLoadedIntoPlayerSlots", 0);
		
		// Puts the add button back at its starting position, since every slot added had pushed it
		// down one row.
		button_AddPlayerSlot.RelativePosition = new Vector3(270f, 60f);
	}
	
	private void DeletePlayerSlot_FromPrefs(int masterListIndex)
	{
		if (numPlayersLoadedIntoSlots == 1)
		{
			// Get the 'playerMasterListIndexInSlot' that is filled instead ** (it could be in ANY slot, not just 0) **
			
			int fill_playerMasterListIndexInSlot = 0;
			int fill_playerSlotIndex = -99;
			
			// Setting i to numPlayerSlotsVisible ends the loop at the first filled slot.
			for (int i = 0; i < numPlayerSlotsVisible; i++)
			{
				if (playerSlotIndexes[i] != -1)
				{
					// found the FILLED Playerslot!
					 fill_playerMasterListIndexInSlot = playerSlotIndexes[i];
					 fill_playerSlotIndex = i;
					 i = numPlayerSlotsVisible;
				}
			}
			
			// if the player we delete is the SAME player as the only player left in the slots
			if (masterListIndex == fill_playerMasterListIndexInSlot)
			{
				// put the default player (master list index 0) in the slot it filled instead
				playerSlotIndexes[fill_playerSlotIndex] = 0;
				
				
				Properties_PlayerSlot p = CreatePlayerSlotPropertiesFromSavedIndex(0);
				
				p.player.playerMasterListIndex = 0;
				p.playerSlotIndex = fill_playerSlotIndex;
				
				AddPlayerPropertiesIntoSlot(p);
				
				PlayerPrefs.SetInt("playerMasterListIndexInSlot"+fill_playerSlotIndex, 0);
			}
		}
		else
		{
			// Loop through the Playerslot(s) in the game- get the playerSlotIndex value of ALL the slots that 
			// have a certain masterListIndex, remove those, and sort it accordingly...
			
			// This code would also delete the only person left in the PlayerSlots when that person is
			// the one being deleted, which is why the single-player case above is handled separately
			
			
			DeleteAllPlayerSlotsWithThisIndex(masterListIndex);
		}
	}
	
	private void DeleteAllEmptyPlayerSlots()
	{
		GameObject[] allPlayerSlotsInScene = GameObject.FindGameObjectsWithTag("playerSlotButton");
		// One entry per possible slot (six). Entries left at -1 mean nothing to delete. The array
		// is indexed by the order in which the search found each object, not by slot number.
		int[] playerSlotsToDeleteIndexes = new int[] {-1,-1,-1,-1,-1,-1};
		for (int i = 0; i < allPlayerSlotsInScene.Length; i++)
		{
			if (allPlayerSlotsInScene[i].GetComponent<Properties_PlayerSlot>().player == null)
			{
				int playerSlotIndex = allPlayerSlotsInScene[i].GetComponent<Properties_PlayerSlot>().playerSlotIndex;
				playerSlotsToDeleteIndexes[i] = playerSlotIndex;
			}
		}
		
		// Sort the list in ascending order, then delete from the highest index down
		
		System.Array.Sort(playerSlotsToDeleteIndexes);
		
		
		// Walks all six entries from index 5 down; the -1 entries sort to the front and are
		// skipped.
		for (int i = 5; i >= 0; i--)
		{
			if (playerSlotsToDeleteIndexes[i] != -1)
			{
				DeletePlayerSlot(playerSlotsToDeleteIndexes[i]);
				continue;
			}
		}
	}
	
	
	
	private void DeleteAllPlayerSlotsWithThisIndex(int targetIndex)
	{
		GameObject[] allPlayerSlotsInScene = GameObject.FindGameObjectsWithTag("playerSlotButton");
		
		int[] playerSlotsToDeleteIndexes = new int[] {-1,-1,-1,-1,-1,-1};
		
		for (int i = 0; i < allPlayerSlotsInScene.Length; i++)
		{
			if (allPlayerSlotsInScene[i].GetComponent<Properties_PlayerSlot>().player != null)
			{
				if (allPlayerSlotsInScene[i].GetComponent<Properties_PlayerSlot>().player.playerMasterListIndex == targetIndex)
				{
					int playerSlotIndex = allPlayerSlotsInScene[i].GetComponent<Properties_PlayerSlot>().playerSlotIndex;
					playerSlotsToDeleteIndexes[i] = playerSlotIndex;
					continue;
				}
			}
		}
		
		// Sort the list in ascending order, then delete from the highest index down
		
		System.Array.Sort(playerSlotsToDeleteIndexes);
		
		
		// -1 means we didn't care about it (there wasn't any player in that PlayerSlot to delete)
		
		for (int i = 5; i >= 0; i--)
		{
			if (playerSlotsToDeleteIndexes[i] != -1)
			{
				DeletePlayerSlot(playerSlotsToDeleteIndexes[i]);
				continue;
			}
		}
	}
	
	

	
	private void DeletePlayerSlot(int index)
	{
		int i = 0;
		
		// With only one loaded player, the single filled slot may be at any index. Deleting that
		// slot is refused so the match always keeps at least one player.
		if (numPlayersLoadedIntoSlots == 1)
		{
			// Get the 'playerMasterListIndexInSlot' that is filled instead ** (it could be in ANY slot, not just 0) **
			
			int fillThisSlot = -99;
			
			for (i = 0; i < numPlayerSlotsVisible; i++)
			{
				if (playerSlotIndexes[i] != -1)
				{
					// found the FILLED Playerslot!
					 fillThisSlot = i;
					 i = numPlayerSlotsVisible;
				}
			}
			
			if (index == fillThisSlot)
			{
				// never delete the last filled slot
				return;
			}
		}
		
		
		GameObject[] allPlayerSlotsInScene = GameObject.FindGameObjectsWithTag("playerSlotButton");
		
		foreach (GameObject selectedButton in allPlayerSlotsInScene)
		{
			if (selectedButton.GetComponent<Properties_PlayerSlot>().playerSlotIndex == index)
			{
				playerSlotIndexes[index] = -1;
				UpdateNumPlayersLoadedIntoSlots();
				
				
				PlayerPrefs.SetInt("numPlayersLoadedIntoPlayerSlots", numPlayersLoadedIntoSlots);
				
				
				// destroy from the button down; do this before shifting on down the list, otherwise you will 
				// delete the object that's next one in line...
				
				UnityEngine.Object.Destroy(selectedButton.transform.parent.gameObject);
				
				
				numPlayerSlotsVisible--;
				break;
			}
		}
		
		// ONLY MODIFY THE REMOVED INDEX and ALL THE INDEX's **AFTER** THE REMOVED INDEX
		// DO NOT MODIFY INDEX's BEFORE THE REMOVED INDEX!!!!!!
		
		
		// Alright, remove what we assume was the removed/deleted playerSlotIndex from the entire list
		
		for (i = index; i < numPlayerSlotsVisible; i++)
		{
			// Closes the gap left by the removed slot: each later entry moves down one place.
			// numPlayerSlotsVisible has already been decremented, so i+1 reaches at most the old
			// last slot, which stays within the six-entry array.
			playerSlotIndexes[i] = playerSlotIndexes[i+1];
		}
		
		// this is  only on to make sure that we don't add 'addtion playerSlotButtons'...
		playerSlotIndexes[numPlayerSlotsVisible] = -1;
		
		

		
		// Searches again by tag because the slot parent destroyed above is only removed at the end
		// of the frame. Its button can still be found here, but its index equals the removed index
		// and is not greater than it, so it is skipped.
		allPlayerSlotsInScene = GameObject.FindGameObjectsWithTag("playerSlotButton");
		foreach (GameObject selectedButton in allPlayerSlotsInScene)
		{
			// Renumbers only the slots after the removed one. The saved key
			// "playerMasterListIndexInSlot" is rewritten under the new number, so the saved slots
			// stay in line with the visible order.
			if (selectedButton.GetComponent<Properties_PlayerSlot>().playerSlotIndex > index)
			{
				selectedButton.GetComponent<Properties_PlayerSlot>().playerSlotIndex--;
				int newSlotIndex = selectedButton.GetComponent<Properties_PlayerSlot>().playerSlotIndex;
				
				if (selectedButton.GetComponent<Properties_PlayerSlot>().player != null)
				{
					int newMasterListIndex = selectedButton.GetComponent<Properties_PlayerSlot>().player.playerMasterListIndex;
					PlayerPrefs.SetInt("playerMasterListIndexInSlot"+newSlotIndex, newMasterListIndex);
				}
			}
		}
		
		
		allPlayerSlotsInScene = GameObject.FindGameObjectsWithTag("deletePlayerSlotButton");
		foreach (GameObject selectedButton in allPlayerSlotsInScene)
		{
			if (selectedButton.GetComponent<Properties_PlayerSlot>().playerSlotIndex > index)
			{
				selectedButton.GetComponent<Properties_PlayerSlot>().playerSlotIndex--;
				
				// Moves each later slot panel up one row. This is done once per slot, through the
				// delete button, so a panel is not moved twice.
				selectedButton.transform.parent.GetComponent<dfPanel>().RelativePosition += new Vector3(0f, -spaceForPlayerSlotButtons);
			}
		}
		
		
		
		
		
		button_AddPlayerSlot.RelativePosition += new Vector3(0f, -spaceForPlayerSlotButtons);
		
		
		UpdateNumPlayersLoadedIntoSlots();
		
		
		PlayerPrefs.SetInt("numPlayersLoadedIntoPlayerSlots", numPlayersLoadedIntoSlots);
		
		
		if (numPlayerSlotsVisible < 6)
		{
			button_AddPlayerSlot.IsVisible = true;
		}
		else
		{
			button_AddPlayerSlot.IsVisible = false;
		}
		
		if (numPlayerSlotsVisible == 1 || numPlayersLoadedIntoSlots == 1)
		{
			DisableTheFirstRemovePlayerSlotButton();
		}
	}
	
	
	private void DisableTheFirstRemovePlayerSlotButton()
	{

		// Delete buttons are turned off only when a single slot remains.
		if (numPlayerSlotsVisible > 1) return;
		
		GameObject[] allDeletePlayerSlotsInScene = GameObject.FindGameObjectsWithTag("deletePlayerSlotButton");
		foreach (GameObject deleteButton in allDeletePlayerSlotsInScene)
		{
			deleteButton.GetComponent<dfButton>().State = dfButton.ButtonState.Disabled;
			deleteButton.GetComponent<dfButton>().enabled = false;
		}
	}
	
	private void UpdateNumPlayersLoadedIntoSlots()
	{
		int countOfLoaded_PlayerMasterListValues = 0;
		// Counts every one of the six entries, not only the visible ones, so leftover -1 resets
		// matter.
		for (int PlayerMasterListValues = 0; PlayerMasterListValues < playerSlotIndexes.Length; PlayerMasterListValues++)
		{
			if (playerSlotIndexes[PlayerMasterListValues] != -1)
			{
				countOfLoaded_PlayerMasterListValues++;
			}
		}
		
		
		numPlayersLoadedIntoSlots = countOfLoaded_PlayerMasterListValues;
		
		PlayerPrefs.SetInt("numPlayersLoadedIntoPlayerSlots", numPlayersLoadedIntoSlots);
	}
	
	private void EnableTheFirstRemovePlayerSlotButton()
	{
		GameObject removeThisPlayerSlot =  GameObject.FindGameObjectWithTag("deletePlayerSlotButton");
		// re-enable the first remove button... or for that matter, ALL of the remove buttons;
		// I don't know why but I have to call this after every button i remove from the scene...
		
		removeThisPlayerSlot.GetComponent<dfButton>().enabled = true;
	
		removeThisPlayerSlot.GetComponent<dfButton>().State = dfButton.ButtonState.Default;
	}
	
	private void LoadInitialDropDownValues()
	{
		int initialGameTypeIndex = PlayerPrefs.GetInt("gameType", 0);
		int initialTargetTypeIndex = PlayerPrefs.GetInt("targetType", 0);
		// numTurns is saved as a count of turns, and unlimited as -1. Turn index n stands for
		// 2n - 1 turns, so a saved -1 selects index 0 (unlimited).
		int initialNumTurns = PlayerPrefs.GetInt("numTurns", 5); // turn index of 3 is t5
		int initialNumArrowsPerTurn = PlayerPrefs.GetInt("numArrowsPerTurn", 4);
		
		dropdown_Game.SelectedIndex = initialGameTypeIndex;
		dropdown_Target.SelectedIndex = initialTargetTypeIndex;
		dropdown_NumTurns.SelectedIndex = (initialNumTurns + 1) / 2;
		// The arrows dropdown is zero-based: a saved value of 4 arrows selects index 3.
		// OnClick_Start adds the 1 back.
		dropdown_NumArrowsPerTurn.SelectedIndex = initialNumArrowsPerTurn - 1;
	}
	
	private void LoadInitialPlayersIntoSlots()
	{
		numPlayersLoadedIntoSlots = PlayerPrefs.GetInt("numPlayersLoadedIntoPlayerSlots", 0);
		
		if (numPlayersLoadedIntoSlots <= 0)
		{
			int j = 0;
			int newID = 0;
			// Makes sure a first saved human exists before slot 0 is filled from master list index
			// 0. The persistent ID is drawn from 20000 up to, but not including, 999999, so it
			// stays clear of the AI range starting at 1000.
			if (!PlayerPrefs.HasKey("playerPersistentID"+j))
			{
				newID = UnityEngine.Random.Range(20000, 999999);
				
				PlayerPrefs.SetInt("playerPersistentID"+0, newID);
				PlayerPrefs.SetString("playerName"+newID, "John Smith");
				PlayerPrefs.SetInt("playerType"+newID, Types.human);
				PlayerPrefs.SetInt("playerFace"+newID, 1);
				PlayerPrefs.SetInt("playerOutfit"+newID, 1);
				PlayerPrefs.SetInt("adventureLevelStarRating_"+1+"_"+newID, 0);
				PlayerPrefs.SetInt("numHumanPlayersSavedInPrefs", 1);
			}
			
			Properties_PlayerSlot p2 = CreatePlayerSlotPropertiesFromSavedIndex(0);
			
			p2.player.playerMasterListIndex = 0;
			p2.playerSlotIndex = 0;
			
			playerSlotIndexes[0] = 0;
			
			AddPlayerPropertiesIntoSlot(p2);
			
			
			
			// The default second slot is computer opponent 1005, so a fresh setup starts as the
			// saved player against an AI opponent.
			Properties_PlayerSlot p = CreatePlayerSlotPropertiesFromSavedIndex(1005);
			
			p.player.playerMasterListIndex = 1005;
			p.playerSlotIndex = 1;
			
			playerSlotIndexes[1] = 1005;
			
			AddPlayerPropertiesIntoSlot(p);
			

			UpdateNumPlayersLoadedIntoSlots();

		}
		else
		{
			int numPlayersToLoad = numPlayersLoadedIntoSlots;
			for (int i = 0; i < numPlayersToLoad; i++)
			{
				// '-99' Could also refer to a PlayerSlot that is empty, ie, when we use the "Custom" button at the
				// Level Select menu, and then click "Exit", to get them back to the Custom Game Menu
				
				int masterListIndex = PlayerPrefs.GetInt("playerMasterListIndexInSlot"+i, -99);
				
				// -99 is the fallback when no key exists for this slot. The slot is kept as an
				// empty entry (-1) instead of being given a player.
				if (masterListIndex == -99)
				{
					playerSlotIndexes[i] = -1;
					
					UpdateNumPlayersLoadedIntoSlots();
				}
				else
				{
					Properties_PlayerSlot p = CreatePlayerSlotPropertiesFromSavedIndex(masterListIndex);
					
					p.playerSlotIndex = i;
					
					AddPlayerPropertiesIntoSlot(p);
				}
			}
		}
		
		PlayerPrefs.SetInt("numPlayersLoadedIntoPlayerSlots", numPlayersLoadedIntoSlots);
		
	}
	
	private void AddPlayerPropertiesIntoSlot(Properties_PlayerSlot p)
	{
		// Slot numbers of six or more are ignored, since playerSlotIndexes holds only six entries.
		if (p.playerSlotIndex >= numPlayerSlotsMax)
		{
			return;
		}
		
		// Creates slots until the target slot exists. Only one is added per call, so this relies
		// on slots being filled in ascending order.
		if (numPlayerSlotsVisible <= p.playerSlotIndex)
		{
			AddPlayerSlot();
		}
		
		PlayerPrefs.SetInt("playerMasterListIndexInSlot"+p.playerSlotIndex, p.player.playerMasterListIndex);
		
		playerSlotIndexes[p.playerSlotIndex] = p.player.playerMasterListIndex;
		
		GameObject[] allPlayerSlotsInScene = GameObject.FindGameObjectsWithTag("playerSlotButton");
		foreach (GameObject psb in allPlayerSlotsInScene)
		{
			if (psb.GetComponent<Properties_PlayerSlot>().playerSlotIndex == p.playerSlotIndex)
			{
				psb.GetComponent<Properties_PlayerSlot>().player = p.player;
				// The slot button shows the player's name; the button's name is set again so
				// clicks keep routing to the slot case.
				psb.GetComponent<dfButton>().Text = psb.GetComponent<Properties_PlayerSlot>().player.playerName;
				psb.name = "customGameMenu_Button_PlayerSlot";
			}
		}
		
		
		playerSlotIndexes[p.playerSlotIndex] = p.player.playerMasterListIndex;
		
		UpdateNumPlayersLoadedIntoSlots();
		
		PlayerPrefs.SetInt("numPlayersLoadedIntoPlayerSlots", numPlayersLoadedIntoSlots);
	}
	
	
	
	
	
	private Properties_PlayerSlot CreatePlayerSlotPropertiesFromSavedIndex(int index)
	{

		Properties_PlayerSlot p = new Properties_PlayerSlot();
		Player player = new Player();
		
		player.playerMasterListIndex = index;
		int playerPersistentID = 0;
		
		
		// Master list indexes below 1000 refer to saved human players and are looked up through
		// "playerPersistentID". Indexes of 1000 and above are computer opponents, taken from the
		// Types tables, with playerType = index - 1000. For example, 1005 gives type 5.
		if (index < 1000)
		{
			
			playerPersistentID = PlayerPrefs.GetInt("playerPersistentID"+index);
			
			player.playerName = PlayerPrefs.GetString("playerName"+playerPersistentID);
			player.faceNumber = PlayerPrefs.GetInt("playerFace"+playerPersistentID);
			player.outfitNumber = PlayerPrefs.GetInt("playerOutfit"+playerPersistentID);
			player.playerType = PlayerPrefs.GetInt("playerType"+playerPersistentID);
			
			p.player = player;
		}
		else
		{
			playerPersistentID = index;
			
			// If they choose a default AI, we need to deal with the uniqueness of a 3-randomly chosen AI,
			// versus a Custom AI...
			
			player.playerName = Types.aiNames[index];

			player.faceNumber = Types.aiFaces[index];
			
			player.outfitNumber = Types.aiOutfits[index];
			
			player.playerType = index - 1000; 
			
			p.player = player;
		}
		
		return p;
	}
	
	private void SaveAllDefaultAIPlayersIntoPrefs()
	{
		// Skips the whole setup when key "playerName1000" exists.
		if (PlayerPrefs.HasKey("playerName"+1000)) return;
		
		
		// 11 items to go here...
		int newPlayerMasterListIndex = 1001;
		int newPlayerType = 1;
		
		PlayerPrefs.SetString("playerName"+newPlayerMasterListIndex, "AI Level 1 - Easy");
		PlayerPrefs.SetInt("playerType"+newPlayerMasterListIndex, newPlayerType);
		PlayerPrefs.SetInt("playerPersistentID"+newPlayerMasterListIndex, newPlayerMasterListIndex);
		PlayerPrefs.SetInt("playerFace"+newPlayerMasterListIndex, 2);
		PlayerPrefs.SetInt("playerOutfit"+newPlayerMasterListIndex, 4);
		
		
		newPlayerMasterListIndex++;
		newPlayerType++;
		
		PlayerPrefs.SetString("playerName"+newPlayerMasterListIndex, "AI Level 2");
		PlayerPrefs.SetInt("playerType"+newPlayerMasterListIndex, newPlayerType);
		PlayerPrefs.SetInt("playerPersistentID"+newPlayerMasterListIndex, newPlayerMasterListIndex);
		PlayerPrefs.SetInt("playerFace"+newPlayerMasterListIndex, 3);
		PlayerPrefs.SetInt("playerOutfit"+newPlayerMasterListIndex, 6);
		
		
		
	
		
		newPlayerMasterListIndex++;
		newPlayerType++;
		
		PlayerPrefs.SetString("playerName"+newPlayerMasterListIndex, "AI Level 3");
		PlayerPrefs.SetInt("playerType"+newPlayerMasterListIndex, newPlayerType);
		PlayerPrefs.SetInt("playerPersistentID"+newPlayerMasterListIndex, newPlayerMasterListIndex);
		PlayerPrefs.SetInt("playerFace"+newPlayerMasterListIndex, 1);
		PlayerPrefs.SetInt("playerOutfit"+newPlayerMasterListIndex, 7);
		
		
		
		

		
		newPlayerMasterListIndex++;
		newPlayerType++;
		
		PlayerPrefs.SetString("playerName"+newPlayerMasterListIndex, "AI Level 4");
		PlayerPrefs.SetInt("playerType"+newPlayerMasterListIndex, newPlayerType);
		PlayerPrefs.SetInt("playerPersistentID"+newPlayerMasterListIndex, newPlayerMasterListIndex);
		PlayerPrefs.SetInt("playerFace"+newPlayerMasterListIndex, 4);
		PlayerPrefs.SetInt("playerOutfit"+newPlayerMasterListIndex, 2);
		
		
		
		
		
		
		newPlayerMasterListIndex++;
		newPlayerType++;
		
		PlayerPrefs.SetString("playerName"+newPlayerMasterListIndex, "AI Level 5 - Medium");
		PlayerPrefs.SetInt("playerType"+newPlayerMasterListIndex, newPlayerType);
		PlayerPrefs.SetInt("playerPersistentID"+newPlayerMasterListIndex, newPlayerMasterListIndex);
		PlayerPrefs.SetInt("playerFace"+newPlayerMasterListIndex, 5);
		PlayerPrefs.SetInt("playerOutfit"+newPlayerMasterListIndex, 7);
		
		
		
		
		
		
		newPlayerMasterListIndex++;
		newPlayerType++;
		
		PlayerPrefs.SetString("playerName"+newPlayerMasterListIndex, "AI Level 6");
		PlayerPrefs.SetInt("playerType"+newPlayerMasterListIndex, 6);
		PlayerPrefs.SetInt("playerPersistentID"+newPlayerMasterListIndex, newPlayerMasterListIndex);
		PlayerPrefs.SetInt("playerFace"+newPlayerMasterListIndex, 6);
		PlayerPrefs.SetInt("playerOutfit"+newPlayerMasterListIndex, 1);

		
		
		
		
		newPlayerMasterListIndex++;
		newPlayerType++;
		
		PlayerPrefs.SetString("playerName"+newPlayerMasterListIndex, "AI Level 7");
		PlayerPrefs.SetInt("playerType"+newPlayerMasterListIndex, newPlayerType);
		PlayerPrefs.SetInt("playerPersistentID"+newPlayerMasterListIndex, newPlayerMasterListIndex);
		PlayerPrefs.SetInt("playerFace"+newPlayerMasterListIndex, 7);
		PlayerPrefs.SetInt("playerOutfit"+newPlayerMasterListIndex, 3);
		
		
		
		
		
		
		newPlayerMasterListIndex++;
		newPlayerType++;
		
		PlayerPrefs.SetString("playerName"+newPlayerMasterListIndex, "AI Level 8 - Hard");
		PlayerPrefs.SetInt("playerType"+newPlayerMasterListIndex, newPlayerType);
		PlayerPrefs.SetInt("playerPersistentID"+newPlayerMasterListIndex, newPlayerMasterListIndex);
		PlayerPrefs.SetInt("playerFace"+newPlayerMasterListIndex, 8);
		PlayerPrefs.SetInt("playerOutfit"+newPlayerMasterListIndex, 5);
		
		
		
		
		
		
		newPlayerMasterListIndex++;
		newPlayerType++;
		
		PlayerPrefs.SetString("playerName"+newPlayerMasterListIndex, "AI Level 9");
		PlayerPrefs.SetInt("playerType"+newPlayerMasterListIndex, newPlayerType);
		PlayerPrefs.SetInt("playerPersistentID"+newPlayerMasterListIndex, newPlayerMasterListIndex);
		PlayerPrefs.SetInt("playerFace"+newPlayerMasterListIndex, 9);
		PlayerPrefs.SetInt("playerOutfit"+newPlayerMasterListIndex, 2);
		
		
		
		
		
		
		newPlayerMasterListIndex++;
		newPlayerType++;
		
		PlayerPrefs.SetString("playerName"+newPlayerMasterListIndex, "AI Level 10 - Very Hard");
		PlayerPrefs.SetInt("playerType"+newPlayerMasterListIndex, newPlayerType);
		PlayerPrefs.SetInt("playerPersistentID"+newPlayerMasterListIndex, newPlayerMasterListIndex);
		PlayerPrefs.SetInt("playerFace"+newPlayerMasterListIndex, 4);
		PlayerPrefs.SetInt("playerOutfit"+newPlayerMasterListIndex, 3);




		newPlayerMasterListIndex++;
		newPlayerType++;
		
		
		PlayerPrefs.SetString("playerName"+newPlayerMasterListIndex, "AI Level 11 - Perfect");
		PlayerPrefs.SetInt("playerType"+newPlayerMasterListIndex, newPlayerType);
		PlayerPrefs.SetInt("playerPersistentID"+newPlayerMasterListIndex, newPlayerMasterListIndex);
		PlayerPrefs.SetInt("playerFace"+newPlayerMasterListIndex, 1);
		PlayerPrefs.SetInt("playerOutfit"+newPlayerMasterListIndex, 8);
		
		
		
	}
	
	
	private void OnClick_Start()
	{
		PlayerPrefs.SetInt("isGameAdventure", 0);
		
		PlayerPrefs.SetInt("prefsAdventureShowFinaleNow", 0);
		
		bool trigger_PlayerSlot_Errors = false;
		
		
		int gameType = 0;
		int targetType = 0;
		int numArrowsPerTurn = 0;
		int numTurns = 0;
		string gameName = string.Empty;
		
		switch (dropdown_Game.SelectedIndex)
		{
			case index_Game_HighestScore: // Highest Score
				gameType = Types.game_HighestScore;
				gameName = "Highest Score";
				break;
			case index_Game_AroundTheWorld: // Around The World
				gameType = Types.game_AroundTheWorld;
				gameName = "Around The World";
				break;
			case index_Game_301: // 301
				gameType = Types.game_301;
				gameName = "301";
				break;
			case index_Game_Cricket: // Cricket
				gameType = Types.game_Cricket;
				gameName = "Cricket";
				break;
		}
		
		PlayerPrefs.SetInt("gameType", gameType);
		PlayerPrefs.SetString("gameName", gameName);
		
		switch (dropdown_Target.SelectedIndex)
		{
			case index_Target_Archery: // Archery
				targetType = Types.target_Archery;
				break;
			case index_Target_Darts: // Darts
				targetType = Types.target_Darts;
				break;
		}
		
		PlayerPrefs.SetInt("targetType", targetType);
		
		// UNLIMITED rounds == -1
		
		if (dropdown_NumTurns.SelectedIndex == index_NumTurns_Unlimited)
		{
			// Index 0 is "unlimited" and is saved as -1. Any other index n is saved as its count
			// of 2n - 1 turns.
			numTurns = Types.numberOfTurns_unlimited;
		}
		else
		{
			numTurns = dropdown_NumTurns.SelectedIndex * 2 - 1;
		}
		
		PlayerPrefs.SetInt("numTurns", numTurns);
		
		numArrowsPerTurn = dropdown_NumArrowsPerTurn.SelectedIndex + 1;
		PlayerPrefs.SetInt("numArrowsPerTurn", numArrowsPerTurn);
		
		
		PlayerPrefs.SetInt("lastPlayedAdventureLevel", 0);

		// Empty slots are removed before the match starts, so the slot keys saved for the next
		// scene hold only filled slots.
		DeleteAllEmptyPlayerSlots();
		
		
		if(trigger_PlayerSlot_Errors == false)
		{
			customGameMenu_Panel.Opacity = 0f;
			
			// Unsubscribes this menu from Message.Broadcast before the scene load, so the static
			// event no longer points at a destroyed object.
			new Message("removeYourselfFromTheBroadcast");
			
			// Writes every setting to disk before the next scene reads them.
			PlayerPrefs.Save();
		
			Application.LoadLevel("Scene1");
		}
	}
}
