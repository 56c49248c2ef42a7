/*
 * Builds in code the objects of the preloader, the main menu and six additive menus, one public
 * method per scene. MainMenu wires the persistent scripts (GUI_MainMenu, GUI_AdventureMenu,
 * SoundEffectsController) to the panels, fades and audio sources it creates. Each other menu
 * method gets its panel from MenuPanel, adds its GUI_ script to that panel and assigns the fields
 * the script reads. Buttons, check boxes and drop-downs go through the private wrappers, which
 * create the control with Kit and call Bind() on its event binding at once. Prefab buttons are the
 * exception: they stay unbound under an inactive holder.
 */
using UnityEngine;

/// <summary>
/// The content of the preloader, the main menu and the six menus it loads additively: the named
/// objects, components, wired fields, prefabs, drop-down items and event bindings their scripts
/// use. Each additive menu sits in a "UI Root to delete" with a child named like the scene.
/// </summary>
public static class MenuScenes
{
	public static void Preloader()
	{
		// The preloader is a single object carrying the Preloader script, and nothing is wired to
		// it.
		Kit.Add<Preloader>("Preloader");
	}

	public static void MainMenu()
	{
		// The holder is made inactive, so prefab_Button_AdventureLevel, built under it further
		// down, never starts; GUI_AdventureMenu only gets it as a template.
		GameObject prefabs = Kit.PrefabHolder();
		GameObject root = Kit.Go("UI Root");
		// The dfGUIManager sits on "UI Root" itself, and mainMenu receives both the root's
		// transform and this manager. MenuPanel's panels are moved under this root.
		dfGUIManager manager = root.AddComponent<dfGUIManager>();
		// Both menu scripts share "_Scripts", which stays outside the UI root.
		// SoundEffectsController is added to the same object further down.
		GameObject scripts = Kit.Go("_Scripts");
		GUI_MainMenu mainMenu = scripts.AddComponent<GUI_MainMenu>();
		GUI_AdventureMenu adventure = scripts.AddComponent<GUI_AdventureMenu>();

		dfPanel panel = Kit.Control<dfPanel>("mainMenu_Panel", root.transform);
		// fades[0] is "fadeIn" and fades[1] is "fadeOut", the order Kit.Fades returns them. They
		// become mainMenu_FadeIn and mainMenu_FadeOut below.
		dfTweenFloat[] fades = Kit.Fades(panel);
		// All five buttons share one target and one method, SendMessage_ButtonWasClicked on
		// GUI_MainMenu. They differ only in object name and caption.
		Button("Adventure", panel, "Adventure", mainMenu);
		Button("CustomGame", panel, "Custom Game", mainMenu);
		Button("Options", panel, "Options", mainMenu);
		Button("Achievements", panel, "Achievements", mainMenu);
		Button("Help", panel, "Help", mainMenu);

		// Unlike Kit.Dialog panels, the quit and loading panels get no fades and keep their
		// default opacity.
		dfPanel quit = Kit.Control<dfPanel>("areYouSureYouWantToQuitPanel", root.transform);
		Kit.Label("areYouSure_Quit_Label", quit, "Are you sure you want to quit?");
		Button("areYouSure_Quit_Button_No", quit, "No", mainMenu);
		Button("areYouSure_Quit_Button_Yes", quit, "Yes", mainMenu);

		dfPanel loading = Kit.Control<dfPanel>("backgroundLoadingPanel", root.transform);

		dfPanel adventurePanel = Kit.Control<dfPanel>("adventureMenu_Panel", root.transform);
		dfTweenFloat[] adventureFades = Kit.Fades(adventurePanel);
		Kit.Label("adventureMenu_Label_Title", adventurePanel, "Adventure");
		Button("adventureMenu_Button_Back", adventurePanel, "Back", adventure);
		// The finale button is bound like the other buttons and is also kept in a field of the
		// adventure menu.
		adventure.finaleButton = Button("finaleButton", adventurePanel, "Finale", adventure);
		adventure.main_Panel = adventurePanel;
		adventure.main_FadeIn = adventureFades[0];
		adventure.main_FadeOut = adventureFades[1];
		// The template button is bound to the adventure menu through Kit.Button but never
		// Bind()-ed here, because it lives under the inactive holder.
		adventure.prefab_Button_AdventureLevel = PrefabButton("prefab_Button_AdventureLevel", prefabs, adventure);

		mainMenu.dfGUI_Root = root.transform;
		mainMenu.myDFGUIManager = manager;
		mainMenu.gui_adventureMenu = adventure;
		mainMenu.areYouSureYouWantToQuitPanel = quit;
		mainMenu.mainMenu_Panel = panel;
		mainMenu.mainMenu_FadeIn = fades[0];
		mainMenu.mainMenu_FadeOut = fades[1];
		mainMenu.backgroundLoadingPanel = loading;
		// GoogleMobileAds is its own root object, outside both "UI Root" and "_Scripts".
		mainMenu.googleMobileAdsScript = Kit.Add<GoogleMobileAdsScript>("GoogleMobileAds");

		// The effects source goes on an object named "Main Camera". No Camera component is added
		// here.
		AudioSource effects = Kit.Add<AudioSource>("Main Camera");
		AudioSource music = Kit.Add<AudioSource>("BackgroundMusic");
		// The music source gets a blank clip directly, because Placeholders only fills fields of
		// the script it is given, not AudioSource clips.
		music.clip = new AudioClip();
		SoundEffectsController sound = scripts.AddComponent<SoundEffectsController>();
		sound.audioSource_BackgroundMusic = music;
		sound.audioSource_BackgroundMusicFinale = Kit.Add<AudioSource>("BackgroundMusicFinale");
		sound.audioSource_EffectsAlwaysWithTheOnlyCamera = effects;
		// Placeholders runs after the three AudioSource fields are set, so it only blanks the
		// AudioClip and Texture fields still null.
		Kit.Placeholders(sound);
	}

	public static void ChoosePlayer()
	{
		GameObject prefabs = Kit.PrefabHolder();
		dfPanel panel = MenuPanel("menuChoosePlayer");
		// GetComponents returns only the two tweens MenuPanel put on this panel, in the order
		// added. The dialogs' fades live on child objects and are not included.
		dfTweenFloat[] fades = panel.GetComponents<dfTweenFloat>();
		GUI_ChoosePlayerMenu menu = panel.gameObject.AddComponent<GUI_ChoosePlayerMenu>();
		menu.panel = panel;
		menu.panel_FadeIn = fades[0];
		menu.panel_FadeOut = fades[1];
		// The template button lands under the inactive holder, and its Click binding is left
		// unbound.
		menu.prefab_Button_300x50a = PrefabButton("prefab_Button_300x50a", prefabs, menu);

		Kit.Label("choosePlayerMenu_Label_Title", panel, "Choose a Player");
		Kit.Label("choosePlayerMenu_Label_Human", panel, "Players");
		menu.scrollPanel_Humans = Kit.Control<dfScrollPanel>("choosePlayerMenu_ScrollPanel_Humans", panel);
		Kit.Label("choosePlayerMenu_Label_AI", panel, "Computer Players");
		menu.scrollPanel_AI = Kit.Control<dfScrollPanel>("choosePlayerMenu_ScrollPanel_AI", panel);
		Kit.Control<dfScrollbar>("choosePlayerMenu_ScrollBar_AI", panel);
		Button("choosePlayerMenu_Button_New", panel, "New", menu);
		Button("choosePlayerMenu_Button_Edit", panel, "Edit", menu);
		Button("choosePlayerMenu_Button_Delete", panel, "Delete", menu);
		Button("choosePlayerMenu_Button_Cancel", panel, "Cancel", menu);
		Button("choosePlayerMenu_Button_OK", panel, "OK", menu);

		// Each Kit.Dialog panel starts at Opacity 0 under the menu panel and has its own fadeIn
		// and fadeOut.
		dfPanel edit = Kit.Dialog("choosePlayerMenu_EditPlayerPanel", panel);
		Kit.Label("editPlayer_Label_Title", edit, "Edit Player");
		Kit.Control<dfTextbox>("editPlayer_TextBox_PlayerName", edit);
		// The edit and new-player dialogs get identical look controls, so those six names appear
		// once under each dialog.
		LookButtons(edit, menu);
		Button("editPlayer_Button_OK", edit, "OK", menu);

		dfPanel create = Kit.Dialog("choosePlayerMenu_NewPlayerPanel", panel);
		Kit.Label("newPlayer_Label_Title", create, "New Player");
		Kit.Control<dfTextbox>("newPlayer_TextBox_PlayerName", create);
		LookButtons(create, menu);
		Button("newPlayer_Button_Cancel", create, "Cancel", menu);
		Button("newPlayer_Button_OK", create, "OK", menu);

		dfPanel delete = Kit.Dialog("choosePlayerMenu_AreYouSure_DeletePlayer_Container", panel);
		Kit.Label("areYouSure_DeletePlayer_Label", delete, "Are you sure you want to delete this player?");
		Button("areYouSure_DeletePlayer_Button_Cancel", delete, "No", menu);
		Button("areYouSure_DeletePlayer_Button_OK", delete, "Yes", menu);

		// The preview is a separate root object, outside "UI Root to delete". Its face and outfit
		// meshes each get one blank material of their own.
		GameObject preview = Kit.Go("playerModelPreview");
		menu.playerModelPreview = preview;
		menu.playerModelPreview_Face = Kit.Mesh<MeshRenderer>("playerModelPreview_Face", preview.transform).gameObject;
		menu.playerModelPreview_Outfit = Kit.Mesh<MeshRenderer>("playerModelPreview_Outfit", preview.transform).gameObject;
		// Placeholders runs after every field above is set, so only the menu's still-null
		// AudioClip and Texture fields get blanks.
		Kit.Placeholders(menu);
	}

	public static void CustomGame()
	{
		GameObject prefabs = Kit.PrefabHolder();
		dfPanel panel = MenuPanel("menuCustomGame");
		GUI_CustomGameMenu menu = panel.gameObject.AddComponent<GUI_CustomGameMenu>();
		menu.prefab_Button_300x50 = PrefabButton("prefab_Button_300x50", prefabs, menu);
		menu.prefab_Button_75x75 = PrefabButton("prefab_Button_75x75", prefabs, menu);

		Kit.Label("customGameMenu_Label_Title", panel, "Custom Game");
		// The Game drop-down gets a third binding, SelectedIndexChanged to OnGameIndexChanged. It
		// comes on top of the MouseDown and Click bindings that Dropdown gives every drop-down.
		dfDropdown game = Dropdown("customGameMenu_Dropdown_Game", panel, menu, "Game",
			"Highest Score", "Around the World", "301", "Cricket");
		Bind(game, "SelectedIndexChanged", menu, "OnGameIndexChanged");
		Dropdown("customGameMenu_Dropdown_Target", panel, menu, "Target", "Archery", "Darts");
		Dropdown("customGameMenu_Dropdown_NumTurns", panel, menu, "Turns", "Unlimited", "1", "3", "5", "7");
		// The items are built as i + 1: i = 0 gives "1" and i = 14 gives "15", so the list runs
		// "1" to "15".
		string[] arrows = new string[15];
		for (int i = 0; i < arrows.Length; i++) arrows[i] = (i + 1).ToString();
		Dropdown("customGameMenu_Dropdown_Arrows", panel, menu, "Arrows per turn", arrows);

		Kit.Label("customGameMenu_Label_Levels", panel, "Levels:");
		// The chosen-levels label starts with empty text and is not stored in any field of the
		// menu.
		Kit.Label("customGameMenu_Label_ChosenLevels", panel);
		Kit.Label("customGameMenu_Label_OnlyTheFirstChosenLevel", panel, "Only the first chosen level is played");
		Button("customGameMenu_Button_Levels", panel, "Levels", menu);

		Kit.Label("customGameMenu_Label_Players", panel, "Players");
		dfPanel players = Kit.Control<dfPanel>("customGameMenu_Panel_Players", panel);
		// Add Player is a child of the players panel, placed at (270, 60) relative to it. It is
		// the only control in these scenes given an explicit position.
		Button("customGameMenu_Button_AddPlayerSlot", players, "Add Player", menu).RelativePosition = new Vector3(270f, 60f);
		Button("Cancel_Play", panel, "Back", menu);
		Button("Start", panel, "Start", menu);
	}

	public static void Levels()
	{
		GameObject prefabs = Kit.PrefabHolder();
		dfPanel panel = MenuPanel("menuLevels");
		GUI_LevelsMenu menu = panel.gameObject.AddComponent<GUI_LevelsMenu>();
		menu.prefab_Button_75x75 = PrefabButton("prefab_Button_75x75", prefabs, menu);

		Kit.Label("levelsMenu_Label_Title", panel, "Levels");
		Kit.Label("levelsMenu_Label_Available", panel, "Available");
		menu.scroll_Available = Kit.Control<dfScrollPanel>("levelsMenu_Scroll_Available", panel);
		Kit.Label("levelsMenu_Label_Chosen", panel, "Chosen");
		menu.scroll_Chosen = Kit.Control<dfScrollPanel>("levelsMenu_Scroll_Chosen", panel);
		Button("levelsMenu_Button_AddLevel", panel, "Add", menu);
		Button("levelsMenu_Button_RemoveLevel", panel, "Remove", menu);
		Button("levelsMenu_Button_MoveLevelUp", panel, "Up", menu);
		Button("levelsMenu_Button_MoveLevelDown", panel, "Down", menu);

		// These four labels start empty and are not kept in fields; only their names identify
		// them.
		Kit.Label("levelsMenu_Label_Level", panel);
		Kit.Label("levelsMenu_Label_Distance", panel);
		Kit.Label("levelsMenu_Label_MovingTarget", panel);
		Kit.Label("levelsMenu_Label_WindSpeed", panel);
		Kit.Control<dfSprite>("levelsMenu_Sprite_Location", panel);
		// The loop creates ten sprites by prefixing each name, for example
		// "levelsMenu_Sprite_PlankMove_Front".
		string[] planks = { "PlankStill_Center", "PlankStill_CenterTop", "PlankStill_CenterBottom", "PlankStill_Top",
			"PlankStill_Bottom", "PlankMove_Back", "PlankMove_Mid", "PlankMove_Front", "PlankMove_BackOffset",
			"PlankMove_MidOffset" };
		foreach (string plank in planks)
		{
			Kit.Control<dfSprite>("levelsMenu_Sprite_" + plank, panel);
		}
		Button("levelsMenu_Button_OK", panel, "OK", menu);
	}

	public static void Options()
	{
		// Options creates no prefab holder. Its controls sit in optionsMenu_Container, whose fade
		// tweens stay on that container although the returned array is discarded.
		dfPanel panel = MenuPanel("menuOptions");
		GUI_OptionsMenu menu = panel.gameObject.AddComponent<GUI_OptionsMenu>();

		dfPanel container = Kit.Control<dfPanel>("optionsMenu_Container", panel);
		Kit.Fades(container);
		Kit.Label("optionsMenu_Label_Title", container, "Options");
		Kit.Label("optionsMenu_Label_Music", container, "Music Volume");
		Button("button_music_volume_minus", container, "-", menu);
		menu.musicVolumeNumber = Kit.Label("optionsMenu_Label_MusicVolumeNumber", container);
		Button("button_music_volume_plus", container, "+", menu);
		Kit.Label("optionsMenu_Label_Effects", container, "Effects Volume");
		Button("button_effects_volume_minus", container, "-", menu);
		menu.effectsVolumeNumber = Kit.Label("optionsMenu_Label_EffectsVolumeNumber", container);
		Button("button_effects_volume_plus", container, "+", menu);

		Kit.Label("optionsMenu_Label_Controls", container, "Controls");
		// RadioGroup adds CheckboxGroup to the container, so the three control check boxes form
		// one group. The three cross-hair boxes form a second, separate group.
		dfPanel controls = Kit.RadioGroup("optionsMenu_Group_Controls", container);
		menu.gyroscopeCheckBox = Checkbox("optionsMenu_Checkbox_Gyroscope", controls, "Gyroscope", menu, "CheckBoxChanged_Gyroscope");
		menu.accelerometerCheckBox = Checkbox("optionsMenu_Checkbox_Accelerometer", controls, "Tilt", menu, "CheckBoxChanged_Accelerometer");
		menu.touchCheckBox = Checkbox("optionsMenu_Checkbox_Touch", controls, "Touch", menu, "CheckBoxChanged_Touch");
		Kit.Label("optionsMenu_Label_Crosshair", container, "Cross-hair");
		dfPanel crosshairs = Kit.RadioGroup("optionsMenu_Group_Crosshair", container);
		menu.checkBox_Crosshair01 = Checkbox("optionsMenu_Checkbox_Crosshair01", crosshairs, "Cross-hair 1", menu, "CheckBoxChanged_Crosshair01");
		menu.checkBox_Crosshair02 = Checkbox("optionsMenu_Checkbox_Crosshair02", crosshairs, "Cross-hair 2", menu, "CheckBoxChanged_Crosshair02");
		menu.checkBox_Crosshair03 = Checkbox("optionsMenu_Checkbox_Crosshair03", crosshairs, "Cross-hair 3", menu, "CheckBoxChanged_Crosshair03");
		// The FastAI and FewerCutScenes boxes sit directly in the container, so they belong to no
		// group and are not stored in fields.
		Checkbox("optionsMenu_Checkbox_FastAI", container, "Fast computer turns", menu, "CheckBoxChanged_FastAI");
		Checkbox("optionsMenu_Checkbox_FewerCutScenes", container, "Fewer cut-scenes", menu, "CheckBoxChanged_FewerCutScenes");
		Button("optionsMenu_Button_DeleteAllRecords", container, "Delete All Records", menu);
		Button("optionsMenu_Button_OK", container, "OK", menu);

		// Both confirmation dialogs are children of the menu panel, not of the container, so the
		// container's fades do not cover them.
		dfPanel sure = Kit.Dialog("areYouSure_DeleteAllRecords_Container", panel);
		Kit.Label("areYouSure_DeleteAllRecords_Label", sure, "Are you sure you want to delete all records?");
		Button("areYouSure_DeleteAllRecords_Button_Cancel", sure, "Cancel", menu);
		Button("areYouSure_DeleteAllRecords_Button_Yes", sure, "Yes", menu);

		dfPanel done = Kit.Dialog("confirm_AllRecordsDeleted", panel);
		Kit.Label("confirm_AllRecordsDeleted_Label", done, "All records were deleted.");
		Button("confirm_AllRecordsDeleted_Button_OK", done, "OK", menu);
	}

	public static void Achievements()
	{
		GameObject prefabs = Kit.PrefabHolder();
		dfPanel panel = MenuPanel("menuAchievements");
		dfTweenFloat[] fades = panel.GetComponents<dfTweenFloat>();
		GUI_AchievementMenu menu = panel.gameObject.AddComponent<GUI_AchievementMenu>();
		menu.panel = panel;
		menu.panel_FadeIn = fades[0];
		menu.panel_FadeOut = fades[1];
		menu.prefab_Button_300x50a = PrefabButton("prefab_Button_300x50a", prefabs, menu);

		// The badge is built under the inactive prefab holder with empty labels, and the menu gets
		// its GameObject as a template.
		dfPanel badge = Kit.Control<dfPanel>("achievementPanel", prefabs.transform);
		Kit.Label("achievementPanel_Title", badge);
		Kit.Label("achievementPanel_Multiplier", badge);
		Kit.Label("achievementPanel_Description", badge);
		Kit.Control<dfSprite>("achievementPanel_Icon_Main", badge);
		Kit.Control<dfSprite>("achievementPanel_Icon_Top", badge);
		Kit.Control<dfSprite>("achievementPanel_Icon_Cover", badge);
		menu.prefab_AchievementPanel = badge.gameObject;

		Kit.Label("achievementsMenu_Label_Title", panel, "Achievements");
		menu.scrollPanel_Players = Kit.Control<dfScrollPanel>("achievementsMenu_ScrollPanel_Players", panel);
		menu.label_SelectedPlayerName = Kit.Label("achievementsMenu_Label_SelectedPlayerName", panel);
		menu.label_NumCompleted = Kit.Label("achievementsMenu_Label_NumCompleted", panel);
		menu.scrollPanel_Achievements = Kit.Control<dfScrollPanel>("achievementsMenu_ScrollPanel_Achievements", panel);
		Button("achievementsMenu_Button_Back", panel, "Back", menu);
	}

	public static void Help()
	{
		dfPanel panel = MenuPanel("menuHelp");
		GUI_HelpMenu menu = panel.gameObject.AddComponent<GUI_HelpMenu>();
		// go and panel refer to the same object, the menu panel.
		menu.go = panel.gameObject;
		menu.panel = panel;
		Kit.Label("helpMenu_Label_Title", panel, "Help");
		menu.helpStep01 = Kit.Control<dfPanel>("helpMenu_Step01", panel);
		Kit.Label("helpMenu_Step01_Label", menu.helpStep01, "Help page 1");
		menu.helpStep02 = Kit.Control<dfPanel>("helpMenu_Step02", panel);
		Kit.Label("helpMenu_Step02_Label", menu.helpStep02, "Help page 2");
		// The Help buttons call OnClick_Button, not the default SendMessage_ButtonWasClicked used
		// by the other menus.
		menu.buttonPrevious = Button("helpMenu_Button_Previous", panel, "Previous", menu, "OnClick_Button");
		menu.buttonNext = Button("helpMenu_Button_Next", panel, "Next", menu, "OnClick_Button");
		Button("helpMenu_Button_OK", panel, "OK", menu, "OnClick_Button");
	}

	/// <summary>
	/// The menu's panel with its "fadeIn"/"fadeOut", in the scene's own GUI root, which the main menu
	/// destroys once the panel is moved under its root.
	/// </summary>
	static dfPanel MenuPanel(string sceneName)
	{
		// Every call creates a new "UI Root to delete" holding only this panel, plus whatever the
		// caller adds under it.
		dfPanel panel = Kit.Control<dfPanel>(sceneName, Kit.Go("UI Root to delete").transform);
		Kit.Fades(panel);
		return panel;
	}

	static GameObject PrefabButton(string name, GameObject holder, Component target)
	{
		// Kit.Button creates the binding without calling Bind(), so prefab buttons stay unbound
		// while their holder is inactive.
		return Kit.Button(name, holder.transform, "", target).gameObject;
	}

	/// <summary>A button bound at once, as DFGUI binds when the scene is enabled, before any script's Start.</summary>
	static dfButton Button(string name, Component parent, string text, Component target, string method = Kit.ClickMethod)
	{
		dfButton button = Kit.Button(name, parent, text, target, method);
		// Kit.Button adds exactly one dfEventBinding to the new object, so GetComponent returns
		// that mouse-event binding.
		button.GetComponent<dfEventBinding>().Bind();
		return button;
	}

	static void Bind(Component source, string eventName, Component target, string method)
	{
		// Kit.Bind adds a new binding to the source's object, and Bind() is called on that
		// returned binding rather than found through GetComponent.
		Kit.Bind(source, eventName, target, method).Bind();
	}

	static dfCheckbox Checkbox(string name, Component parent, string caption, Component target, string method)
	{
		// The caption label is a child object, so the box's own GetComponent finds only its
		// CheckChanged binding.
		dfCheckbox box = Kit.Checkbox(name, parent, caption, target, method);
		box.GetComponent<dfEventBinding>().Bind();
		return box;
	}

	/// <summary>A captioned drop-down whose MouseDown and Click reach the custom game menu.</summary>
	static dfDropdown Dropdown(string name, Component parent, Component menu, string caption, params string[] items)
	{
		// The caption label is a sibling named name + "_Label", created before the drop-down under
		// the same parent.
		Kit.Label(name + "_Label", parent, caption);
		dfDropdown dropdown = Kit.Control<dfDropdown>(name, parent);
		// Items keep the order given, so for Turns "Unlimited" is index 0 and "7" is index 4.
		dropdown.Items = items;
		Bind(dropdown, "MouseDown", menu, "DropDownBoxMouseDown");
		Bind(dropdown, "Click", menu, "DropDownBoxClicked");
		return dropdown;
	}

	static void LookButtons(dfPanel panel, Component menu)
	{
		// All six look controls are children of the given dialog; the four arrow buttons share the
		// default click method on the menu.
		Button("button_Head_Prev", panel, "<", menu);
		Kit.Label("lookLabel_Head", panel, "Face");
		Button("button_Head_Next", panel, ">", menu);
		Button("button_Outfit_Prev", panel, "<", menu);
		Kit.Label("lookLabel_Outfit", panel, "Outfit");
		Button("button_Outfit_Next", panel, ">", menu);
	}
}
