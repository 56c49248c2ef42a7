/*
 * Runs the options screen found in the additively loaded "menuOptions" scene. At Start it finds
 * its panels and fade tweens by object name, shows the saved settings, and from then on writes
 * every change straight to PlayerPrefs. The options screen, the delete-all confirmation and the
 * deleted notice are each a dfPanel paired with tweens named "fadeIn" and "fadeOut". Clicks and
 * text messages arrive through the static Message broadcast, while the GUI calls the public
 * checkbox handlers directly. The screen writes "prefsStateOnQuit" so that Escape and a relaunch
 * come back here, and it answers a delete-all with a broadcast so the main menu can recreate the
 * default player.
 */
using UnityEngine;

public class GUI_OptionsMenu : MonoBehaviour
{
	/// <summary>
	/// Root panel of the loaded options scene and its fades; it is faded in and out together with
	/// the thisMenu_ panel.
	/// </summary>
	private GameObject containerMenu_go;
	private dfPanel containerMenu_Panel;
	private dfTweenFloat[] containerMenu_Fades;
	private dfTweenFloat containerMenu_FadeOut;
	private dfTweenFloat containerMenu_FadeIn;
	
	private dfCheckbox fastAICheckBox;
	private dfCheckbox fewerCutScenesCheckBox;
	
	private GameObject thisMenu_go;
	private dfPanel thisMenu_Panel;
	private dfTweenFloat[] thisMenu_Fades;
	private dfTweenFloat thisMenu_FadeOut;
	private dfTweenFloat thisMenu_FadeIn;
	
	private GameObject areYouSure_DeleteAllRecords_go;
	private dfPanel areYouSure_DeleteAllRecords_Panel;
	private dfTweenFloat[] areYouSure_DeleteAllRecords_Fades;
	private dfTweenFloat areYouSure_DeleteAllRecords_FadeOut;
	private dfTweenFloat areYouSure_DeleteAllRecords_FadeIn;
	
	private GameObject confirm_AllRecordsDeleted_go;
	private dfPanel confirm_AllRecordsDeleted_Panel;
	private dfTweenFloat[] confirm_AllRecordsDeleted_Fades;
	private dfTweenFloat confirm_AllRecordsDeleted_FadeOut;
	private dfTweenFloat confirm_AllRecordsDeleted_FadeIn;
	
	public dfCheckbox gyroscopeCheckBox;
	public dfCheckbox accelerometerCheckBox;
	public dfCheckbox touchCheckBox;
	
	public dfCheckbox checkBox_Crosshair01;
	public dfCheckbox checkBox_Crosshair02;
	public dfCheckbox checkBox_Crosshair03;
	
	/// <summary>
	/// Copied from the "isControlAvailable_" prefs, which this class only reads; a value of 1
	/// enables the matching checkbox.
	/// </summary>
	private int canUseControl_Gyroscope = 0;
	private int canUseControl_Accelerometer = 0;
	
	public dfLabel musicVolumeNumber;
	public dfLabel effectsVolumeNumber;
	
	void Start()
	{
		// Subscribe to messages
		Message.Broadcast += OnBroadcast;
		
		// Get the container menu's panel
		containerMenu_go = GameObject.Find("menuOptions");
		containerMenu_Panel = containerMenu_go.GetComponent<dfPanel>();
		
		// Get checkboxes
		fastAICheckBox = GameObject.Find("optionsMenu_Checkbox_FastAI").GetComponent<dfCheckbox>();
		fewerCutScenesCheckBox = GameObject.Find("optionsMenu_Checkbox_FewerCutScenes").GetComponent<dfCheckbox>();
		
		// Get this menu's panel and fades
		thisMenu_go = GameObject.Find("optionsMenu_Container");
		// The fade lookups run only when the object is found; if it is not, these fields stay
		// null.
		if(thisMenu_go)
		{
			thisMenu_Panel = thisMenu_go.GetComponent<dfPanel>();
			thisMenu_Fades = thisMenu_go.GetComponents<dfTweenFloat>();
			// Tweens are picked by TweenName; when several share a name, the last one found wins.
			foreach(dfTweenFloat fades in thisMenu_Fades)
			{
				if(fades.TweenName == "fadeIn")
				{
					thisMenu_FadeIn = fades;
				}
				else if(fades.TweenName == "fadeOut")
				{
					thisMenu_FadeOut = fades;
				}
			}
		}
		
		// Get the container menu's fades
		containerMenu_Fades = containerMenu_go.GetComponents<dfTweenFloat>();
		foreach(dfTweenFloat fades in containerMenu_Fades)
		{
			if(fades.TweenName == "fadeIn")
			{
				containerMenu_FadeIn = fades;
			}
			else if(fades.TweenName == "fadeOut")
			{
				containerMenu_FadeOut = fades;
			}
		}
		
		// Get the confirm delete menu's panel and fades
		areYouSure_DeleteAllRecords_go = GameObject.Find("areYouSure_DeleteAllRecords_Container");
		if(areYouSure_DeleteAllRecords_go)
		{
			areYouSure_DeleteAllRecords_Panel = areYouSure_DeleteAllRecords_go.GetComponent<dfPanel>();
			areYouSure_DeleteAllRecords_Fades = areYouSure_DeleteAllRecords_go.GetComponents<dfTweenFloat>();
			foreach(dfTweenFloat fades in areYouSure_DeleteAllRecords_Fades)
			{
				if(fades.TweenName == "fadeIn")
				{
					areYouSure_DeleteAllRecords_FadeIn = fades;
				}
				else if(fades.TweenName == "fadeOut")
				{
					areYouSure_DeleteAllRecords_FadeOut = fades;
				}
			}
		}
		
		// Get the "all records deleted" menu's panel and fades
		confirm_AllRecordsDeleted_go = GameObject.Find("confirm_AllRecordsDeleted");
		if(confirm_AllRecordsDeleted_go)
		{
			confirm_AllRecordsDeleted_Panel = confirm_AllRecordsDeleted_go.GetComponent<dfPanel>();
			confirm_AllRecordsDeleted_Fades = confirm_AllRecordsDeleted_go.GetComponents<dfTweenFloat>();
			foreach(dfTweenFloat fades in confirm_AllRecordsDeleted_Fades)
			{
				if(fades.TweenName == "fadeIn")
				{
					confirm_AllRecordsDeleted_FadeIn = fades;
				}
				else if(fades.TweenName == "fadeOut")
				{
					confirm_AllRecordsDeleted_FadeOut = fades;
				}
			}
		}
		
		// Set fast AI and fewer cut scenes options
		int isFastAIEnabled_local = PlayerPrefs.GetInt("isFastAIEnabled", 1);
		// Missing keys default to fast AI on and fewer cut scenes off, and are written back below
		// so the keys exist from now on.
		fastAICheckBox.IsChecked = (isFastAIEnabled_local == 1);
		
		int isFewerCutScenesEnabled_local = PlayerPrefs.GetInt("isFewerCutScenesEnabled", 0);
		fewerCutScenesCheckBox.IsChecked = (isFewerCutScenesEnabled_local == 1);
		
		// Save, in case it was not saved previously
		PlayerPrefs.SetInt("isFastAIEnabled", isFastAIEnabled_local);
		PlayerPrefs.SetInt("isFewerCutScenesEnabled", isFewerCutScenesEnabled_local);
		
		// Get the control type options (1 = gyroscope, 2 = accelerometer, 3 = touch)
		canUseControl_Gyroscope = PlayerPrefs.GetInt("isControlAvailable_Gyroscope", 0);
		canUseControl_Accelerometer = PlayerPrefs.GetInt("isControlAvailable_Accelerometer", 0);
		int controlType = PlayerPrefs.GetInt("controlTypeChosen", Types.controlType_Gyroscope);
		// All three boxes are cleared first, so only the control actually in effect ends up
		// checked.
		gyroscopeCheckBox.IsChecked = false;
		accelerometerCheckBox.IsChecked = false;
		touchCheckBox.IsChecked = false;
		if(canUseControl_Gyroscope == 1)
		{
			gyroscopeCheckBox.Enable();
			if(controlType == Types.controlType_Gyroscope)
			{
				gyroscopeCheckBox.IsChecked = true;
			}
		}
		else
		{
			gyroscopeCheckBox.IsChecked = false;
			gyroscopeCheckBox.Disable();
			if(controlType == Types.controlType_Gyroscope)
			{
				controlType = Types.controlType_Accelerometer;
			}
		}
		if(canUseControl_Accelerometer == 1)
		{
			accelerometerCheckBox.Enable();
			if(controlType == Types.controlType_Accelerometer)
			{
				accelerometerCheckBox.IsChecked = true;
			}
		}
		else
		{
			accelerometerCheckBox.IsChecked = false;
			accelerometerCheckBox.Disable();
			if(controlType == Types.controlType_Accelerometer)
			{
				controlType = Types.controlType_Touch;
			}
		}
		if((canUseControl_Gyroscope == 0) &&
		   (canUseControl_Accelerometer == 0) &&
		   (controlType != Types.controlType_Touch))
		{
			controlType = Types.controlType_Touch;
		}
		if(controlType == Types.controlType_Touch)
		{
			touchCheckBox.IsChecked = true;
		}
		
		// The corrected choice is stored and announced, so listeners see the fallback even if the
		// player never touches these boxes.
		PlayerPrefs.SetInt("controlTypeChosen", controlType);
		new Message("controlTypeChanged");
		
		// Get crosshair type options
		int crossHairChosen = PlayerPrefs.GetInt("crossHairChosen", 1);
		// A value outside 1 to 3 leaves the crosshair boxes as the scene set them.
		switch(crossHairChosen)
		{
		case 1:
			checkBox_Crosshair01.IsChecked = true;
			checkBox_Crosshair02.IsChecked = false;
			checkBox_Crosshair03.IsChecked = false;
			break;
		case 2:
			checkBox_Crosshair01.IsChecked = false;
			checkBox_Crosshair02.IsChecked = true;
			checkBox_Crosshair03.IsChecked = false;
			break;
		case 3:
			checkBox_Crosshair01.IsChecked = false;
			checkBox_Crosshair02.IsChecked = false;
			checkBox_Crosshair03.IsChecked = true;
			break;
		}
		
		// set up volume numbers
		int volumeSetting = PlayerPrefs.GetInt("prefsMusicVolume", 5);
		// Volumes are shown as plain integers with a default of 5; these labels are refreshed on
		// the volume-changed messages.
		musicVolumeNumber.Text = string.Format("{0}", volumeSetting);
		
		volumeSetting = PlayerPrefs.GetInt("prefsEffectsVolume", 5);
		effectsVolumeNumber.Text = string.Format("{0}", volumeSetting);
		
		// and lets get outta here!
		EnableAndShow();
	}
	
	public void SendMessage_ButtonWasClicked(dfControl control, dfMouseEventArgs mouseEvent)
	{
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
		case "messageHideAllMenusExceptMainRightAway":
			HideMenuRightAway();
			break;
		case "messageChangedMusicVolume":
			int volumeSetting = PlayerPrefs.GetInt("prefsMusicVolume", 5);
			musicVolumeNumber.Text = string.Format("{0}", volumeSetting);
			break;
		case "messageChangedEffectsVolume":
			int volumeSetting2 = PlayerPrefs.GetInt("prefsEffectsVolume", 5);
			effectsVolumeNumber.Text = string.Format("{0}", volumeSetting2);
			break;
		case "messageGoBackOneScreen":
			// Escape works only while the options panel is fully opaque, so presses during a fade
			// or while hidden are ignored.
			if(thisMenu_Panel.Opacity == 1.0f)
			{
				GoBack();
			}
			break;
		case "messageShowOptionsMenu":
			EnableAndShow();
			break;
		default:
			break;
		}
	}
	
	private void OnClick_Button(dfControl control, dfMouseEventArgs mouseEvent)
	{
		switch(mouseEvent.Source.name)
		{
		case "optionsMenu_Button_OK":
			// Fades out both panels and asks the main menu to show itself; the main menu then
			// stores its own quit state.
			thisMenu_FadeOut.Play();
			containerMenu_FadeOut.Play();
			new Message("messageShowMainMenu");
			break;
		case "optionsMenu_Button_DeleteAllRecords":
			areYouSure_DeleteAllRecords_Panel.Enable();
			areYouSure_DeleteAllRecords_FadeIn.Play();
			break;
		case "areYouSure_DeleteAllRecords_Button_Cancel":
			thisMenu_Panel.Enable();
			areYouSure_DeleteAllRecords_FadeOut.Play();
			break;
		case "areYouSure_DeleteAllRecords_Button_Yes":
			// Wipes every saved key, then writes the quit state back at once so a relaunch still
			// returns to this menu. The broadcast lets the main menu rebuild the option defaults
			// and the default player, while ResetAllOptionsToDefaults only updates the checkboxes
			// shown here.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqOptionsMenu);
			new Message("allPreferencesWereJustReset");
			ResetAllOptionsToDefaults();
			areYouSure_DeleteAllRecords_FadeOut.Play();
			confirm_AllRecordsDeleted_Panel.Enable();
			confirm_AllRecordsDeleted_FadeIn.Play();
			break;
		case "confirm_AllRecordsDeleted_Button_OK":
			thisMenu_Panel.Enable();
			confirm_AllRecordsDeleted_FadeOut.Play();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Records the options menu as the quit state, so Escape becomes "messageGoBackOneScreen" and a
	/// relaunch can reopen this screen.
	/// </summary>
	private void EnableAndShow()
	{
		containerMenu_Panel.Enable();
		containerMenu_FadeIn.Play();
		thisMenu_Panel.Enable();
		thisMenu_FadeIn.Play();
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqOptionsMenu);
	}
	
	private void EnableAndShowRightAway()
	{
		containerMenu_Panel.Enable();
		containerMenu_Panel.Opacity = 1.0f;
		thisMenu_Panel.Enable();
		thisMenu_Panel.Opacity = 1.0f;
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqOptionsMenu);
	}
	
	/// <summary>
	/// Makes both panels transparent at once, without tweens and without disabling them.
	/// </summary>
	private void HideMenuRightAway()
	{
		containerMenu_Panel.Opacity = 0.0f;
		thisMenu_Panel.Opacity = 0.0f;
	}
	
	/// <summary>
	/// Closes the innermost open dialog first: a fully opaque delete confirmation or deleted notice
	/// fades out and the options panel is re-enabled; otherwise the whole menu fades away and the
	/// main menu is shown.
	/// </summary>
	public void GoBack()
	{
		if(areYouSure_DeleteAllRecords_Panel.Opacity == 1.0f)
		{
			thisMenu_Panel.Enable();
			areYouSure_DeleteAllRecords_FadeOut.Play();
		}
		else if(confirm_AllRecordsDeleted_Panel.Opacity == 1.0f)
		{
			thisMenu_Panel.Enable();
			confirm_AllRecordsDeleted_FadeOut.Play();
		}
		else
		{
			thisMenu_FadeOut.Play();
			containerMenu_FadeOut.Play();
			new Message("messageShowMainMenu");
		}
	}
	
	public void CheckBoxChanged_FastAI()
	{
		// Stores 1 or 0 from the box state and broadcasts a click or unclick message.
		if(fastAICheckBox.IsChecked == true)
		{
			PlayerPrefs.SetInt("isFastAIEnabled", 1);
			new Message("messageCheckBoxClicked");
		}
		else
		{
			PlayerPrefs.SetInt("isFastAIEnabled", 0);
			new Message("messageCheckBoxUnClicked");
		}
	}
	
	public void CheckBoxChanged_FewerCutScenes()
	{
		if(fewerCutScenesCheckBox.IsChecked == true)
		{
			PlayerPrefs.SetInt("isFewerCutScenesEnabled", 1);
			new Message("messageCheckBoxClicked");
		}
		else
		{
			PlayerPrefs.SetInt("isFewerCutScenesEnabled", 0);
			new Message("messageCheckBoxUnClicked");
		}
	}
	
	private void ResetAllOptionsToDefaults()
	{
		// Resets only these checkboxes; the control type boxes and the volume labels are left as
		// they are.
		fastAICheckBox.IsChecked = true;
		fewerCutScenesCheckBox.IsChecked = false;
		checkBox_Crosshair01.IsChecked = true;
		checkBox_Crosshair02.IsChecked = false;
		checkBox_Crosshair03.IsChecked = false;
	}
	
	public void CheckBoxChanged_Gyroscope()
	{
		// Acts only when the box becomes checked; unchecking writes nothing, so the stored choice
		// stays with the last box that was checked. The crosshair handlers below follow the same
		// rule.
		if(gyroscopeCheckBox.IsChecked == true)
		{
			PlayerPrefs.SetInt("controlTypeChosen", Types.controlType_Gyroscope);
			new Message("controlTypeChanged");
			new Message("messageCheckBoxClicked");
		}
	}
	
	public void CheckBoxChanged_Accelerometer()
	{
		if(accelerometerCheckBox.IsChecked == true)
		{
			PlayerPrefs.SetInt("controlTypeChosen", Types.controlType_Accelerometer);
			new Message("controlTypeChanged");
			new Message("messageCheckBoxClicked");
		}
	}
	
	public void CheckBoxChanged_Touch()
	{
		if(touchCheckBox.IsChecked == true)
		{
			PlayerPrefs.SetInt("controlTypeChosen", Types.controlType_Touch);
			new Message("controlTypeChanged");
			new Message("messageCheckBoxClicked");
		}
	}
	
	public void CheckBoxChanged_Crosshair01()
	{
		if(checkBox_Crosshair01.IsChecked == true)
		{
			PlayerPrefs.SetInt("crossHairChosen", 1);
			new Message("messageCheckBoxClicked");
		}
	}
	
	public void CheckBoxChanged_Crosshair02()
	{
		if(checkBox_Crosshair02.IsChecked == true)
		{
			PlayerPrefs.SetInt("crossHairChosen", 2);
			new Message("messageCheckBoxClicked");
		}
	}
	
	public void CheckBoxChanged_Crosshair03()
	{
		if(checkBox_Crosshair03.IsChecked == true)
		{
			PlayerPrefs.SetInt("crossHairChosen", 3);
			new Message("messageCheckBoxClicked");
		}
	}
}
