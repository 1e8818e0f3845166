/*
 * Builds each scene in code and registers one builder per scene name with EngineHost, so loading a
 * scene runs its builder. Each builder creates objects through the Build helpers and the camera,
 * audio, text and button pieces at the end, adds the game scripts and fills their inspector links.
 * The level builder makes the game camera, then a UI camera whose HUD comes from buildGameFrame,
 * then a fader, a warp camera and the map and warp spawn managers filled from prefabs. UI objects
 * are moved to layer 5 only after they are built, because setLayer walks only the children that
 * exist at that moment.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes built in code (reference/SCENES.md 2.1-2.3): only the objects and inspector links the
/// scripts look up, plus a TextMesh where the screen shows text.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Index 5 is the layer Startup names "MyUI"; the UI cameras use the mask 1 &lt;&lt; 5 = 32, so
	/// they draw only objects on this layer.
	/// </summary>
	private const int UILayer = 5;

	/// <summary>
	/// Startup runs this before LoadScene, so every name it may load already has a builder; each
	/// level's scene is registered under its LevelName.
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene("Main Menu", buildMainMenu);
		EngineHost.RegisterScene("level Transition", buildTransition);
		foreach (LevelData level in PlayerData.LevelDatas)
		{
			// The ID is read here and captured per lambda, so each level's builder keeps its own
			// number instead of reading level.ID when the scene later loads.
			int id = level.ID;
			EngineHost.RegisterScene(level.LevelName, () => buildLevel(id));
		}
	}

	#region MAIN MENU :
	/// <summary>
	/// Menu scene: a tagged main camera, the menu BGM, the MainMenu controller, a frame under a
	/// scene root, and an off-screen laboratory rig that the currency button switches to.
	/// </summary>
	private static void buildMainMenu()
	{
		camera(Build.Obj("Main Camera", null, 0f, 0f), 5f, true).gameObject.AddComponent<cameraaspectratio_901>();

		GameObject bgm = Build.Obj("MenuBGM");
		// A 60-second menu clip sits on the same object as MainMenuSoundManager.
		audio(bgm, "menu bgm", 60f);
		bgm.AddComponent<MainMenuSoundManager>();

		// Before the menu root, so the controller is awake when the daily challenge panel opens its dialog.
		GameObject menuobject = Build.Obj("MainMenu");
		menuobject.AddComponent<Animator>();
		MainMenu menu = menuobject.AddComponent<MainMenu>();

		// A scene root: DailyChallengeBehaviour reaches the frame as transform.root.GetChild(0).
		GameObject root = Build.Obj("MenuRoot");
		camera(root, 5f, false);
		GameObject frameobject = Build.Obj("MainMenuFrame", root);
		// A source with no clip of its own; the sound manager's two 0.2-second clips are set just
		// below.
		audio(frameobject, null, 0f);
		SFXManagerMainMenu sfx = frameobject.AddComponent<SFXManagerMainMenu>();
		sfx.ClickClip = new AudioClip("click", 0.2f);
		sfx.CancelClip = new AudioClip("cancel", 0.2f);
		MainMenuFrame frame = frameobject.AddComponent<MainMenuFrame>();
		// The menu and the frame point at each other, so either one can reach the other.
		frame.Menu = menu;
		menu.UIFrame = frame;

		// Each button's transform.parent.parent is the frame.
		GameObject topbar = Build.Obj("TopBar", frameobject, 0f, 0.45f);
		// The back and close buttons get 0.05 by 0.08 trigger boxes at opposite ends of the top
		// bar.
		Build.Box(Build.Child<BackMenuBehaviour>(topbar, "BackButton", -0.45f, 0f).gameObject, 0.05f, 0.08f, true);
		Build.Box(Build.Child<CloseMenuBehaviour>(topbar, "CloseButton", 0.45f, 0f).gameObject, 0.05f, 0.08f, true);
		ClickableCurrencyBehaviour currency = Build.Child<ClickableCurrencyBehaviour>(topbar, "Currency", 0.2f, 0f);
		Build.Box(currency.gameObject, 0.2f, 0.08f, true);
		// The coin and DNA counts sit 0.05 to either side of the currency button, with empty text
		// until a script fills them.
		currency.CoinText = text(currency.gameObject, "CoinText", "", -0.05f, 0f);
		currency.DNAText = text(currency.gameObject, "DNAText", "", 0.05f, 0f);

		// The main screen's Play button starts a run.
		button<PlayMenuBehaviour>(Build.Obj("MainScreen", frameobject), "PlayButton", "play", -0.1f);

		LevelMenuBehaviour level = Build.Child<LevelMenuBehaviour>(frameobject, "Level", -0.3f, 0.45f);
		level.LevelText = text(level.gameObject, "LevelText", "", 0f, 0f);

		frame.UIClose = Build.Obj("UIClose", frameobject).transform;
		frame.UIRate = Build.Obj("UIRate", frameobject).transform;
		// The dialog is built with its text and claim button, then switched off, and the frame
		// keeps only its transform.
		GameObject dialog = Build.Obj("DialogDailyChallenge", frameobject);
		text(dialog, "DialogText", "Daily challenge completed!", 0f, 0f);
		button<ClaimMenuBehaviour>(dialog, "ClaimButton", "claim reward", -0.1f);
		dialog.SetActive(false);
		frame.DialogDailyChallenge = dialog.transform;

		// At y -3 under root, so root is its transform.root and the frame is that root's first
		// child.
		DailyChallengeBehaviour daily = Build.Child<DailyChallengeBehaviour>(root, "DailyChallenge", 0f, -3f);
		daily.gameObject.AddComponent<Animator>();
		daily.TitleText = text(daily.gameObject, "Title", "", 0f, 0.5f);
		daily.CountText = text(daily.gameObject, "Count", "", 0f, -0.5f);

		// The laboratory rig whose camera and scroll pages the currency button switches.
		GameObject lab = Build.Obj("Laboratory", null, 100f, 0f);
		currency.LabCamera = camera(Build.Obj("LabCamera", lab), 5f, false);
		currency.LabPowerUpScroll = Build.Obj("LabPowerUpScroll", lab, 0f, 0f).transform;
		currency.LabCharacterScroll = Build.Obj("LabCharacterScroll", lab, 20f, 0f).transform;
		currency.LabDNAScroll = Build.Obj("LabDNAScroll", lab, 60f, 0f).transform;
		currency.LabPackScroll = Build.Obj("LabPackScroll", lab, 40f, 0f).transform;

		// Only root's subtree moves to the UI layer; the main camera, MenuBGM, MainMenu and the
		// lab stay on layer 0.
		setLayer(root, UILayer);
	}
	#endregion

	#region TRANSITION :
	/// <summary>
	/// Transition scene: a tagged main camera and a TransitionManager with an empty tip text for it
	/// to fill.
	/// </summary>
	private static void buildTransition()
	{
		camera(Build.Obj("Main Camera"), 5f, true).gameObject.AddComponent<cameraaspectratio_901>();
		TransitionManager transition = Build.Obj("Transition").AddComponent<TransitionManager>();
		transition.TipText = text(transition.gameObject, "TipText", "", 0f, 0f);
	}
	#endregion

	#region LEVEL :
	/// <summary>
	/// The level scene; the tutorial objects only while PlayerData.TutorialFlag is set at load time.
	/// </summary>
	private static void buildLevel(int level)
	{
		// The flag is read once, so the HUD's Tutorial child and the TutorialManager below are
		// created together or not at all.
		bool tutorial = PlayerData.TutorialFlag;

		// Game camera: follows the runner; the UI camera rides on it.
		GameObject camobject = Build.Obj("GameCamera");
		camobject.transform.position = new Vector3(0f, 0f, -30f);
		Camera gamecam = camera(camobject, 5f, true);
		gamecam.gameObject.AddComponent<cameraaspectratio_901>();
		GameSoundManager sound = camobject.AddComponent<GameSoundManager>();
		// Clip lengths are in seconds: 90 for the BGM, 0.3 and 0.5 for the pickup sounds.
		sound.BGM = audio(camobject, "level bgm", 90f);
		sound.BioSound = audio(camobject, "biogel", 0.3f);
		sound.ItemSound = audio(camobject, "item", 0.5f);
		GameCamera game = camobject.AddComponent<GameCamera>();
		game.UIFrame = Build.Child<GUIFrame>(camobject, "CamFrame");

		GameObject bg = Build.Obj("Background", camobject, 0f, 0f);
		// The background is parented to the camera, placed 50 units ahead of it and scaled 20 by
		// 12 with a blank sprite, so it moves with the view.
		bg.transform.localPosition = new Vector3(0f, 0f, 50f);
		bg.transform.localScale = new Vector3(20f, 12f, 1f);
		bg.AddComponent<SpriteRenderer>().sprite = new Sprite();
		game.BGFrame = bg.AddComponent<BackgroundFrame>();
		game.BGFrame.Cam = gamecam;

		game.MapCam = Build.Child<MapCamera>(camobject, "MapCamera");
		// An orthographic size of 0 makes camera() leave these two cameras perspective.
		game.MapCam.BackgroundCamera = camera(Build.Obj("BackgroundCamera", game.MapCam.gameObject), 0f, false);
		game.MapCam.ForegroundCamera = camera(Build.Obj("ForegroundCamera", game.MapCam.gameObject), 0f, false);
		// They draw the painted decor only (none here): the map and its hazards are the game camera's, so a
		// hazard counts as seen, and its danger warning hides, only once it enters the game view.
		game.MapCam.BackgroundCamera.cullingMask = 0;
		game.MapCam.ForegroundCamera.cullingMask = 0;

		GameObject uiobject = Build.Obj("UICamera", camobject);
		Camera uicam = camera(uiobject, 5f, false);
		// 1 << 5 = 32, so this camera draws only objects on the UI layer.
		uicam.cullingMask = 1 << UILayer;
		// The HUD's letterbox, before the frame below sizes itself to this camera's view.
		uiobject.AddComponent<CameraFixedAspect>().Frame = new Texture2D();
		// A source with no clip, for UICamera's 0.2-second click and cancel clips.
		audio(uiobject, null, 0f);
		UICamera ui = uiobject.AddComponent<UICamera>();
		ui.ClickSFX = new AudioClip("click", 0.2f);
		ui.CancelSFX = new AudioClip("cancel", 0.2f);
		ui.UIFrame = buildGameFrame(uiobject, tutorial);

		// Active: UICamera.Awake calls fadeOut.
		GameObject faderobject = Build.Obj("Fader", uiobject);
		// The fader has its own camera, also limited to the UI layer.
		camera(faderobject, 5f, false).cullingMask = 1 << UILayer;
		faderobject.AddComponent<Animator>();
		ui.Fader = faderobject.AddComponent<FaderBehaviour>();
		GameObject loading = Build.Obj("Loading", faderobject);
		text(loading, "LoadingText", "loading...", 0f, 0f);
		ui.Fader.LoadingObject = loading.transform;
		// Done last, so the game frame, the fader and the loading text under the UI camera all
		// land on layer 5.
		setLayer(uiobject, UILayer);

		// Warp camera: its Awake deactivates its children until the warp zone.
		GameObject warpobject = Build.Obj("WarpCamera");
		// Placed at the same z of -30 as the game camera.
		warpobject.transform.position = new Vector3(0f, 0f, -30f);
		camera(warpobject, 5f, false);
		warpobject.AddComponent<Animator>();
		WarpzoneCamera warpcam = warpobject.AddComponent<WarpzoneCamera>();
		warpcam.OffsetX = 1f;
		warpcam.UIFrame = Build.Child<GUIFrame>(warpobject, "WarpFrame");

		GameObject prop = Build.Obj("WarpProperties");
		warpcam.WarpProp = prop.AddComponent<WarpProperties>();
		// The properties object is switched off once its component is attached; the warp camera
		// keeps the reference.
		prop.SetActive(false);

		MapSpawnManager map = Build.Obj("MapManager").AddComponent<MapSpawnManager>();
		// The map keeps at most 3 blocks, the warp at most 2.
		map.MaxBlock = 3;
		map.BeamTemplate = EngineHost.Prefab("Beam").transform;
		map.PortalTemplate = EngineHost.Prefab("SpawnPortal").transform;
		map.BlockStart = EngineHost.Prefab<MapBlockManager>("Block/Start");
		// The finish block is chosen by level: level 2, for example, loads "Block/Finish/2".
		map.BlockFinish = EngineHost.Prefab<MapBlockManager>("Block/Finish/" + level);
		map.BlockWarp = EngineHost.Prefab<MapBlockManager>("Block/Warp");
		map.BlockTemplate = new List<MapBlockManager>();
		// Random blocks and props are added in the order the Prefabs lists give them.
		foreach (string path in Prefabs.RandomBlocks)
			map.BlockTemplate.Add(EngineHost.Prefab<MapBlockManager>(path));
		map.PropTemplate = new List<Transform>();
		foreach (string path in Prefabs.Props)
			map.PropTemplate.Add(EngineHost.Prefab(path).transform);
		// Startup sets these from --debug-block before loading the first scene, so they are
		// already in place when this builder runs.
		map.DebugMode = Startup.DebugMode;
		map.DebugID = Startup.DebugID;
		if (tutorial) {
			TutorialManager tutor = map.gameObject.AddComponent<TutorialManager>();
			// FindChild("Tutorial") succeeds because buildGameFrame added that child for the same
			// tutorial value.
			tutor.TutorialMenu = ui.UIFrame.transform.FindChild("Tutorial").GetComponent<MenuTutorial>();
			tutor.TutorialBlockTemplate = EngineHost.Prefab<MapBlockManager>("Block/Tutorial");
		}

		WarpSpawnManager warp = Build.Obj("WarpManager").AddComponent<WarpSpawnManager>();
		warp.MaxBlock = 2;
		warp.BlockFinishTemplate = EngineHost.Prefab<WarpBlockManager>("WarpBlock/Finish");
		warp.BlockTemplate = new List<WarpBlockManager>();
		foreach (string path in Prefabs.WarpBlocks)
			warp.BlockTemplate.Add(EngineHost.Prefab<WarpBlockManager>(path));
	}

	/// <summary>
	/// The HUD (SCENES 2.3 L8-L37): positions are fractions of the frame, which GUIFrame scales to the view.
	/// </summary>
	private static GameFrame buildGameFrame(GameObject uiobject, bool tutorial)
	{
		// The HUD hangs under the UI camera object, so the later setLayer call moves it to the UI
		// layer.
		GameObject frameobject = Build.Obj("GameFrame", uiobject);
		GameFrame frame = frameobject.AddComponent<GameFrame>();
		frame.LastUpdate = true;
		// The frame outline the danger markers snap to; a trigger so nothing bumps into it.
		Build.Box(frameobject, 1f, 1f, true);
		// ButtonFX is loaded from prefabs and handed to the frame.
		frame.ButtonFX = EngineHost.Prefab("ButtonFX").transform;

		// Active at load: these hide themselves in Awake.
		frame.EnergyBar = Build.Child<EnergybarBehaviour>(frameobject, "EnergyBar", -0.3f, 0.45f);
		frame.EnergyBar.gameObject.AddComponent<Animator>();
		// The energy bar's fill is an empty child transform.
		frame.EnergyBar.ProgressFill = Build.Obj("ProgressFill", frame.EnergyBar.gameObject).transform;

		frame.WarpDoc = Build.Child<WarpDock>(frameobject, "WarpDock", -0.44f, 0.41f);
		frame.WarpDoc.gameObject.AddComponent<Animator>();
		frame.WarpDoc.gameObject.AddComponent<TextMesh>();

		frame.Powerbar = Build.Child<PowerbarBehaviour>(frameobject, "Powerbar", 0f, 0.3f);
		frame.Powerbar.gameObject.AddComponent<Animator>();
		frame.Powerbar.gameObject.AddComponent<TextMesh>();

		frame.Score = Build.Child<ScoreBehaviour>(frameobject, "Score", 0.35f, 0.45f);
		frame.Score.gameObject.AddComponent<Animator>();
		frame.Score.gameObject.AddComponent<TextMesh>();

		// Unlike the bars above, the currency display is switched off here at build time.
		GameObject currency = Build.Obj("Currency", frameobject, 0.35f, 0.35f);
		currency.AddComponent<Animator>();
		frame.Currency = currency.AddComponent<CurrencyBehaviour>();
		frame.Currency.CoinText = text(currency, "CoinText", "", -0.05f, 0f);
		frame.Currency.DNAText = text(currency, "DNAText", "", 0.05f, 0f);
		currency.SetActive(false);

		frame.CountDown = Build.Child<CountDownBehaviour>(frameobject, "CountDown");
		frame.CountDown.gameObject.AddComponent<Animator>();
		// The countdown label starts as "3 2 1 GO!".
		frame.CountDown.gameObject.AddComponent<TextMesh>().text = "3 2 1 GO!";

		frame.PauseButton = Build.Child<PauseBehaviour>(frameobject, "PauseButton", 0.46f, 0.44f);
		frame.PauseButton.gameObject.AddComponent<Animator>();
		Build.Box(frame.PauseButton.gameObject, 0.05f, 0.08f, true);

		// MenuGameOver.Awake moves NotifRoot (the notification's grandparent) under its PlayerCam.
		GameObject notifwindow = Build.Obj("NotifWindow", Build.Obj("NotifRoot", frameobject), 0f, 0.4f);
		// The chain is NotifRoot, then NotifWindow, then Notification, so NotifRoot is the
		// notification's grandparent.
		frame.Notification = Build.Child<NotifBehaviour>(notifwindow, "Notification");
		frame.Notification.gameObject.AddComponent<Animator>();
		frame.Notification.gameObject.AddComponent<TextMesh>();

		frame.PauseMenu = buildPauseMenu(frameobject);

		// A full-frame trigger box, built and then switched off.
		GameObject revive = Build.Obj("ReviveMenu", frameobject);
		Build.Box(revive, 1f, 1f, true);
		revive.AddComponent<Animator>();
		revive.AddComponent<TextMesh>();
		frame.ReviveMenu = revive.AddComponent<MenuRevive>();
		revive.SetActive(false);

		frame.GameoverMenu = buildGameoverMenu(frameobject);

		// Tutorial level only: its Awake takes control away from the runner until the roll prompt.
		if (tutorial) {
			// Named "Tutorial" so the level builder can find it, and placed 0.2 above the centre.
			GameObject tutor = Build.Obj("Tutorial", frameobject, 0f, 0.2f);
			tutor.AddComponent<Animator>();
			MenuTutorial menu = tutor.AddComponent<MenuTutorial>();
			menu.TutorialText = text(tutor, "TutorialText", "", 0f, 0f);
		}
		return frame;
	}

	/// <summary>
	/// A pause panel with resume, restart and main-menu buttons at y 0.05, -0.05 and -0.15, and a
	/// confirm dialog with yes and no buttons; both are left active here.
	/// </summary>
	private static MenuPause buildPauseMenu(GameObject frameobject)
	{
		GameObject pauseobject = Build.Obj("PauseMenu", frameobject);
		MenuPause pause = pauseobject.AddComponent<MenuPause>();
		pause.PausePanel = Build.Obj("PausePanel", pauseobject);
		text(pause.PausePanel, "PauseText", "paused", 0f, 0.2f);
		button<ButtonResume>(pause.PausePanel, "Resume", "resume", 0.05f);
		button<ButtonRestartP>(pause.PausePanel, "Restart", "restart", -0.05f);
		button<ButtonMainMenuP>(pause.PausePanel, "MainMenu", "main menu", -0.15f);
		pause.Dialog = Build.Obj("Dialog", pauseobject);
		text(pause.Dialog, "DialogText", "are you sure?", 0f, 0.1f);
		button<ButtonYesP>(pause.Dialog, "Yes", "yes", -0.05f);
		button<ButtonNoP>(pause.Dialog, "No", "no", -0.15f);
		return pause;
	}

	/// <summary>
	/// Active at load: MenuGameOver.Awake hides it and sets up the character copy and the notification.
	/// </summary>
	private static MenuGameOver buildGameoverMenu(GameObject frameobject)
	{
		GameObject overobject = Build.Obj("GameoverMenu", frameobject);
		overobject.AddComponent<Animator>();
		MenuGameOver over = overobject.AddComponent<MenuGameOver>();
		// The distance bar, player spot and player camera are empty transforms; the texts start
		// empty for MenuGameOver to fill.
		over.DistanceBar = Build.Obj("DistanceBar", overobject, -0.2f, 0.1f).transform;
		over.PlayerSpot = Build.Obj("PlayerSpot", overobject, -0.3f, -0.1f).transform;
		over.PlayerCam = Build.Obj("PlayerCam", overobject).transform;
		over.LvText = text(overobject, "LvText", "", -0.35f, 0.1f);
		over.DistanceText = text(overobject, "DistanceText", "", 0.1f, 0.2f);
		over.BiogelText = text(overobject, "BiogelText", "", 0.1f, 0.1f);
		over.DistanceRecordText = text(overobject, "DistanceRecordText", "", 0.1f, 0f);
		over.LoadingText = text(overobject, "LoadingText", "", 0f, -0.4f);
		GameObject sfx = Build.Obj("SFX", overobject);
		// Each of the three jingles is 1 second long, and the count tick is 0.1 seconds.
		over.SFXAwake = audio(sfx, "gameover", 1f);
		over.SFXLevelUp = audio(sfx, "level up", 1f);
		over.SFXNewRecord = audio(sfx, "new record", 1f);
		over.SFXCount = audio(sfx, "count", 0.1f);
		// A full-frame trigger box for the touch panel; the restart and main-menu buttons go
		// lower, at y -0.3 and -0.4.
		Build.Box(Build.Child<TouchPanelG>(overobject, "TouchPanel").gameObject, 1f, 1f, true);
		button<ButtonRestartG>(overobject, "RestartButton", "restart", -0.3f);
		button<ButtonMainMenuG>(overobject, "MainMenuButton", "main menu", -0.4f);
		return over;
	}
	#endregion

	#region PIECES :
	/// <summary>
	/// The camera is orthographic only for a size above 0: 5 gives an orthographic camera of size
	/// 5, while 0 leaves it perspective with its default size. Only when main is set is the object
	/// tagged "MainCamera".
	/// </summary>
	private static Camera camera(GameObject go, float orthoSize, bool main)
	{
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = orthoSize > 0f;
		if (cam.orthographic)
			cam.orthographicSize = orthoSize;
		if (main)
			go.tag = "MainCamera";
		return cam;
	}

	/// <summary>
	/// With a null clip the source gets no clip; otherwise it gets a new clip of that name whose
	/// length is in seconds.
	/// </summary>
	private static AudioSource audio(GameObject go, string clip, float length)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		if (clip != null)
			source.clip = new AudioClip(clip, length);
		return source;
	}

	/// <summary>
	/// A child TextMesh at x, y relative to the parent, with a MeshRenderer added and its text set.
	/// </summary>
	private static TextMesh text(GameObject parent, string name, string value, float x, float y)
	{
		TextMesh mesh = Build.Child<TextMesh>(parent, name, x, y);
		mesh.gameObject.AddComponent<MeshRenderer>();
		mesh.text = value;
		return mesh;
	}

	/// <summary>
	/// A button is a child at x 0 and the given y, with a 0.2 by 0.08 trigger box, a MeshRenderer
	/// and a TextMesh that shows its label.
	/// </summary>
	private static T button<T>(GameObject parent, string name, string label, float y) where T : MonoBehaviour
	{
		T button = Build.Child<T>(parent, name, 0f, y);
		Build.Box(button.gameObject, 0.2f, 0.08f, true);
		button.gameObject.AddComponent<MeshRenderer>();
		button.gameObject.AddComponent<TextMesh>().text = label;
		return button;
	}

	/// <summary>
	/// Sets the layer depth-first on the whole subtree that exists now; objects added later keep
	/// their own layer.
	/// </summary>
	private static void setLayer(GameObject go, int layer)
	{
		go.layer = layer;
		for (int i = 0; i < go.transform.childCount; i++)
			setLayer(go.transform.GetChild(i).gameObject, layer);
	}
	#endregion
}
