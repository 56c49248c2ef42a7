/*
 * Drives the main menu screen: it restores the screen the player was on when the app last quit,
 * answers Escape, and opens the other menus by loading their scenes additively the first time they
 * are needed. It talks to those menus through the static Message broadcast; Start subscribes
 * OnBroadcast, which routes both button clicks and text messages. The PlayerPrefs key
 * "prefsStateOnQuit" is state shared with the other menus, since each screen writes its own value
 * so that Escape and the next launch know where the player is. Start must run before the first
 * Update, because Update does the one-time restore.
 */
using UnityEngine;
using System.Collections;

public class GUI_MainMenu : MonoBehaviour
{
	public Transform dfGUI_Root;
	
	public GoogleMobileAdsScript googleMobileAdsScript;
	
	public GUI_AdventureMenu gui_adventureMenu;
	
	public dfPanel areYouSureYouWantToQuitPanel;
	
	public GameObject mainMenu_go;
	public dfPanel mainMenu_Panel;
	public dfTweenFloat mainMenu_FadeIn;
	public dfTweenFloat mainMenu_FadeOut;
	
	
	private GameObject loadedGUIRootToDelete;
	
	/// <summary>
	/// Each of these stays null until LoadMenuFromAnotherScene has found its loaded menu; callers
	/// start a load only while the matching field is null.
	/// </summary>
	private GameObject loadedAchievementMenu;
	private GameObject loadedHelpMenu;
	private GameObject loadedOptionMenu;
	private GameObject loadedCustomGameMenu;
	private GameObject loadedLevelsMenu;
	
	private GameObject loadedChoosePlayerMenu;
	/// <summary>
	/// Picks which show message goes out when "messageChoosePlayerStarted" arrives: true for the
	/// adventure path, false for the custom game path, because both paths use the one choose player
	/// scene.
	/// </summary>
	private bool choosePlayerScreenRequestedForAdventure = true;
	
	/// <summary>
	/// Screen size the UI scale was last computed for; Update compares against it every frame to
	/// detect a resolution change.
	/// </summary>
	private float oldScreenWidth;
	private float oldScreenHeight;
	
	public dfGUIManager myDFGUIManager;
	
	/// <summary>
	/// False until the first Update has restored the state saved on quit, so that restore runs once
	/// for each load of this object.
	/// </summary>
	private bool reloadedStateFromQuit = false;
	
	public dfPanel backgroundLoadingPanel;
	
	public void OnApplicationQuit()
	{
		// PlayerPrefs are also flushed on pause and on focus loss, so saved state is on disk even
		// if the process ends while in the background.
		PlayerPrefs.Save();
		reloadedStateFromQuit = false;
	}
	
	public void OnApplicationPause(bool isPausing)
	{
		if(isPausing)
		{
			PlayerPrefs.Save();
		}
		else
		{
		}
	}

	public void OnApplicationFocus(bool obtainingFocus)
	{
		if(obtainingFocus)
		{
		}
		else
		{
			PlayerPrefs.Save();
		}
	}
	
	void Start()
	{
		// Subscribe to messages
		Message.Broadcast += OnBroadcast;
		
		// Runs before the first Update, which may call the adventure menu's HideMenuRightAway,
		// SetPrefsForAndRunThisLevel or EnableAndShow.
		gui_adventureMenu.OnStartFromMainMenu();
		
		// Invoke calls StartGoogleAds by name half a second later, so renaming that method would
		// silently stop the ads.
		Invoke("StartGoogleAds", 0.5f);
		
		// create a default player if none exists yet
		int playerPersistentID = 0;
		int tempID = 0;
		// A default human player is created only when slot 0 has no persistent ID. The random ID,
		// from 20000 to 999998 because the upper bound is exclusive, is the suffix of every
		// per-player key below. ResetAllPlayerPrefsToDefaultsIncludingInitialPlayer repeats this
		// block, so the two must change together.
		if(PlayerPrefs.HasKey("playerPersistentID"+ playerPersistentID))
		{
		}
		else
		{
			tempID = Random.Range(20000,999999);
			PlayerPrefs.SetInt("playerPersistentID"+ 0, tempID);
			PlayerPrefs.SetString("playerName"+ tempID, "John Smith");
			PlayerPrefs.SetInt("playerType"+ tempID, Types.human);
			PlayerPrefs.SetInt("playerFace"+ tempID, 1);
			PlayerPrefs.SetInt("playerOutfit"+ tempID, 1);
			PlayerPrefs.SetInt("adventureLevelStarRating_"+ 1 +"_" + tempID, 0); // get 0 stars on level 1
			PlayerPrefs.SetInt("numHumanPlayersSavedInPrefs", 1);
		}
		SetUIScaleToFitScreen();
	}
	
	private void StartGoogleAds()
	{
		googleMobileAdsScript.StartShowingAds();
	}
	
	/// <summary>
	/// Shrinks the GUI when the screen's height-to-width ratio is above 0.625. For 1024x768 the
	/// ratio is 0.75, so UIScale becomes 0.625 / 0.75 ≈ 0.833; for 1920x1080 the ratio is 0.5625
	/// and UIScale is left at whatever value it already had. The size is then recorded so Update
	/// can spot the next change.
	/// </summary>
	private void SetUIScaleToFitScreen()
	{
		float fixedAspectRatio = 0.625f;
		
		float currentAspectRatio = (float)Screen.height / (float)Screen.width;
		
		if(currentAspectRatio > fixedAspectRatio)
		{
			// screen is too tall. Need to make GUI smaller
			float scale = fixedAspectRatio / currentAspectRatio;
			myDFGUIManager.UIScale = scale + 0.01f;
			myDFGUIManager.UIScale = scale;
		}
		
		oldScreenWidth = Screen.width;
		oldScreenHeight = Screen.height;
	}
	
	// get input once per frame
	public void Update()
	{
		if(Screen.width != oldScreenWidth ||
		   Screen.height != oldScreenHeight)
		{
			// user changed resolution so we need to reset scale
			SetUIScaleToFitScreen();
		}
		
		// Escape steps through a small state machine kept in "prefsStateOnQuit": on the main menu
		// it opens the quit dialog, a second press while that dialog is open quits, and any other
		// state asks the open menu to step back.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			int stateOnQuit = PlayerPrefs.GetInt("prefsStateOnQuit", Types.soqMainMenu);
			switch(stateOnQuit)
			{
			case Types.soqMainMenu: // in main menu
				PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqMainMenuDoYouWantToQuit);
				areYouSureYouWantToQuitPanel.IsVisible = true;
				break;
			case Types.soqMainMenuDoYouWantToQuit: // are you sure you want to quit panel
				PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqMainMenu);
				Application.Quit();
				break;
			default: // in another screen
				new Message("messageGoBackOneScreen");
				break;
			}
		}
		
		// One-time restore on the first frame: all menus are hidden, then the previous screen is
		// reopened from "prefsPlayerLeftAGame" (returning from a game) and "prefsStateOnQuit"
		// (where the app was when it quit).
		if(reloadedStateFromQuit == false)
		{
			reloadedStateFromQuit = true;
			
			HideAllMenusExceptMain();
			
			int playerLeftAGame = PlayerPrefs.GetInt("prefsPlayerLeftAGame", 0);
			
			if(playerLeftAGame == 0) // This is the "normal" case for a fresh load of the main menu
			{
				// do the normal settings initialization
				
				int stateOnQuit = PlayerPrefs.GetInt("prefsStateOnQuit", Types.soqMainMenu);
				
				// Every state other than the main menu hides the panel first; the cases that stay
				// on the main menu set it back to full opacity.
				if(stateOnQuit != Types.soqMainMenu)
				{
					mainMenu_Panel.Opacity = 0.0f;
				}
				
				switch(stateOnQuit)
				{
				case Types.soqMainMenu: // regular start
					break;
				case Types.soqAdventureMenuChooseLevel: // back to the main menu
					PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqMainMenu);
					mainMenu_Panel.Opacity = 1.0f;
					break;
				case Types.soqCustomGameMenu: // custom game menu
					// The scene is loaded only if the custom game menu is not present yet, but the
					// show message is sent in both cases.
					if(loadedCustomGameMenu == null)
					{
						StartCoroutine(LoadMenuFromAnotherScene(6));
					}
					mainMenu_Panel.IsVisible = false;
					new Message("messageShowCustomGameMenu");
					break;
				case Types.soqPlayingAdventureGame: // player was playing adventure when they quit, set up current adv level, menu, and player
					// Resumes the adventure level stored in "prefsAdventureCurrentLevel", which
					// defaults to level 1.
					int levelBeingPlayed = PlayerPrefs.GetInt("prefsAdventureCurrentLevel", 1);
					gui_adventureMenu.SetPrefsForAndRunThisLevel(levelBeingPlayed);
					break;
				case Types.soqPlayingCustomGame: // custom game, player quit during intro for game (so no "in game" flag saved), just load regular custom game!
					// Tells every subscriber that handles this message, this one included, to
					// leave the static Broadcast event before "Scene1" replaces the current scene.
					new Message("removeYourselfFromTheBroadcast");
					PlayerPrefs.Save();
					Application.LoadLevel("Scene1");
					break;
				default:
					PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqMainMenu);
					mainMenu_Panel.Opacity = 1.0f;
					break;
				}
			}
			else // 1, User was playing a game, bypass main menu and go back into adv or custom menu
			{
				// The next time the main menu is loaded w/o playing a game,
				// this flag must be back at 0
				PlayerPrefs.SetInt("prefsPlayerLeftAGame", 0);
				
				int isGameAdventure = PlayerPrefs.GetInt("isGameAdventure", 0);
				
				if(isGameAdventure == 1)
				{
					int temp_LastPlayerToPlayAdventure = PlayerPrefs.GetInt("lastPlayerMasterListIndexToPlayAdventure", -1);
					// -1 means no player index was stored; in that case the main menu stays
					// visible instead of the adventure menu opening.
					if(temp_LastPlayerToPlayAdventure != -1)
					{
						mainMenu_Panel.Opacity = 0.0f;
						gui_adventureMenu.EnableAndShow(temp_LastPlayerToPlayAdventure);
					}
					else
					{
						mainMenu_Panel.Opacity = 1.0f;
					}
				}
				else
				{
					// user was playing a custom game
					if(loadedCustomGameMenu == null)
					{
						StartCoroutine(LoadMenuFromAnotherScene(6));
					}
					mainMenu_Panel.IsVisible = false;
					new Message("messageShowCustomGameMenu");
				}
			}
		}
		
		
	}
	
	public void SendMessage_ButtonWasClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
		// Wraps the GUI click in a Message_ButtonClicked. The OnClick_Button handlers switch on
		// the source GameObject's name, so a button is known only by that name.
		new Message_ButtonClicked(control, mouseEvent);
	}
	
	// Handle messages from the GlobalEventDispatcher
	private void OnBroadcast(Message message)
	{
		switch(message.type)
		{
		case Message.MessageType.Text:
			HandleTextMessage(message);
			break;
		case Message.MessageType.ButtonClicked:
			OnClick_Button(((Message_ButtonClicked)message).control,
			               ((Message_ButtonClicked)message).mouseEvent);
			break;
		default:
			break;
		}
	}
	
	private void HandleTextMessage(Message message)
	{
		switch(message.text)
		{
		case "removeYourselfFromTheBroadcast":
			Message.Broadcast -= OnBroadcast;
			break;
		case "messageShowMainMenu":
			EnableAndShow();
			break;
		case "messageHideAllMenusRightAway":
			// Passes the hide request on to the other menus under the name they listen for, then
			// hides this panel.
			new Message("messageHideAllMenusExceptMainRightAway");
			mainMenu_Panel.IsVisible = false;
			break;
		case "messageShowLevelsMenuFromCustomGameMenu":
			if(loadedLevelsMenu == null)
			{
				StartCoroutine(LoadMenuFromAnotherScene(11));
			}
			// Sent right away, even when the menuLevels scene load has only just been started.
			new Message("messageShowLevelsMenuFromCustomGameMenuNowThatItsLoaded");
			break;
		case "messageShowChoosePlayerMenuFromCustomGameMenu":
			if(loadedChoosePlayerMenu == null)
			{
				// When the choose player menu still has to load, the custom game menu is hidden at
				// once; when it already exists, the custom game menu fades out instead.
				new Message("messageHideCustomGameMenuRightAway");
				StartCoroutine(LoadMenuFromAnotherScene(12));
			}
			else
			{
				new Message("messageHideCustomGameMenu");
			}
			
			choosePlayerScreenRequestedForAdventure = false;
			
			new Message("messageChoosePlayerStarted");
			break;
		case "messageChoosePlayerStarted":
			if(choosePlayerScreenRequestedForAdventure)
			{
				new Message("messageShowChoosePlayerMenuForAdventure");
			}
			else
			{
				new Message("messageShowChoosePlayerMenuFromCustomGameMenuNowThatItsLoaded");
			}
			break;
		case "messageShowChoosePlayerMenuFromAdventureMenu":
			if(loadedChoosePlayerMenu == null)
			{
				StartCoroutine(LoadMenuFromAnotherScene(2));
			}
			choosePlayerScreenRequestedForAdventure = true;
			new Message("messageChoosePlayerStarted");
			break;
		case "allPreferencesWereJustReset":
			// Sent by the options menu after PlayerPrefs.DeleteAll, so this recreates the option
			// defaults and the default player.
			ResetAllPlayerPrefsToDefaultsIncludingInitialPlayer();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Asks the other menus to hide instantly, hides the adventure menu and the quit dialog, and
	/// shows the main panel fully opaque.
	/// </summary>
	private void HideAllMenusExceptMain()
	{
		new Message("messageHideAllMenusExceptMainRightAway");
		gui_adventureMenu.HideMenuRightAway();
		areYouSureYouWantToQuitPanel.IsVisible = false;
		mainMenu_Panel.IsVisible = true;
		mainMenu_Panel.Opacity = 1.0f;
	}
	
	private void OnClick_Button(dfControl control, dfMouseEventArgs mouseEvent)
	{
		// For each menu button, the main panel becomes transparent at once when the target menu
		// still has to load, or fades out when that menu is already loaded; the show message is
		// sent either way.
		switch(mouseEvent.Source.name)
		{
		case "Adventure":
			if(loadedChoosePlayerMenu == null)
			{
				mainMenu_Panel.Opacity = 0.0f;
				StartCoroutine(LoadMenuFromAnotherScene(2));
			}
			else
			{
				mainMenu_FadeOut.Play();
			}
			
			choosePlayerScreenRequestedForAdventure = true;
			new Message("messageChoosePlayerStarted");
			break;
		case "CustomGame":
			if(loadedCustomGameMenu == null)
			{
				mainMenu_Panel.Opacity = 0.0f;
				StartCoroutine(LoadMenuFromAnotherScene(6));
			}
			else
			{
				mainMenu_FadeOut.Play();
			}
			
			new Message("messageShowCustomGameMenu");
			break;
		case "Options":
		
			if(loadedOptionMenu == null)
			{
				mainMenu_Panel.Opacity = 0.0f;
				StartCoroutine(LoadMenuFromAnotherScene(4));
			}
			else
			{
				mainMenu_FadeOut.Play();
			}
			
			new Message("messageShowOptionsMenu");
			break;
		case "Achievements":
			
			if(loadedAchievementMenu == null)
			{
				mainMenu_Panel.Opacity = 0.0f;
				StartCoroutine(LoadMenuFromAnotherScene(1));
			}
			else
			{
				mainMenu_FadeOut.Play();
			}
			
			new Message("messageShowAchievementsMenu");
			break;
		case "Help":
			
			if(loadedHelpMenu == null)
			{
				mainMenu_Panel.Opacity = 0.0f;
				StartCoroutine(LoadMenuFromAnotherScene(5));
			}
			else
			{
				mainMenu_FadeOut.Play();
			}
			
			new Message("messageShowHelpMenu");
			break;
		case "areYouSure_Quit_Button_No":
			// Putting the state back to main menu keeps the next Escape from quitting.
			PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqMainMenu);
			areYouSureYouWantToQuitPanel.IsVisible = false;
			break;
		case "areYouSure_Quit_Button_Yes":
			// Reset before quitting, so the next launch opens on the main menu instead of the quit
			// dialog.
			PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqMainMenu);
			Application.Quit();
			break;
		default:
			break;
		}
	}
	
	private void ResetAllPlayerPrefsToDefaultsIncludingInitialPlayer()
	{
		// Restores the gameplay option defaults, then creates the default player under the same
		// rule as Start.
		PlayerPrefs.SetInt("isFastAIEnabled", 1);
		PlayerPrefs.SetInt("isFewerCutScenesEnabled", 0);
		
		// default player
		int playerPersistentID = 0;
		int tempID = 0;
		if(PlayerPrefs.HasKey("playerPersistentID"+ playerPersistentID))
		{
		}
		else
		{
			tempID = Random.Range(20000,999999);
			PlayerPrefs.SetInt("playerPersistentID"+ 0, tempID);
			PlayerPrefs.SetString("playerName"+ tempID, "John Smith");
			PlayerPrefs.SetInt("playerType"+ tempID, Types.human);
			PlayerPrefs.SetInt("playerFace"+ tempID, 1);
			PlayerPrefs.SetInt("playerOutfit"+ tempID, 1);
			PlayerPrefs.SetInt("adventureLevelStarRating_"+ 1 +"_" + tempID, 0); // get 0 stars on level 1
			PlayerPrefs.SetInt("numHumanPlayersSavedInPrefs", 1);
		}
	}
	
	private void EnableAndShow()
	{
		// Records the main menu as the quit state, so Escape here opens the quit dialog.
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqMainMenu);
		mainMenu_Panel.Enable();
		mainMenu_Panel.IsVisible = true;
		mainMenu_FadeIn.Play();
	}
	
	/// <summary>
	/// The numbers map to scene names through the switch. LoadLevelAdditive adds the scene's
	/// objects on the next frame, which is why there is a single yield before GameObject.Find. Each
	/// found root is moved under dfGUI_Root with its own ZOrder from 10 to 15. An unknown number
	/// loads nothing but still runs the cleanup at the end.
	/// </summary>
	private IEnumerator LoadMenuFromAnotherScene(int typeToLoadAsInt)
	{
		// Types: 1 = achievements, 2 = choose player, 4 = options, 5 = help,
		// 6 = custom game, 11 = custom levels, 12 = custom choose player
		switch(typeToLoadAsInt)
		{
		case 1:
			Application.LoadLevelAdditive("menuAchievements");
			yield return 0;
			loadedAchievementMenu = GameObject.Find("menuAchievements");
			loadedAchievementMenu.transform.parent = dfGUI_Root;
			loadedAchievementMenu.GetComponent<dfPanel>().ZOrder = 10;
			break;
		case 5:
			Application.LoadLevelAdditive("menuHelp");
			yield return 0;
			loadedHelpMenu = GameObject.Find("menuHelp");
			loadedHelpMenu.transform.parent = dfGUI_Root;
			loadedHelpMenu.GetComponent<dfPanel>().ZOrder = 11;
			break;
		case 4:
			Application.LoadLevelAdditive("menuOptions");
			yield return 0;
			loadedOptionMenu = GameObject.Find("menuOptions");
			loadedOptionMenu.transform.parent = dfGUI_Root;
			loadedOptionMenu.GetComponent<dfPanel>().ZOrder = 12;
			break;
		case 6:
			Application.LoadLevelAdditive("menuCustomGame");
			yield return 0;
			loadedCustomGameMenu = GameObject.Find("menuCustomGame");
			loadedCustomGameMenu.transform.parent = dfGUI_Root;
			loadedCustomGameMenu.GetComponent<dfPanel>().ZOrder = 13;
			// Hands the custom game menu this scene's loading panel.
			loadedCustomGameMenu.GetComponent<GUI_CustomGameMenu>().backgroundLoadingPanel = backgroundLoadingPanel;
			break;
		case 11:
			Application.LoadLevelAdditive("menuLevels");
			yield return 0;
			loadedLevelsMenu = GameObject.Find("menuLevels");
			loadedLevelsMenu.transform.parent = dfGUI_Root;
			loadedLevelsMenu.GetComponent<dfPanel>().ZOrder = 14;
			break;
		case 2:
		// Adventure and custom game share the one choose player scene;
		// choosePlayerScreenRequestedForAdventure decides how it is shown.
		case 12:
			Application.LoadLevelAdditive("menuChoosePlayer");
			yield return 0;
			loadedChoosePlayerMenu = GameObject.Find("menuChoosePlayer");
			loadedChoosePlayerMenu.transform.parent = dfGUI_Root;
			loadedChoosePlayerMenu.GetComponent<dfPanel>().ZOrder = 15;
			break;
		}
		
		// After reparenting, destroys an object named "UI Root to delete", then recomputes the
		// scale so the new menu matches the current screen.
		Destroy(GameObject.Find("UI Root to delete"));
	
		SetUIScaleToFitScreen();
	}
}
