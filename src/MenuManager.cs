/*
 * Builds and drives a main menu out of UIPanel transitions. Awake finds panels, anchors, managers
 * and UI elements by scene name, moves corner anchors to converted screen corners, spawns the
 * logo, play, back and three world buttons, and syncs the mute toggles with the audio manager.
 * Navigation is a step counter (1 logo and play button, 2 world choice, 3 one world's level pages)
 * that CallWorlds, CallLevels and Back move up and down while starting the matching transitions.
 * The options, social, credits, exit and reset panels each flip their own 1/2 state field per
 * call. Start's delayed FindAudioSource reaches into panels Awake stored, and Update scrolls the
 * credits while canScroll is set.
 */
using UnityEngine;
using System.Collections;

public partial class MenuManager : MonoBehaviour
{
									// External Variables //				
							//----------------------------------------//									

	public GameObject logoPanelObj;
	/// <summary>
	/// Prefabs that Awake instantiates once each: the logo and play button copies go to computed
	/// screen points, and the back button copy becomes a child of the left corner anchor.
	/// </summary>
	public GameObject playButtonPanelObj;
	public GameObject backButtonPanelObj;

	/// <summary>
	/// Menu depth: 1 shows the logo and play button, 2 the world choice, 3 one world's level pages.
	/// Awake never sets it, so it must start at 1 for the play button to do anything.
	/// </summary>
	public int currentStep;
	/// <summary>
	/// Set by CallLevels to 1, 2 or 3 so that Back knows which world's pair of level pages to
	/// dismiss.
	/// </summary>
	int currentWorldLevel;
	
	/// <summary>
	/// These states toggle between 1 (closed) and 2 (open); the opening handlers act only at those
	/// two values, so each must start at 1 for the first press to open its panel.
	/// </summary>
	public int optionsButtonState;
	public int shareButtonState;
	public int credtsButtonState;
	public int exitGamePanelState;
	public int resetButtonState;
	/// <summary>
	/// At 1, ChangeLanguage switches the language; at any other value it only toggles the button.
	/// </summary>
	int languageButtonState = 1;
	
	/// <summary>
	/// Loaded from the TotalStarCount pref in Awake, 0 when the key is absent, and displayed
	/// through totalStarCountText.
	/// </summary>
	int totalStarCount;
	
	/// <summary>
	/// Set and cleared only by CallCreditsPanel; while true, Update advances the credits list each
	/// frame.
	/// </summary>
	bool canScroll;



									// Internal Variables //				
							//----------------------------------------//	

	// External Transform Variables

	private Transform characterMesh;
	
	/// <summary>
	/// Scene anchors that Awake moves to screen corners converted through guiCam, so whatever sits
	/// on them follows the screen resolution.
	/// </summary>
	private Transform leftCornerPoint;
	private Transform trEnPanelPoint;
	private Transform optionsPanelPoint;
	private Transform socialPanelPoint;			
	private Transform infoPanelPoint;
	private Transform totalStarCountPoint;

	// External GameObject Variables	
	
	private GameObject playButtonObj;
	
	/// <summary>
	/// Hold prefabs, not scene objects: Awake loads the locked or unlocked variant from Resources
	/// and instantiates one copy under each world panel.
	/// </summary>
	private GameObject world_1_ButtonObj;
	private GameObject world_2_ButtonObj;
	private GameObject world_3_ButtonObj;
	
	private GameObject gameCenterButton;
	private GameObject openFeintButton;

	// External Cam Variables	

	private Camera guiCam;

	// External Collider Variables	

	private Collider playButtonCollider;



	// Private UIPanel Variables 

	private UIPanel logoPanel;
	private UIPanel playButtonPanel;
	private UIPanel mainMenuCameraPanel;
	private UIPanel backButtonPanel;
	private UIPanel optionsPanel;
	private UIPanel resetGamePanel;
	private UIPanel resetGameBlackPanel;
	private UIPanel creditsPanel;
	private UIPanel infoPanel;
	private UIPanel trEnPanel;
	private UIPanel musicPanel;
	private UIPanel soundPanel;
	private UIPanel resetPanel;
	private UIPanel exitGamePanel;
	private UIPanel sharePanel;
	private UIPanel facebookPanel;
	private UIPanel twitterPanel;
	private UIPanel gc_of_Panel;
	private UIPanel fadeOutPanel;
	private UIPanel totalStarCountPanel;
	
	/// <summary>
	/// Three world panels for the world choice and two level pages per world; CallLevels brings a
	/// world's two pages in together and Back dismisses them together.
	/// </summary>
	private UIPanel world_1_Panel;
	private UIPanel world_2_Panel;
	private UIPanel world_3_Panel;
	private UIPanel world_1_First5_Panel;	
	private UIPanel world_1_Second5_Panel;	
	private UIPanel world_2_First5_Panel;	
	private UIPanel world_2_Second5_Panel;	
	private UIPanel world_3_First5_Panel;	
	private UIPanel world_3_Second5_Panel;	



	// Private UI Elements //
	
	private UIScrollList creditsScrollList;
	private SpriteText totalStarCountText;

	
	
	// Private External Manager Variables //	
		
	private UIManager uiManager;
	/// <summary>
	/// Found by object name in Awake: uiManager only has blockInput cleared, audioManagerMenu
	/// supplies and changes the mute flags, and achievementManager supplies the credits coroutine.
	/// </summary>
	private AudioManagerMenu audioManagerMenu;
	private AchievementManagerMenu achievementManager;
	


    

	//********** FUNCTIONS **********//	
          


	public void Awake() 
	{
									// Find local cameras on scene and assign to External Cam Variables //			
							//----------------------------------------//	

		guiCam = GameObject.FindGameObjectWithTag("guiCam").camera;

		
									// Find UIPanels & components on scene and assign to External UIPanel Variables //			
							//----------------------------------------//	

		mainMenuCameraPanel = (UIPanel)GameObject.Find("MainMenuCamera").GetComponent(typeof(UIPanel));
		
		// Every lookup here matches an exact object name; GameObject.Find skips inactive objects
		// and returns null for them, and the chained GetComponent then throws, aborting the rest
		// of Awake.
		optionsPanel = (UIPanel)GameObject.Find("OptionsPanel").GetComponent(typeof(UIPanel));
		resetGamePanel = (UIPanel)GameObject.Find("ResetGamePanel").GetComponent(typeof(UIPanel));
		resetGameBlackPanel = (UIPanel)GameObject.Find("ResetGameBlackPanel").GetComponent(typeof(UIPanel));
		creditsPanel = (UIPanel)GameObject.Find("CreditsPanel").GetComponent(typeof(UIPanel));
		infoPanel = (UIPanel)GameObject.Find("InfoPanel").GetComponent(typeof(UIPanel));
		musicPanel = (UIPanel)GameObject.Find("MusicPanel").GetComponent(typeof(UIPanel));
		soundPanel = (UIPanel)GameObject.Find("SoundPanel").GetComponent(typeof(UIPanel));
		resetPanel = (UIPanel)GameObject.Find("ResetPanel").GetComponent(typeof(UIPanel));
		exitGamePanel = (UIPanel)GameObject.Find("ExitGamePanel").GetComponent(typeof(UIPanel));
		trEnPanel = (UIPanel)GameObject.Find("TR_EN_Panel").GetComponent(typeof(UIPanel));
		
		sharePanel = (UIPanel)GameObject.Find("SharePanel").GetComponent(typeof(UIPanel));
		facebookPanel = (UIPanel)GameObject.Find("FacebookPanel").GetComponent(typeof(UIPanel));
		twitterPanel = (UIPanel)GameObject.Find("TwitterPanel").GetComponent(typeof(UIPanel));
		gc_of_Panel = (UIPanel)GameObject.Find("GC_OF_Panel").GetComponent(typeof(UIPanel));
		
		fadeOutPanel = (UIPanel)GameObject.Find("MenuFadeOutPanel").GetComponent(typeof(UIPanel));
		
		totalStarCountPanel = (UIPanel)GameObject.Find("Total_Star_CountPanel").GetComponent(typeof(UIPanel));
		
		world_1_Panel = (UIPanel)GameObject.Find("World_1_Panel").GetComponent(typeof(UIPanel));
		world_2_Panel = (UIPanel)GameObject.Find("World_2_Panel").GetComponent(typeof(UIPanel));	
		world_3_Panel = (UIPanel)GameObject.Find("World_3_Panel").GetComponent(typeof(UIPanel));	
		
		world_1_First5_Panel = (UIPanel)GameObject.Find("World_1_First5").GetComponent(typeof(UIPanel));	
		world_1_Second5_Panel = (UIPanel)GameObject.Find("World_1_Second5").GetComponent(typeof(UIPanel));	
		
		world_2_First5_Panel = (UIPanel)GameObject.Find("World_2_First5").GetComponent(typeof(UIPanel));	
		world_2_Second5_Panel = (UIPanel)GameObject.Find("World_2_Second5").GetComponent(typeof(UIPanel));		
		
		world_3_First5_Panel = (UIPanel)GameObject.Find("World_3_First5").GetComponent(typeof(UIPanel));	
		world_3_Second5_Panel = (UIPanel)GameObject.Find("World_3_Second5").GetComponent(typeof(UIPanel));			
		
		
		
		
		
		
									// Find Transforms on scene and assign to External Transform Variables //			
							//----------------------------------------//	
		
		leftCornerPoint = GameObject.Find("LeftCornerPoint").transform;	
		trEnPanelPoint = GameObject.Find("TR_EN_Panel_Point").transform;	
		optionsPanelPoint = GameObject.Find("OptionsPanelPoint").transform;
		socialPanelPoint = GameObject.Find("SocialPanelPoint").transform;
		infoPanelPoint = GameObject.Find("InfoPanelPoint").transform;
		totalStarCountPoint = GameObject.Find("TotalStarCountPoint").transform;
		

		
									// Find Managers on scene and assign to External Manager Variables //			
							//----------------------------------------//	
		
		// UI Manager
		uiManager = (UIManager)GameObject.Find("_UIManager_MainMenu").GetComponent(typeof(UIManager));
		
		// Audio Manager
		audioManagerMenu = (AudioManagerMenu)GameObject.Find("_AudioManager_Menu").GetComponent(typeof(AudioManagerMenu));
		
		// Achievement Manager
		achievementManager = (AchievementManagerMenu)GameObject.Find("_AchievementManager_MainMenu").GetComponent(typeof(AchievementManagerMenu));
		
		
		

									// Find UI Elements on scene and assign to External UI Elements Variables //			
							//----------------------------------------//				
		
		creditsScrollList = (UIScrollList)GameObject.Find("CreditsScrollList").GetComponent(typeof(UIScrollList));
	
	
		totalStarCountText = (SpriteText)GameObject.Find("TotalStarCountText").GetComponent(typeof(SpriteText));
	
	
	
	
		
	// Find Game Center & OpenFeint Buttons to deactivate or activate ( platform-based ) 
		
		gameCenterButton = GameObject.Find("GameCenterButton");
		openFeintButton = GameObject.Find("OpenFeintButton");
		openFeintButton.SetActive(false);
		
			
//-----------------------------------------------------------------------------------------------------------------------------------//
				
			
		
		
			
	// SCREEN to WORLD POINT Transform Implementations
		
		Vector3 playButtonScreen; 
		Vector3 logoScreen; 
		Vector3 topLeftCorner;
		Vector3 topRightCorner;
		Vector3 bottomLeftCorner;
		Vector3 bottomRightCorner;
		
		
		// Distance in front of guiCam used for every screen-to-world conversion below, so all
		// anchors lie at the same depth.
		float Zval = 25;
		
		// Screen.height is an int, so both divisions truncate: at 960 pixels high the logo goes 38
		// pixels below the top (960/25 = 38.4) and the play button 19 pixels below the centre.
		float logoZdist = Screen.height/25;		// Logo offset from the top of the screen
		float playButtonZdist = Screen.height/50;	// Play Button offset below the screen center
		
		// Only the top-left corner is inset, by 20 pixels on each axis; the other three
		// conversions use the exact screen edges.
		float XOffSet = 20;
		// Screen.width/2 truncates too: on a 640 by 960 screen this converts the pixel (320, 461)
		// at depth 25.
		playButtonScreen = guiCam.ScreenToWorldPoint(new Vector3((Screen.width/2), (Screen.height/2)-playButtonZdist, Zval));  // Screen to World Point Transform for Play Button
		logoScreen = guiCam.ScreenToWorldPoint(new Vector3((Screen.width/2), Screen.height-logoZdist, Zval));   // Screen to World Point Transform for Logo
		
		topLeftCorner = guiCam.ScreenToWorldPoint(new Vector3((XOffSet), Screen.height-XOffSet, Zval));
		topRightCorner = guiCam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Zval));   // Screen to World Point Transform 
		bottomLeftCorner = guiCam.ScreenToWorldPoint(new Vector3(0, 0, Zval));
		bottomRightCorner = guiCam.ScreenToWorldPoint(new Vector3(Screen.width, 0, Zval));
		
		
		
		
							// Screen to World Position & Instantiation Transform Implementations 
		
		optionsPanelPoint.position = bottomLeftCorner; // Position Transformation for OptionsPanel
		socialPanelPoint.position = bottomRightCorner; // Position Transformation for SocialPanel
		infoPanelPoint.position = topLeftCorner; // Position Transformation for InfoPanel
		// The star count and language anchors both take the same top-right corner point.
		totalStarCountPoint.position = topRightCorner; // Position Transformation for TotalStarCountPanel
		trEnPanelPoint.position = topRightCorner; // Position Transformation for TR_EN_Panel
		
		
		
		
		
		
	// Get Player Prefs
		
		bool world_2_State = PlayerPrefs.HasKey("Level_11Unlock");
		// A world counts as unlocked as soon as its key exists; HasKey ignores the stored value.
		bool world_3_State = PlayerPrefs.HasKey("Level_21Unlock");

		// GetInt falls back to 0 when the key is absent, as it is right after ResetGame deletes
		// every pref.
		totalStarCount =  PlayerPrefs.GetInt("TotalStarCount", 0);
		totalStarCountText.Text =  totalStarCount.ToString();

		
		
		
									// Instantiate Buttons Depending on (World_2 & World_3) unlock states //			
							//----------------------------------------//	
		
		
													// World_2 Instantiation
		
		if(world_2_State)
			world_2_ButtonObj = Resources.Load("Gui/World_2_Unlocked") as GameObject;
		else
			world_2_ButtonObj = Resources.Load("Gui/World_2_Locked") as GameObject;	
		
		
		
													// World_3 Instantiation
		
		if(world_3_State)
			world_3_ButtonObj = Resources.Load("Gui/World_3_Unlocked") as GameObject;
		else
			world_3_ButtonObj = Resources.Load("Gui/World_3_Locked") as GameObject;
		
		
		
		
													// World_1 Instantiation
		
		world_1_ButtonObj =  Resources.Load("Gui/World_1_Unlocked") as GameObject;
		
		
		
		GameObject instance = null;
		
				// Instantiate World_1 Button 
			instance = Instantiate(world_1_ButtonObj, world_1_Panel.gameObject.transform.position, Quaternion.identity) as GameObject;
			// Parenting to the world panel makes the button move with that panel's transitions.
			instance.transform.parent = world_1_Panel.gameObject.transform;		
			
			UIButton instanceButton = (UIButton)instance.GetComponent(typeof(UIButton));	
			// FindAudioSource throws when no object named ButtonClickNormal exists in the scene.
			instanceButton.soundOnClick = FindAudioSource("ButtonClickNormal");
		
		
				// Instantiate World_2 Button 
			instance = Instantiate(world_2_ButtonObj, world_2_Panel.gameObject.transform.position, Quaternion.identity) as GameObject;
			instance.transform.parent = world_2_Panel.gameObject.transform;
			
			instanceButton = (UIButton)instance.GetComponent(typeof(UIButton));

			// A locked world's button gets the error click sound instead of the normal one.
			if(world_2_State)
				instanceButton.soundOnClick = FindAudioSource("ButtonClickNormal");
			else
				instanceButton.soundOnClick = FindAudioSource("ButtonClickError");
	


				// Instantiate World_3 Button 
			instance = Instantiate(world_3_ButtonObj, world_3_Panel.gameObject.transform.position, Quaternion.identity) as GameObject;
			instance.transform.parent = world_3_Panel.gameObject.transform;
			
			instanceButton = (UIButton)instance.GetComponent(typeof(UIButton));
			
			if(world_3_State)
				instanceButton.soundOnClick = FindAudioSource("ButtonClickNormal");
			else
				instanceButton.soundOnClick = FindAudioSource("ButtonClickError");			
		
		
		
		
		

		
									// Instantiate Logo Panel //			
							//----------------------------------------//	
		
		GameObject logoPanelInstance = Instantiate(logoPanelObj, logoScreen, Quaternion.identity) as GameObject; // Instantiate Logo Panel At The Screen to World Point
		logoPanel = (UIPanel)logoPanelInstance.GetComponent(typeof(UIPanel)); // Store UIPanel component to "logoPanel" Variable 
		
		
		
		
		
		
									// Instantiate PlayButtonPanel //			
							//----------------------------------------//	
		
		GameObject playButtonInstance = Instantiate(playButtonPanelObj, playButtonScreen, Quaternion.identity) as GameObject; // Instantiate PlayButton Panel At The Screen to World Point
		playButtonPanel = (UIPanel)playButtonInstance.GetComponent(typeof(UIPanel)); // Store UIPanel component to "playButtonPanel" Variable
		// Transform.Find with a plain name checks direct children only; a prefab without
		// PlayButtonMenu there makes the GetComponent below throw.
		playButtonObj = playButtonInstance.transform.Find("PlayButtonMenu").gameObject;
		
		
		UIButton buttonComponent = (UIButton)playButtonObj.GetComponent(typeof(UIButton)); // Find and store UIButton Component on playButtonPanel to "buttonComponent"
		buttonComponent.soundOnClick = FindAudioSource("ButtonClickNormal");
		




		
									// Instantiate Left Corner Panels //			
							//----------------------------------------//	
		
		leftCornerPoint.position = topLeftCorner;
		
		// BackButtonPanel
		GameObject backButtonPanelInstance = Instantiate(backButtonPanelObj, leftCornerPoint.position, Quaternion.identity) as GameObject; // Instantiate BackButton Panel At The Left Corner Point
		// The back button copy is parented to the left corner anchor, which was just moved to the
		// top-left point.
		backButtonPanelInstance.transform.parent = leftCornerPoint; // Instance Of Prefab is the child object of Left Corner point
		backButtonPanel = (UIPanel)backButtonPanelInstance.GetComponent(typeof(UIPanel)); // Store UIPanel component to "backButtonPanel" Variable
	
		buttonComponent = (UIButton)backButtonPanelInstance.transform.Find("BackButton").GetComponent(typeof(UIButton));
		buttonComponent.soundOnClick = FindAudioSource("ButtonClickNormal");
		
		
		
									// Sound FX & Music mute button state  //			
							//----------------------------------------//	
	
		if(audioManagerMenu.muteSound)
			((UIStateToggleBtn)soundPanel.gameObject.transform.Find("SoundOnOff").GetComponent(typeof(UIStateToggleBtn))).SetToggleState(1);
		
		// Toggle state 1 is forced only when a mute flag is set; when unmuted, each button keeps
		// the state it already has.
		if(audioManagerMenu.muteMusic)
			((UIStateToggleBtn)musicPanel.gameObject.transform.Find("MusicOnOff").GetComponent(typeof(UIStateToggleBtn))).SetToggleState(1);
		
	}

	


	/// <summary>
	/// Waits one frame, then gives the options, social and info buttons their click sound.
	/// </summary>
	public IEnumerator Start() 
	{
		// Yielding once delays the lookups by a frame; by then every object active at load has run
		// its Start.
		yield return null;
		FindAudioSource();
	}

	

	public void Update () 
	{
		// Automatic scrolling pauses while any touch is on the screen.
		if(canScroll && Input.touchCount == 0)
		{
			// Advances 1/30 of the list per second, so a full pass from -0.05 to past 1.05 takes
			// about 33 seconds.
			creditsScrollList.ScrollPosition += Time.deltaTime/30;
	
			// Positions above 0.95 start the achievement manager's credits coroutine, and another
			// run starts on each frame the position stays in that range.
			if(!(creditsScrollList.ScrollPosition <= 0.95f))
				StartCoroutine(achievementManager.ReadAllCreditsInfo());
			
			// Past 1.05 the list wraps to -0.05, so the credits loop for as long as canScroll
			// stays true.
			if(!(creditsScrollList.ScrollPosition <= 1.05f))
				creditsScrollList.ScrollPosition = -0.05f;
		}
	}
	
	
	
		
	
	/// <summary>
	/// Looks up a scene object by exact name and returns its AudioSource; a missing object throws,
	/// and an object without that component gives null.
	/// </summary>
	public AudioSource FindAudioSource(string audioName)
	{	
		return (AudioSource)GameObject.Find(audioName).GetComponent(typeof(AudioSource));
	}
	
		
	
	
	
	//********** MENU DETAILS **********//		
	
	
	
	/// <summary>
	/// The play button's handler: from the first step it brings in the worlds and moves currentStep
	/// to 2.
	/// </summary>
	public void CallWorlds()
	{
		if(currentStep == 1)
		{
			currentStep++;
			
			logoPanel.StartTransition("Dismiss Back");
			playButtonPanel.StartTransition("Dismiss Back");
			
			mainMenuCameraPanel.StartTransition("Bring In Forward");
			world_1_Panel.StartTransition("Bring In Forward");
			world_2_Panel.StartTransition("Bring In Forward");
			world_3_Panel.StartTransition("Bring In Forward");
		}
	}
	
	
	/// <summary>
	/// Steps the menu back: from a world's levels to the worlds, from the worlds to the first step,
	/// and at the first step opens the exit panel (state 1) or sends it back (state 2).
	/// </summary>
	public void Back()
	{
		if(currentStep == 3)
		{
			currentStep--;
			
			// currentWorldLevel picks the pair of level pages to dismiss; with any other value
			// none are dismissed, while the star count and world panels still transition.
			if(currentWorldLevel == 1)
			{
				world_1_First5_Panel.StartTransition("Dismiss Forward");
				world_1_Second5_Panel.StartTransition("Dismiss Forward");
			}
			else if(currentWorldLevel == 2)
			{
				world_2_First5_Panel.StartTransition("Dismiss Forward");
				world_2_Second5_Panel.StartTransition("Dismiss Forward");
			}
			else if(currentWorldLevel == 3)
			{
				world_3_First5_Panel.StartTransition("Dismiss Forward");
				world_3_Second5_Panel.StartTransition("Dismiss Forward");
			}
			totalStarCountPanel.StartTransition("Dismiss Forward");
			
			mainMenuCameraPanel.StartTransition("Bring In Back");
			world_1_Panel.StartTransition("Bring In Back");
			world_2_Panel.StartTransition("Bring In Back");
			world_3_Panel.StartTransition("Bring In Back");
		}
		
		else if(currentStep == 2)
		{
			currentStep--;
			
			mainMenuCameraPanel.StartTransition("Dismiss Forward");
			world_1_Panel.StartTransition("Dismiss Forward");
			world_2_Panel.StartTransition("Dismiss Forward");
			world_3_Panel.StartTransition("Dismiss Forward");
			
			logoPanel.StartTransition("Bring In Back");
			playButtonPanel.StartTransition("Bring In Back");
		}
		
		else if(currentStep == 1)
		{
			// Opens the exit prompt in state 1 and sends it back in state 2.
			if(exitGamePanelState == 1)
			{
				exitGamePanel.StartTransition("Bring In Forward");
				exitGamePanelState++;
			}
			else if(exitGamePanelState == 2)
			{
				exitGamePanel.StartTransition("Bring In Back");
				exitGamePanelState--;
			}
		}
	}
	
	
	/// <summary>
	/// Button handlers: each passes its own world's two level pages and world number to CallLevels.
	/// </summary>
	public void World_1_Levels()
	{
		CallLevels(world_1_First5_Panel, world_1_Second5_Panel, 1);
	}
	
	public void World_2_Levels()
	{
		CallLevels(world_2_First5_Panel, world_2_Second5_Panel, 2);
	}
	
	public void World_3_Levels()
	{
		CallLevels(world_3_First5_Panel, world_3_Second5_Panel, 3);
	}	
	
	
	/// <summary>
	/// Acts only on the world choice (step 2), so a repeated press or a press on the level pages
	/// does nothing. It records the world number, swaps the world panels for the given pages plus
	/// the star count, and clears uiManager.blockInput.
	/// </summary>
	public void CallLevels(UIPanel panel1Name, UIPanel panel2Name, int currentLevel)
	{	
		if(currentStep == 2) 	//  If App in the second Step that is LevelsScreen
		{
			currentStep++;
			
			currentWorldLevel = currentLevel;
			 
			// First Dismiss Worlds Transition then Bring In WorldPanels
			mainMenuCameraPanel.StartTransition("Dismiss Back");
			world_1_Panel.StartTransition("Dismiss Back");
			world_2_Panel.StartTransition("Dismiss Back");
			world_3_Panel.StartTransition("Dismiss Back");

			panel1Name.StartTransition("Bring In Forward");
			panel2Name.StartTransition("Bring In Forward");
			totalStarCountPanel.StartTransition("Bring In Forward");
	
			uiManager.blockInput = false;	
		}
	}
		
		
	
		
		
		
//---------- Social  & Options Buttons State Function  //		
		
	public void CallOptionsPanel()
	{			
		// At 1 the panel and its music, sound and reset icons come forward and the state becomes
		// 2; at 2 they all go back and the state returns to 1.
		if(optionsButtonState == 1) 
		{
			optionsPanel.StartTransition("Bring In Forward"); 
			OptionsPanelIconForward();
			optionsButtonState++;
		}
		
		else if(optionsButtonState == 2)
		{
			optionsPanel.StartTransition("Bring In Back"); 
			OptionsPanelIconBack();
			optionsButtonState--;
		}
	}
		
	/// <summary>
	/// Only the three icon panels move here; sharePanel itself gets no transition.
	/// </summary>
	public void CallSocialPanels()
	{			
		if(shareButtonState == 1) 
		{
			SocialPanelIconForward();
			shareButtonState++;
		}
		
		else if(shareButtonState == 2)
		{
			SocialPanelIconBack();
			shareButtonState--;
		}
	}
		
		
		
		
//---------- Icon Options & Social Icons (Come to screen) transition //		
	
	public void OptionsPanelIconForward()
	{
		musicPanel.StartTransition("Bring In Forward");
		soundPanel.StartTransition("Bring In Forward");
		resetPanel.StartTransition("Bring In Forward");
	}
	
	public void OptionsPanelIconBack()
	{
		musicPanel.StartTransition("Bring In Back");
		soundPanel.StartTransition("Bring In Back");
		resetPanel.StartTransition("Bring In Back");
	}
	
	
	
	public void SocialPanelIconForward()
	{	
		facebookPanel.StartTransition("Bring In Forward");	
		twitterPanel.StartTransition("Bring In Forward");
		gc_of_Panel.StartTransition("Bring In Forward");	
	}
	
	public void SocialPanelIconBack()
	{	
		facebookPanel.StartTransition("Bring In Back");	
		twitterPanel.StartTransition("Bring In Back");
		gc_of_Panel.StartTransition("Bring In Back");	
	}
		
		
		
		
		
	
//---------- Options Menu Functions //	
	
	public void SoundFXOnOff()
	{
		// Ignored unless the options panel is open (state 2), so a hidden toggle leaves the mute
		// flag unchanged.
		if(optionsButtonState == 2)
			audioManagerMenu.MuteSoundFX();
	}
	
		
	public void MusicOnOff()
	{
		if(optionsButtonState == 2)
			audioManagerMenu.MuteMusic();
	}
	
	
	/// <summary>
	/// Parameterless overload run from Start: finds the single ButtonClickNormal AudioSource and
	/// gives it to the options, music, reset, sound, share, social and info buttons inside their
	/// panels; any missing child name throws.
	/// </summary>
	public void FindAudioSource()
	{
		AudioSource audioSource = (AudioSource)GameObject.Find("ButtonClickNormal").GetComponent(typeof(AudioSource));
		
		UIButton optionsButton = (UIButton)optionsPanel.gameObject.transform.Find("Options_Button").GetComponent(typeof(UIButton));
		UIStateToggleBtn musicButton = (UIStateToggleBtn)musicPanel.gameObject.transform.Find("MusicOnOff").GetComponent(typeof(UIStateToggleBtn));
		UIButton resetButton = (UIButton)resetPanel.gameObject.transform.Find("ResetGame").GetComponent(typeof(UIButton));
		UIStateToggleBtn soundOnOff = (UIStateToggleBtn)soundPanel.gameObject.transform.Find("SoundOnOff").GetComponent(typeof(UIStateToggleBtn));
		
		UIButton shareButton = (UIButton)sharePanel.gameObject.transform.Find("ShareButton").GetComponent(typeof(UIButton));
		UIButton twitterButton = (UIButton)twitterPanel.gameObject.transform.Find("TwitterButton").GetComponent(typeof(UIButton));
		UIButton facebookButton = (UIButton)facebookPanel.gameObject.transform.Find("FacebookButton").GetComponent(typeof(UIButton));
		
		UIButton infoButton = (UIButton)infoPanel.gameObject.transform.Find("InfoButton").GetComponent(typeof(UIButton));
		
		UIButton gameCenterButton = (UIButton)gc_of_Panel.gameObject.transform.Find("GameCenterButton").GetComponent(typeof(UIButton));

		
		optionsButton.soundOnClick = audioSource;	
		// Toggle buttons take the clip through soundToPlay, plain buttons through soundOnClick.
		musicButton.soundToPlay = audioSource;		
		resetButton.soundOnClick = audioSource;		
		soundOnOff.soundToPlay = audioSource;	
		
		shareButton.soundOnClick = audioSource;	
		twitterButton.soundOnClick = audioSource;	
		facebookButton.soundOnClick = audioSource;	
		
		infoButton.soundOnClick = audioSource;
		
		gameCenterButton.soundOnClick = audioSource;
	}
	
	
	
	/// <summary>
	/// Opens resetGamePanel and resetGameBlackPanel only from state 1; CloseResetGamePanel lowers
	/// the state without checking it, so open and close calls need to alternate.
	/// </summary>
	public void CallResetGamePanel()
	{
		if(resetButtonState == 1)
		{
			resetButtonState++;
			
			resetGamePanel.StartTransition("Bring In Forward");
			resetGameBlackPanel.StartTransition("Bring In Forward");	
		}	
	}

	
	
	public void CloseResetGamePanel()
	{
		resetGamePanel.StartTransition("Bring In Back");
		resetGameBlackPanel.StartTransition("Bring In Back");	
		
		resetButtonState--;
	}
	
	
	/// <summary>
	/// Has no yield, so its body runs in full at the call and the returned enumerator is empty. It
	/// deletes every pref, including the star count, unlock and language keys used here, posts
	/// LoadNextLevel, then starts a one-second wait before MainMenu loads.
	/// </summary>
	public IEnumerator ResetGame() 
	{	
		PlayerPrefs.DeleteAll();	
		
		NotificationCenter.DefaultCenter().PostNotification(this, "LoadNextLevel");	// Load Next Level
		
		StartCoroutine(LoadLevel("MainMenu", 1));
		
		return new object[0].GetEnumerator();
	}
	

			
	// Loading Level  
	public IEnumerator LoadLevel(string levelName, float waitTime) 
	{
		// Restores normal time first: WaitForSeconds counts scaled time, so with a scale of 0 the
		// wait would never finish.
		Time.timeScale = 1;
		
		yield return new WaitForSeconds(waitTime);

		Application.LoadLevelAsync(levelName);
	}	
	
		
	
	public void ChangeLanguage()
	{
		// The toggle's current StateName drives the switch: TR posts Language_EN and stores EN, EN
		// posts Language_TR and stores TR, and any other name changes nothing.
		UIStateToggleBtn languageButton = (UIStateToggleBtn)trEnPanel.gameObject.transform.Find("TR_EN_Button").gameObject.GetComponent(typeof(UIStateToggleBtn));
				
		if(languageButtonState == 1)
		{
			string tr_flag = "TR";
			string en_flag = "EN";
			
			if(languageButton.StateName == tr_flag)
			{
				NotificationCenter.DefaultCenter().PostNotification(this, "Language_EN");	// Load Eng. Texts	
				PlayerPrefs.SetString("Language", "EN");
			}
			else if(languageButton.StateName == en_flag)
			{
				NotificationCenter.DefaultCenter().PostNotification(this, "Language_TR");	// Load Tr. Texts	
				PlayerPrefs.SetString("Language", "TR");
			}
		}
			
		else
			languageButton.ToggleState();
	}


	
	/// <summary>
	/// Back then runs at step 1: with the exit state at 2 it starts the same Bring In Back again
	/// and drops the state to 1, so the next back press reopens the panel.
	/// </summary>
	public void CloseExitGamePanel()
	{
		exitGamePanel.StartTransition("Bring In Back");
		Back();
	}
	
	
	/// <summary>
	/// Quit waits one second of scaled time before Application.Quit, which has no effect in the
	/// editor.
	/// </summary>
	public void QuitGame()
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "QuitGame"); // Post the notification name to Quit
		StartCoroutine(Quit());
	}
	
	
	public IEnumerator Quit()
	{
		yield return new WaitForSeconds(1f);
		
		Application.Quit();
	}

	

//---------- Info Menu Functions //	
	
	public void CallCreditsPanel()
	{
		// Same 1/2 toggle as the options panel; the credits scroll only while the panel is open.
		if(credtsButtonState == 1)
		{
			creditsPanel.StartTransition("Bring In Forward");
			canScroll = true;
			credtsButtonState++;
		}
		
		else if(credtsButtonState == 2)
		{
			creditsPanel.StartTransition("Bring In Back");
			canScroll = false;
			credtsButtonState--;
		}
	}
	
	public void TwitterPage()
	{
		Application.OpenURL("https://twitter.com/example_game");		
	}
	
	public void FacebookPage()
	{
		Application.OpenURL("http://facebook.com/example_game"); 
	}
	
	
	public void ListItemInvoke()
	{
	}
	
}
