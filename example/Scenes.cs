// The host's scenes: Loading, MainMenu and Level, and the Resources prefabs, built with exactly
// the objects, names, tags and components that the game's scripts look up. The prefabs are blank
// placeholders carrying those components; Inspector values are set as a scene would hold them.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Adds the three scene builders and the Resources prefabs to the engine's tables, and must run
	/// before any Engine.Load. Each world gets an unlocked and a locked button prefab. The locked
	/// one has an empty methodToInvoke, so tapping it makes no call.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("Loading", Loading);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Level", Level);
		for(int world = 1; world <= 3; world++)
		{
			Engine.AddResource("Gui/World_" + world + "_Unlocked", WorldButton("World_" + world + "_Unlocked", "World_" + world + "_Levels"));
			Engine.AddResource("Gui/World_" + world + "_Locked", WorldButton("World_" + world + "_Locked", ""));
		}
		// Each mission panel prefab carries a MissionThresholdValue and a child
		// NextMissionSpawnPoint 1.5 below the panel. Copy keeps local positions, so a copy placed
		// at (6, 3, 0) has its spawn point at (6, 1.5, 0).
		for(int mission = 1; mission <= 4; mission++)
		{
			GameObject panel = Engine.Prefab("Mission_" + mission + "_Panel");
			panel.AddComponent<MissionThresholdValue>();
			Make("NextMissionSpawnPoint", panel.transform).transform.position = new Vector3(0, -1.5f, 0);
			Engine.AddResource("MissionsPanel/Mission_" + mission + "_Panel", panel);
		}
	}

	/// <summary>
	/// The host's Start loads this scene, then runs 0.25 s of clock, which is 8 frames at 1/32 s
	/// each.
	/// </summary>
	static void Loading()
	{
		Make("LoadingManager", null).AddComponent<LoadingManager>();
		Make("QualityManager", null).AddComponent<QualityManager>();
	}

	/// <summary>
	/// Engine.Load wakes scene objects in the order they are made here. Objects made with
	/// Engine.Prefab are not in the scene, so they get no Awake and Find cannot see them.
	/// </summary>
	static void MainMenu()
	{
		AudioManagerMenu audio = Make("_AudioManager_Menu", null).AddComponent<AudioManagerMenu>();
		audio.soundFX = new GameObject[] { Sound("ButtonClickNormal"), Sound("ButtonClickError") };
		// Two empty slots, the same length as soundFX.
		audio.soundFXSource = new AudioSource[2];
		audio.menuMusic = Sound("MenuMusic");
		AchievementManagerMenu achievements = Make("_AchievementManager_MainMenu", null).AddComponent<AchievementManagerMenu>();
		Make("GameCenterManagerCUST", null).AddComponent<GameCenterManagerCUST>();
		Make("_UIManager_MainMenu", null).AddComponent<UIManager>();
		GameObject guiCam = Make("GuiCamera", null);
		guiCam.tag = "guiCam";
		guiCam.AddComponent<Camera>();

		// A panel made under a point object becomes its child, so Transform.Find on the point
		// reaches it by name. GameObject.Find reaches any active one.
		Panel("MainMenuCamera", null);
		Transform optionsPoint = Make("OptionsPanelPoint", null).transform;
		Button("Options_Button", Panel("OptionsPanel", optionsPoint), "CallOptionsPanel");
		Toggle("MusicOnOff", Panel("MusicPanel", optionsPoint), "MusicOnOff", "On", "Off");
		Toggle("SoundOnOff", Panel("SoundPanel", optionsPoint), "SoundFXOnOff", "On", "Off");
		Button("ResetGame", Panel("ResetPanel", optionsPoint), "CallResetGamePanel");
		Transform resetGamePanel = Panel("ResetGamePanel", null);
		Button("ResetYes", resetGamePanel, "ResetGame");
		Button("ResetNo", resetGamePanel, "CloseResetGamePanel");
		Panel("ResetGameBlackPanel", null);
		GameObject credits = Make("CreditsScrollList", Panel("CreditsPanel", null));
		credits.AddComponent<UIScrollList>();
		credits.AddComponent<MenuButtonInvokeWithScript>().buttonType = ButtonType.scrollList;
		Button("InfoButton", Panel("InfoPanel", Make("InfoPanelPoint", null).transform), "CallCreditsPanel");
		Transform exitGamePanel = Panel("ExitGamePanel", null);
		Button("QuitYes", exitGamePanel, "QuitGame");
		Button("QuitNo", exitGamePanel, "CloseExitGamePanel");
		Toggle("TR_EN_Button", Panel("TR_EN_Panel", Make("TR_EN_Panel_Point", null).transform), "ChangeLanguage", "TR", "EN");
		Transform socialPoint = Make("SocialPanelPoint", null).transform;
		Button("ShareButton", Panel("SharePanel", socialPoint), "CallSocialPanels");
		Button("FacebookButton", Panel("FacebookPanel", socialPoint), "FacebookPage");
		Button("TwitterButton", Panel("TwitterPanel", socialPoint), "TwitterPage");
		Transform gc_of_Panel = Panel("GC_OF_Panel", socialPoint);
		// Unlike the panels' buttons, this one is given its target directly. OpenFeintButton gets
		// neither target nor method, so tapping it does nothing.
		UIButton gameCenterButton = Make("GameCenterButton", gc_of_Panel).AddComponent<UIButton>();
		gameCenterButton.scriptWithMethodToInvoke = achievements;
		gameCenterButton.methodToInvoke = "GameCenter";
		Make("OpenFeintButton", gc_of_Panel).AddComponent<UIButton>();
		Panel("MenuFadeOutPanel", null);
		Make("TotalStarCountText", Panel("Total_Star_CountPanel", Make("TotalStarCountPoint", null).transform)).AddComponent<SpriteText>();
		for(int world = 1; world <= 3; world++)
		{
			Panel("World_" + world + "_Panel", null);
			Panel("World_" + world + "_First5", null);
			Panel("World_" + world + "_Second5", null);
		}
		Make("LeftCornerPoint", null);

		GameObject menu = Make("MenuManager", null);
		menu.tag = "menuManager";
		MenuManager menuManager = menu.AddComponent<MenuManager>();
		// These panels are prefabs held by MenuManager. Their buttons are only findable once a
		// copy is in the scene. The copy's root is renamed with "(Clone)", but its children keep
		// their names.
		menuManager.logoPanelObj = PanelPrefab("LogoPanel", null, null);
		menuManager.playButtonPanelObj = PanelPrefab("PlayButtonPanel", "PlayButtonMenu", "CallWorlds");
		menuManager.backButtonPanelObj = PanelPrefab("BackButtonPanel", "BackButton", "Back");
		// The state fields start at 1, as the Inspector would hold them.
		menuManager.currentStep = 1;
		menuManager.optionsButtonState = 1;
		menuManager.shareButtonState = 1;
		menuManager.credtsButtonState = 1;
		menuManager.exitGamePanelState = 1;
		menuManager.resetButtonState = 1;

		// The level button prefab is handed to InstantiateLevelObj. It is never placed in the
		// scene itself.
		GameObject levelButton = Engine.Prefab("LevelButton");
		levelButton.AddComponent<UIButton>();
		levelButton.AddComponent<LevelManager>();
		Make("LevelGrid", null).AddComponent<InstantiateLevelObj>().levelObj = levelButton;
		Make("GameManager_MainMenu", null).AddComponent<GameManager_MainMenu>();
	}

	static void Level()
	{
		AudioManager audio = Make("AudioManager", null).AddComponent<AudioManager>();
		audio.soundFX = new GameObject[] { Sound("Jump"), Sound("Pickup") };
		audio.soundFXSource = new AudioSource[2];
		GameObject spawnPoint = Make("SpawnPoint", null);
		spawnPoint.tag = "spawnPoint";
		spawnPoint.transform.position = new Vector3(-4, 1, 0);
		GameObject manager = Make("GameManager", null);
		manager.tag = "gameManager";
		GameManager gameManager = manager.AddComponent<GameManager>();
		// Level index 1. Character and AchievementManager are prefabs, so they stay out of the
		// scene until copied.
		gameManager.currentLevelIndex = 1;
		gameManager.character = Engine.Prefab("Character");
		gameManager.achievementManager = Engine.Prefab("AchievementManager");
		gameManager.achievementManager.AddComponent<AchievementManager>();

		GameObject buttonPanel = Make("ButtonPanelManager", null);
		buttonPanel.tag = "buttonPanelManager";
		buttonPanel.AddComponent<ButtonPanelManager>();
		GameObject pauseButton = Make("PauseButton", buttonPanel.transform);
		pauseButton.AddComponent<UIButton>();
		pauseButton.AddComponent<ButtonInvokeWithScript>().buttonType = ButtonType.button;

		GameObject score = Make("ScoreManager", null);
		score.tag = "scoreManager";
		ScoreManager scoreManager = score.AddComponent<ScoreManager>();
		// Star values 1, 2 and 4 are paired with score thresholds 100, 250 and 500.
		scoreManager.star_1 = 1;
		scoreManager.star_2 = 2;
		scoreManager.star_3 = 4;
		scoreManager.star_1_Threshold = 100;
		scoreManager.star_2_Threshold = 250;
		scoreManager.star_3_Threshold = 500;
		Make("Mission_3_Point", null).transform.position = new Vector3(6, 3, 0);
		Make("MissionsBoardManager", null).AddComponent<MissionsBoardManager>();
	}

	/// <summary>
	/// A new object sits at the world origin. Giving it a parent keeps that world position, so it
	/// does not move to its parent's position. Because the mission panels sit at the origin,
	/// NextMissionSpawnPoint's world -1.5 is also its local offset.
	/// </summary>
	static GameObject Make(string name, Transform parent)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		return made;
	}

	static Transform Panel(string name, Transform parent)
	{
		GameObject panel = Make(name, parent);
		panel.AddComponent<UIPanel>();
		return panel.transform;
	}

	/// <summary>
	/// A null buttonName gives a bare panel, as LogoPanel is.
	/// </summary>
	static GameObject PanelPrefab(string name, string buttonName, string method)
	{
		GameObject panel = Engine.Prefab(name);
		panel.AddComponent<UIPanel>();
		if(buttonName != null) Button(buttonName, panel.transform, method);
		return panel;
	}

	/// <summary>
	/// Like Button, but on a prefab root with no parent.
	/// </summary>
	static GameObject WorldButton(string name, string method)
	{
		GameObject button = Engine.Prefab(name);
		button.AddComponent<UIButton>().methodToInvoke = method;
		button.AddComponent<MenuButtonInvokeWithScript>().buttonType = ButtonType.button;
		return button;
	}

	static void Button(string name, Transform parent, string method)
	{
		GameObject button = Make(name, parent);
		button.AddComponent<UIButton>().methodToInvoke = method;
		button.AddComponent<MenuButtonInvokeWithScript>().buttonType = ButtonType.button;
	}

	/// <summary>
	/// The states are shown in the order given, starting at index 0. A tap advances the state
	/// before calling the method. MusicOnOff goes from "On" to "Off", since (0 + 1) % 2 = 1.
	/// </summary>
	static void Toggle(string name, Transform parent, string method, params string[] states)
	{
		GameObject toggle = Make(name, parent);
		UIStateToggleBtn button = toggle.AddComponent<UIStateToggleBtn>();
		button.methodToInvoke = method;
		button.states = states;
		toggle.AddComponent<MenuButtonInvokeWithScript>().buttonType = ButtonType.toggle;
	}

	/// <summary>
	/// The clip takes the object's name, so printed sound lines show that name.
	/// </summary>
	static GameObject Sound(string name)
	{
		GameObject sound = Engine.Prefab(name);
		sound.AddComponent<AudioSource>().clip = new AudioClip { name = name };
		return sound;
	}
}
