/*
 * Runs the custom-game level picker: a scroll of fifty available level buttons and a scroll of up
 * to eight chosen ones. Clicks on both lists are bound to SendMessage_ButtonWasClicked, which
 * creates a ButtonClicked message that OnBroadcast passes to OnClick_Button. Clicking an available
 * level enables Add and fills the details panel from LevelPropArranger; clicking a chosen level
 * enables Remove and the move arrows that fit its position. The chosen buttons live in an ordered
 * list whose order is the saved order, and each button's Properties_LevelButton.indexNumber is
 * kept equal to its list position. The list is rebuilt from PlayerPrefs whenever the menu is shown
 * and written back in GoBack.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_LevelsMenu : MonoBehaviour
{
	/// <summary>
	/// Each copy must carry a dfButton and a dfEventBinding, since both are fetched from it without
	/// a check.
	/// </summary>
	public GameObject prefab_Button_50x50;
	public GameObject prefab_Button_75x75;
	
	public dfScrollPanel scroll_Available;
	
	public dfScrollPanel scroll_Chosen;
	/// <summary>
	/// Chosen buttons in display and save order; entry i is placed at y = 85*i + 10, so the third
	/// entry sits at 180.
	/// </summary>
	private List<GameObject> list_SelectedLevels_ButtonGameObjects = new List<GameObject>();		
	/// <summary>
	/// Add is ignored once the chosen list holds this many entries.
	/// </summary>
	private int maxNumChosenLevelsAllowed = 8;
	/// <summary>
	/// Vertical step between level buttons in both lists. The available list uses y = 85*i without
	/// the +10 offset, so level 1 sits at 85.
	/// </summary>
	private float distanceBetweenLevelButtons = 85;
	private float distanceFromLeftOfContainer = 30;
	
	public GameObject levelsMenu_go;	
	public dfPanel levelsMenu_Panel;
		private dfTweenFloat[] levelsMenu_Panel_Fades;
		private dfTweenFloat levelsMenu_FadeOut;
		private dfTweenFloat levelsMenu_FadeIn;
	
	private dfButton levelsMenu_Button_AddLevel;
	private dfButton levelsMenu_Button_RemoveLevel;
	private dfButton levelsMenu_Button_MoveLevelUp;
	private dfButton levelsMenu_Button_MoveLevelDown;
	
	private dfLabel levelsMenu_Label_Level;
	private dfLabel levelsMenu_Label_Distance;
	private dfLabel levelsMenu_Label_MovingTarget;
	private dfLabel levelsMenu_Label_WindSpeed;
	
	private dfSprite levelsMenu_Sprite_Location;				
	private dfSprite levelsMenu_Sprite_PlankStill_Center;			
	private dfSprite levelsMenu_Sprite_PlankStill_CenterTop;
	private dfSprite levelsMenu_Sprite_PlankStill_CenterBottom;
	private dfSprite levelsMenu_Sprite_PlankStill_Bottom;
	private dfSprite levelsMenu_Sprite_PlankStill_Top;
	private dfSprite levelsMenu_Sprite_PlankMove_Back;	
	private dfSprite levelsMenu_Sprite_PlankMove_Mid;
	private dfSprite levelsMenu_Sprite_PlankMove_Front;
	private dfSprite levelsMenu_Sprite_PlankMove_BackOffset;
	private dfSprite levelsMenu_Sprite_PlankMove_MidOffset;
	
		
	private LevelPropArranger levelPropArranger;	
		
	/// <summary>
	/// Last clicked button in each list. The chosen one is set back to null after a removal, so
	/// Remove does nothing until another chosen button is clicked.
	/// </summary>
	private dfButton selected_Button_LevelAvailable;
	private dfButton selected_Button_LevelChosen;			
		
	
	
	private void Start()
	{
		Message.Broadcast += OnBroadcast;
		
		levelPropArranger = new LevelPropArranger();		
			
			
		//Populate the list of levels available		
		for (int i=1;i<=50;i++)
		{	
			// Level numbers run from 1 to 50 and are stored only as the button text, which later
			// handlers parse back into a number.
			GameObject go = (GameObject)Instantiate(prefab_Button_75x75);
			
			scroll_Available.AddControl( go.GetComponent<dfButton>() );
			
			dfButton button = go.GetComponent<dfButton>();
			
			//Text and layout			
			button.Text = i.ToString();
			// Every available button shares this name, so OnClick_Button handles them all in one
			// case and tells them apart by Text.
			button.name = "levelAvailable";
			button.RelativePosition = new Vector3(distanceFromLeftOfContainer, distanceBetweenLevelButtons*i, 0);
			button.Anchor = dfAnchorStyle.CenterHorizontal;
			
			//Bind an event to perform when the button is clicked		
			dfEventBinding eventBinding = button.GetComponent<dfEventBinding>();						
			// The prefab's existing binding is dropped and retargeted to
			// SendMessage_ButtonWasClicked on this component, so a click becomes a broadcast
			// message instead of a direct call.
			eventBinding.Unbind();
			eventBinding.DataTarget.Component  			= this;			
			eventBinding.DataTarget.MemberName 			= "SendMessage_ButtonWasClicked";
			eventBinding.Bind();
		}

		
	
		
		
		//levelsMenu_go
		
			levelsMenu_go = GameObject.Find("menuLevels");
			
			// The panel and its tweens come from the menuLevels object found just above, which
			// overrides any Inspector assignment. Both the fadeIn and fadeOut tweens must exist,
			// because they are played without a check.
			levelsMenu_Panel = levelsMenu_go.GetComponent<dfPanel>();
			levelsMenu_Panel_Fades = levelsMenu_Panel.GetComponents<dfTweenFloat>();
			foreach (dfTweenFloat anim in levelsMenu_Panel_Fades) {
				if (anim.TweenName == "fadeIn") {
					levelsMenu_FadeIn = anim;
				}
				else if (anim.TweenName == "fadeOut") {
					levelsMenu_FadeOut = anim;
				}
			}				
			
		
			// These controls are found by GameObject name, so each name must exist in the scene
			// when Start runs.
			levelsMenu_Button_AddLevel 		= GameObject.Find("levelsMenu_Button_AddLevel").GetComponent<dfButton>();
			levelsMenu_Button_RemoveLevel 	= GameObject.Find("levelsMenu_Button_RemoveLevel").GetComponent<dfButton>();
			levelsMenu_Button_MoveLevelUp 	= GameObject.Find("levelsMenu_Button_MoveLevelUp").GetComponent<dfButton>();
			levelsMenu_Button_MoveLevelDown = GameObject.Find("levelsMenu_Button_MoveLevelDown").GetComponent<dfButton>();		
											
			
			levelsMenu_Label_Level  = GameObject.Find("levelsMenu_Label_Level"	 ).GetComponent<dfLabel>();
			levelsMenu_Label_Distance = GameObject.Find("levelsMenu_Label_Distance").GetComponent<dfLabel>();
			levelsMenu_Label_MovingTarget = GameObject.Find("levelsMenu_Label_MovingTarget").GetComponent<dfLabel>();
			levelsMenu_Label_WindSpeed = GameObject.Find("levelsMenu_Label_WindSpeed").GetComponent<dfLabel>();
							
			
			levelsMenu_Sprite_Location				= GameObject.Find("levelsMenu_Sprite_Location"				 ).GetComponent<dfSprite>();
			levelsMenu_Sprite_PlankStill_Center		= GameObject.Find("levelsMenu_Sprite_PlankStill_Center"		 ).GetComponent<dfSprite>();
			levelsMenu_Sprite_PlankStill_CenterTop	= GameObject.Find("levelsMenu_Sprite_PlankStill_CenterTop"	 ).GetComponent<dfSprite>();
			levelsMenu_Sprite_PlankStill_CenterBottom = GameObject.Find("levelsMenu_Sprite_PlankStill_CenterBottom").GetComponent<dfSprite>();
			levelsMenu_Sprite_PlankStill_Top		= GameObject.Find("levelsMenu_Sprite_PlankStill_Top"		 ).GetComponent<dfSprite>();
			levelsMenu_Sprite_PlankStill_Bottom		= GameObject.Find("levelsMenu_Sprite_PlankStill_Bottom"		 ).GetComponent<dfSprite>();
			levelsMenu_Sprite_PlankMove_Back		= GameObject.Find("levelsMenu_Sprite_PlankMove_Back"		 ).GetComponent<dfSprite>();
			levelsMenu_Sprite_PlankMove_Mid			= GameObject.Find("levelsMenu_Sprite_PlankMove_Mid"			 ).GetComponent<dfSprite>();
			levelsMenu_Sprite_PlankMove_Front		= GameObject.Find("levelsMenu_Sprite_PlankMove_Front"		 ).GetComponent<dfSprite>();
			levelsMenu_Sprite_PlankMove_BackOffset  = GameObject.Find("levelsMenu_Sprite_PlankMove_BackOffset"	 ).GetComponent<dfSprite>();
			levelsMenu_Sprite_PlankMove_MidOffset   = GameObject.Find("levelsMenu_Sprite_PlankMove_MidOffset"	 ).GetComponent<dfSprite>();
			
			// Every plank sprite starts hidden; ShowLevelDetails decides which ones to show for
			// the selected level.
			levelsMenu_Sprite_PlankStill_Center.IsVisible		= false;
			levelsMenu_Sprite_PlankStill_CenterTop.IsVisible 	= false;
			levelsMenu_Sprite_PlankStill_CenterBottom.IsVisible = false;
			levelsMenu_Sprite_PlankStill_Top.IsVisible			= false;
			levelsMenu_Sprite_PlankStill_Bottom.IsVisible		= false;
			levelsMenu_Sprite_PlankMove_Back.IsVisible			= false;
			levelsMenu_Sprite_PlankMove_Mid.IsVisible			= false;
			levelsMenu_Sprite_PlankMove_Front.IsVisible			= false;
			levelsMenu_Sprite_PlankMove_BackOffset.IsVisible	= false;
			levelsMenu_Sprite_PlankMove_MidOffset.IsVisible		= false;
			
			
			
		EnableAndShow();
	}
	
	/// <summary>
	/// Reloading from PlayerPrefs rebuilds the chosen list and discards any edits that GoBack has
	/// not yet saved.
	/// </summary>
	public void EnableAndShow()
	{						
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqCustomGameMenuChooseLevel);
		
		levelsMenu_Panel.Enable();
		
		LoadChosenLevelsListAndPopulateButtons();
				
		levelsMenu_FadeIn.Play();
	}
	
	
	/// <summary>
	/// Same as EnableAndShow, except that the panel is made fully opaque at once instead of playing
	/// the fade-in tween.
	/// </summary>
	public void EnableAndShowRightAway()
	{						
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqCustomGameMenuChooseLevel);
		
		levelsMenu_Panel.Enable();
		
		LoadChosenLevelsListAndPopulateButtons();
				
		levelsMenu_Panel.Opacity = 1.0f;
	}
	
	public void HideMenuRightAway()
	{		
		levelsMenu_Panel.Opacity = 0.0f;
	}
	
	
	//Called when we get a message
	void OnBroadcast(Message message)
	{	
		switch(message.type)
		{						
			case Message.MessageType.Text:				
				HandleTextMessage(message);
				break;
			
			case Message.MessageType.ButtonClicked:				
				OnClick_Button((message as Message_ButtonClicked).control, (message as Message_ButtonClicked).mouseEvent);
				break;
		}
	}
	
	void HandleTextMessage(Message message)
	{	
		switch (message.text)
		{					
			case "removeYourselfFromTheBroadcast":
				Message.Broadcast -= OnBroadcast;
				break;
				case "messageHideAllMenusExceptMainRightAway":
					HideMenuRightAway();
					break;
			case "messageShowLevelsMenuFromCustomGameMenuNowThatItsLoaded":
				EnableAndShow();
				break;
			case "messageGoBackOneScreen":
				// Acts only at full opacity, so back requests while the panel is hidden or fading
				// are ignored.
				if (levelsMenu_Panel.Opacity==1.0f) 
					GoBack();
				break;
		}
	}
	
	/// <summary>
	/// Target of every level button's event binding. It wraps the click in a Message_ButtonClicked,
	/// which is the type OnBroadcast forwards to OnClick_Button.
	/// </summary>
	public void SendMessage_ButtonWasClicked(dfControl control, dfMouseEventArgs mouseEvent){		
		new Message_ButtonClicked(control, mouseEvent);
	}
	
	private void OnClick_Button(dfControl control, dfMouseEventArgs mouseEvent)
	{						
		// Cases match GameObject names: the names given to level buttons when they are created,
		// and the scene names of the action buttons.
		switch (mouseEvent.Source.name)
		{									
			case "levelAvailable":				
				// An available level can only be added, so the actions for the chosen list are
				// switched off.
				levelsMenu_Button_AddLevel.Enable();
				levelsMenu_Button_RemoveLevel.Disable();
				levelsMenu_Button_MoveLevelUp.Disable();
				levelsMenu_Button_MoveLevelDown.Disable();			
				
				selected_Button_LevelAvailable = mouseEvent.Source.GetComponent<dfButton>();
				ShowLevelDetails(selected_Button_LevelAvailable);
				break;
				
			case "levelChosen":
				levelsMenu_Button_AddLevel.Disable();
				levelsMenu_Button_RemoveLevel.Enable();
				
				selected_Button_LevelChosen = mouseEvent.Source.GetComponent<dfButton>();
				Properties_LevelButton properties = mouseEvent.Source.GetComponent<Properties_LevelButton>();				
				// The arrows depend on the clicked button's position; for example, index 0
				// disables Up.
				HighlightUpDownLevelArrowsBasedOnGivenIndex(properties.indexNumber);				
				HighlightChosenLevelButtonAtGivenIndex(properties.indexNumber);
				
				ShowLevelDetails(selected_Button_LevelChosen);
				break;
							
				
			case "levelsMenu_Button_AddLevel":
				int tempLevelNumber;
				// The level number is parsed back from the button text. A full list makes Add do
				// nothing rather than replace an entry.
				int.TryParse(selected_Button_LevelAvailable.Text, out tempLevelNumber);				
				if (list_SelectedLevels_ButtonGameObjects.Count < maxNumChosenLevelsAllowed)
					AddLevelToListOfChosenLevels(tempLevelNumber);
				break;				
			case "levelsMenu_Button_RemoveLevel":
				RemoveSelectedLevelFromListOfChosenLevels();
				break;
			case "levelsMenu_Button_MoveLevelUp":									
				MoveSelectedLevelUp();
				break;
			case "levelsMenu_Button_MoveLevelDown":
				MoveSelectedLevelDown();
				break;
			
									
			case "levelsMenu_Button_OK":				
				GoBack();				
				break;
		}
	}
	
	private void ShowLevelDetails(dfButton selectedButton)
	{
		levelsMenu_Label_Level.Text = selectedButton.Text;
		
		int levelNumberChosen = -1;
		int.TryParse(selectedButton.Text, out levelNumberChosen);	
		
		if (levelNumberChosen != -1)
		{
			// All details come from LevelPropArranger, keyed by level number; the int codes below
			// select labels and sprites.
			int DistanceToTarget 	= levelPropArranger.GetDistanceToTarget(levelNumberChosen);
			int IsTargetMoving 		= levelPropArranger.GetIsTargetMovingAsInt(levelNumberChosen);
			int LevelLocation 		= levelPropArranger.GetLevelLocationAsInt(levelNumberChosen);
			int PlanksUsed 			= levelPropArranger.GetPlanksUsedAsInt(levelNumberChosen);
			float WindMin 			= levelPropArranger.GetWindMin(levelNumberChosen);
			float WindMax 			= levelPropArranger.GetWindMax(levelNumberChosen);
			
			levelsMenu_Label_Distance.Text = DistanceToTarget.ToString() + "m";
			
			// Codes other than 0 and 1 leave the label showing the previous level's value.
			if (IsTargetMoving==0)
				levelsMenu_Label_MovingTarget.Text = "No";
			else if (IsTargetMoving==1)
				levelsMenu_Label_MovingTarget.Text = "Yes";
			
			// A zero maximum means no wind; otherwise both bounds are printed, so WindMin 1.5 and
			// WindMax 3 give 1.5m/s to 3m/s.
			if (WindMax==0.0f)
				levelsMenu_Label_WindSpeed.Text = "No Wind";	
			else
				levelsMenu_Label_WindSpeed.Text = WindMin + "m/s to " + WindMax + "m/s";
			
			// Location codes 1 to 5 pick the backdrop sprite; any other code leaves the previous
			// sprite in place.
			switch (LevelLocation)
			{
				case 1: levelsMenu_Sprite_Location.SpriteName = "location_homestead";
					break;
				case 2: levelsMenu_Sprite_Location.SpriteName = "location_field";
					break;
				case 3: levelsMenu_Sprite_Location.SpriteName = "location_town";
					break;
				case 4: levelsMenu_Sprite_Location.SpriteName = "location_castle_outside";
					break;
				case 5: levelsMenu_Sprite_Location.SpriteName = "location_castle_inside";
					break;
			}
						
			// Every plank is cleared first, so planks from the previously shown level never
			// remain.
			levelsMenu_Sprite_PlankStill_Center.IsVisible		= false;
			levelsMenu_Sprite_PlankStill_CenterTop.IsVisible 	= false;
			levelsMenu_Sprite_PlankStill_CenterBottom.IsVisible = false;
			levelsMenu_Sprite_PlankStill_Top.IsVisible			= false;
			levelsMenu_Sprite_PlankStill_Bottom.IsVisible		= false;
			levelsMenu_Sprite_PlankMove_Back.IsVisible			= false;
			levelsMenu_Sprite_PlankMove_Mid.IsVisible			= false;
			levelsMenu_Sprite_PlankMove_Front.IsVisible			= false;
			levelsMenu_Sprite_PlankMove_BackOffset.IsVisible	= false;
			levelsMenu_Sprite_PlankMove_MidOffset.IsVisible		= false;
			
			// Codes follow a repeating moving-plank pattern: none, Back, Mid, Back and Mid, then
			// Front with both offsets. Codes 1 to 4 are that pattern without its empty step, 5 to
			// 9 add CenterTop and CenterBottom, 10 to 14 add Center, and 15 to 19 add Top and
			// Bottom. For example, 13 shows Center, Back and Mid. Codes outside 1 to 19 show no
			// plank.
			switch (PlanksUsed)
			{
				case 1: 
					levelsMenu_Sprite_PlankMove_Back.IsVisible = true;
					break;
				case 2:
					levelsMenu_Sprite_PlankMove_Mid.IsVisible  = true;
					break;
				case 3: 
					levelsMenu_Sprite_PlankMove_Back.IsVisible = true;				
					levelsMenu_Sprite_PlankMove_Mid.IsVisible  = true;
					break;
				case 4:
					levelsMenu_Sprite_PlankMove_Front.IsVisible 	 = true;
					levelsMenu_Sprite_PlankMove_BackOffset.IsVisible = true;
					levelsMenu_Sprite_PlankMove_MidOffset.IsVisible  = true;
					break;
				case 5:
					levelsMenu_Sprite_PlankStill_CenterTop.IsVisible 	 = true;
					levelsMenu_Sprite_PlankStill_CenterBottom.IsVisible  = true;								
					break;
				case 6: 
					levelsMenu_Sprite_PlankStill_CenterTop.IsVisible 	= true;
					levelsMenu_Sprite_PlankStill_CenterBottom.IsVisible = true;
					levelsMenu_Sprite_PlankMove_Back.IsVisible 			= true;				
					break;
				case 7: 
					levelsMenu_Sprite_PlankStill_CenterTop.IsVisible 	= true;
					levelsMenu_Sprite_PlankStill_CenterBottom.IsVisible = true;
					levelsMenu_Sprite_PlankMove_Mid.IsVisible 			= true;				
					break;
				case 8:
					levelsMenu_Sprite_PlankStill_CenterTop.IsVisible 	= true;
					levelsMenu_Sprite_PlankStill_CenterBottom.IsVisible = true;				
					levelsMenu_Sprite_PlankMove_Back.IsVisible = true;				
					levelsMenu_Sprite_PlankMove_Mid.IsVisible  = true;
					break;
				case 9:
					levelsMenu_Sprite_PlankStill_CenterTop.IsVisible = true;
					levelsMenu_Sprite_PlankStill_CenterBottom.IsVisible = true;
					levelsMenu_Sprite_PlankMove_Front.IsVisible 	 = true;
					levelsMenu_Sprite_PlankMove_BackOffset.IsVisible = true;
					levelsMenu_Sprite_PlankMove_MidOffset.IsVisible  = true;
					break;
				
				case 10:
					levelsMenu_Sprite_PlankStill_Center.IsVisible		= true;								
					break;
				case 11: 
					levelsMenu_Sprite_PlankStill_Center.IsVisible = true;
					levelsMenu_Sprite_PlankMove_Back.IsVisible 			= true;				
					break;
				case 12: 
					levelsMenu_Sprite_PlankStill_Center.IsVisible = true;
					levelsMenu_Sprite_PlankMove_Mid.IsVisible 			= true;				
					break;
				case 13:
					levelsMenu_Sprite_PlankStill_Center.IsVisible 	= true;
					levelsMenu_Sprite_PlankMove_Back.IsVisible = true;				
					levelsMenu_Sprite_PlankMove_Mid.IsVisible  = true;
					break;
				case 14:			
					levelsMenu_Sprite_PlankStill_Center.IsVisible = true;
					levelsMenu_Sprite_PlankMove_Front.IsVisible = true;
					levelsMenu_Sprite_PlankMove_BackOffset.IsVisible = true;
					levelsMenu_Sprite_PlankMove_MidOffset.IsVisible = true;
					break;
				
				case 15:
					levelsMenu_Sprite_PlankStill_Top.IsVisible 		= true;
					levelsMenu_Sprite_PlankStill_Bottom.IsVisible 	= true;								
					break;
				case 16: 
					levelsMenu_Sprite_PlankStill_Top.IsVisible 		= true;
					levelsMenu_Sprite_PlankStill_Bottom.IsVisible 	= true;
					levelsMenu_Sprite_PlankMove_Back.IsVisible 		= true;				
					break;
				case 17: 
					levelsMenu_Sprite_PlankStill_Top.IsVisible 		= true;
					levelsMenu_Sprite_PlankStill_Bottom.IsVisible 	= true;				
					levelsMenu_Sprite_PlankMove_Mid.IsVisible  		= true;
					break;
				case 18:
					levelsMenu_Sprite_PlankStill_Top.IsVisible 		= true;
					levelsMenu_Sprite_PlankStill_Bottom.IsVisible 	= true;				
					levelsMenu_Sprite_PlankMove_Back.IsVisible 		= true;				
					levelsMenu_Sprite_PlankMove_Mid.IsVisible  		= true;
					break;
				case 19:
					levelsMenu_Sprite_PlankStill_Top.IsVisible 		= true;
					levelsMenu_Sprite_PlankStill_Bottom.IsVisible 	= true;
					levelsMenu_Sprite_PlankMove_Front.IsVisible 	= true;
					levelsMenu_Sprite_PlankMove_BackOffset.IsVisible = true;
					levelsMenu_Sprite_PlankMove_MidOffset.IsVisible  = true;
					break;					
			}			
		}
	}
	
	/// <summary>
	/// Appends a chosen button for the given level at the end of the list. Its indexNumber and
	/// position come from the count before it is added, so with two entries already present it gets
	/// index 2 at y = 180.
	/// </summary>
	private void AddLevelToListOfChosenLevels(int p_levelNumber)
	{			
		GameObject go = (GameObject)Instantiate(prefab_Button_75x75);
		
		go.AddComponent<Properties_LevelButton>();		
		Properties_LevelButton newLevel = go.GetComponent<Properties_LevelButton>();				
			newLevel.indexNumber = list_SelectedLevels_ButtonGameObjects.Count;		
			newLevel.levelNumber = p_levelNumber;		
		
		// This name routes its clicks to the levelChosen case.
		go.name = "levelChosen";
		
		scroll_Chosen.AddControl( go.GetComponent<dfButton>());
		
		dfButton button = go.GetComponent<dfButton>();
		
		button.RelativePosition = new Vector3(distanceFromLeftOfContainer, (distanceBetweenLevelButtons*list_SelectedLevels_ButtonGameObjects.Count)+10, 0);
		button.Text = p_levelNumber.ToString();
			
		//Bind an event to perform when the button is clicked			
		dfEventBinding eventBinding = button.GetComponent<dfEventBinding>();						
		eventBinding.Unbind();
		eventBinding.DataTarget.Component  			= this;			
		eventBinding.DataTarget.MemberName 			= "SendMessage_ButtonWasClicked";
		eventBinding.Bind();		
		
	
			
		// Added only after the index and position have used the old count.
		list_SelectedLevels_ButtonGameObjects.Add(go);
		
		button.Anchor = dfAnchorStyle.CenterHorizontal;
		
		// Nothing is selected after an add, so all four actions stay disabled until the next
		// click.
		levelsMenu_Button_AddLevel.Disable();
		levelsMenu_Button_RemoveLevel.Disable();
		levelsMenu_Button_MoveLevelUp.Disable();
		levelsMenu_Button_MoveLevelDown.Disable();
	}
	
	private void RemoveSelectedLevelFromListOfChosenLevels()
	{
		// Without a chosen selection there is nothing to remove.
		if (selected_Button_LevelChosen == null) return;
		
		// Removes by the button's stored index, which UpdateAllChosenLevelIndexes keeps equal to
		// its list position. The renumbering afterwards closes the gap: removing index 1 of three
		// moves the last entry to index 1 at y = 95.
		list_SelectedLevels_ButtonGameObjects.RemoveAt( GetSelectedIndexOfChosenLevel() );		
		Destroy(selected_Button_LevelChosen.transform.gameObject);
		
		UpdateAllChosenLevelIndexes();
		
		selected_Button_LevelChosen = null;	
		
		levelsMenu_Button_AddLevel.Disable();
		levelsMenu_Button_RemoveLevel.Disable();
		levelsMenu_Button_MoveLevelUp.Disable();
		levelsMenu_Button_MoveLevelDown.Disable();

	}
	
	private void MoveSelectedLevelUp()
	{				
		// Requires a chosen selection, since the index is read from the selected button's
		// component.
		int selectedIndex = GetSelectedIndexOfChosenLevel();	
		
		// Moving up swaps with the previous entry by removing and reinserting; for example, index
		// 2 becomes 1 and the old index 1 becomes 2. The selection stays on the same button.
		if (selectedIndex > 0)
		{
			GameObject tempSelectedButton = list_SelectedLevels_ButtonGameObjects[selectedIndex];
			
			list_SelectedLevels_ButtonGameObjects.RemoveAt( selectedIndex );
			list_SelectedLevels_ButtonGameObjects.Insert(selectedIndex-1, tempSelectedButton);	
			
			UpdateAllChosenLevelIndexes();
			
			HighlightChosenLevelButtonAtGivenIndex(selectedIndex-1);
			HighlightUpDownLevelArrowsBasedOnGivenIndex(selectedIndex-1);
		}
	}
	
	private void MoveSelectedLevelDown()
	{				
		int selectedIndex = GetSelectedIndexOfChosenLevel();			
		
		// The last entry cannot move further down.
		if (selectedIndex < list_SelectedLevels_ButtonGameObjects.Count-1)
		{		
			GameObject tempSelectedButton = list_SelectedLevels_ButtonGameObjects[selectedIndex];
				
			list_SelectedLevels_ButtonGameObjects.RemoveAt(selectedIndex);		
			list_SelectedLevels_ButtonGameObjects.Insert(selectedIndex+1, tempSelectedButton);
			
			UpdateAllChosenLevelIndexes();	
			
			HighlightChosenLevelButtonAtGivenIndex(selectedIndex+1);
			HighlightUpDownLevelArrowsBasedOnGivenIndex(selectedIndex+1);
		}
	}
	
	/// <summary>
	/// The index is read from the selected button's Properties_LevelButton rather than searched for
	/// in the list, so it is correct only while indexes are kept in sync.
	/// </summary>
	private int GetSelectedIndexOfChosenLevel()
	{
		int selectedIndex = 0;
		Properties_LevelButton properties = selected_Button_LevelChosen.GetComponent<Properties_LevelButton>();
		selectedIndex = properties.indexNumber;
		
		return selectedIndex;
	}
	
	/// <summary>
	/// Rewrites each button's indexNumber and position from its list position. It is called after
	/// every removal or reorder, so index, order and layout agree.
	/// </summary>
	private void UpdateAllChosenLevelIndexes()
	{					
		for (int i=0;i<list_SelectedLevels_ButtonGameObjects.Count;i++)
		{
			Properties_LevelButton properties = list_SelectedLevels_ButtonGameObjects[i].GetComponent<Properties_LevelButton>();			
			properties.indexNumber = i;
			
			dfButton button = list_SelectedLevels_ButtonGameObjects[i].GetComponent<dfButton>();
			button.RelativePosition = new Vector3(distanceFromLeftOfContainer, (distanceBetweenLevelButtons*(i))+10, 0);
		}		
	}
	
	/// <summary>
	/// Highlights by resetting every chosen button to Default and putting the one at index into the
	/// Hover state.
	/// </summary>
	private void HighlightChosenLevelButtonAtGivenIndex(int index)
	{
		if (index < 0 || index > list_SelectedLevels_ButtonGameObjects.Count) return;		
		
		foreach (GameObject go in list_SelectedLevels_ButtonGameObjects)
		{
			go.GetComponent<dfButton>().State = dfButton.ButtonState.Default;
		}
		
		dfButton button = list_SelectedLevels_ButtonGameObjects[index].GetComponent<dfButton>();
		button.State = dfButton.ButtonState.Hover;
	}
	
	private void HighlightUpDownLevelArrowsBasedOnGivenIndex(int index)
	{		
		// With fewer than two entries neither arrow applies.
		if (list_SelectedLevels_ButtonGameObjects.Count <= 1)
		{
			levelsMenu_Button_MoveLevelUp.Disable();
			levelsMenu_Button_MoveLevelDown.Disable();		
			
			return;
		}
		
		// Up is disabled for the first entry and Down for the last, with both enabled in between;
		// with three entries, index 1 enables both.
		if (index == 0)
		{
			levelsMenu_Button_MoveLevelUp.Disable();
			levelsMenu_Button_MoveLevelDown.Enable();					
		}
		else if (index == list_SelectedLevels_ButtonGameObjects.Count-1)
		{
			levelsMenu_Button_MoveLevelUp.Enable();
			levelsMenu_Button_MoveLevelDown.Disable();							
		}
		else
		{
			levelsMenu_Button_MoveLevelUp.Enable();
			levelsMenu_Button_MoveLevelDown.Enable();					
		}
	}
	
	/// <summary>
	/// Reads the chosen levels from PlayerPrefs as numberOfChosenLevels followed by the keys
	/// chosenLevelNameBase0, chosenLevelNameBase1 and so on.
	/// </summary>
	private List<int> Load_ChosenLevelsList()
	{	
		List<int> loadList = new List<int>();
		
		int numberOfChosenLevels = PlayerPrefs.GetInt("numberOfChosenLevels", 0);
		
		//Initialise the chosen level list if there's nothing to load
		if (numberOfChosenLevels==0) 
		{			
			// Defaults are one entry when only one level is allowed, otherwise levels 1, 2 and
			// 3.
			if (maxNumChosenLevelsAllowed==1)
			{
				PlayerPrefs.SetInt("numberOfChosenLevels", 1);
				PlayerPrefs.SetInt("chosenLevelNameBase" + 0, 1);
			}
			else
			{
				PlayerPrefs.SetInt("numberOfChosenLevels", 3);
				for (int i=0;i<3;i++)
				{
					PlayerPrefs.SetInt("chosenLevelNameBase" + i, i + 1);
				}				
			}
			
			// Reread so the loop below uses the defaults just stored.
			numberOfChosenLevels = PlayerPrefs.GetInt("numberOfChosenLevels", 0);
		}
				
		for (int i=0;i<numberOfChosenLevels;i++)
		{
			// A missing entry reads as level 1.
			int levelNumberBase = PlayerPrefs.GetInt("chosenLevelNameBase" + i, 1);			
			loadList.Add(levelNumberBase);
		}		
		
		return loadList;
	}
	
	private void LoadChosenLevelsListAndPopulateButtons()
	{
		// Old buttons are destroyed first so the list is not filled twice. Each loaded level is
		// then added in order, giving indexes 0 to n-1.
		DeleteAllChosenLevelButtons();
	
		List<int> loadList = Load_ChosenLevelsList();
		
		foreach (int l in loadList)
			AddLevelToListOfChosenLevels(l);	
	}	
	
	private void DeleteAllChosenLevelButtons()
	{
		// Destroy removes the objects, and Clear drops the list's references to them.
		foreach (GameObject go in list_SelectedLevels_ButtonGameObjects)		
			Destroy(go);
			
		list_SelectedLevels_ButtonGameObjects.Clear();		
	}
		
	/// <summary>
	/// Writes the count and each level number in list order. Keys above the new count from a longer
	/// earlier save are left in place but never read, since loading stops at the count.
	/// </summary>
	private void SaveChosenLevels()
	{
		int numberOfChosenLevels = list_SelectedLevels_ButtonGameObjects.Count;
				
		PlayerPrefs.SetInt("numberOfChosenLevels", numberOfChosenLevels);
		
		for (int i=0;i<numberOfChosenLevels;i++)
		{		
			int tempLevelNumber = list_SelectedLevels_ButtonGameObjects[i].GetComponent<Properties_LevelButton>().levelNumber; 
			PlayerPrefs.SetInt("chosenLevelNameBase"+i, tempLevelNumber);
		}				
	}
	
	
	
	private void GoBack()
	{
		// Saving comes first, so the chosen order is stored before the custom game menu is
		// requested.
		SaveChosenLevels();
		
		levelsMenu_FadeOut.Play();
		new Message("messageShowCustomGameMenuFromLevelsMenu");
	}
}
