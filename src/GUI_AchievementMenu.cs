using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Lists saved human players on the left and, for the selected one, every achievement badge with
/// how many times it was earned and a running completed count.
/// </summary>
public class GUI_AchievementMenu : MonoBehaviour
{
	public GameObject prefab_Button_300x50a;


	public GameObject prefab_AchievementPanel;

	public dfPanel panel;
	public dfTweenFloat panel_FadeIn;
	public dfTweenFloat panel_FadeOut;

	public dfLabel label_SelectedPlayerName;
	public dfLabel label_NumCompleted;

	public dfScrollPanel scrollPanel_Players;
	public dfScrollPanel scrollPanel_Achievements;

	private Dictionary<string, GameObject> achievementBadges = new Dictionary<string, GameObject>();

	private int old_selectedButtonIndex;
	private int selected_ButtonIndex;
	private string selected_ButtonPlayerName;

	private int numHumanPlayersSavedInPrefs;
	private int numAchievements;
	private int numCompleted;

	/// <summary>
	/// Subscribes before drawing so the menu reacts to broadcasts from the first frame; badges are
	/// built once here and later only restyled.
	/// </summary>
	void Start()
	{
		Message.Broadcast += OnBroadcast;
		RedrawScrollPanel_Players();
		RedrawScrollPanel_Badges();
		EnableAndShow();

	}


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
				// The cast is only valid because ButtonClicked messages are always built as
				// Message_ButtonClicked.
				OnClick_Button((message as Message_ButtonClicked).control, (message as Message_ButtonClicked).mouseEvent);
				break;
		}
	}

	private void HandleTextMessage(Message message)
	{
		switch (message.text)
		{
			// Unsubscribing keeps this destroyed menu from receiving broadcasts after a scene
			// change.
			case "removeYourselfFromTheBroadcast":
				Message.Broadcast -= OnBroadcast;
				break;
			case "allPlayersWereJustSetBackToDefaults":
				// This adds buttons without clearing old ones, and the redraw that follows clears
				// and adds them again. The redraw puts the label back on player 0, so the
				// selection and the badges go back to that player too.
				LoadAllHumanPlayersIntoButtons();
				RedrawScrollPanel_Players();
				selected_ButtonIndex = old_selectedButtonIndex = 0;
				UpdateAchievementBadgesForSelectedPlayer();
				break;
			case "messageHideAllMenusExceptMainRightAway":
				HideMenuRightAway();
				break;
			case "messageShowAchievementsMenu":
				// Players may have been made or deleted since Start. The redraw puts the label back
				// on player 0, so the selection and the badges go back to that player too.
				RedrawScrollPanel_Players();
				selected_ButtonIndex = old_selectedButtonIndex = 0;
				UpdateAchievementBadgesForSelectedPlayer();
				EnableAndShow();
				break;
			case "messageGoBackOneScreen":
				if (panel.Opacity==1) GoBack();
				break;
		}
	}

	private void OnClick_Button(dfControl control, dfMouseEventArgs mouseEvent)
	{
		switch (mouseEvent.Source.name)
		{
			case "achievementsMenu_Button_Back":
				GoBack();
				break;
			case "playerNameButton_Achievements":
				selected_ButtonIndex = mouseEvent.Source.GetComponent<Properties_PlayerNameButton>().index;
				// Clicking the already-selected name changes nothing, so the badge refresh is
				// skipped.
				if (selected_ButtonIndex != old_selectedButtonIndex) //varibles get re-arrenged when a button is clicked, so checking to see if it is different before updating our variables to avoid re-loading the screen when the same name is clicked on
				{
					old_selectedButtonIndex = selected_ButtonIndex;
					selected_ButtonPlayerName = mouseEvent.Source.GetComponent<Properties_PlayerNameButton>().playerButtonName;
					label_SelectedPlayerName.Text = selected_ButtonPlayerName;
					// numCompleted still holds the previous player's count here; the refresh below
					// recounts and rewrites this label.
					label_NumCompleted.Text = numCompleted + " of 31 complete";
					UpdateAchievementBadgesForSelectedPlayer();
				}
				break;
		}
	}

	public void GoBack()
	{
		panel_FadeOut.Play();
		new Message("messageShowMainMenu");
	}

	/// <summary>
	/// Children are copied to a list first because destroying while iterating the transform can
	/// break the enumeration.
	/// </summary>
	private void RedrawScrollPanel_Players()
	{
		List<GameObject> children = new List<GameObject>(); //taken from the third post here: https://forum.unity3d.com/threads/changing-the-parent-at-the-same-time-as-calling-transform-childcount-breaks.411459/#post-2628223

		foreach (Transform child in scrollPanel_Players.transform)
		{
			children.Add(child.gameObject);
		}
		children.ForEach(child => Destroy(child));

		// Defaults to one player so a fresh install still shows a single button.
		numHumanPlayersSavedInPrefs = PlayerPrefs.GetInt("numHumanPlayersSavedInPrefs", 1);
		LoadAllHumanPlayersIntoButtons();
	}

	private void RedrawScrollPanel_Badges()
	{
		List<GameObject> children = new List<GameObject>(); //taken from the third post here: https://forum.unity3d.com/threads/changing-the-parent-at-the-same-time-as-calling-transform-childcount-breaks.411459/#post-2628223

		foreach (Transform child in scrollPanel_Achievements.transform)
		{
			children.Add(child.gameObject);
		}
		children.ForEach(child => Destroy(child));
		
		numAchievements = Types.achievementInfoArray.Length;
		CreateAllAchievementsBadges();
	}

	private void LoadAllHumanPlayersIntoButtons()
	{
		// Buttons are added from the highest index down, so index 0 ends up added last.
		for (int i = numHumanPlayersSavedInPrefs - 1; i >= 0; i--)
		{
			int persistentID = PlayerPrefs.GetInt("playerPersistentID" + i);
			// Names, faces and outfits are keyed by persistent ID, not by list index; index i maps
			// to an ID through playerPersistentID.
			string name = PlayerPrefs.GetString("playerName" + persistentID, "John Smith");
			int face = PlayerPrefs.GetInt("playerFace" + persistentID, 1);
			int outfit = PlayerPrefs.GetInt("playerOutfit" + persistentID, 1);

			AddHumanPlayerNameButton(name, face, outfit, i);

			// The label starts on player 0, matching selected_ButtonIndex's initial value of 0.
			if (i == 0)
			{
				label_SelectedPlayerName.Text = name;
			}

		}

	}

	private void CreateAllAchievementsBadges()
	{
		// With no saved ID the lookup uses -1, which finds no achievement keys, so every badge
		// shows as incomplete.
		int persistentID = PlayerPrefs.GetInt("playerPersistentID" + selected_ButtonIndex, -1);

		numCompleted = 0; //gets updated in the for loop

		// Each achievement's count is its prefKey plus the persistent ID, e.g. key "bullseye" and
		// ID 4 read "bullseye4".
		for (int i = 0; i < numAchievements; i++)
		{
			bool isAchievementComplete;
			string numCompletedString = string.Empty;

			int numTimesAchievementHasBeenCompleted = PlayerPrefs.GetInt(Types.achievementInfoArray[i].prefKey + persistentID, 0);

			if (numTimesAchievementHasBeenCompleted > 0)
			{
				numCompleted++;
				isAchievementComplete = true;


				// The multiplier only appears from the second completion, e.g. 3 completions shows
				// "X3"; a single one shows nothing.
				if (numTimesAchievementHasBeenCompleted > 1)
				{
					numCompletedString = "X" + numTimesAchievementHasBeenCompleted;
				}
			}
			else
			{
				isAchievementComplete = false;
			}

			GameObject achievementPanelObj = (GameObject)Instantiate(prefab_AchievementPanel);

			dfLabel title = (achievementPanelObj.transform.Find("achievementPanel_Title")).GetComponent<dfLabel>();
			dfLabel numTimesCompleted = (achievementPanelObj.transform.Find("achievementPanel_Multiplier")).GetComponent<dfLabel>();
			dfLabel description = (achievementPanelObj.transform.Find("achievementPanel_Description")).GetComponent<dfLabel>();
			dfSprite iconMain = (achievementPanelObj.transform.Find("achievementPanel_Icon_Main")).GetComponent<dfSprite>();
			dfSprite iconTop = (achievementPanelObj.transform.Find("achievementPanel_Icon_Top")).GetComponent<dfSprite>();
			dfSprite iconCover = (achievementPanelObj.transform.Find("achievementPanel_Icon_Cover")).GetComponent<dfSprite>();
			dfPanel panel = achievementPanelObj.GetComponent<dfPanel>();

			// Keyed by prefKey, so two achievements sharing a prefKey would make Add throw.
			achievementBadges.Add(Types.achievementInfoArray[i].prefKey, achievementPanelObj); //used later with UpdateAchievementBadgesForSelectedPlayer()

			title.Text = Types.achievementInfoArray[i].title;
			numTimesCompleted.Text = numCompletedString;
			description.Text = Types.achievementInfoArray[i].description;
			iconMain.SpriteName = Types.achievementInfoArray[i].iconName_Main;
			iconTop.SpriteName = Types.achievementInfoArray[i].iconName_Overlay;

			if (isAchievementComplete)
			{
				iconCover.IsVisible = false;
				panel.BackgroundSprite = "ui_border14";
			}
			else
			{
				iconCover.IsVisible = true;
				panel.BackgroundSprite = "ui_border13";
			}


			dfPanel childPanel = achievementPanelObj.GetComponent<dfPanel>();
			// Negative ZOrder appends each badge at the end of the scroll panel, keeping array
			// order.
			childPanel.ZOrder = -1;

			scrollPanel_Achievements.AddControl(childPanel);

			// The total is fixed at 31 rather than taken from numAchievements.
			label_NumCompleted.Text = numCompleted + " of 31 complete";
		}

	}

	/// <summary>
	/// Restyles existing badges in place for the newly selected player instead of destroying and
	/// rebuilding them.
	/// </summary>
	private void UpdateAchievementBadgesForSelectedPlayer()
	{
		int persistentID = PlayerPrefs.GetInt("playerPersistentID" + selected_ButtonIndex, -1);

		numCompleted = 0; //gets updated in the for loop

		for (int i = 0; i < numAchievements; i++)
		{
			bool isAchievementComplete;
			string numCompletedString = string.Empty;

			int numTimesAchievementHasBeenCompleted = PlayerPrefs.GetInt(Types.achievementInfoArray[i].prefKey + persistentID, 0);

			if (numTimesAchievementHasBeenCompleted > 0)
			{
				numCompleted++;
				isAchievementComplete = true;


				if (numTimesAchievementHasBeenCompleted > 1)
				{
					numCompletedString = "X" + numTimesAchievementHasBeenCompleted;
				}
			}
			else
			{
				isAchievementComplete = false;
			}



			// If no badges exist yet, they are built from scratch for the current player and this
			// loop stops.
			if (achievementBadges.Count == 0)
			{
				CreateAllAchievementsBadges();
				return;
			}


			// Throws if a prefKey was never added, so the badge dictionary must match the
			// achievement array.
			GameObject achievementPanelObj = achievementBadges[Types.achievementInfoArray[i].prefKey];

			dfLabel title = (achievementPanelObj.transform.Find("achievementPanel_Title")).GetComponent<dfLabel>();
			dfLabel numTimesCompleted = (achievementPanelObj.transform.Find("achievementPanel_Multiplier")).GetComponent<dfLabel>();
			dfLabel description = (achievementPanelObj.transform.Find("achievementPanel_Description")).GetComponent<dfLabel>();
			dfSprite iconMain = (achievementPanelObj.transform.Find("achievementPanel_Icon_Main")).GetComponent<dfSprite>();
			dfSprite iconTop = (achievementPanelObj.transform.Find("achievementPanel_Icon_Top")).GetComponent<dfSprite>();
			dfSprite iconCover = (achievementPanelObj.transform.Find("achievementPanel_Icon_Cover")).GetComponent<dfSprite>();
			dfPanel panel = achievementPanelObj.GetComponent<dfPanel>();

			title.Text = Types.achievementInfoArray[i].title;
			numTimesCompleted.Text = numCompletedString;
			description.Text = Types.achievementInfoArray[i].description;
			iconMain.SpriteName = Types.achievementInfoArray[i].iconName_Main;
			iconTop.SpriteName = Types.achievementInfoArray[i].iconName_Overlay;

			if (isAchievementComplete)
			{
				iconCover.IsVisible = false;
				panel.BackgroundSprite = "ui_border14";
			}
			else
			{
				iconCover.IsVisible = true;
				panel.BackgroundSprite = "ui_border13";
			}

			label_NumCompleted.Text = numCompleted + " of 31 complete";
		}
	}

	/// <summary>
	/// Builds one player name button; the shared name is how OnClick_Button recognises it.
	/// </summary>
	private void AddHumanPlayerNameButton(string p_name, int p_faceNumber, int p_outfitNumber, int p_index)
	{
		GameObject tempButton = (GameObject)Instantiate(prefab_Button_300x50a);

		tempButton.tag = "playerNameButton";
		tempButton.AddComponent<Properties_PlayerNameButton>();
		tempButton.GetComponent<Properties_PlayerNameButton>().index = p_index;
		tempButton.GetComponent<Properties_PlayerNameButton>().playerButtonName = p_name;
		tempButton.GetComponent<Properties_PlayerNameButton>().faceNumber = p_faceNumber;
		tempButton.GetComponent<Properties_PlayerNameButton>().outfitNumber = p_outfitNumber;

		dfButton tempDfButton = tempButton.GetComponent<dfButton>();

		tempDfButton.Text = p_name;
		tempDfButton.name = "playerNameButton_Achievements";

		BindOnClick(tempDfButton);

		tempDfButton.ZOrder = -1;

		scrollPanel_Players.AddControl(tempDfButton);

	}

	/// <summary>
	/// Rebinds the prefab's click event to this menu so clicks turn into broadcast messages.
	/// </summary>
	private void BindOnClick(dfButton tempDfButton)
	{
		dfEventBinding binding = tempDfButton.GetComponent<dfEventBinding>();

		binding.Unbind();
		binding.DataTarget.Component = this;
		binding.DataTarget.MemberName = "SendMessage_ButtonWasClicked";
		binding.Bind();
	}

	void EnableAndShow()
	{
		panel_FadeIn.Play();
		// 1 records that the achievements menu is the current screen.
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqAchievementsMenu); //whenever the user pauses and goes to the main menu, we need to know where to send them when they resume, since when they pause, they break out of this singleton. so when tey go back to the main menu, we set prefsAfterPauseReturnMenu to mainMenu, so when they resume, they go back to mainMenu
	}

	void EnableAndShowRightAway()
	{
		panel.Opacity = 1f;
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqAchievementsMenu); //whenever the user pauses and goes to the main menu, we need to know where to send them when they resume, since when they pause, they break out of this singleton. so when tey go back to the main menu, we set prefsAfterPauseReturnMenu to mainMenu, so when they resume, they go back to mainMenu
	}

	void HideMenuRightAway()
	{
		panel.Opacity = 0f;
	}



}
