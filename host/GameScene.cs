/*
 * Builds the game scene's object graph in code and wires every script field and event by hand.
 * Build makes the parts in a fixed order: the arrow and audio prefabs, the GUI scripts and their
 * panels, the camera and music, the prop arranger's targets and planks, the shooter, the player
 * models, the camera controller, the level rules, and finally LevelMaster. The GUI helpers return
 * the controls that later script fields need, and the prop helpers return the objects the
 * arranger, the rules and LevelMaster point at. The prop helpers and Build share the `late` list,
 * which holds objects kept inactive until Build's last loop switches them on. Group builds the
 * one-tween opacity groups that the panels use.
 */
using System.Collections.Generic;
using JaltaVan;
using UnityEngine;

/// <summary>
/// The game scene "Scene1": the GameController with LevelMaster and the level rules, the prop
/// arranger with targets, planks and location holders, the shooter with its camera, the DF-GUI
/// HUD, splash screens, pause menu and pop-ups with the scripts that drive them, the prefabs, and
/// the tween and mouse bindings the scene editor made. Scripts whose OnEnable reads wired fields
/// are added to inactive objects and switched on last; LevelMaster comes last so that its Start,
/// which runs the whole set-up, follows every other Start.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// Each block assigns fields from locals made in earlier blocks, so a block can only move below
	/// the objects it reads. For example, the controls block reads hud.button_DrawBow, which only
	/// exists once Hud has run.
	/// </summary>
	public static void Build()
	{
		// Filled in this order: the still target, the moving target, the five moving planks, then
		// the camera controller. The last loop activates them in that same order.
		List<GameObject> late = new List<GameObject>();

		GameObject prefabs = Kit.PrefabHolder();
		// The arrow prefab is handed to LevelMaster.arrowPrefab further down. It gets a Rigidbody
		// and a thin box 0.05 by 0.05 across and 0.7 long on z, with its mesh child set as
		// Projectile.model.
		GameObject arrow = Kit.Go("arrowPrefab", prefabs.transform);
		arrow.AddComponent<Rigidbody>();
		Kit.Box(arrow, Vector3.zero, new Vector3(0.05f, 0.05f, 0.7f));
		Projectile projectile = arrow.AddComponent<Projectile>();
		projectile.model = Kit.Mesh<MeshRenderer>("arrow_model", arrow.transform).gameObject;
		// Its GameObject, not the AudioSource, is what LevelMaster.prefab_AudioSource receives.
		AudioSource audioPrefab = Kit.Add<AudioSource>("prefab_AudioSource", prefabs.transform);

		// All six GUI-side scripts share one object. The builders below get these components so
		// they can set their fields and use them as button and tween-completion targets.
		GameObject scripts = Kit.Go("_DFGUI_Scripts");
		GUI_SplashScreens splash = scripts.AddComponent<GUI_SplashScreens>();
		GUI_HUD hud = scripts.AddComponent<GUI_HUD>();
		GUI_PauseMenu pause = scripts.AddComponent<GUI_PauseMenu>();
		SoundEffectsController sound = scripts.AddComponent<SoundEffectsController>();
		AchievementTracker tracker = scripts.AddComponent<AchievementTracker>();
		scripts.AddComponent<ScreenShot>();

		Transform ui = Kit.Go("UI Root").transform;
		// Must run before the shooter block: it both returns the filled strength bar and sets
		// hud.button_DrawBow and hud.button_Zoom, which ArrowBotControls and BindReleases read.
		dfSprite strengthBar = Hud(ui, hud);
		PreGame(ui, splash);
		BeforePlayerShoots(ui, splash);
		RoundOver(ui);
		GameOver(ui, splash);
		// The finale panel starts hidden. Both splash and the level rules hold it, and its
		// player-name label goes to rules.finalePlayerName.
		dfPanel finale = Kit.Control<dfPanel>("finalePanel", ui);
		Kit.Label("finalePanel_Title", finale, "Congratulations!");
		dfLabel finaleName = Kit.Label("finalePanel_PlayerName", finale);
		Kit.Label("finalePanel_Label_Tap", finale, "Tap to return to the main menu");
		finale.IsVisible = false;
		splash.finalePanel = finale;
		PauseMenu(ui, pause);
		Achievement(ui, tracker);
		dfPanel loading = Kit.Control<dfPanel>("loadingPanel", ui);
		// The loading panel's only tween takes Opacity from 1 down to 0.
		Kit.Tween(loading, "fadeOut", loading, "Opacity", 1f, 0f);
		Kit.Label("loadingPanel_Label", loading, "Loading...");
		// A y of 2000 puts the debug label below its siblings. HostSession.Collect sorts siblings
		// by y and hides nothing by position, so it is listed after them.
		Kit.Add<InGameDebug>("InGameDebug", ui).GetComponent<dfRichTextLabel>().RelativePosition = new Vector3(0f, 2000f);
		dfSprite cover = Kit.Control<dfSprite>("fadeCover", ui);
		cover.SpriteName = "color02";
		// Starting at opacity 0 keeps the cover invisible until one of its fades runs.
		cover.Opacity = 0f;
		// By their handler names below, element 0 is the cover's fade-in and element 1 its
		// fade-out.
		dfTweenFloat[] coverFades = Kit.Fades(cover);

		Camera camera = Kit.Add<Camera>("Main Camera");
		GameObject cameraGo = camera.gameObject;
		// The camera sits at (3, 8, -25), behind and above the shooter at z -10. LookAtTarget
		// turns it toward the point (0, 4, 5), which is the targets' height and depth.
		cameraGo.transform.position = new Vector3(3f, 8f, -25f);
		// This camera AudioSource is the effects source given to both SoundEffectsController and
		// LevelMaster.
		AudioSource effects = cameraGo.AddComponent<AudioSource>();
		Transform lookAt = Kit.Go("cam_LookAtTarget").transform;
		lookAt.position = new Vector3(0f, 4f, 5f);
		cameraGo.AddComponent<LookAtTarget>().target = lookAt;
		cameraGo.AddComponent<CameraCrossFade>().crossFadeCover = Kit.Mesh<MeshRenderer>("crossFadeCover", cameraGo.transform).gameObject;

		// Each music source gets its own new, empty AudioClip. The finale source is left inactive.
		AudioSource music = Kit.Add<AudioSource>("BackgroundMusic");
		music.clip = new AudioClip();
		AudioSource finaleMusic = Kit.Add<AudioSource>("BackgroundMusicFinale");
		finaleMusic.clip = new AudioClip();
		finaleMusic.gameObject.SetActive(false);
		sound.audioSource_BackgroundMusic = music;
		sound.audioSource_BackgroundMusicFinale = finaleMusic;
		sound.audioSource_EffectsAlwaysWithTheOnlyCamera = effects;
		Kit.Placeholders(sound);

		GameObject ground = Kit.Go("groundAndSky", null, "playsSoundOnHit_Ground");
		// The box is centred at y -0.5 with height 1, so its top face lies at y 0, the level the
		// planks and player stand on.
		Kit.Box(ground, new Vector3(0f, -0.5f, 0f), new Vector3(400f, 1f, 400f));

		GameObject arrangerGo = Kit.Go("_LevelPropArranger");
		LevelPropArranger arranger = arrangerGo.AddComponent<LevelPropArranger>();
		// The flag sets ArcheryTarget.moves. Both targets also go to LevelMaster, and the moving
		// one to the rules as movingTarget.
		ArcheryTarget still = Target("target_still_medium", arrangerGo.transform, false, late);
		ArcheryTarget moving = Target("target_moves1_medium", arrangerGo.transform, true, late);
		arranger.target_still_medium = still.gameObject;
		arranger.target_moves1_medium = moving.gameObject;
		arranger.targetStand_still_medium = Kit.Go("targetStand_still_medium", arrangerGo.transform);
		arranger.targetStand_moves1_medium = Kit.Go("targetStand_moves1_medium", arrangerGo.transform);
		GameObject barriers = Kit.Go("allBarriers", arrangerGo.transform);
		arranger.plank_static1a = Plank("plank_static1a", barriers);
		arranger.plank_static1b = Plank("plank_static1b", barriers);
		// The array order matters: index 0 to 4 become the arranger's plank_moves1a to
		// plank_moves1b_offset and the rules' movingBarrier1 to movingBarrier5, in that order.
		MovingHittableObject[] movers = {
			MovingPlank("plank_moves1a", barriers, late), MovingPlank("plank_moves1b", barriers, late),
			MovingPlank("plank_moves1c", barriers, late), MovingPlank("plank_moves1a_offset", barriers, late),
			MovingPlank("plank_moves1b_offset", barriers, late) };
		arranger.plank_moves1a = movers[0].gameObject;
		arranger.plank_moves1b = movers[1].gameObject;
		arranger.plank_moves1c = movers[2].gameObject;
		arranger.plank_moves1a_offset = movers[3].gameObject;
		arranger.plank_moves1b_offset = movers[4].gameObject;
		// The five rails are plain objects, separate from the five moving boards, and no code here
		// pairs a rail with a board.
		arranger.plankStand_moves1a = PlankStand("plankStand_moves1a", barriers);
		arranger.plankStand_moves1b = PlankStand("plankStand_moves1b", barriers);
		arranger.plankStand_moves1c = PlankStand("plankStand_moves1c", barriers);
		arranger.plankStand_moves1d = PlankStand("plankStand_moves1d", barriers);
		arranger.plankStand_moves1e = PlankStand("plankStand_moves1e", barriers);
		// The location holders are empty objects under the arranger, with no components added
		// here.
		arranger.loadedLocationHolder = Kit.Go("loadedLocationHolder", arrangerGo.transform);
		arranger.homestead1 = Kit.Go("homestead1", arrangerGo.transform);
		arranger.field1 = Kit.Go("field1", arrangerGo.transform);
		arranger.town1 = Kit.Go("town1", arrangerGo.transform);
		arranger.castleExterior1 = Kit.Go("castleExterior1", arrangerGo.transform);
		arranger.castleInterior1 = Kit.Go("castleInterior1", arrangerGo.transform);

		GameObject firstPerson = Kit.Go("FirstPerson");
		// The shooter stands at (0, 3, -10), 15 units in front of the targets at z 5.
		firstPerson.transform.position = new Vector3(0f, 3f, -10f);
		AudioSource firstPersonAudio = firstPerson.AddComponent<AudioSource>();
		GameObject bot = Kit.Part("ArrowBot", firstPerson.transform, Vector3.zero);
		// The fire point "0" sits 0.5 ahead of ArrowBot on z, under a FirePoints parent.
		Kit.Part("0", Kit.Part("FirePoints", bot.transform, Vector3.zero).transform, new Vector3(0f, 0f, 0.5f));
		MeshRenderer crossHair = Kit.Mesh<MeshRenderer>("CrossHair", bot.transform);
		// Placed at the bot's origin, this is the anchor the camera controller gets as
		// cam_FirstPerson_Position.
		Transform cameraAnchor = Kit.Part("cam_FirstPerson_Position", bot.transform, Vector3.zero).transform;
		ArrowBotControls controls = bot.AddComponent<ArrowBotControls>();
		controls.strengthBar_Filled = strengthBar;
		controls.buttonDrawBow = hud.button_DrawBow;
		controls.buttonZoom = hud.button_Zoom;
		controls.theCamera = camera;
		// The same three Texture instances go to both ArrowBotControls and the pause menu, through
		// chained assignment, so both refer to identical objects.
		Texture[] crossHairs = { new Texture { name = "crossHair01" }, new Texture { name = "crossHair02" }, new Texture { name = "crossHair03" } };
		controls.crossHair01 = pause.crossHair01 = crossHairs[0];
		controls.crossHair02 = pause.crossHair02 = crossHairs[1];
		controls.crossHair03 = pause.crossHair03 = crossHairs[2];
		// The pause menu changes the cross-hair by way of this renderer, and the same renderer's
		// object is also given to the rules and the camera controller.
		pause.crossHairRenderer = crossHair;
		// Must follow the creation of controls, because the MouseUp handlers it binds live on that
		// component.
		BindReleases(controls, hud);

		GameObject player = Kit.Go("playerModel");
		// The player model stands 0.6 to the right of and 0.4 behind the shooter's position in x
		// and z, on the ground at y 0.
		player.transform.position = new Vector3(0.6f, 0f, -10.4f);
		player.AddComponent<Animator>();
		SkinnedMeshRenderer head = Kit.Mesh<SkinnedMeshRenderer>("playerModel_Head", player.transform);
		SkinnedMeshRenderer body = Kit.Mesh<SkinnedMeshRenderer>("playerModel_Body", player.transform);
		GameObject small = Kit.Go("playerModelSmall");
		SkinnedMeshRenderer smallHead = Kit.Mesh<SkinnedMeshRenderer>("smallPlayerModel_Head", small.transform);
		SkinnedMeshRenderer smallBody = Kit.Mesh<SkinnedMeshRenderer>("smallPlayerModel_Body", small.transform);
		// The small model is inactive from the start. Its head and body go to the rules, and the
		// whole object goes to the splash screens.
		small.SetActive(false);
		splash.playerModelSmall = small;

		GameObject finaleCam1 = Kit.Go("finaleCam1");
		GameObject finaleCam2 = Kit.Go("finaleCam2");
		USSequencer sequence = Kit.Add<USSequencer>("sequenceFinale");
		ParticleSystem stream = Kit.Add<ParticleSystem>("finaleParticleSystemFromPlayer");
		GameObject finaleScripts = Kit.Go("finalePanelGameObject");

		GameObject cameraControllerGo = Kit.Go("CameraController");
		// It is kept inactive and put on `late` so that the five fields set just below are in
		// place before the object becomes active.
		cameraControllerGo.SetActive(false);
		late.Add(cameraControllerGo);
		CameraController cameras = cameraControllerGo.AddComponent<CameraController>();
		cameras.go_Camera_Main = cameraGo;
		cameras.camera_Main = camera;
		cameras.cam_FirstPerson_Position = cameraAnchor;
		cameras.cam_LookAtTarget = lookAt;
		cameras.crossHair = crossHair.gameObject;

		GameObject rulesGo = Kit.Go("LevelRules");
		LevelRules_ThreeArrows_Targets rules = rulesGo.AddComponent<LevelRules_ThreeArrows_Targets>();
		rules.gui_SplashScreens = splash;
		rules.gui_HUD = hud;
		rules.allBarriers = barriers;
		rules.crossHair = crossHair.gameObject;
		rules.playerModel = player;
		rules.playerModel_Head = head.gameObject;
		rules.playerModel_Body = body.gameObject;
		rules.smallPlayerModel_Head = smallHead.gameObject;
		rules.smallPlayerModel_Body = smallBody.gameObject;
		rules.sequenceFinale = sequence;
		rules.finalePanelGameObject = finaleScripts;
		rules.finalePanel = finale;
		rules.finalePlayerName = finaleName;
		rules.finaleParticleSystemFromPlayer = stream;
		rules.movingBarrier1 = movers[0];
		rules.movingBarrier2 = movers[1];
		rules.movingBarrier3 = movers[2];
		rules.movingBarrier4 = movers[3];
		rules.movingBarrier5 = movers[4];
		rules.movingTarget = moving;
		rules.cameraController = cameras;
		rules.go_Camera_Main = cameraGo;
		rules.go_FirstPerson = firstPerson;
		rules.cam_LookAtTarget = lookAt;
		// Placeholders runs after the wired fields are set.
		Kit.Placeholders(rules);
		// The cover's fade-in has two completion handlers, one on the rules and one on the splash
		// screens. The fade-out has only the splash one.
		Kit.OnCompleted(coverFades[0], rules, "FadeInCoverComplete");
		Kit.OnCompleted(coverFades[0], splash, "FadeInComplete_FadeCover");
		Kit.OnCompleted(coverFades[1], splash, "FadeOutComplete_FadeCover");

		// The third argument to Kit.Go is "GameController", the same value Go receives for the
		// ground and planks in the slot where those pass their "playsSoundOnHit_..." names.
		GameObject master = Kit.Go("GameController", null, "GameController");
		LevelMaster levelMaster = master.AddComponent<LevelMaster>();
		levelMaster.levelRulesGO = rulesGo;
		// levelRulesGO and lr point at the same rules object, as its GameObject and as its
		// component.
		levelMaster.lr = rules;
		levelMaster.arrowCamera = bot;
		levelMaster.cameraController = cameras;
		levelMaster.stillTarget = still;
		levelMaster.movingTarget = moving;
		levelMaster.arrowPrefab = arrow;
		levelMaster.prefab_AudioSource = audioPrefab.gameObject;
		levelMaster.finaleCam1 = finaleCam1;
		levelMaster.finaleCam2 = finaleCam2;
		levelMaster.mainCamera = camera;
		levelMaster.audioSource_FirstPerson = firstPersonAudio;
		levelMaster.audioSource_EffectsAlwaysWithTheOnlyCamera = effects;
		Kit.Placeholders(levelMaster);

		// Switching these on last means each component on them is enabled only after every field
		// in Build has been set, including the targets already handed to LevelMaster.
		foreach (GameObject go in late) go.SetActive(true);
	}

	// ---- 3D props

	/// <summary>
	/// An archery/darts target: its face collider (a trigger: the arrow's own segment test scores
	/// it, LevelMaster.CheckLineAndAllTargetsIntersect) is sized to targetRadius, with its front
	/// face through targetCenter, the point ArcheryTarget.OnHit measures the hit from.
	/// </summary>
	static ArcheryTarget Target(string name, Transform parent, bool moves, List<GameObject> late)
	{
		// The target is placed at local (0, 2, 5) under the arranger. It is inactive and on `late`
		// before any component is added.
		GameObject go = Kit.Part(name, parent, new Vector3(0f, 2f, 5f));
		go.SetActive(false);
		late.Add(go);
		Animator animator = go.AddComponent<Animator>();
		BoxCollider face = go.AddComponent<BoxCollider>();
		ArcheryTarget target = go.AddComponent<ArcheryTarget>();
		// This reads the field values the ArcheryTarget has right after AddComponent, so later
		// changes to targetCenter or targetRadius do not move or resize the box. The box runs from
		// targetCenter.z to targetCenter.z + 0.1, so its face nearer the shooter lies exactly at
		// targetCenter.
		face.center = target.targetCenter + new Vector3(0f, 0f, 0.05f);
		// For a targetRadius of 1, the face is 2 by 2 and 0.1 deep.
		face.size = new Vector3(2f * target.targetRadius, 2f * target.targetRadius, 0.1f);
		face.isTrigger = true;
		target.animator = animator;
		target.moves = moves;
		MeshRenderer board = Kit.Mesh<MeshRenderer>("target_face", go.transform, 2);
		board.transform.localPosition = target.targetCenter;
		target.targetGameObject = board.gameObject;
		// Arrows that hit are parented to the face board, while the camera is parented to the
		// target root.
		target.objectToParentProjectileTo = board.transform;
		target.objectToParentCameraTo = go.transform;
		target.highlightCenter = Kit.Mesh<MeshRenderer>("highlightCenter", board.transform).gameObject;
		// The slice parent sits at the board's origin, with the slice mesh under it.
		GameObject sliceParent = Kit.Part("highlightSliceParent", board.transform, Vector3.zero);
		target.highlightSliceParent = sliceParent;
		target.highlightSlice = Kit.Mesh<MeshRenderer>("highlightSlice", sliceParent.transform).gameObject;
		Kit.Placeholders(target);
		return target;
	}

	/// <summary>A still plank, 6 wide and 6 high, centred on its position.</summary>
	static GameObject Plank(string name, GameObject barriers)
	{
		GameObject go = Kit.Part(name, barriers.transform, Vector3.zero, "playsSoundOnHit_Wood");
		// With its centre at y 3 and a height of 6, the box spans y 0 to 6 and x -3 to 3 around
		// the plank's position.
		Kit.Box(go, new Vector3(0f, 3f, 0f), new Vector3(6f, 6f, 0.2f));
		return go;
	}

	/// <summary>
	/// A board that swings across the lane on its "move" animation; the animator stand-in holds it
	/// at the start of its travel, beside the lane.
	/// </summary>
	static MovingHittableObject MovingPlank(string name, GameObject barriers, List<GameObject> late)
	{
		GameObject go = Kit.Part(name, barriers.transform, Vector3.zero, "playsSoundOnHit_BoardSwing");
		go.SetActive(false);
		late.Add(go);
		// The box is centred 3 units along x with a width of 2.5, so it spans x 1.75 to 4.25 and y
		// 0 to 6, entirely to one side of the object's position.
		Kit.Box(go, new Vector3(3f, 3f, 0f), new Vector3(2.5f, 6f, 0.2f));
		Animator animator = go.AddComponent<Animator>();
		MovingHittableObject mover = go.AddComponent<MovingHittableObject>();
		mover.animator = animator;
		// animSpeed is set to 1 here. The same field goes through the rules as movingBarrier1 to
		// movingBarrier5.
		mover.animSpeed = 1f;
		return mover;
	}

	/// <summary>The rail a moving board runs on: a low beam across the lane.</summary>
	static GameObject PlankStand(string name, GameObject barriers)
	{
		GameObject go = Kit.Part(name, barriers.transform, Vector3.zero, "playsSoundOnHit_Wood");
		// The box spans y 0 to 0.3 and is 10 wide on x.
		Kit.Box(go, new Vector3(0f, 0.15f, 0f), new Vector3(10f, 0.3f, 0.3f));
		return go;
	}

	// ---- GUI

	/// <summary>The HUD; returns its strength bar, which ArrowBotControls fills.</summary>
	static dfSprite Hud(Transform ui, GUI_HUD hud)
	{
		dfPanel panel = Kit.Dialog("hud", ui);
		// The HUD's second tween is taken as its fade-out, which calls FadeOutComplete_HUD. It
		// follows the same index convention as the cover's and PreGame's tweens.
		Kit.OnCompleted(panel.GetComponents<dfTweenFloat>()[1], hud, "FadeOutComplete_HUD");

		dfPanel aiming = Kit.Control<dfPanel>("hud_ItemsThatFadeOutOnAiming", panel);
		// This group and the one under hud_ItemsThatFadeOutOnAI each get their own fades.
		Kit.Fades(aiming);
		Kit.Label("hud_CurrentPlayerName", aiming);
		Kit.Label("hud_CurrentLevel", aiming);
		Kit.Label("hud_GameName", aiming);

		dfPanel highest = Kit.Control<dfPanel>("hud_ScorePanel_HighestScore", aiming);
		Kit.Control<dfSprite>("hud_HighestScore_Background", highest);
		Kit.Label("hud_HighestScore_Label_ScoreType", highest);
		// There are six player rows, numbered from 1, with a name and a score label in each.
		for (int p = 1; p <= 6; p++)
		{
			Kit.Label("hud_HighestScore_PlayerName" + p, highest);
			Kit.Label("hud_HighestScore_PlayerScore" + p, highest);
		}
		Kit.Label("hud_HighestScore_Label_TurnsLeft", highest, "Turns Left:");
		Kit.Label("hud_HighestScore_NumTurnsLeft", highest);
		Kit.Label("hud_HighestScore_Label_ShotsLeft", highest, "Arrows Left:");
		Kit.Label("hud_HighestScore_NumShotsLeft", highest);

		dfPanel cricket = Kit.Control<dfPanel>("hud_ScorePanel_Cricket", aiming);
		// Only "bull" is shown differently, with the label text "Bull". The rest use the number
		// itself as the text.
		string[] numbers = { "20", "19", "18", "17", "16", "15", "bull" };
		foreach (string number in numbers) Kit.Label("hud_Cricket_Label_" + number, cricket, number == "bull" ? "Bull" : number);
		for (int p = 1; p <= 6; p++)
		{
			Kit.Control<dfPanel>("hud_Cricket_Background" + p, cricket);
			Kit.Label("hud_Cricket_PlayerName" + p, cricket);
			Kit.Label("hud_Cricket_p" + p + "_score", cricket);
			// For 6 players and 7 numbers this makes 42 mark sprites, for example
			// hud_Cricket_p3_bull.
			foreach (string number in numbers) Kit.Control<dfSprite>("hud_Cricket_p" + p + "_" + number, cricket);
		}
		dfPanel lines = Kit.Control<dfPanel>("hud_Cricket_HorizontalLines", cricket);
		for (int p = 1; p <= 6; p++) Kit.Control<dfSprite>("hud_Cricket_Line" + p, lines).SpriteName = "cricket_line";
		dfPanel crossOuts = Kit.Control<dfPanel>("cross outs", cricket);
		foreach (string number in numbers)
		{
			// Names are built from the shown text, so they are crossOut20 to crossOut15 and
			// crossOutBull. All of them start hidden.
			dfSprite crossOut = Kit.Control<dfSprite>("crossOut" + (number == "bull" ? "Bull" : number), crossOuts);
			crossOut.SpriteName = "cricket_crossout";
			crossOut.IsVisible = false;
		}

		Kit.Label("hud_HighScore", aiming);
		dfPanel starBar = Kit.Control<dfPanel>("hud_StarBar_Panel", aiming);
		Kit.Control<dfSprite>("hud_StarBar_Filled", starBar).SpriteName = "star-bar-filled";
		foreach (string star in new[] { "One", "Two", "Three" })
		{
			dfPanel starPanel = Kit.Control<dfPanel>("hud_StarBar_Star" + star + "Panel", starBar);
			Kit.Control<dfSprite>("hud_StarBar_Star" + star + "Sprite", starPanel);
		}

		Kit.Label("hud_Label_Wind", panel);
		Kit.Control<dfSprite>("hud_Sprite_Wind", panel).SpriteName = "wind_arrow";

		dfSprite burst = Kit.Control<dfSprite>("hud_LargeHitScore_Background", panel);
		// Each Group call adds a separate dfTweenGroup to the control. The background gets two and
		// the large score label three, each one an opacity fade from 1 to 0 over the given length.
		Group(burst, "in_hold_out03", 3f);
		Group(burst, "fadeIn_Hold_FadeOut", 3f);
		dfLabel large = Kit.Label("hud_LargeHitScore", panel);
		Group(large, "fadeUp_FadeDown", 2.5f);
		Group(large, "fadeUp_FadeDown_Fast", 1f);
		Group(large, "fadeIn_Hold_FadeOut", 3f);
		// Besides its groups, the large score label has a scaleUp tween that takes TextScale from
		// 0.5 to 1.
		Kit.Tween(large, "scaleUp", large, "TextScale", 0.5f, 1f);

		dfButton pauseButton = Kit.Button("hud_Button_Pause", panel, "Pause", hud);
		// The pause button reaches hud twice: through Kit.Button's own target and through this
		// extra MouseDown binding to MouseDown_PauseButton.
		Kit.Bind(pauseButton, "MouseDown", hud, "MouseDown_PauseButton");

		dfPanel human = Kit.Control<dfPanel>("hud_ItemsThatFadeOutOnAI", panel);
		Kit.Fades(human);
		dfSprite strength = Kit.Control<dfSprite>("hud_StrengthBar", human);
		strength.SpriteName = "strength-bar";
		dfSprite filled = Kit.Control<dfSprite>("hud_StrengthBar_Filled", strength);
		filled.SpriteName = "strength-bar-filled";
		// Binding these to MouseDown makes it the first binding on each button. BindReleases later
		// adds the MouseUp ones to ArrowBotControls.
		hud.button_DrawBow = Kit.Button("hud_Button_DrawBow", human, "Draw Bow", hud, mouseEvent: "MouseDown");
		hud.button_Zoom = Kit.Button("hud_Button_Zoom", human, "Zoom", hud, mouseEvent: "MouseDown");
		// The caller gets the inner filled sprite, not the outer hud_StrengthBar frame.
		return filled;
	}

	/// <summary>DrawBow/Zoom release handlers (second bindings; GUI_HUD re-targets the first one of every button).</summary>
	static void BindReleases(ArrowBotControls controls, GUI_HUD hud)
	{
		// Pressing Draw Bow goes to hud, and releasing it goes to controls, so the two halves of
		// one press are handled by different components.
		Kit.Bind(hud.button_DrawBow, "MouseUp", controls, "Button_DrawBow_OnMouseUp");
		Kit.Bind(hud.button_Zoom, "MouseUp", controls, "Button_Zoom_OnMouseUp");
	}

	static void PreGame(Transform ui, GUI_SplashScreens splash)
	{
		dfPanel panel = Kit.Dialog("splashScreen_PreGame", ui);
		dfTweenFloat[] fades = panel.GetComponents<dfTweenFloat>();
		// Only the second tween, the fade-out, is hooked here. The fade-in has no completion
		// handler.
		Kit.OnCompleted(fades[1], splash, "FadeOutComplete_PreGame");
		Kit.Label("splashScreen_PreGame_LevelName", panel);
		Kit.Label("splashScreen_PreGame_GameName", panel);
		Kit.Label("splashScreen_PreGame_RoundNumber", panel);
		Kit.Label("splashScreen_PreGame_Label_NumTurns", panel, "Turns:");
		Kit.Label("splashScreen_PreGame_NumTurns", panel);
		Kit.Label("splashScreen_PreGame_Label_ArrowsPerTurn", panel, "Arrows per turn:");
		Kit.Label("splashScreen_PreGame_ArrowsPerTurn", panel);
		for (int p = 1; p <= 6; p++)
		{
			dfSprite row = Kit.Control<dfSprite>("splashScreen_PreGame_Back" + p, panel);
			// The number labels read "1." to "6.", and each sits with its name and score under its
			// own row sprite.
			Kit.Label("splashScreen_PreGame_PlayerNum" + p, row, p + ".");
			Kit.Label("splashScreen_PreGame_PlayerName" + p, row);
			Kit.Label("splashScreen_PreGame_Score" + p, row);
		}

		// The power-ups dialog is nested inside the pre-game panel, not under the UI root.
		dfPanel powerUps = Kit.Dialog("splashScreen_PreGame_Panel_GetPowerUps", panel);
		Kit.Label("getPowerUps_Label_Title", powerUps, "Get PowerUps!");
		// Each call yields a button named button_GetPowerUps_ plus the name, for example
		// button_GetPowerUps_SlowMotion, with its description label beside it.
		PowerUp(powerUps, splash, "RemoveGravity", "Remove Gravity", "Your arrows fly straight");
		PowerUp(powerUps, splash, "RemoveWind", "Remove Wind", "No wind blows your arrows");
		PowerUp(powerUps, splash, "RemoveBarriers", "Remove Barriers", "No planks in the way");
		PowerUp(powerUps, splash, "SlowMotion", "Slow Motion", "Targets and planks move at a third of the speed");
		PowerUp(powerUps, splash, "TwoExtraArrowsPerTurn", "Two Extra Arrows", "Two more arrows each turn");
		Kit.Button("button_GetPowerUps_Back", powerUps, "Back", splash).RelativePosition = new Vector3(0f, 691f);

		// The three bottom buttons share y 691, with Back at x 0 in the nested dialog and the
		// other two at x 330 and 500.
		Kit.Button("splashScreen_PreGame_Button_GetPowerUps", panel, "Get PowerUps!", splash).RelativePosition = new Vector3(330f, 691f);
		Kit.Button("splashScreen_PreGame_Button_Start", panel, "Start", splash).RelativePosition = new Vector3(500f, 691f);
	}

	static void PowerUp(dfPanel panel, GUI_SplashScreens splash, string name, string text, string description)
	{
		Kit.Button("button_GetPowerUps_" + name, panel, text, splash);
		Kit.Label("label_GetPowerUps_" + name, panel, description);
	}

	static void BeforePlayerShoots(Transform ui, GUI_SplashScreens splash)
	{
		dfPanel panel = Kit.Dialog("splashScreen_BeforePlayerShoots", ui);
		dfTweenFloat[] fades = panel.GetComponents<dfTweenFloat>();
		// Both of this screen's tweens are hooked: element 0 to the fade-in handler and element 1
		// to the fade-out handler.
		Kit.OnCompleted(fades[0], splash, "FadeInComplete_BeforePlayerShoots");
		Kit.OnCompleted(fades[1], splash, "FadeOutComplete_BeforePlayerShoots");
		Kit.Label("splashScreen_BeforePlayerShoots_PlayerName", panel);
		Kit.Label("splashScreen_BeforePlayerShoots_Label_Tap", panel, "Tap to continue");
	}

	static void RoundOver(Transform ui)
	{
		// This screen is given no script field and no tween handler here.
		dfPanel panel = Kit.Dialog("splashScreen_RoundOver", ui);
		Kit.Label("splashScreen_RoundOver_Label", panel);
		Kit.Label("splashScreen_RoundOver_Label_Tap", panel, "Tap to continue");
	}

	static void GameOver(Transform ui, GUI_SplashScreens splash)
	{
		dfPanel panel = Kit.Dialog("splashScreen_GameOver", ui);
		Kit.Label("splashScreen_GameOver_Title", panel, "Game Over");
		Kit.Label("splashScreen_GameOver_WhoWins", panel);
		dfPanel stars = Kit.Control<dfPanel>("splashScreen_GameOver_Stars", panel);
		// The three star sprites are named splashScreen_GameOver_Star1 to
		// splashScreen_GameOver_Star3.
		for (int s = 1; s <= 3; s++) Kit.Control<dfSprite>("splashScreen_GameOver_Star" + s, stars);

		dfPanel win = Kit.Control<dfPanel>("splashScreen_GameOver_Buttons_AdventureWin", panel);
		Kit.Button("splashScreen_GameOver_Button_AdventureWin_Back", win, "Back", splash);
		Kit.Button("splashScreen_GameOver_Button_AdventureWin_Replay", win, "Replay", splash);
		Kit.Button("splashScreen_GameOver_Button_AdventureWin_Continue", win, "Continue", splash);
		dfPanel lose = Kit.Control<dfPanel>("splashScreen_GameOver_Buttons_AdventureLose", panel);
		Kit.Button("splashScreen_GameOver_Button_AdventureLose_EndGame", lose, "End Game", splash);
		Kit.Button("splashScreen_GameOver_Button_AdventureLose_KeepPlaying", lose, "Keep Playing", splash);
		dfPanel endGame = Kit.Control<dfPanel>("splashScreen_GameOver_Buttons_AdventureEndGame", panel);
		// These two reuse the AdventureWin button names, so when both panels show,
		// HostSession.Pick needs "NAME#2" to reach the second.
		Kit.Button("splashScreen_GameOver_Button_AdventureWin_Back", endGame, "Back", splash);
		Kit.Button("splashScreen_GameOver_Button_AdventureWin_Replay", endGame, "Replay", splash);
		dfPanel custom = Kit.Control<dfPanel>("splashScreen_GameOver_Buttons_Custom", panel);
		Kit.Button("splashScreen_GameOver_Button_Custom_Back", custom, "Back", splash);
		Kit.Button("splashScreen_GameOver_Button_Custom_Replay", custom, "Replay", splash);

		dfPanel keepPlaying = Kit.Dialog("splashScreen_GameOver_Panel_AdventureKeepPlaying", panel);
		Kit.Label("keepPlaying_Label_Title", keepPlaying, "Keep Playing");
		// Only this description label is stored in the splash screens. The keep-playing title is
		// fixed text.
		splash.labelKeepPlayingDescription = Kit.Label("label_KeepPlayingDescription", keepPlaying);
		Kit.Button("button_KeepPlaying_Back", keepPlaying, "Back", splash);
		Kit.Button("button_KeepPlaying_Buy", keepPlaying, "Buy", splash);

		dfPanel fireworks = Kit.Control<dfPanel>("splashScreen_GameOver_Fireworks", panel);
		// The fireworks panel is placed at y 1000, and each firework starts at opacity 0.
		fireworks.RelativePosition = new Vector3(0f, 1000f);
		for (int f = 1; f <= 3; f++)
		{
			dfSprite firework = Kit.Control<dfSprite>("splashScreen_GameOver_Firework" + f, fireworks);
			firework.SpriteName = "firework";
			firework.Opacity = 0f;
			// These groups fade from 0 to 1 over 1 and 1.5 seconds. Both groups of a firework call
			// the same handler; for f = 2 that is Firework2Finished.
			Kit.OnCompleted(Group(firework, "ScaleUp_FadeIn01", 1f, 0f, 1f), splash, "Firework" + f + "Finished");
			Kit.OnCompleted(Group(firework, "ScaleUp_FadeIn02", 1.5f, 0f, 1f), splash, "Firework" + f + "Finished");
		}
	}

	static void PauseMenu(Transform ui, GUI_PauseMenu pause)
	{
		dfPanel panel = Kit.Control<dfPanel>("pauseMenu", ui);
		// The pause menu and its three sub-panels all start hidden.
		panel.IsVisible = false;
		Kit.Label("pauseMenu_Label_Title", panel, "Paused");
		Kit.Button("pauseMenu_Button_Resume", panel, "Resume", pause);
		Kit.Button("pauseMenu_Button_Settings", panel, "Settings", pause);
		Kit.Button("pauseMenu_Button_Restart", panel, "Restart", pause);
		Kit.Button("pauseMenu_Button_Quit", panel, "Quit", pause);

		dfPanel quit = Kit.Control<dfPanel>("areYouSure_Quit_Panel", panel);
		quit.IsVisible = false;
		Kit.Label("areYouSure_Quit_Label", quit, "Quit to the menu?");
		Kit.Button("areYouSure_Quit_Button_No", quit, "No", pause);
		Kit.Button("areYouSure_Quit_Button_Yes", quit, "Yes", pause);
		dfPanel restart = Kit.Control<dfPanel>("areYouSure_Restart_Panel", panel);
		restart.IsVisible = false;
		Kit.Label("areYouSure_Restart_Label", restart, "Restart the game?");
		Kit.Button("areYouSure_Restart_Button_No", restart, "No", pause);
		Kit.Button("areYouSure_Restart_Button_Yes", restart, "Yes", pause);

		dfPanel settings = Kit.Control<dfPanel>("settingsPanel", panel);
		settings.IsVisible = false;
		Kit.Label("settingsPanel_Label_Title", settings, "Settings");
		Kit.Label("settingsPanel_Label_Music", settings, "Music Volume");
		Kit.Button("button_music_volume_minus", settings, "-", pause);
		// Of the settings row, only the two volume-number labels are stored in the pause menu. The
		// plus and minus buttons reach it as their target.
		pause.musicVolumeNumber = Kit.Label("settingsPanel_Label_MusicVolumeNumber", settings);
		Kit.Button("button_music_volume_plus", settings, "+", pause);
		Kit.Label("settingsPanel_Label_Effects", settings, "Effects Volume");
		Kit.Button("button_effects_volume_minus", settings, "-", pause);
		pause.effectsVolumeNumber = Kit.Label("settingsPanel_Label_EffectsVolumeNumber", settings);
		Kit.Button("button_effects_volume_plus", settings, "+", pause);
		Kit.Label("settingsPanel_Label_Controls", settings, "Controls");
		// The three control-scheme check boxes are not stored in any field; they reach the pause
		// menu only through their change handlers.
		dfPanel controls = Kit.RadioGroup("settingsPanel_Group_Controls", settings);
		Kit.Checkbox("pauseMenu_CheckBox_Gyroscope", controls, "Gyroscope", pause, "CheckBoxChanged_Gyroscope");
		Kit.Checkbox("pauseMenu_CheckBox_Accelerometer", controls, "Tilt", pause, "CheckBoxChanged_Accelerometer");
		Kit.Checkbox("pauseMenu_CheckBox_Touch", controls, "Touch", pause, "CheckBoxChanged_Touch");
		Kit.Label("settingsPanel_Label_Crosshair", settings, "Cross-hair");
		dfPanel crossHairs = Kit.RadioGroup("settingsPanel_Group_Crosshair", settings);
		// Unlike the control-scheme boxes, the three cross-hair boxes are kept in pause fields.
		pause.checkBox_Crosshair01 = Kit.Checkbox("pauseMenu_CheckBox_Crosshair01", crossHairs, "Cross-hair 1", pause, "CheckBoxChanged_Crosshair01");
		pause.checkBox_Crosshair02 = Kit.Checkbox("pauseMenu_CheckBox_Crosshair02", crossHairs, "Cross-hair 2", pause, "CheckBoxChanged_Crosshair02");
		pause.checkBox_Crosshair03 = Kit.Checkbox("pauseMenu_CheckBox_Crosshair03", crossHairs, "Cross-hair 3", pause, "CheckBoxChanged_Crosshair03");
		Kit.Button("pauseMenu_Settings_Button_OK", settings, "OK", pause);
	}

	static void Achievement(Transform ui, AchievementTracker tracker)
	{
		dfPanel panel = Kit.Control<dfPanel>("achievementPanel", ui);
		// At opacity 0 the panel is not drawn, and HostSession.Collect skips it and all its
		// children.
		panel.Opacity = 0f;
		tracker.spriteIcon_Main = Kit.Control<dfSprite>("achievementPanel_Icon_Main", panel);
		tracker.spriteIcon_Top = Kit.Control<dfSprite>("achievementPanel_Icon_Top", panel);
		tracker.spriteIcon_Cover = Kit.Control<dfSprite>("achievementPanel_Icon_Cover", panel);
		tracker.titleLabel = Kit.Label("achievementPanel_Title", panel);
		tracker.multiplierLabel = Kit.Label("achievementPanel_Multiplier", panel);
		tracker.descriptionLabel = Kit.Label("achievementPanel_Description", panel);
		// The panel tween is a 4-second fade from 1 to 0. When it completes, it calls
		// FinishedPanelAnimation on the tracker.
		tracker.panelTween = Group(panel, "panelTween", 4f);
		Kit.OnCompleted(tracker.panelTween, tracker, "FinishedPanelAnimation");
	}

	// ---- small builders

	/// <summary>
	/// A tween group that shows the control and fades it out (or, from/to given, fades it in) over
	/// its length; the stand-in plays a group's tweens together, so in-hold-out is one fade.
	/// </summary>
	static dfTweenGroup Group(dfControl on, string name, float length, float from = 1f, float to = 0f)
	{
		// Every call adds a new component, so several groups can sit on one control side by side.
		// The firework case passes from 0 and to 1.
		dfTweenGroup group = on.gameObject.AddComponent<dfTweenGroup>();
		group.TweenName = name;
		// The inner tween is given an empty name, so only the group's TweenName identifies it.
		group.Tweens.Add(Kit.Tween(on, "", on, "Opacity", from, to, length));
		return group;
	}
}
