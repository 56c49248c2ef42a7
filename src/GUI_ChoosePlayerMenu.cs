using UnityEngine;
using System.Collections.Generic;

public class GUI_ChoosePlayerMenu : MonoBehaviour {

	public GameObject prefab_Button_50x50;
	public GameObject prefab_Button_300x50;
	public GameObject prefab_Button_300x50a;
	
	private dfTweenFloat[] panel_Fades;
	public dfTweenFloat panel_FadeIn;
	public dfTweenFloat panel_FadeOut;
	
	public dfPanel panel;
	
	int numHumanPlayersSavedInPrefs;

	private int selected_ButtonIndex = -1;
	private string selected_ButtonPlayerName;
	
	private dfButton button_Edit;
	private dfButton button_Delete;
	private dfButton button_OK;
	
	public GameObject playerModelPreview;
	public GameObject playerModelPreview_Face;
	public GameObject playerModelPreview_Outfit;
	
	private int currentFacePreview = 1;
	private int currentOutfitPreview = 1;
	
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
	
	private dfTextbox textBox_Edit_PlayerName;
	private dfTextbox textBox_New_PlayerName;
	
	public dfScrollPanel scrollPanel_Humans;
	public dfScrollPanel scrollPanel_AI;
	
	private dfLabel label_AI;
	private dfLabel label_Human;
	
	private dfScrollbar scrollBar_AI;
	
	
	//Panel to edit players
	GameObject editPlayer_go;
	dfPanel panel_EditPlayer;
	
	dfTweenFloat[] panel_Edit_Fades;
	dfTweenFloat panel_EditPlayer_FadeIn;
	dfTweenFloat panel_EditPlayer_FadeOut;
	
	
	//Panel to add a new player
	GameObject newPlayer_go;
	dfPanel panel_NewPlayer;
	
	dfTweenFloat[] panel_New_Fades;
	dfTweenFloat panel_NewPlayer_FadeIn;
	dfTweenFloat panel_NewPlayer_FadeOut;
	
	
	//Panel that asks if you are sure you want to delete the player
	GameObject areYouSureDeletePlayer_go;
	dfPanel panel_AreYouSureDeletePlayer;
	
	dfTweenFloat[] panel_AreYouSureDeletePlayer_Fades;
	dfTweenFloat panel_AreYouSureDeletePlayer_FadeIn;
	dfTweenFloat panel_AreYouSureDeletePlayer_FadeOut;
	
	
	
	
	dfButton button_EditPanel_OK;
	
	
	bool choosingForAdventureGame = false;
	
	// Use this for initialization
	void Start () {
		// Removing this handler happens only on the "removeYourselfFromTheBroadcast" text. Until
		// then every broadcast reaches this object.
		Message.Broadcast += OnBroadcast;

		////////\\\\\\\\////////\\\\\\\\////////\\\\\\\\
		//Panel for editing player name
		editPlayer_go 					= GameObject.Find("choosePlayerMenu_EditPlayerPanel");
		panel_EditPlayer       			= editPlayer_go.GetComponent<dfPanel>();
		
		panel_Edit_Fades 				= editPlayer_go.GetComponents<dfTweenFloat>();
		
		// Each panel carries its fade tweens as separate components, and they are told apart only
		// by TweenName. A missing "fadeIn" or "fadeOut" leaves that field null.
		foreach(dfTweenFloat r in panel_Edit_Fades)
		{
			if(r.TweenName == "fadeIn")
			{
				panel_EditPlayer_FadeIn = r;
			}
			else if(r.TweenName == "fadeOut")
			{
				panel_EditPlayer_FadeOut = r;
			}
		}
		
		
		////////\\\\\\\\////////\\\\\\\\////////\\\\\\\\
		//Panel for adding new player
		newPlayer_go 					= GameObject.Find("choosePlayerMenu_NewPlayerPanel");
		panel_NewPlayer      			= newPlayer_go.GetComponent<dfPanel>();
		
		panel_New_Fades 				= newPlayer_go.GetComponents<dfTweenFloat>();
		
		foreach(dfTweenFloat r in panel_New_Fades)
		{
			if(r.TweenName == "fadeIn")
			{
				panel_NewPlayer_FadeIn = r;
			}
			else if(r.TweenName == "fadeOut")
			{
				panel_NewPlayer_FadeOut = r;
			}
		}
		
		
		////////\\\\\\\\////////\\\\\\\\////////\\\\\\\\
		//Panel that asks if you are sure you want to delete the player
		areYouSureDeletePlayer_go 					= GameObject.Find("choosePlayerMenu_AreYouSure_DeletePlayer_Container");
		panel_AreYouSureDeletePlayer     			= areYouSureDeletePlayer_go.GetComponent<dfPanel>();
		
		panel_AreYouSureDeletePlayer_Fades 			= areYouSureDeletePlayer_go.GetComponents<dfTweenFloat>();
		
		foreach(dfTweenFloat r in panel_AreYouSureDeletePlayer_Fades)
		{
			if(r.TweenName == "fadeIn")
			{
				panel_AreYouSureDeletePlayer_FadeIn = r;
			}
			else if(r.TweenName == "fadeOut")
			{
				panel_AreYouSureDeletePlayer_FadeOut = r;
			}
		}
		
		
		////////\\\\\\\\////////\\\\\\\\////////\\\\\\\\
		button_Edit    = 	GameObject.Find("choosePlayerMenu_Button_Edit").GetComponent<dfButton>();
		button_Delete  = 	GameObject.Find("choosePlayerMenu_Button_Delete").GetComponent<dfButton>();
		button_OK      = 	GameObject.Find("choosePlayerMenu_Button_OK").GetComponent<dfButton>();
		
		textBox_Edit_PlayerName = GameObject.Find("editPlayer_TextBox_PlayerName").GetComponent<dfTextbox>();
		textBox_New_PlayerName  = GameObject.Find("newPlayer_TextBox_PlayerName").GetComponent<dfTextbox>();
		
		label_AI 	= 	GameObject.Find("choosePlayerMenu_Label_AI").GetComponent<dfLabel>();
		label_Human = 	GameObject.Find("choosePlayerMenu_Label_Human").GetComponent<dfLabel>();
		
		scrollBar_AI = GameObject.Find("choosePlayerMenu_ScrollBar_AI").GetComponent<dfScrollbar>();
		
		//Fill the scroll panel with AI player buttons
		RedrawScrollPanel_AI();

		//I just got started
		 new Message("messageChoosePlayerStarted");
		
	}
	
	private void EnableAndShow()
	{
		// The screen state is saved for the next launch: 12 for this menu, and 2 for the adventure
		// screen in the adventure variants.
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqCustomGameMenuChoosePlayer); //Choose a Player
		
		//Fill the scroll panel with player buttons
		RedrawScrollPanel_Humans();
		
		choosingForAdventureGame = false;
		scrollPanel_AI.IsVisible = true;
		scrollBar_AI.IsVisible = true;
		label_AI.IsVisible = true;
		label_Human.IsVisible = true;
		
		panel.Enable();
		
		button_Edit.Disable();
		button_Delete.Disable();
		button_OK.Disable();
		
		playerModelPreview.SetActive(false);
		
		panel_FadeIn.Play();
	}
	
	private void EnableAndShow_ForAdventure()
	{
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqAdventureMenuChoosePlayer); //Adventure screen
		
		//Fill the scroll panel with player buttons
		RedrawScrollPanel_Humans();
		
		choosingForAdventureGame = true;
		scrollPanel_AI.IsVisible = false;
		scrollBar_AI.IsVisible = false;
		label_AI.IsVisible = false;
		label_Human.IsVisible = false;
		
		panel.Enable();
		
		button_Edit.Disable();
		button_Delete.Disable();
		button_OK.Disable();
		
		playerModelPreview.SetActive(false);
		
		panel_FadeIn.Play();
	}
	
	private void EnableAndShowRightAway()
	{
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqCustomGameMenuChoosePlayer); //Choose a Player
		
		//Fill the scroll panel with player buttons
		RedrawScrollPanel_Humans();
		
		choosingForAdventureGame = false;
		scrollPanel_AI.IsVisible = true;
		scrollBar_AI.IsVisible = true;
		label_AI.IsVisible = true;
		label_Human.IsVisible = true;
		
		panel.Enable();
		
		button_Edit.Disable();
		button_Delete.Disable();
		button_OK.Disable();
		
		playerModelPreview.SetActive(false);
		
		// This shows the panel at once, with opacity set directly instead of playing the fade-in.
		panel.Opacity = 1;
	}
	
	private void EnableAndShowRightAway_ForAdventure()
	{
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqAdventureMenuChoosePlayer); //Adventure screen
		
		//Fill the scroll panel with player buttons
		RedrawScrollPanel_Humans();
		
		choosingForAdventureGame = true;
		scrollPanel_AI.IsVisible = false;
		scrollBar_AI.IsVisible = false;
		label_AI.IsVisible = false;
		label_Human.IsVisible = false;
		
		panel.Enable();
		
		button_Edit.Disable();
		button_Delete.Disable();
		button_OK.Disable();
		
		playerModelPreview.SetActive(false);
		
		panel.Opacity = 1;
	}
	
	public void SendMessage_ButtonWasClicked(dfControl control, dfMouseEventArgs mouseEvent)
    {
        new Message_ButtonClicked(control, mouseEvent);
    }
   
	//This is a communications center - recieves messages. Compare to this OnClick:
	private void OnBroadcast(Message message)
    {
        switch (message.type)
        {
            case Message.MessageType.ButtonClicked:
                OnClick_Button((message as Message_ButtonClicked).control, (message as Message_ButtonClicked).mouseEvent);
                break;

            case Message.MessageType.Text:
                HandleTextMessage(message);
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
				panel.Opacity = 0;
			break;
			
			//Comes from GUI_CustomGameMenu
			case "messageShowChoosePlayerMenuFromCustomGameMenuNowThatItsLoaded":
				EnableAndShow();
			break;
			
			case "messageGoBackOneScreen":
				//Make sure it's showing, not just fading in or out
				if(panel.Opacity == 1)
				{
					this.GoBack();
				}
			break;
			
			case "allPlayersWereJustSetBackToDefaults":
				LoadAllHumanPlayersIntoButtons();
				RedrawScrollPanel_Humans();
			break;
			
			//Comes from GUI_AdventureScreenMenu
			case "messageShowChoosePlayerMenuForAdventure":
				EnableAndShow_ForAdventure();
			break;
		}
	}
	
	
	//Click buttons
	public void OnClick_Button(dfControl control, dfMouseEventArgs mouseEvent) 
	{
		Texture newTexture = null;
		
        switch(mouseEvent.Source.name)
		{
			
			
			///// ---------- FIRST PANEL SCREEN BUTTON CLICKS ---------- /////
			//OK
			case "choosePlayerMenu_Button_OK":
				panel_FadeOut.Play();
				playerModelPreview.SetActive(false);
			
				if(choosingForAdventureGame == true)
				{
					new Message_EnableAdvMenuSelButtonIndex(selected_ButtonIndex);
				}
				else
				{
					// Without a selection the index is still -1, so both branches send -1. Any
					// selected index, human or AI, is passed on.
					if(selected_ButtonIndex > -1)
					{
						new Message_EnableCusMenuSelButtonIndex(selected_ButtonIndex);
					}
					else
					{
						new Message_EnableCusMenuSelButtonIndex(-1);
					}
				}
			break;
			
			//Cancel
			case "choosePlayerMenu_Button_Cancel":
				panel_FadeOut.Play();
				playerModelPreview.SetActive(false);
			
				if(choosingForAdventureGame == true)
				{
					new Message("messageShowMainMenu"); 
				}
				else
				{
					new Message_EnableCusMenuSelButtonIndex(-1);
				}
			break;
			
			//Human Player Name Button clicked!
			case "playerNameButton":
				selected_ButtonIndex 			= mouseEvent.Source.GetComponent<Properties_PlayerNameButton>().index;
				selected_ButtonPlayerName 		= mouseEvent.Source.GetComponent<Properties_PlayerNameButton>().playerButtonName;
				
				currentFacePreview = mouseEvent.Source.GetComponent<Properties_PlayerNameButton>().faceNumber;
				currentOutfitPreview = mouseEvent.Source.GetComponent<Properties_PlayerNameButton>().outfitNumber;
				
				MakePlayerModelLookLikeTheSelectedPlayer();
				HighlightThisPlayerNameButton(selected_ButtonIndex);
				
				button_Edit.Enable();
				button_OK.Enable();
			
				// Delete stays disabled when just one human is saved, so the last player can't be
				// removed.
				if(numHumanPlayersSavedInPrefs > 1)
				{
					button_Delete.Enable();
				}
			break;
			
			//AI Player Name Button clicked!
			case "AINameButton":
				selected_ButtonIndex 			= mouseEvent.Source.GetComponent<Properties_PlayerNameButton>().index;
				selected_ButtonPlayerName 		= mouseEvent.Source.GetComponent<Properties_PlayerNameButton>().playerButtonName;
				
				currentFacePreview = mouseEvent.Source.GetComponent<Properties_PlayerNameButton>().faceNumber;
				currentOutfitPreview = mouseEvent.Source.GetComponent<Properties_PlayerNameButton>().outfitNumber;
				
				MakePlayerModelLookLikeTheSelectedPlayer();
				HighlightThisPlayerNameButton(selected_ButtonIndex);
				
				button_OK.Enable();
				// AI entries come from fixed tables and have no prefs slot, so editing and
				// deleting are turned off for them.
				button_Edit.Disable();
				button_Delete.Disable();
			break;
			
			//New Player button clicked
			case "choosePlayerMenu_Button_New":
				HighlightThisPlayerNameButton(selected_ButtonIndex);
				ShowNewPlayerPanel();
			break;
			
			//Edit Player button clicked
			case "choosePlayerMenu_Button_Edit":
				HighlightThisPlayerNameButton(selected_ButtonIndex);
				ShowEditPanelAndPopulateWithPlayerValues();
			break;
			
			//Delete Player button clicked
			case "choosePlayerMenu_Button_Delete":
				HighlightThisPlayerNameButton(selected_ButtonIndex);
				ShowAreYouSurePanel_DeletePlayer();
			break;
			
			//Yes, delete player
			case "areYouSure_DeletePlayer_Button_OK":
				//Remove the name from the scroll list
				DeleteThisPlayerNameButton(selected_ButtonIndex);
				HideAreYouSurePanel_DeletePlayer();
				RedrawScrollPanel_Humans();
			break;
			
			//Don't delete
			case "areYouSure_DeletePlayer_Button_Cancel":
				HideAreYouSurePanel_DeletePlayer();
			break;
			
			///// ---------- EDIT PANEL SCREEN BUTTON CLICKS ---------- /////
			case "editPlayer_Button_OK":
				HideEditPanelAndAcceptChanges();
				RedrawScrollPanel_Humans();
			break;
			
			///// ---------- NEW PANEL SCREEN BUTTON CLICKS ---------- /////
			case "newPlayer_Button_OK":
				HideNewPanelAndAddNewPlayer();
				RedrawScrollPanel_Humans();
			break;
			
			case "newPlayer_Button_Cancel":
				HideNewPanel();
			break;
			
			
			
			///// ---------- SWITCH FACE AND OUTFIT ON THE PLAYER MODEL LOOKING AT THE PLAYER ---------- /////
			case "button_Head_Next":
				
				// Face numbers run from 1 to 9 and wrap from 9 back to 1. A value outside that
				// range leaves newTexture null, and null is what gets set on the material.
				if(currentFacePreview == 9)
				{
					currentFacePreview = 1;
					newTexture = face01;
				}
				else if(currentFacePreview == 1)
				{
					currentFacePreview = 2;
					newTexture = face02;
				}
				else if(currentFacePreview == 2)
				{
					currentFacePreview = 3;
					newTexture = face03;
				}
				else if(currentFacePreview == 3)
				{
					currentFacePreview = 4;
					newTexture = face04;
				}
				else if(currentFacePreview == 4)
				{
					currentFacePreview = 5;
					newTexture = face05;
				}
				else if(currentFacePreview == 5)
				{
					currentFacePreview = 6;
					newTexture = face06;
				}
				else if(currentFacePreview == 6)
				{
					currentFacePreview = 7;
					newTexture = face07;
				}
				else if(currentFacePreview == 7)
				{
					currentFacePreview = 8;
					newTexture = face08;
				}
				else if(currentFacePreview == 8)
				{
					currentFacePreview = 9;
					newTexture = face09;
				}
				
				playerModelPreview_Face.renderer.materials[0].SetTexture("_MainTex", newTexture);
			break;
			
			case "button_Head_Prev":
			
				// Moving back wraps from 1 to 9. The outfit cases below do the same over 1 to 8.
				if(currentFacePreview == 1)
				{
					currentFacePreview = 9;
					newTexture = face09;
				}
				else if(currentFacePreview == 2)
				{
					currentFacePreview = 1;
					newTexture = face01;
				}
				else if(currentFacePreview == 3)
				{
					currentFacePreview = 2;
					newTexture = face02;
				}
				else if(currentFacePreview == 4)
				{
					currentFacePreview = 3;
					newTexture = face03;
				}
				else if(currentFacePreview == 5)
				{
					currentFacePreview = 4;
					newTexture = face04;
				}
				else if(currentFacePreview == 6)
				{
					currentFacePreview = 5;
					newTexture = face05;
				}
				else if(currentFacePreview == 7)
				{
					currentFacePreview = 6;
					newTexture = face06;
				}
				else if(currentFacePreview == 8)
				{
					currentFacePreview = 7;
					newTexture = face07;
				}
				else if(currentFacePreview == 9)
				{
					currentFacePreview = 8;
					newTexture = face08;
				}
				
				playerModelPreview_Face.renderer.materials[0].SetTexture("_MainTex", newTexture);
				
			break;
			
			
			case "button_Outfit_Next":
				// Outfit numbers run from 1 to 8 and wrap from 8 back to 1.
				if(currentOutfitPreview == 8)
				{
					currentOutfitPreview = 1;
					newTexture = outfit01;
				}
				else if(currentOutfitPreview == 1)
				{
					currentOutfitPreview = 2;
					newTexture = outfit02;
				}
				else if(currentOutfitPreview == 2)
				{
					currentOutfitPreview = 3;
					newTexture = outfit03;
				}
				else if(currentOutfitPreview == 3)
				{
					currentOutfitPreview = 4;
					newTexture = outfit04;
				}
				else if(currentOutfitPreview == 4)
				{
					currentOutfitPreview = 5;
					newTexture = outfit05;
				}
				else if(currentOutfitPreview == 5)
				{
					currentOutfitPreview = 6;
					newTexture = outfit06;
				}
				else if(currentOutfitPreview == 6)
				{
					currentOutfitPreview = 7;
					newTexture = outfit07;
				}
				else if(currentOutfitPreview == 7)
				{
					currentOutfitPreview = 8;
					newTexture = outfit08;
				}
				
				playerModelPreview_Outfit.renderer.materials[0].SetTexture("_MainTex", newTexture);

			break;
			
			case "button_Outfit_Prev":
			
				if(currentOutfitPreview == 1)
				{
					currentOutfitPreview = 8;
					newTexture = outfit08;
				}
				else if(currentOutfitPreview == 2)
				{
					currentOutfitPreview = 1;
					newTexture = outfit01;
				}
				else if(currentOutfitPreview == 3)
				{
					currentOutfitPreview = 2;
					newTexture = outfit02;
				}
				else if(currentOutfitPreview == 4)
				{
					currentOutfitPreview = 3;
					newTexture = outfit03;
				}
				else if(currentOutfitPreview == 5)
				{
					currentOutfitPreview = 4;
					newTexture = outfit04;
				}
				else if(currentOutfitPreview == 6)
				{
					currentOutfitPreview = 5;
					newTexture = outfit05;
				}
				else if(currentOutfitPreview == 7)
				{
					currentOutfitPreview = 6;
					newTexture = outfit06;
				}
				else if(currentOutfitPreview == 8)
				{
					currentOutfitPreview = 7;
					newTexture = outfit07;
				}
				
				playerModelPreview_Outfit.renderer.materials[0].SetTexture("_MainTex", newTexture);
				
			break;
		}
	}
	
	//For adding the actual buttons to the scroll panel
	private void BindOnClick(dfButton tempDfButton)
	{
		dfEventBinding binding = tempDfButton.GetComponent<dfEventBinding>();
		// The prefab's existing binding is removed first, then pointed at this component's
		// forwarding method, so clicks reach OnBroadcast through a message.
		binding.Unbind();
		binding.DataTarget.Component = this;
		binding.DataTarget.MemberName = "SendMessage_ButtonWasClicked";
		binding.Bind();
	}
	
	
	//Load values from player prefs for the appropriate name type - human:
	//This Redraw is vital because you MUST create and destroy the name buttons all the time
	//Since I can't do that in RefreshNameButtonsAndTextFromPlayerPrefs, this redraw method does a fresh load of them
	//Whenever you do "Add New" player or delete a player I've added calls to this method
	private void RedrawScrollPanel_Humans()
	{
		//Destroy all buttons currently in the scroll panel
		List<GameObject> allChildren = new List<GameObject>();
		foreach(Transform child in scrollPanel_Humans.transform)
		{
			allChildren.Add(child.gameObject);
		}
		
		//Sending each of them to a delegate to destory them
		allChildren.ForEach(child => {
			Destroy(child);
			return;
		});
		
		//Load number of names from player prefs
		numHumanPlayersSavedInPrefs = PlayerPrefs.GetInt("numHumanPlayersSavedInPrefs", 1);
		
		//Add child for each name that is stored in prefs
		LoadAllHumanPlayersIntoButtons();
	}
	
	//Load values from player prefs for the appropriate name type - AI:
	//This Redraw is vital because you MUST create and destroy the name buttons all the time
	//Since I can't do that in RefreshNameButtonsAndTextFromPlayerPrefs, this redraw method does a fresh load of them
	//Whenever you do "Add New" player or delete a player I've added calls to this method
	private void RedrawScrollPanel_AI()
	{
		//Destroy all buttons currently in the scroll panel
		List<GameObject> allChildren = new List<GameObject>();
		foreach(Transform child in scrollPanel_AI.transform)
		{
			allChildren.Add(child.gameObject);
		}
		
		//Sending each of them to a delegate to destory them
		allChildren.ForEach(child => {
			Destroy(child);
			return;
		});
		
		//Add child for each name that is stored in prefs
		LoadAllAIPlayersIntoButtons();
	}
	
	
	//Load all the AI players into buttons
	private void LoadAllAIPlayersIntoButtons()
	{
		//From 1001 to 1011 right now. Could add more
		for(int i = 1001; i <= 1011; i++)
		{
			//Add new children
			AddAINameButton(
			Types.aiNames[i], //Name
			Types.aiFaces[i], //Face
			Types.aiOutfits[i], //Outfit
			i //Save their player ID/array position
			);
		}
	}
	
	//Load all the human players into buttons
	private void LoadAllHumanPlayersIntoButtons()
	{
		int i = 0;
		int p;
		
		//Backwards works better adding them to the panel in this manner
		for(i = (numHumanPlayersSavedInPrefs - 1); i >= 0; i--)
		{
			//This is the index in the array that gives info about the human player
			//Important note: For players 1001 - 1024, this index is the same as the PlayerID. But once players 20,000 - 999,999 start getting 
			//rolled, this spot in the array will just have a value between 0 and the number of human players saved in prefs						
			p = PlayerPrefs.GetInt("playerPersistentID" + i);

			//If no name is saved, then the default is "John Smith"
			string p_name = PlayerPrefs.GetString("playerName" + p, "John Smith");
			
			//If no face is saved, then the default is #1
			int p_face = PlayerPrefs.GetInt("playerFace" + p, 1);
			
			//If no outfit is saved, then the default is #1
			int p_outfit = PlayerPrefs.GetInt("playerOutfit" + p, 1);
			
			//Add new children
			AddHumanNameButton(p_name, p_face, p_outfit, i);
		}
		
	}
	
	//Add new human name button
	private void AddHumanNameButton(string p_name, int p_faceNumber, int p_outfitNumber, int p_index)
	{
		GameObject tempDfButton = (GameObject) Instantiate(prefab_Button_300x50a);
		// Only human buttons get this tag. Highlight, delete and selected-button lookups search by
		// it, so AI buttons are never touched by them.
		tempDfButton.tag = "playerNameButton"; //Makes it so I can check this object for whether or not its the selected one
		
		//Add properties to it
		tempDfButton.AddComponent<Properties_PlayerNameButton>();
		
		//For when you want to check on which button is selected
		tempDfButton.GetComponent<Properties_PlayerNameButton>().index 	= p_index;
		
		//All the things this button needs to know, for when it's the highlighted one and "OK" is clicked in other menus, and 
		//the other menus need to get the values of this button. It shouldn't have to look this stuff up again in this game; prefs are used in other situations.
		tempDfButton.GetComponent<Properties_PlayerNameButton>().playerButtonName 		= p_name;
		tempDfButton.GetComponent<Properties_PlayerNameButton>().faceNumber 			= p_faceNumber;
		tempDfButton.GetComponent<Properties_PlayerNameButton>().outfitNumber 			= p_outfitNumber;
		
		dfButton newBtn = tempDfButton.GetComponent<dfButton>();
		newBtn.Text = p_name;
		// The click handler switches on this name, so it must match the case label exactly.
		newBtn.name = "playerNameButton";
		
		//Tell this button what to do when one of these buttons is clicked
		BindOnClick(newBtn);
		
		//Make sure it's not hidden behind anything
		newBtn.ZOrder = -1;
		
		//Add this new button to the scroll panel
		scrollPanel_Humans.AddControl(newBtn as dfControl);
	}
	
	//Add new AI name button
	private void AddAINameButton(string p_name, int p_faceNumber, int p_outfitNumber, int p_index)
	{
		GameObject tempDfButton = (GameObject) Instantiate(prefab_Button_300x50a);
		// This tag differs in case from the name check in OnClick_Button. Highlighting searches
		// only "playerNameButton", so AI buttons are not highlighted.
		tempDfButton.tag = "aiNameButton"; //Makes it so I can check this object for whether or not its the selected one
		
		//Add properties to it
		tempDfButton.AddComponent<Properties_PlayerNameButton>();
		
		//For when you want to check on which button is selected
		tempDfButton.GetComponent<Properties_PlayerNameButton>().index 	= p_index;
		
		//All the things this button needs to know, for when it's the highlighted one and "OK" is clicked in other menus, and 
		//the other menus need to get the values of this button. It shouldn't have to look this stuff up again in this game; prefs are used in other situations.
		tempDfButton.GetComponent<Properties_PlayerNameButton>().playerButtonName 		= p_name;
		tempDfButton.GetComponent<Properties_PlayerNameButton>().faceNumber 			= p_faceNumber;
		tempDfButton.GetComponent<Properties_PlayerNameButton>().outfitNumber 			= p_outfitNumber;
		
		dfButton newBtn = tempDfButton.GetComponent<dfButton>();
		newBtn.Text = p_name;
		newBtn.name = "AINameButton";
		
		//Tell this button what to do when one of these buttons is clicked
		BindOnClick(newBtn);
		
		//Make sure it's not hidden behind anything
		newBtn.ZOrder = -1;
		
		//Add this new button to the scroll panel
		scrollPanel_AI.AddControl(newBtn as dfControl);
	}
	
	
	//Highlighted name button
	private void HighlightThisPlayerNameButton(int index)
	{
		GameObject[] allButtons = GameObject.FindGameObjectsWithTag("playerNameButton");
		
		foreach(GameObject button_go in allButtons)
		{
			if(button_go.GetComponent<Properties_PlayerNameButton>().index == index)
			{
				button_go.GetComponent<dfButton>().State = dfButton.ButtonState.Hover;
			}
			else
			{
				button_go.GetComponent<dfButton>().State = dfButton.ButtonState.Default;
			}
		}
	}
	
	//Delete name button
	private void DeleteThisPlayerNameButton(int index)
	{
		GameObject[] allButtons = GameObject.FindGameObjectsWithTag("playerNameButton");
		
		bool foundMatchSoDestroy = false;
		
		foreach(GameObject button_go in allButtons)
		{
			//If this is a match, yet the name hasn't been destroyed
			if(button_go.GetComponent<Properties_PlayerNameButton>().index == index && foundMatchSoDestroy == false)
			{
				foundMatchSoDestroy = true;
				Destroy(button_go);
				
				//If you're deleting a name, you need to shift the PlayerPrefs down one
				RemoveOneAndShiftPlayerPrefsDown(index);
			}
		}
		
		//Reduce all higher indexes in this list
		foreach(GameObject button_go in allButtons)
		{
			//If this is above the one you just deleted, reduce its index
			if(button_go.GetComponent<Properties_PlayerNameButton>().index > index)
			{
				button_go.GetComponent<Properties_PlayerNameButton>().index--;
			}
		}
		
		//Make sure they have to reselect a button after this
		button_Edit.Disable();
		button_Delete.Disable();
		button_OK.Disable();
		
		//Tell it it should refresh its scroll panel
		new Message_PlayerDeletedFromPrefs(index);
	}
	
	//Different than deleting one button in the scroll panel; this removes one from prefs & shifts other ones down
	private void RemoveOneAndShiftPlayerPrefsDown(int index)
	{
		//Can't remove if there's only one
		if(numHumanPlayersSavedInPrefs == 1)
		{
			return;
		}
		
		// The persistent ID has to be read before the shift below overwrites this slot. Otherwise
		// the wrong player's name, face and stats would be deleted.
		int personalID = PlayerPrefs.GetInt("playerPersistentID" + index);
		
		//If you're deleting one that is not the last in the array, shift them down one
		for(int i = index; i < numHumanPlayersSavedInPrefs - 1; i++)
		{
			//Set this position, like 5, to 6's value. 6 becomes 5, 7 becomes 6, etc
			int upOne = PlayerPrefs.GetInt("playerPersistentID" + (i+1));
			
			PlayerPrefs.SetInt("playerPersistentID" + i, upOne);
			
			//Delete duplicate pref that was at 6, 7, 8, whatever
			PlayerPrefs.DeleteKey("playerPersistentID" + (i+1));
		}
		
		//Need to delete name, face, etc
		DeleteAllPlayerPrefsForThisPersistentID(personalID);
		
		//Delete 7's pref from 7's array position - should just be EMPTY at the end of the pref list
		PlayerPrefs.DeleteKey("playerPersistentID" + numHumanPlayersSavedInPrefs);
		
		//Reduce amount
		numHumanPlayersSavedInPrefs--;
		
		//Save new amount
		PlayerPrefs.SetInt("numHumanPlayersSavedInPrefs", numHumanPlayersSavedInPrefs);
	}
	
	//This goes through everything that's saved about the player and deletes it so it is back to default
	private void DeleteAllPlayerPrefsForThisPersistentID(int p)
	{
		//Sound effects, music, object tracker (true/false pref stats), adv level faster/leaderboards
		foreach(string m in Types.somePlayerPrefsToDelete)
		{
			PlayerPrefs.DeleteKey(m + p);
		}
		
		//Adventure Level Star Ratings
		for(int i = 1; i <= Types.totalNumberOfAdventureLevels; i++)
		{
			PlayerPrefs.DeleteKey("adventureLevelStarRating_" + i + "_" + p);
		}
		
		//adventureHighestScore_37_12345678
		for(int i = 1; i <= Types.totalNumberOfAdventureLevels; i++)
		{
			PlayerPrefs.DeleteKey("adventureHighestScore_" + i + "_" + p);
		}
		
		//adventureFewestArrowsUsed_37_12345678
		for(int i = 1; i <= Types.totalNumberOfAdventureLevels; i++)
		{
			PlayerPrefs.DeleteKey("adventureFewestArrowsUsed_" + i + "_" + p);
		}
		
		//Object Stats, End Game Menu Gets True/False
		foreach(string m in Types.trackerPrefsArray)
		{
			PlayerPrefs.DeleteKey(m + p);
		}
		
		//Award achievements
		foreach(AchievementInfo n in Types.achievementInfoArray)
		{
			PlayerPrefs.DeleteKey(n.prefKey + p);
		}
	}
	
	//Edit player panel has been opened, put the values from the player you selected into this panel
	//For if they're editing the stats about an already existing human player
	private void ShowEditPanelAndPopulateWithPlayerValues()
	{
		//Name
		textBox_Edit_PlayerName.Text = selected_ButtonPlayerName; //You took this from the save button
		
		//Face and clothes of the selected player; the new player panel may have changed the previews
		Properties_PlayerNameButton selectedButton = GetSelectedPlayerNameButton().GetComponent<Properties_PlayerNameButton>();
		currentFacePreview = selectedButton.faceNumber;
		currentOutfitPreview = selectedButton.outfitNumber;
		
		//Shown
		panel_EditPlayer.Enable();
		panel_EditPlayer_FadeIn.Play();
		
		MakePlayerModelLookLikeTheSelectedPlayer();
	}
	
	
	//Face and clothes
	private void MakePlayerModelLookLikeTheSelectedPlayer()
	{
		//Face
		Texture texture_head = face01;
		// Numbers outside 1 to 9 fall back to face01 through the default set above. The outfit
		// switch below does the same with outfit01.
		switch(currentFacePreview)
		{
			case 1: texture_head = face01; break;
			case 2: texture_head = face02; break;
			case 3: texture_head = face03; break;
			case 4: texture_head = face04; break;
			case 5: texture_head = face05; break;
			case 6: texture_head = face06; break;
			case 7: texture_head = face07; break;
			case 8: texture_head = face08; break;
			case 9: texture_head = face09; break;
		}
		
		//Outfit
		Texture texture_outfit = outfit01;
		switch(currentOutfitPreview)
		{
			case 1: texture_outfit = outfit01; break;
			case 2: texture_outfit = outfit02; break;
			case 3: texture_outfit = outfit03; break;
			case 4: texture_outfit = outfit04; break;
			case 5: texture_outfit = outfit05; break;
			case 6: texture_outfit = outfit06; break;
			case 7: texture_outfit = outfit07; break;
			case 8: texture_outfit = outfit08; break;
		}
	
		playerModelPreview_Face.renderer.materials[0].SetTexture("_MainTex", texture_head);
		playerModelPreview_Outfit.renderer.materials[0].SetTexture("_MainTex", texture_outfit);
		
		//Enable the scene's model preview as well
		playerModelPreview.SetActive(true);
	}
	
	//New player panel has been opened, clear the panel that lets the player edit a player
	//For if they're choosing "new player"
	private void ShowNewPlayerPanel()
	{
		//Name
		textBox_New_PlayerName.Text = "Enter Player Name"; 
		
		//Shown
		panel_NewPlayer.Enable();
		panel_NewPlayer_FadeIn.Play();
		
		//Starting model
		currentOutfitPreview = 1;
		currentFacePreview = 1;
		playerModelPreview_Face.renderer.materials[0].SetTexture("_MainTex", face01);
		playerModelPreview_Outfit.renderer.materials[0].SetTexture("_MainTex", outfit01);
		
		//Enable the scene's model preview as well
		playerModelPreview.SetActive(true);
	}
	
	//Delete player panel comes up, "are you sure you want to delete somePlayer?"
	private void ShowAreYouSurePanel_DeletePlayer()
	{
		//Shown
		panel_AreYouSureDeletePlayer.Enable();
		panel_AreYouSureDeletePlayer_FadeIn.Play();
		
		//Hide the model to make room
		playerModelPreview.SetActive(false);
	}
	
	//Hide
	private void HideAreYouSurePanel_DeletePlayer()
	{
		panel_AreYouSureDeletePlayer_FadeOut.Play();
		playerModelPreview.SetActive(true);
	}
	

	//OK on edit player modal screen; accept changes to the player's pref stats
	private void HideEditPanelAndAcceptChanges()
	{
		//Edit the one button you clicked for instant effect
		GameObject changingPlayerButton = GetSelectedPlayerNameButton();
		Properties_PlayerNameButton scriptOfChangedButton = changingPlayerButton.GetComponent<Properties_PlayerNameButton>();
		
		// The button and its prefs are updated in place. The caller then redraws the whole list
		// from prefs anyway.
		string newName = textBox_Edit_PlayerName.Text;
		
		scriptOfChangedButton.playerButtonName = newName;
		selected_ButtonPlayerName = newName;
		scriptOfChangedButton.faceNumber = currentFacePreview;
		scriptOfChangedButton.outfitNumber = currentOutfitPreview;
		
		//Edit the prefs for this player's ID number (20,000 and up, no dups) this time
		int thisPlayerIDNumber = PlayerPrefs.GetInt("playerPersistentID" + selected_ButtonIndex);
		PlayerPrefs.SetString("playerName" + thisPlayerIDNumber, newName);
		PlayerPrefs.SetInt("playerFace" + thisPlayerIDNumber, currentFacePreview);
		PlayerPrefs.SetInt("playerOutfit" + thisPlayerIDNumber, currentOutfitPreview);
		
		//Change all button names 
		changingPlayerButton.GetComponent<dfButton>().Text = newName;
			
		//Hide this panel
		panel_EditPlayer_FadeOut.Play();
	}
	
	//OK on new player modal screen; add a new player 
	private void HideNewPanelAndAddNewPlayer()
	{
		//The scroll panel needs to know something changed
		numHumanPlayersSavedInPrefs++;
		
		//Save the number of people that have pref ID's so you know you need to add a new button
		PlayerPrefs.SetInt("numHumanPlayersSavedInPrefs", numHumanPlayersSavedInPrefs);
		
		//For this new one, create a new personal ID number so we know who it belongs to in the future
		int personalID = GenerateNewRandomPersistentID();
		
		//Save the new personal ID to its position in this human player list, using the personal ID as a key
		PlayerPrefs.SetInt("playerPersistentID" + (numHumanPlayersSavedInPrefs - 1), personalID);
		
		//Save this new player's info, marked by personal ID
		PlayerPrefs.SetInt("playerType" + personalID, Types.human); //human player
		PlayerPrefs.SetString("playerName" + personalID, textBox_New_PlayerName.Text);
		PlayerPrefs.SetInt("playerFace" + personalID, currentFacePreview);
		PlayerPrefs.SetInt("playerOutfit" + personalID, currentOutfitPreview);
		
		//Make the first adventure level open for this player
		//But for any name but "easy_cheat_player" Finale isn't open - there's a cheat hidden in the game for that
		if(textBox_New_PlayerName.Text != "easy_cheat_player")
		{
			// A saved rating of 0 is written, rather than leaving the key missing. This is what
			// marks level 1 as open for this player.
			PlayerPrefs.SetInt("adventureLevelStarRating_" + 1 + "_" + personalID, 0);
		}
		else
		{
			for(int i = 1; i <= Types.totalNumberOfAdventureLevels; i++)
			{
				PlayerPrefs.SetInt("adventureLevelStarRating_" + i + "_" + personalID, 0);
			}
			
			//"prefsAdventureFinaleOpen_" (whether the player can click the Adventure Finale button from start
			PlayerPrefs.SetInt("prefsAdventureFinaleOpen_" + personalID, 1);
		}
		
		//Reload the scroll panel with buttons from prefs so the player can see their new player name
		RedrawScrollPanel_Humans();
			
		//Hide this panel
		panel_NewPlayer_FadeOut.Play();
	}
	
	private int GenerateNewRandomPersistentID()
	{
		//Get any number to start
		int newID = Random.Range(20000, 999999);
		
		//Check for dups in prefs - can't re-use an ID
		//I only need to make sure it's unique to the set of humans saved right now in the game, not every ID that has ever been saved on this device
		for(int i = 0; i < numHumanPlayersSavedInPrefs; i++)
		{
			int pref = PlayerPrefs.GetInt("playerPersistentID" + i);
			
			if(pref == newID)
			{
				newID = Random.Range(20000, 999999);
				// Setting i to -1 makes the loop's i++ restart the scan at 0, so a fresh ID is
				// checked against every saved slot again. The loop ends only when one full pass
				// finds no match.
				i = -1;
			}
		}
		
		return newID;
	}
	
	//OK / Cancel on new player modal screen; cancel new player
	private void HideNewPanel()
	{
		panel_NewPlayer_FadeOut.Play();
		
		// Hide the model preview 
		playerModelPreview.SetActive(false);
	}
	
	//Get the selected human player name button, should always be one
	private GameObject GetSelectedPlayerNameButton()
	{
		// This returns null if no human button has the selected index, for example after an AI
		// pick. The edit handler would then fail on that null.
		GameObject[] allButtons = GameObject.FindGameObjectsWithTag("playerNameButton");
		
		foreach(GameObject button_go in allButtons)
		{
			if(button_go.GetComponent<Properties_PlayerNameButton>().index == selected_ButtonIndex)
			{
				return button_go;
			}
		}
		
		return null;
	}
	
	//This goes back one screen in the menu tree
	public void GoBack()
	{
		// The dialogs are checked topmost first, so one back press closes only the open dialog.
		// The main panel fades only when no dialog is fully shown.
		if(panel_AreYouSureDeletePlayer.Opacity == 1)
		{
			panel_AreYouSureDeletePlayer_FadeOut.Play();
		}
		else if(panel_EditPlayer.Opacity == 1)
		{
			panel_EditPlayer_FadeOut.Play(); 
			
			playerModelPreview.SetActive(false);
		}
		else if(panel_NewPlayer.Opacity == 1)
		{
			panel_NewPlayer_FadeOut.Play(); 
			
			playerModelPreview.SetActive(false);
		}
		else
		{
			//Main panel
			panel_FadeOut.Play();
			
				if(choosingForAdventureGame == true)
				{
					new Message("messageShowMainMenu"); 
				}
				else
				{
					new Message_EnableCusMenuSelButtonIndex(-1);
				}
		}
	}
}
