using UnityEngine;

public class GUI_PauseMenu : MonoBehaviour 
{
	GameObject pauseMenu_go;
	dfPanel pauseMenu_Panel;

	// Child-panels
	dfPanel areYouSure_Quit_Panel;
	dfPanel areYouSure_Restart_Panel;
	dfPanel loadingPanel;
	dfTweenFloat loadingPanel_FadeOut;
	dfPanel settingsPanel;

	// Check boxes
	dfCheckbox gyroscopeCheckBox;
	dfCheckbox accelerometerCheckBox;
	dfCheckbox touchCheckBox;
	public dfCheckbox checkBox_Crosshair01;
	public dfCheckbox checkBox_Crosshair02;
	public dfCheckbox checkBox_Crosshair03;

	int canUseControl_Gyroscope;
	int canUseControl_Accelerometer;

	// Sound labels
	public dfLabel musicVolumeNumber;
	public dfLabel effectsVolumeNumber;

	// Messaging system
	Message message;

	// The levels own crosshair (for aiming)
	public MeshRenderer crossHairRenderer;

	// The different type of crosshairs to choose from
	public	Texture	crossHair01;
	public	Texture	crossHair02;
	public	Texture	crossHair03;

	void Start()
	{
		// The static event keeps this component subscribed across scenes until
		// "removeYourselfFromTheBroadcast" is received, so that message must be sent before
		// leaving the level.
		Message.Broadcast += OnBroadcast;
		// GameObject.Find only sees active objects, so these panels have to be active in the scene
		// when Start runs, even if they are hidden afterwards.
		pauseMenu_go = GameObject.Find("pauseMenu");
		pauseMenu_Panel = pauseMenu_go.GetComponent<dfPanel>();

		areYouSure_Quit_Panel = GameObject.Find("areYouSure_Quit_Panel").GetComponent<dfPanel>();
		areYouSure_Restart_Panel = GameObject.Find("areYouSure_Restart_Panel").GetComponent<dfPanel>();
		loadingPanel = GameObject.Find("loadingPanel").GetComponent<dfPanel>();
		loadingPanel_FadeOut = loadingPanel.GetComponent<dfTweenFloat>();
		settingsPanel = GameObject.Find("settingsPanel").GetComponent<dfPanel>();

		gyroscopeCheckBox = GameObject.Find("pauseMenu_CheckBox_Gyroscope").GetComponent<dfCheckbox>();
		accelerometerCheckBox = GameObject.Find("pauseMenu_CheckBox_Accelerometer").GetComponent<dfCheckbox>();
		touchCheckBox = GameObject.Find("pauseMenu_CheckBox_Touch").GetComponent<dfCheckbox>();

		// Both volumes default to 5 when nothing has been saved yet; the same defaults are used
		// when the labels are refreshed by message.
		int intValueFromPlayerPrefs = PlayerPrefs.GetInt("prefsMusicVolume", 5);
		musicVolumeNumber.Text = string.Format("{0}", intValueFromPlayerPrefs);

		intValueFromPlayerPrefs = PlayerPrefs.GetInt("prefsEffectsVolume", 5);
		effectsVolumeNumber.Text = string.Format("{0}", intValueFromPlayerPrefs);
	}

	void OnBroadcast(Message message)
	{
		switch (message.type)
		{
			case Message.MessageType.ButtonClicked:
				OnClick_Button(((Message_ButtonClicked) message).control, ((Message_ButtonClicked) message).mouseEvent);
				break;
			case Message.MessageType.Text:
				
				HandleTextMessage(message);
				
				break;

			case Message.MessageType.SetLevelState:
				break;
			default:
				break;
		}
	}

	// Top-most buttons
	private void OnClick_Button(dfControl control, dfMouseEventArgs mouseEvent)
	{
		// Buttons are told apart by the name of their game object, so renaming one in the scene
		// silently turns its button into a no-op.
		switch (mouseEvent.Source.name) 
		{
			case "pauseMenu_Button_Resume":
				pauseMenu_Panel.Disable();
				pauseMenu_Panel.IsVisible = false;
				// The pause panel is hidden here, and again by this script's own "unpauseGame"
				// handler, which also closes any open child panels.
				new Message("unpauseGame");
			break;
			case "pauseMenu_Button_Settings":
				settingsPanel.Enable();
				settingsPanel.IsVisible = true;
			break;
			case "pauseMenu_Button_Restart":
				areYouSure_Restart_Panel.Enable();
				areYouSure_Restart_Panel.IsVisible = true;
			break;
			case "pauseMenu_Button_Quit":
				ShowAreYouSureYouWantToQuit();
			break;

			// "Are you sure you want to quit to the main menu?"
		case "areYouSure_Quit_Button_Yes":
				// Removing all powerUps before quitting to the main menu
				RemoveAllPowerUps();

				QuitToMainMenu();
			break;
			case "areYouSure_Quit_Button_No":
				areYouSure_Quit_Panel.Disable();
				areYouSure_Quit_Panel.IsVisible = false;
			break;
		
			// "Are you sure you want to restart?"
			case "areYouSure_Restart_Button_Yes":
				// Removing all powerUps before restarting the level
				RemoveAllPowerUps();

				// Hide all menus and just show the loading screen
				loadingPanel.Enable();			
				// Opacity is reset to 1 because an earlier fade-out may have left the panel
				// transparent.
				loadingPanel.Opacity = 1;
				loadingPanel.IsVisible = true;
				new Message("restartGame");
			break;
			case "areYouSure_Restart_Button_No":
				areYouSure_Restart_Panel.Disable();
				areYouSure_Restart_Panel.IsVisible = false;
			break;

			// Check boxes are dealt with in Unity's inspector

			// "Settings" window close button
		case "pauseMenu_Settings_Button_OK":
				settingsPanel.Disable();
				settingsPanel.IsVisible = false;
			break;
		}
	}

	// Quitting the level and also restarting the main menu scene
	private void QuitToMainMenu()
	{
		// Show the blank loading screen
		loadingPanel.Enable();			
		loadingPanel.Opacity = 1;
		loadingPanel.IsVisible = true;

		// We need a value of 1 here, because when loading the main menu scene, if the value is not 1 it will show the initial splashscreen logo
		PlayerPrefs.SetInt("prefsPlayerLeftAGame", 1);

		// Deleting references to this script
		new Message("removeYourselfFromTheBroadcast");

		Application.LoadLevel("MainMenu");
	}

	public void EnableAndShow()
	{
		// Both flags default to 0, so a device whose sensors were never checked gets only touch
		// control.
		canUseControl_Gyroscope = PlayerPrefs.GetInt("isControlAvailable_Gyroscope", 0);
		canUseControl_Accelerometer = PlayerPrefs.GetInt("isControlAvailable_Accelerometer", 0);

		// Grab which control the user chose. Default is Gyroscope.
		int controlTypeChosen = PlayerPrefs.GetInt("controlTypeChosen", Types.controlType_Gyroscope);


		// All three boxes are cleared first so that at most one ends up checked, whatever was
		// shown the last time the menu opened.
		gyroscopeCheckBox.IsChecked = false;
		accelerometerCheckBox.IsChecked = false;
		touchCheckBox.IsChecked = false;

		if (canUseControl_Gyroscope == 1)
		{
			gyroscopeCheckBox.Enable();

			if (controlTypeChosen == Types.controlType_Gyroscope)
			{
				gyroscopeCheckBox.IsChecked = true;
			}
		}
		else
		{
			gyroscopeCheckBox.IsChecked = false;
			gyroscopeCheckBox.Disable();

			// If the gyroscope is unavailable but was the saved choice, the choice falls through
			// to the accelerometer (2), which the next block may in turn push on to touch (3).
			if (controlTypeChosen == Types.controlType_Gyroscope)
			{
				controlTypeChosen = Types.controlType_Accelerometer;
			}
		}

		if (canUseControl_Accelerometer == 1)
		{
			accelerometerCheckBox.Enable();

			
			if (controlTypeChosen == Types.controlType_Accelerometer)
			{
				accelerometerCheckBox.IsChecked = true;
			}
		}
		else
		{
			accelerometerCheckBox.IsChecked = false;
			accelerometerCheckBox.Disable();

			// An unavailable accelerometer pushes the choice on to touch, so a saved choice of 1
			// with neither sensor available ends as 3.
			if (controlTypeChosen == Types.controlType_Accelerometer)
			{
				controlTypeChosen = Types.controlType_Touch;
			}
		}

		// Setting to touch as a default (if none are enabled)
		if (canUseControl_Gyroscope == 0 && canUseControl_Accelerometer == 0 && controlTypeChosen != Types.controlType_Touch)
		{
			controlTypeChosen = Types.controlType_Touch;
		}

		if (controlTypeChosen == Types.controlType_Touch)
		{
			touchCheckBox.IsChecked = true;
		}

		// We save it straight away to make sure it's always set
		PlayerPrefs.SetInt("controlTypeChosen", controlTypeChosen);
		
		new Message("controlTypeChanged");


		// Getting the chosen (previously chosen and now just loaded) crosshair out of PlayerPrefs
		int crossHairChosen = PlayerPrefs.GetInt("crossHairChosen", 1);

		// A stored value outside 1 to 3 matches no case, leaving the crosshair texture and its
		// check boxes as they were.
		switch (crossHairChosen)
		{
			case 1:
				crossHairRenderer.materials[0].SetTexture("_MainTex", crossHair01);
				checkBox_Crosshair01.IsChecked = true;
				checkBox_Crosshair02.IsChecked = false;
				checkBox_Crosshair03.IsChecked = false;
			break;

			case 2:
				crossHairRenderer.materials[0].SetTexture("_MainTex", crossHair02);
				checkBox_Crosshair01.IsChecked = false;
				checkBox_Crosshair02.IsChecked = true;
				checkBox_Crosshair03.IsChecked = false;
			break;

			case 3:
				crossHairRenderer.materials[0].SetTexture("_MainTex", crossHair03);
				checkBox_Crosshair01.IsChecked = false;
				checkBox_Crosshair02.IsChecked = false;
				checkBox_Crosshair03.IsChecked = true;
			break;
		}


		pauseMenu_Panel.Enable();
		pauseMenu_Panel.IsVisible = true;
	}


	private void ShowAreYouSureYouWantToQuit()
	{
		areYouSure_Quit_Panel.Enable();
		areYouSure_Quit_Panel.IsVisible = true;
	}

	// Changes the game control type to the Gyroscope
	public void CheckBoxChanged_Gyroscope()
	{
		// Only reacts to the box becoming checked; the box being unchecked when another one is
		// picked triggers this too and must not overwrite the choice.
		if (gyroscopeCheckBox.IsChecked == true)
		{
			PlayerPrefs.SetInt("controlTypeChosen", Types.controlType_Gyroscope);		// 1 = Gyroscope

			new Message("controlTypeChanged");
			new Message("messageCheckBoxClicked");
		}
	}

	// Changes the game control type to the Accelerometer
	public void CheckBoxChanged_Accelerometer()
	{
		if (accelerometerCheckBox.IsChecked == true)
		{
			PlayerPrefs.SetInt("controlTypeChosen", Types.controlType_Accelerometer);		// 2 = Accelerometer

			new Message("controlTypeChanged");
			new Message("messageCheckBoxClicked");
		}
	}

	// Changes the game control type to the Touched Location
	public void CheckBoxChanged_Touch()
	{
		if (touchCheckBox.IsChecked == true)
		{
			PlayerPrefs.SetInt("controlTypeChosen", Types.controlType_Touch);		// 3 = Touch

			new Message("controlTypeChanged");
			new Message("messageCheckBoxClicked");
		}
	}

	// Change crosshair type - GUI
	public void CheckBoxChanged_Crosshair01()
	{
		// Same rule as the control boxes: unchecking is ignored, so only the newly picked
		// crosshair is saved.
		if (checkBox_Crosshair01.IsChecked == true)
		{
			crossHairRenderer.materials[0].SetTexture("_MainTex", crossHair01);
			PlayerPrefs.SetInt("crossHairChosen", 1);

			new Message("messageCheckBoxClicked");
		}
	}

	// Change crosshair type - Helicopter
	public void CheckBoxChanged_Crosshair02()
	{
		if (checkBox_Crosshair02.IsChecked == true)
		{
			crossHairRenderer.materials[0].SetTexture("_MainTex", crossHair02);
			PlayerPrefs.SetInt("crossHairChosen", 2);

			new Message("messageCheckBoxClicked");
		}
	}

	// Change crosshair type - Invisible
	public void CheckBoxChanged_Crosshair03()
	{
		if (checkBox_Crosshair03.IsChecked == true)
		{
			crossHairRenderer.materials[0].SetTexture("_MainTex", crossHair03);
			PlayerPrefs.SetInt("crossHairChosen", 3);

			new Message("messageCheckBoxClicked");
		}
	}

	private void HandleTextMessage(Message message)
	{
		switch(message.text)
		{
		case "removeYourselfFromTheBroadcast":
			// Stops this script from sending and receiving messages
			Message.Broadcast -= OnBroadcast;
			
			break;
			case "pauseGame":
				EnableAndShow();
				
				break;
			case "unpauseGame":
				
				// Child panels are closed too, so none reappear the next time the menu is shown.
				DisableAndHideEverythingMinor();
				pauseMenu_Panel.Disable();
				pauseMenu_Panel.IsVisible = false;
				
				break;
		
		case "showSplashScreen_PreGame_RightAway":
			DisableAndHideEverythingMinor();
			pauseMenu_Panel.Disable();
			pauseMenu_Panel.IsVisible = false;
			break;
		
		case "quitToMainMenu":
			// Removing all powerUps before quitting to the main menu
			RemoveAllPowerUps();

			QuitToMainMenu();
			break;


			case "messageShowLoadingScreen":
				loadingPanel.Enable();			
				loadingPanel.Opacity = 1;
				loadingPanel.IsVisible = true;
				
				break;

			case "fadeDownLoadingScreenIfVisible":
				
				// Only fades a loading screen that is actually showing; an already hidden or fully
				// transparent panel is left alone so the tween does not replay.
				if (loadingPanel.IsVisible == true && loadingPanel.Opacity > 0)
				{
					// Disabling first stops input on the fading screen; opacity is forced back to
					// 1 so the fade tween always starts from fully opaque, even if a previous fade
					// was cut short.
					loadingPanel.Disable();
					loadingPanel.Opacity = 1;
					loadingPanel.IsVisible = true;
					
					loadingPanel_FadeOut.Play();
				}
				
				break;

			case "messageShowPauseMenuAndAreYouSureYouWantToQuitScreen":
				ShowAreYouSureYouWantToQuit();
				break;

			case "messageChangedMusicVolume":
				int intVolumeFromPlayerPrefsMusic = PlayerPrefs.GetInt("prefsMusicVolume", 5);
				musicVolumeNumber.Text = string.Format("{0}", intVolumeFromPlayerPrefsMusic);
				break;

			case "messageChangedEffectsVolume":
				int intVolumeFromPlayerPrefsEffects = PlayerPrefs.GetInt("prefsEffectsVolume", 5);
				effectsVolumeNumber.Text = string.Format("{0}", intVolumeFromPlayerPrefsEffects);
				break;
		}
	}

	/// <summary>
	/// Hooked up as a button event in the editor; it only wraps the click in a broadcast message,
	/// which this and other subscribers then handle.
	/// </summary>
	public void SendMessage_ButtonWasClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
		new Message_ButtonClicked(control, mouseEvent);
	}

	// when a player chooses to restart or quit a level, we remove all saved powerUps from PlayerPrefs
	private void RemoveAllPowerUps()
	{
		// Sets each flag to 0 rather than deleting the key, so later reads find an explicit "no
		// power-up".
		PlayerPrefs.SetInt("prefsPowerUpRemoveGravity", 0);
		PlayerPrefs.SetInt("prefsPowerUpRemoveWind", 0);
		PlayerPrefs.SetInt("prefsPowerUpRemoveBarriers", 0);
		PlayerPrefs.SetInt("prefsPowerUpSlowMotion", 0);
		PlayerPrefs.SetInt("prefsPowerUpTwoExtraArrowsPerTurn", 0);
	}

	// Common function to hide the minor child panels
	private void DisableAndHideEverythingMinor()
	{
		areYouSure_Quit_Panel.Disable();
		areYouSure_Quit_Panel.IsVisible = false;

		areYouSure_Restart_Panel.Disable();
		areYouSure_Restart_Panel.IsVisible = false;

		settingsPanel.Disable();
		settingsPanel.IsVisible = false;
	}
}
