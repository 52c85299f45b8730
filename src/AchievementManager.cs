/*
 * Tracks the player's progress toward numbered achievements, keeps it in PlayerPrefs and reports
 * it to Game Center through Prime31. Awake loads which achievements are already unlocked, then
 * polls the GameManager's counters once a second through CheckGameManager. EndOfLevel stops that
 * polling and checks the level, star and collectible achievements. Every report goes through
 * PostAchievement, which saves a percentage, marks the achievement for a later resend when the
 * player isn't signed in, and writes the unlock key once the target is reached. CheckAndPost sends
 * partial counter progress when a level ends, restarts or is left, and when the app pauses.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class AchievementManager : MonoBehaviour {
	private GameManager gameManager;
	/// <summary>
	/// Every PlayerPrefs key here starts with this prefix followed by a two-digit ID, such as
	/// Achievement_08. AchievementManagerMenu reads the same keys.
	/// </summary>
	private string achievementNamePrefix = "Achievement_" ; 
	/// <summary>
	/// These are the unlocked flags for each achievement. Awake sets them from PlayerPrefs, and
	/// they turn true when a check succeeds, so the guarded branches below don't post the same
	/// achievement again.
	/// </summary>
	private bool completeWorld_1 ; 
	private bool completeWorld_2 ; 
	private bool completeWorld_3 ; 
	private bool unlockABonusLevel ; 
	private bool get_3_StarsInLevel_10 ; 
	private bool get_3_StarsInLevel_20 ; 
	private bool get_3_StarsInLevel_30 ; 
	private bool halt_300_Times ; 
	private bool collect_500_Bluestones ; 
	private bool collect_1000_Bluestones ; 
	private bool collect_2000_Bluestones ; 
	private bool collect_30_Medallion ; 
	private bool collect_60_Medallion ; 
	private bool collect_90_Medallion ; 
	private bool doubleJump_250_Times ; 
	private bool break_30_StoneBlocks ; 
	private bool activate_25_Platforms ; 
	private bool completeWithoutStepRedLine ; 
	private bool complete_25_LevelWithoutDying ; 
	private bool glide_45_seconds ; 
	private bool hit_10_TimesToWoodenHammer ; 
	/// <summary>
	/// These are the targetValue arguments given to PostAchievement for the counter achievements.
	/// The entries set to 1 belong to achievements posted through the one-argument overload, which
	/// passes 1 of 1 on its own.
	/// </summary>
	private int completeWorld_1_Threshold = 1 ; 
	private int completeWorld_2_Threshold = 1 ; 
	private int completeWorld_3_Threshold = 1 ; 
	private int unlockABonusLevel_Threshold = 1 ; 
	private int get_3_StarsInLevel_10_Threshold = 1 ; 
	private int get_3_StarsInLevel_20_Threshold = 1 ; 
	private int get_3_StarsInLevel_30_Threshold = 1 ; 
	private int halt_300_Times_Threshold = 300 ; 
	private int collect_500_Bluestones_Threshold = 500 ; 
	private int collect_1000_Bluestones_Threshold = 1000 ; 
	private int collect_2000_Bluestones_Threshold = 2000 ; 
	private int collect_30_Medallion_Threshold = 30 ; 
	private int collect_60_Medallion_Threshold = 60 ; 
	private int collect_90_Medallion_Threshold = 90 ; 
	private int doubleJump_250_Times_Threshold = 500 ; 
	private int break_30_StoneBlocks_Threshold = 30 ; 
	private int activate_25_Platforms_Threshold = 25 ; 
	private int completeWithoutStepRedLine_Threshold = 15 ; 
	private int complete_25_LevelWithoutDying_Threshold = 25 ; 
	private int glide_45_seconds_Threshold = 45 ; 
	private int hit_10_TimesToWoodenHammer_Threshold = 10 ; 
	public virtual void Awake () {
		// The notification names are the same as the method names EndOfLevel, RestartLevel,
		// LoadMainMenu and LoadNextLevel below.
		NotificationCenter.DefaultCenter().AddObserver(this, "EndOfLevel");
		NotificationCenter.DefaultCenter().AddObserver(this, "RestartLevel");
		NotificationCenter.DefaultCenter().AddObserver(this, "LoadMainMenu");
		NotificationCenter.DefaultCenter().AddObserver(this, "LoadNextLevel");
		// An object tagged gameManager with a GameManager component must exist when Awake runs,
		// because every counter read below comes from it.
		gameManager = (GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));
		// Achievements unlocked in earlier sessions start with their flag already true, so the
		// checks below skip them.
		completeWorld_1 = CheckAchievement(1);
		completeWorld_2 = CheckAchievement(2);
		completeWorld_3 = CheckAchievement(3);
		unlockABonusLevel = CheckAchievement(4);
		get_3_StarsInLevel_10 = CheckAchievement(5);
		get_3_StarsInLevel_20 = CheckAchievement(6);
		get_3_StarsInLevel_30 = CheckAchievement(7);
		halt_300_Times = CheckAchievement(8);
		collect_500_Bluestones = CheckAchievement(9);
		collect_1000_Bluestones = CheckAchievement(10);
		collect_2000_Bluestones = CheckAchievement(11);
		collect_30_Medallion = CheckAchievement(12);
		collect_60_Medallion = CheckAchievement(13);
		collect_90_Medallion = CheckAchievement(14);
		doubleJump_250_Times = CheckAchievement(15);
		activate_25_Platforms = CheckAchievement(16);
		break_30_StoneBlocks = CheckAchievement(17);
		completeWithoutStepRedLine = CheckAchievement(18);
		complete_25_LevelWithoutDying = CheckAchievement(19);
		glide_45_seconds = CheckAchievement(20);
		hit_10_TimesToWoodenHammer = CheckAchievement(21);
		// Polling starts 0.1 s after Awake and repeats every second. EndOfLevel and the three
		// navigation handlers cancel it.
		InvokeRepeating("CheckGameManager",0.1f, 1);
	}
	public virtual bool CheckAchievement(int achievementID ) {
		// IDs below 10 get a leading zero, so 8 gives Achievement_08 and 21 gives Achievement_21.
		// Only the existence of the key counts as unlocked; its value is ignored.
		string paddedID = (achievementID >= 10)? achievementID.ToString() : ("0" + achievementID.ToString());
		string achievementName = achievementNamePrefix + paddedID;

        return PlayerPrefs.HasKey(achievementName);
	}
	/// <summary>
	/// Each total adds the in-level counter to the saved count from earlier play. For example, 40
	/// stops this level plus 265 saved gives 305, which meets the 300 threshold.
	/// </summary>
	public virtual void CheckGameManager() {
		int currentStopCount = gameManager.stopCount + gameManager.savedStopCount;
		int currentDoubleJumpCount = gameManager.doubleJumpCount + gameManager.savedDoubleJumpCount;
		int currentActivatedTriggers = gameManager.savedActivatedTriggers + gameManager.activatedTriggers;
		int currentBrokenObjects = gameManager.brokenObjects + gameManager.savedBrokenObjects;
		float currentGlideTime = gameManager.glideTime + gameManager.savedGlideTime;
		int currentHitWoodenHammerCount = gameManager.hitWoodenHammerCount + gameManager.savedHitWoodenHammerCount;
		// The flag is set before posting, so only the first poll that reaches the threshold posts.
		// Later polls skip the branch.
		if(!halt_300_Times && currentStopCount >= halt_300_Times_Threshold) {
			halt_300_Times = true;
			PostAchievement(8, currentStopCount, halt_300_Times_Threshold);
		}
		if(!doubleJump_250_Times && currentDoubleJumpCount >= doubleJump_250_Times_Threshold) {
			doubleJump_250_Times = true;
			PostAchievement(15, currentDoubleJumpCount, doubleJump_250_Times_Threshold);
		}
		if(!activate_25_Platforms && currentActivatedTriggers >= activate_25_Platforms_Threshold ) {
			activate_25_Platforms = true;
			PostAchievement(16, currentActivatedTriggers, activate_25_Platforms_Threshold);		
		}
		if(!break_30_StoneBlocks && currentBrokenObjects >= break_30_StoneBlocks_Threshold ) {
			break_30_StoneBlocks = true;
			PostAchievement(17, currentBrokenObjects, break_30_StoneBlocks_Threshold);		
		}
		// The glide time is compared as a float but sent as whole seconds, so 45.8 s is reported
		// as 45.
		if(!glide_45_seconds && currentGlideTime >= glide_45_seconds_Threshold ) {
			glide_45_seconds = true;
			PostAchievement(20, (int)currentGlideTime, glide_45_seconds_Threshold);		
		}
		if(!hit_10_TimesToWoodenHammer && currentHitWoodenHammerCount >= hit_10_TimesToWoodenHammer_Threshold ) {
			hit_10_TimesToWoodenHammer = true;
			PostAchievement(21, currentHitWoodenHammerCount, hit_10_TimesToWoodenHammer_Threshold);		
		}
	}

	/// <summary>
	/// This first stops the per-second polling and waits half a second. It then has CheckAndPost
	/// send partial counter progress before the one-off checks that follow.
	/// </summary>
	public virtual IEnumerator EndOfLevel () {
		CancelInvoke("CheckGameManager");
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(CheckAndPost());
		yield return null;
		// World
		if(!completeWorld_1 && gameManager.currentLevelIndex == 9) {
			completeWorld_1 = true;
			PostAchievement(1);
		} else if (!completeWorld_2 && gameManager.currentLevelIndex == 19) {
			completeWorld_2 = true;
			PostAchievement(2);
		} else if (!completeWorld_3 && gameManager.currentLevelIndex == 29) {
			completeWorld_3 = true;
			PostAchievement(3);
		}
		yield return null;
		// BonusLevel
		int totalStarCount = PlayerPrefs.GetInt("TotalStarCount", 0);
		if (!unlockABonusLevel && totalStarCount >= 25) {
			unlockABonusLevel = true;
			PostAchievement(4);
		}
		// The collectible achievements use only the saved totals, not the in-level counters.
		int blueStoneCount = gameManager.savedBluestoneCount;
		int medallionCount = gameManager.savedMedallionCount;
		int stepCount = gameManager.savedCompleteWithoutStepCount;
		int lifeCount = gameManager.savedHasThreeLifeCount;
		yield return new WaitForSeconds(0.5f);
		// PostAchievement runs at every level end until the achievement is reached, so the partial
		// percentage is saved and reported each time. Its return value sets the flag only at the
		// threshold. For example, 700 bluestones report 100% for ID 9, 70% for ID 10 and 35% for
		// ID 11.
		if (!collect_500_Bluestones && PostAchievement(9, blueStoneCount , collect_500_Bluestones_Threshold)) {
			collect_500_Bluestones = true;		
		}
		yield return null;
		if (!collect_1000_Bluestones && PostAchievement(10, blueStoneCount, collect_1000_Bluestones_Threshold)) {
			collect_1000_Bluestones = true;
		}
		yield return null;
		if (!collect_2000_Bluestones && PostAchievement(11, blueStoneCount, collect_2000_Bluestones_Threshold)) {
			collect_2000_Bluestones = true;		
		}
		yield return null;
		if (!collect_30_Medallion && PostAchievement(12, medallionCount, collect_30_Medallion_Threshold)) {
			collect_30_Medallion = true;		
		}
		yield return null;
		if (!collect_60_Medallion && PostAchievement(13, medallionCount, collect_60_Medallion_Threshold)) {
			collect_60_Medallion = true;		
		}
		yield return null;
		if (!collect_90_Medallion && PostAchievement(14, medallionCount, collect_90_Medallion_Threshold)) {
			collect_90_Medallion = true;		
		}
		yield return null;
		if (!completeWithoutStepRedLine && PostAchievement(18, stepCount, completeWithoutStepRedLine_Threshold)) {
			completeWithoutStepRedLine = true;		
		}
		yield return null;
		if (!complete_25_LevelWithoutDying && PostAchievement(19, lifeCount, complete_25_LevelWithoutDying_Threshold)) {
			complete_25_LevelWithoutDying = true;		
		}	
		yield return new WaitForSeconds(0.2f);
		// Star achievements look at currentLevelIndex 10, 20 and 30 and need all three star keys
		// for that level. As with worlds, at most one is posted.
		if(!get_3_StarsInLevel_10 && gameManager.currentLevelIndex == 10 && CheckStarSave(10)) {
			get_3_StarsInLevel_10 = true;
			PostAchievement(5);
		} else if(!get_3_StarsInLevel_20 && gameManager.currentLevelIndex == 20 && CheckStarSave(20)) {
			get_3_StarsInLevel_20 = true;
			PostAchievement(6);
		} else if(!get_3_StarsInLevel_30 && gameManager.currentLevelIndex == 30 && CheckStarSave(30)) {
			get_3_StarsInLevel_30 = true;
			PostAchievement(7);
		}
	}
	/// <summary>
	/// Posts an all-or-nothing achievement as 1 of 1, which saves 100% and writes the unlock key.
	/// </summary>
	public virtual void PostAchievement(int achievementID ) {
		PostAchievement(achievementID , 1, 1);
	}
	public virtual bool PostAchievement(int achievementID , int currentValue , int targetValue ) {
		// Clamping keeps the percentage at 100 when the count goes past the target.
		currentValue = Mathf.Min(currentValue, targetValue);
		bool achievementAchieved;
		// The integer division truncates before FloorToInt runs, so 150 of 300 gives 50 and 299 of
		// 300 gives 99. targetValue must not be zero.
		int achievementPercentage = Mathf.FloorToInt(100 * currentValue / targetValue);
		string paddedID = (achievementID >= 10)? achievementID.ToString() : ("0" + achievementID.ToString());
        string achievementName = achievementNamePrefix + paddedID;
		string hasNotSendedName = (achievementName + "_HasNotSended");
		string percentageName = (achievementName + "_Percentage");
		// The percentage is always saved locally, which lets AchievementManagerMenu resend it
		// later.
		PlayerPrefs.SetInt(percentageName, achievementPercentage);
		// If the player is signed in, the progress goes to Game Center under the padded ID. If
		// not, the HasNotSended key marks this ID so AchievementManagerMenu resends it later.
		if (Prime31.GameCenterBinding.isPlayerAuthenticated()) {
        	Prime31.GameCenterBinding.reportAchievement(paddedID, achievementPercentage);
        } else {
        	PlayerPrefs.SetInt(hasNotSendedName, 1);
        }
        // The unlock key is written only when the target is reached, and that same test decides
        // the return value.
        if(currentValue >= targetValue) {
	        PlayerPrefs.SetInt(achievementName, 1);
	        achievementAchieved = true;
	    } else {
        	achievementAchieved = false;
        }
        return achievementAchieved;
	}
	/// <summary>
	/// This is not an iterator, so its body runs as soon as it is called and StartCoroutine only
	/// receives an empty enumerator. It posts only achievements that are still locked and only when
	/// the in-level counter added something, meaning the total is above the saved count. It sets no
	/// flags.
	/// </summary>
	public virtual IEnumerator CheckAndPost () {
		if(!halt_300_Times) {
			int currentStopCount = gameManager.stopCount + gameManager.savedStopCount;
			if( currentStopCount > gameManager.savedStopCount ) {
				PostAchievement(8, currentStopCount, halt_300_Times_Threshold);
			}
		}
		if(!doubleJump_250_Times) {
			int currentDoubleJumpCount = gameManager.doubleJumpCount + gameManager.savedDoubleJumpCount;
			if( currentDoubleJumpCount > gameManager.savedDoubleJumpCount ) {
				PostAchievement(15, currentDoubleJumpCount, doubleJump_250_Times_Threshold);
			}
		}
		if(!activate_25_Platforms) {
			int currentActivatedTriggers = gameManager.savedActivatedTriggers + gameManager.activatedTriggers;
			if( currentActivatedTriggers > gameManager.savedActivatedTriggers ) {
				PostAchievement(16, currentActivatedTriggers, activate_25_Platforms_Threshold);
			}
		}
		if(!break_30_StoneBlocks) {
			int currentBrokenObjects = gameManager.brokenObjects + gameManager.savedBrokenObjects;
			if( currentBrokenObjects > gameManager.savedBrokenObjects ) {
				PostAchievement(17, currentBrokenObjects, break_30_StoneBlocks_Threshold);
			}
		}
		if(!glide_45_seconds) {
			float currentGlideTime = gameManager.glideTime + gameManager.savedGlideTime;
			if( currentGlideTime > gameManager.savedGlideTime ) {
				PostAchievement(20, (int)currentGlideTime, glide_45_seconds_Threshold);
			}
		}
		if(!hit_10_TimesToWoodenHammer) {
			int currentHitWoodenHammerCount = gameManager.hitWoodenHammerCount + gameManager.savedHitWoodenHammerCount;
			if( currentHitWoodenHammerCount > gameManager.savedHitWoodenHammerCount ) {
				PostAchievement(21, currentHitWoodenHammerCount, hit_10_TimesToWoodenHammer_Threshold);	
			}
		}		
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	/// <summary>
	/// Returns true only when the Level_N_Star_1, _Star_2 and _Star_3 keys all exist. Their values
	/// are ignored.
	/// </summary>
	public virtual bool CheckStarSave(int levelNumber ) {
		string levelName = ("Level_" + levelNumber.ToString());
		bool hasStar1 = PlayerPrefs.HasKey(levelName + "_Star_1");
		bool hasStar2 = PlayerPrefs.HasKey(levelName + "_Star_2");
		bool hasStar3 = PlayerPrefs.HasKey(levelName + "_Star_3");
		return hasStar1 && hasStar2 && hasStar3;
	}
	/// <summary>
	/// Sends progress only when the app is paused; resuming does nothing.
	/// </summary>
	public virtual void OnApplicationPause (bool pause ) {
		if(pause) StartCoroutine(CheckAndPost());
	}
	/// <summary>
	/// Each navigation handler sends progress and then stops the polling.
	/// </summary>
	public virtual void RestartLevel () {
		StartCoroutine(CheckAndPost());
		CancelInvoke("CheckGameManager");
	}
	public virtual void LoadMainMenu () {
		StartCoroutine(CheckAndPost());
		CancelInvoke("CheckGameManager");
	}
	public virtual void LoadNextLevel () {
		StartCoroutine(CheckAndPost());
		CancelInvoke("CheckGameManager");
	}
	public virtual void Main () {
	}
}
