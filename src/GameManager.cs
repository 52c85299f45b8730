/*
 * Tracks one level run (spirits, collected soul shards and medallions, and per-run action
 * counters) and adds them to lifetime totals kept in PlayerPrefs. Awake registers notification
 * names that each match a method here, so deaths, checkpoints, level end, restart and menu exit
 * arrive as calls. Collectibles are banked at checkpoints and written only at level end. Action
 * counters are written and cleared by SaveActiveVariables on level end, restart, menu exit or
 * focus loss.
 */
using UnityEngine;
using System.Collections;
using System; // FOR ARRAY
using System.Collections.Generic; // FOR LIST

public class GameManager : MonoBehaviour {

	public int currentLevelIndex;
	
	public GameObject character;
	public GameObject achievementManager;

	public bool allowToStop;
	public bool allowToDoubleJump;
	public bool allowToLeanDown;
	public bool allowToHover;
	public bool allowToSlidingOnTheWall;
	public bool allowToSuperLeanDown;

	public int completeWithoutStepCount;
	private Transform spawnPoint;
	private bool endOfLevel = false;
	/// <summary>
	/// The number of spirits a run starts with. EndOfLevel also compares against it to tell whether
	/// no spirit was lost.
	/// </summary>
	private int defaultSpiritCount = 3;
	public int spiritCount;

	public int collectedSoulShard;
	public int collectedMedallion;
	
	public int totalCollectedSoulShard;
	public int totalCollectedMedallion;

	public float timeSinceLevelStart;
	public float timeSinceLevelStartRewind;

	public int totalStarCount;
	public int reachFinish;
	public int stopCount;
	public int doubleJumpCount;
	public int dontStopTillFinish;
	public int brokenObjects;
	public int activatedTriggers;

	public int hasThreeLifeCount;

	public float glideTime;
	public int hitWoodenHammerCount;

// Saved

	public int savedStopCount;
	public int savedBluestoneCount;
	public int savedMedallionCount;
	public int savedDoubleJumpCount;
	public int savedActivatedTriggers;
	public int savedBrokenObjects;
	public int savedCompleteWithoutStepCount;
	public int savedHasThreeLifeCount;
	public float savedGlideTime;
	public int savedHitWoodenHammerCount;

	public void Awake (){
		
		NotificationCenter.DefaultCenter().AddObserver(this, "CharacterIsDeath");
		NotificationCenter.DefaultCenter().AddObserver(this, "CharacterFallAndDeath");
		NotificationCenter.DefaultCenter().AddObserver(this, "ResetCharacter");
		NotificationCenter.DefaultCenter().AddObserver(this, "CheckPointReached");
		NotificationCenter.DefaultCenter().AddObserver(this, "EndOfLevel");
		NotificationCenter.DefaultCenter().AddObserver(this, "GameOver");
		NotificationCenter.DefaultCenter().AddObserver(this, "RestartLevel");
		NotificationCenter.DefaultCenter().AddObserver(this, "LoadMainMenu");
		
		spiritCount = defaultSpiritCount;
		// This must run before the two InstantiateGO calls, which spawn the character and the
		// achievement manager at this point's position.
		spawnPoint = GameObject.FindGameObjectWithTag("spawnPoint").transform;
		InstantiateGO(character);
		InstantiateGO(achievementManager);
		
		totalStarCount = PlayerPrefs.GetInt("TotalStarCount", 0);
		
		savedStopCount = PlayerPrefs.GetInt("StopCount", 0);
		savedBluestoneCount = PlayerPrefs.GetInt("TotalBluestoneCount", 0);
		savedMedallionCount = PlayerPrefs.GetInt("TotalMedallionCount", 0);
		savedDoubleJumpCount = PlayerPrefs.GetInt("DoubleJumpCount", 0);
		savedActivatedTriggers = PlayerPrefs.GetInt("ActivatedPlatformsCount", 0);
		savedBrokenObjects = PlayerPrefs.GetInt("BrokenStoneBlocksCount", 0);
		savedCompleteWithoutStepCount = PlayerPrefs.GetInt("ReachWithoutStepCount", 0);
		savedHasThreeLifeCount = PlayerPrefs.GetInt("HasThreeLifeCount", 0);
		// Glide time is stored as a whole number: the float total is cast to int when written, so
		// 7.7 seconds is saved as 7.
		savedGlideTime = PlayerPrefs.GetInt("GlideTime", 0);
		savedHitWoodenHammerCount = PlayerPrefs.GetInt("HitWoodenHammerCount", 0);

	}

	public void Start (){
		
		collectedSoulShard = 0;
		collectedMedallion = 0;
		
		totalCollectedSoulShard = 0;
		totalCollectedMedallion = 0;
		
		reachFinish = 0;
		stopCount = 0;
		dontStopTillFinish = 0;
		brokenObjects = 0;
		activatedTriggers = 0;

	}

	public void InstantiateGO (GameObject instantiatedCharacter){

		Instantiate(instantiatedCharacter,spawnPoint.position, Quaternion.identity);

	}

	public void CharacterIsDeath(){
		
		// Losing a spirit also drops the shards and medallions picked up since the last
		// checkpoint, while banked totals stay. Starting from 3 spirits, the third death reaches 0
		// and posts GameOver.
		spiritCount--;
		collectedSoulShard = 0;
		collectedMedallion = 0;
		
		if(spiritCount == 0) NotificationCenter.DefaultCenter().PostNotification(this, "GameOver");
		
	}

	public void CharacterFallAndDeath(){
		CharacterIsDeath();
	}

	public void ResetCharacter(){
		// Refills spirits only after they ran out, so a respawn after an ordinary death keeps the
		// reduced count.
		if(spiritCount == 0) spiritCount = defaultSpiritCount;
	}

	public void CheckPointReached(){
		// Banks the pickups made since the last checkpoint, so a later death, which clears only
		// the collected counters, cannot lose them.
		totalCollectedSoulShard += collectedSoulShard;
		totalCollectedMedallion += collectedMedallion;
		
		collectedSoulShard = 0;
		collectedMedallion = 0;
	}

	public void GameOver(){

		// Clears banked and unbanked collectibles alike, so nothing from the failed run reaches
		// the saved totals.
		totalCollectedSoulShard = 0;
		totalCollectedMedallion = 0;
		
		collectedSoulShard = 0;
		collectedMedallion = 0;
	}

	public void AddCount(){
		collectedSoulShard++;
	}

	public void AddMedallionCount(){
		collectedMedallion++;
	}
	
	public void EndOfLevel(){
		// This is true only when no spirit was lost this run, that is, when spiritCount is still
		// 3.
		if(spiritCount == defaultSpiritCount) hasThreeLifeCount++;

		// Stops RestartLevel and LoadMainMenu from saving the active counters a second time.
		endOfLevel = true;
		
		totalCollectedSoulShard += collectedSoulShard;
		totalCollectedMedallion += collectedMedallion;
		
		reachFinish = 1;

		collectedSoulShard = 0;
		collectedMedallion = 0;

		// stopCount is read here before SaveActiveVariables clears it.
		if(stopCount == 0) dontStopTillFinish = 1;

		// Action counters go through the coroutine, while collectibles and the no-death count are
		// written at once by SavePassiveVariables.
		StartCoroutine (SaveActiveVariables());
		SavePassiveVariables();
	}

	public void RestartLevel(){
		// Skipped once the level has ended, because EndOfLevel already added this run's active
		// stats.
		if(!endOfLevel) StartCoroutine (SaveActiveVariables());
	}

	public void LoadMainMenu(){
		if(!endOfLevel)	StartCoroutine (SaveActiveVariables());
	} 

	/// <summary>
	/// Adds the current run's counters to the saved totals, then clears the run counters, so a
	/// further call adds only what was counted since.
	/// </summary>
	public IEnumerator SaveActiveVariables(){

		// Defers the additions by one frame, so StartCoroutine returns before any counter is
		// changed.
		yield return null;

		savedStopCount += stopCount;
		savedDoubleJumpCount += doubleJumpCount;
		savedActivatedTriggers += activatedTriggers;
		savedBrokenObjects += brokenObjects;
		savedCompleteWithoutStepCount += completeWithoutStepCount;
		savedGlideTime += glideTime;
		savedHitWoodenHammerCount += hitWoodenHammerCount;
		
		PlayerPrefs.SetInt("StopCount", savedStopCount);
		PlayerPrefs.SetInt("DoubleJumpCount", savedDoubleJumpCount);
		PlayerPrefs.SetInt("ActivatedPlatformsCount", savedActivatedTriggers);
		PlayerPrefs.SetInt("BrokenStoneBlocksCount", savedBrokenObjects);
		PlayerPrefs.SetInt("ReachWithoutStepCount", savedCompleteWithoutStepCount);
		PlayerPrefs.SetInt("GlideTime", (int)savedGlideTime);
		PlayerPrefs.SetInt("HitWoodenHammerCount", savedHitWoodenHammerCount);
		ResetActiveVariables();

		yield return null;
	}

	public void SavePassiveVariables(){
		// In this class only EndOfLevel calls this, so collectibles from unfinished runs never
		// reach the saved totals.
		savedBluestoneCount += totalCollectedSoulShard;
		savedMedallionCount += totalCollectedMedallion;
		savedHasThreeLifeCount += hasThreeLifeCount;
		
		PlayerPrefs.SetInt("TotalBluestoneCount", savedBluestoneCount);
		PlayerPrefs.SetInt("TotalMedallionCount", savedMedallionCount);
		PlayerPrefs.SetInt("HasThreeLifeCount", savedHasThreeLifeCount);
	}

	public void ResetActiveVariables(){
		stopCount = 0;
		doubleJumpCount = 0;
		activatedTriggers = 0;
		brokenObjects = 0;
		completeWithoutStepCount = 0;
		glideTime = 0;
		hitWoodenHammerCount = 0;
	}

	public void OnApplicationFocus(bool focus){
		// Saves the action counters when the app loses focus, so they persist even if the level is
		// never finished or left through the menu.
		if(!focus) StartCoroutine (SaveActiveVariables());
	} 
}
