/*
 * Drives the Level scene through the Play helpers and checks the results. Each test builds a fresh
 * world, drives it with command strings or by writing fields on GameManager, AudioManager or
 * AchievementManager, then reads saved values through Play.Pref and events from the engine's text
 * log. Play.Pref yields null for a missing key, so Assert.Null means that key has not been written
 * yet. Achievement checks match log lines of the form "Game Center: achievement NN reported at
 * P%", and Play.Count tells a single report from a repeated one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Looks the manager up by object name on every call, so after a later "load Level" in the same
	/// test it returns the new instance.
	/// </summary>
	static GameManager Game() { return Play.Find<GameManager>("GameManager"); }

	[Fact]
	public void LevelStartSpawnsAtTheSpawnPointAndLoadsCounters()
	{
		Engine.Reset();
		// The prefs are written after the reset but before the scene loads, so GameManager finds
		// them at level start; Play.Level loads at once and leaves no room for this.
		PlayerPrefs.SetInt("StopCount", 7);
		PlayerPrefs.SetInt("TotalBluestoneCount", 120);
		PlayerPrefs.SetInt("GlideTime", 12);
		Scenes.Register();
		Engine.Load("Level");
		// Both clones are expected at (-4, 1, 0); comparing component arrays checks all three axes
		// in one assertion.
		foreach(string spawned in new[] { "Character(Clone)", "AchievementManager(Clone)" })
		{
			Vector3 position = GameObject.Find(spawned).transform.position;
			Assert.Equal(new[] { -4f, 1f, 0f }, new[] { position.x, position.y, position.z });
		}
		Assert.Equal(7, Game().savedStopCount);
		Assert.Equal(120, Game().savedBluestoneCount);
		Assert.Equal(12f, Game().savedGlideTime);
		// Lives start at 3 whatever the prefs hold; the next test counts them down from here.
		Assert.Equal(3, Game().spiritCount);
	}

	[Fact]
	public void LivesPickupsAndCheckpoints()
	{
		Play.Level();
		// Two shards, one medallion, then a checkpoint: afterwards the totals read 2 and 1 while
		// the shard count since the checkpoint reads 0.
		Play.Do("send GameManager AddCount", "send GameManager AddCount", "send GameManager AddMedallionCount", "post CheckPointReached");
		Assert.Equal(2, Game().totalCollectedSoulShard);
		Assert.Equal(1, Game().totalCollectedMedallion);
		Assert.Equal(0, Game().collectedSoulShard);
		// A shard picked up after the checkpoint is lost on death: the current count goes back to
		// 0, the total stays 2 and lives drop from 3 to 2.
		Play.Do("send GameManager AddCount", "post CharacterIsDeath");
		Assert.Equal(0, Game().collectedSoulShard);
		Assert.Equal(2, Game().totalCollectedSoulShard);
		Assert.Equal(2, Game().spiritCount);
		// A fall death followed by ResetCharacter costs one more life, 2 to 1, without ending the
		// game.
		Play.Do("post CharacterFallAndDeath", "post ResetCharacter");
		Assert.Equal(1, Game().spiritCount);
		Assert.DoesNotContain("notification GameOver", Engine.Log);
		// Dying on the last life posts GameOver and zeroes both totals; the next ResetCharacter
		// restores 3 lives.
		Play.Do("post CharacterIsDeath");
		Assert.Contains("notification GameOver", Engine.Log);
		Assert.Equal(0, Game().totalCollectedSoulShard);
		Assert.Equal(0, Game().totalCollectedMedallion);
		Play.Do("post ResetCharacter");
		Assert.Equal(3, Game().spiritCount);
	}

	[Fact]
	public void EndOfLevelSavesTotalsThenCountersAFrameLater()
	{
		Play.Level();
		Game().stopCount = 4;
		Game().glideTime = 2.5f;
		Play.Do("send GameManager AddCount");
		// Posted directly rather than through Play.Do, so the checks that follow see only that
		// call's effect: the totals and HasThreeLifeCount are saved at once, while StopCount is
		// still absent.
		NotificationCenter.DefaultCenter().PostNotification(null, "EndOfLevel");
		Assert.Equal(1, Play.Pref("TotalBluestoneCount"));
		Assert.Equal(1, Play.Pref("HasThreeLifeCount"));
		Assert.Null(Play.Pref("StopCount"));
		// One engine step later the counters follow; glideTime 2.5 comes back as the integer pref
		// 2.
		Engine.Step();
		Assert.Equal(4, Play.Pref("StopCount"));
		Assert.Equal(2, Play.Pref("GlideTime"));
		Play.Do("post RestartLevel", "post LoadMainMenu");
		Assert.Equal(4, Play.Pref("StopCount"));
	}

	[Fact]
	public void RestartMainMenuAndLosingFocusSaveWhileTheLevelRuns()
	{
		Play.Level();
		Game().stopCount = 4;
		// RestartLevel and LoadMainMenu each write StopCount while the level is running.
		Play.Do("post RestartLevel");
		Assert.Equal(4, Play.Pref("StopCount"));
		Play.Do("post LoadMainMenu");
		Assert.Equal(4, Play.Pref("StopCount"));
		Game().stopCount++;
		// Losing focus saves StopCount (5) but leaves TotalBluestoneCount unwritten.
		Play.Do("pause");
		Assert.Equal(5, Play.Pref("StopCount"));
		Assert.Null(Play.Pref("TotalBluestoneCount"));
		Game().stopCount++;
		Play.Do("pause", "post EndOfLevel");
		Assert.Equal(6, Play.Pref("StopCount"));
	}

	[Fact]
	public void CountersArePolledAndReportedOncePastTheirThreshold()
	{
		// Reaching Level through the menu, unlike Play.Level, leaves Game Center signed in, so
		// reports reach the log.
		Play.Menu();
		Play.Do("load Level");
		// Just under the thresholds: 299 stops, and 250 double jumps on the saved field alone,
		// report nothing within 1.2 s.
		Game().stopCount = 299;
		Game().savedDoubleJumpCount = 250;
		Play.Do("wait 1.2");
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Game Center: achievement"));
		// At 300 stops achievement 08 is reported, and 250 set on both double-jump fields reports
		// 15.
		Game().stopCount = 300;
		Game().doubleJumpCount = 250;
		Play.Do("wait 1");
		Assert.Contains("Game Center: achievement 08 reported at 100%", Engine.Log);
		Assert.Contains("Game Center: achievement 15 reported at 100%", Engine.Log);
		Assert.Equal(1, Play.Pref("Achievement_08"));
		// After two more seconds and a restart, 08 has still been reported only once.
		Play.Do("wait 2", "post RestartLevel");
		Assert.Equal(1, Play.Count("Game Center: achievement 08 reported at 100%"));
	}

	[Fact]
	public void PartialProgressIsFlooredClampedAndQueuedWhenSignedOut()
	{
		Play.Level();
		AchievementManager achievements = Play.Find<AchievementManager>("AchievementManager(Clone)");
		// 137 of 300 is 45.67%, stored as 45. The call returns false because the goal is not
		// reached, and with Game Center signed out the report is queued under HasNotSended.
		Assert.False(achievements.PostAchievement(8, 137, 300));
		Assert.Equal(45, Play.Pref("Achievement_08_Percentage"));
		Assert.Equal(1, Play.Pref("Achievement_08_HasNotSended"));
		Assert.Null(Play.Pref("Achievement_08"));
		// 700 of 500 is 140%, clamped to 100. The call returns true and Achievement_09 is marked
		// done, but nothing is logged while signed out.
		Assert.True(achievements.PostAchievement(9, 700, 500));
		Assert.Equal(100, Play.Pref("Achievement_09_Percentage"));
		Assert.Equal(1, Play.Pref("Achievement_09"));
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Game Center: achievement"));
	}

	[Fact]
	public void EndOfLevelPostsWorldBonusCollectionAndThreeStarAchievements()
	{
		Play.Menu();
		PlayerPrefs.SetInt("TotalStarCount", 25);
		PlayerPrefs.SetInt("TotalBluestoneCount", 499);
		Play.Do("load Level");
		Game().currentLevelIndex = 9;
		// One shard takes the bluestone total from 499 to 500. With 25 stars at level index 9, the
		// end of the level fully reports 01, 04 and 09, reports 10 at 50% and 19 at 4%, and sends
		// neither 02 nor 05.
		Play.Do("send GameManager AddCount", "post EndOfLevel", "wait 2");
		Assert.Contains("Game Center: achievement 01 reported at 100%", Engine.Log);
		Assert.Contains("Game Center: achievement 04 reported at 100%", Engine.Log);
		Assert.Contains("Game Center: achievement 09 reported at 100%", Engine.Log);
		Assert.Contains("Game Center: achievement 10 reported at 50%", Engine.Log);
		Assert.Contains("Game Center: achievement 19 reported at 4%", Engine.Log);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Game Center: achievement 02"));
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Game Center: achievement 05"));
		// Only a completed achievement gets its Achievement_NN flag: 09 has one, 10 at 50% does
		// not.
		Assert.Equal(1, Play.Pref("Achievement_09"));
		Assert.Null(Play.Pref("Achievement_10"));

		// All three star keys for level 10, with currentLevelIndex 10, report 05; 01 and 09,
		// already done, are not sent again.
		foreach(int star in new[] { 1, 2, 3 }) PlayerPrefs.SetInt("Level_10_Star_" + star, 1);
		Play.Do("load Level");
		Game().currentLevelIndex = 10;
		Play.Do("post EndOfLevel", "wait 2");
		Assert.Contains("Game Center: achievement 05 reported at 100%", Engine.Log);
		Assert.Equal(1, Play.Count("Game Center: achievement 01 reported at 100%"));
		Assert.Equal(1, Play.Count("Game Center: achievement 09 reported at 100%"));
	}

	[Fact]
	public void ThreeStarsNeedAllThreeStarKeys()
	{
		Play.Menu();
		// Stars 1 and 3 without star 2 are not enough for achievement 06.
		PlayerPrefs.SetInt("Level_20_Star_1", 1);
		PlayerPrefs.SetInt("Level_20_Star_3", 1);
		Play.Do("load Level");
		Game().currentLevelIndex = 20;
		Play.Do("post EndOfLevel", "wait 2");
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Game Center: achievement 06"));
	}

	[Fact]
	public void ProgressIsFlushedOnRestartMainMenuNextLevelAndPause()
	{
		// Each flush event runs on a fresh signed-out level: 3 broken objects store Achievement_17
		// at 10% and queue it, while 08, with no stops made, gets no percentage.
		foreach(string flush in new[] { "pause", "post RestartLevel", "post LoadMainMenu", "post LoadNextLevel" })
		{
			Play.Level();
			Game().brokenObjects = 3;
			Play.Do(flush);
			Assert.Equal(10, Play.Pref("Achievement_17_Percentage"));
			Assert.Equal(1, Play.Pref("Achievement_17_HasNotSended"));
			Assert.Null(Play.Pref("Achievement_08_Percentage"));
		}
		// Raising brokenObjects to 30 and waiting two seconds still leaves Achievement_17 unset.
		Game().brokenObjects = 30;
		Play.Do("wait 2");
		Assert.Null(Play.Pref("Achievement_17"));
	}

	[Fact]
	public void InLevelSounds()
	{
		Play.Level();
		AudioManager audio = Play.Find<AudioManager>("AudioManager");
		// Index 1 plays the Pickup sound at pitch 1.
		Play.Do("send AudioManager PlaySound 1");
		Assert.Contains("sound Pickup at pitch 1", Engine.Log);
		// Source 0 gets a random pitch between the two bounds.
		Play.Do("send AudioManager RandomPitchRate 0 0.8 1.2");
		Assert.InRange(audio.soundFXSource[0].pitch, 0.8f, 1.2f);
		// Two steps of 0.25 from 1 give 1.5; a further step of 1, which would give 2.5, leaves the
		// pitch at 1 instead.
		Play.Do("send AudioManager IncreasePitchRate 1 0.25", "send AudioManager IncreasePitchRate 1 0.25");
		Assert.Equal(1.5f, audio.soundFXSource[1].pitch);
		Play.Do("send AudioManager IncreasePitchRate 1 1");
		Assert.Equal(1f, audio.soundFXSource[1].pitch);
	}

	[Fact]
	public void InLevelSoundsAreSilentWhenMuted()
	{
		Engine.Reset();
		// With MuteSoundFX saved before loading, none of the three calls logs a sound, and no Jump
		// object is created.
		PlayerPrefs.SetInt("MuteSoundFX", 1);
		Scenes.Register();
		Engine.Load("Level");
		Play.Do("send AudioManager PlaySound 0", "send AudioManager RandomPitchRate 0 0.8 1.2", "send AudioManager IncreasePitchRate 0 0.5");
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("sound"));
		Assert.Null(GameObject.Find("Jump"));
	}

	[Fact]
	public void LevelControlsCallTheButtonPanelManager()
	{
		Play.Level();
		// The pause button calls into the scene's single ButtonPanelManager.
		Assert.Same(Play.Find<ButtonPanelManager>("ButtonPanelManager"), Play.Find<UIButton>("PauseButton").scriptWithMethodToInvoke);
	}

	[Fact]
	public void MissionsBoard()
	{
		Play.Level();
		// Panel 4 (500) hangs under Mission_3_Point, panel 2 (250) under its
		// NextMissionSpawnPoint, then panel 1 (100). Each sits 1.5 lower than the one before, at y
		// = 3, 1.5 and 0, and no panel 3 is spawned.
		string[] chain = { "Mission_4_Panel(Clone)", "Mission_2_Panel(Clone)", "Mission_1_Panel(Clone)" };
		int[] thresholds = { 500, 250, 100 };
		Transform point = GameObject.Find("Mission_3_Point").transform;
		for(int i = 0; i < 3; i++)
		{
			GameObject panel = GameObject.Find(chain[i]);
			Assert.Same(point, panel.transform.parent);
			Assert.Equal(thresholds[i], panel.GetComponent<MissionThresholdValue>().missionThresholdValue);
			Assert.Equal(3 - 1.5f * i, panel.transform.position.y);
			point = panel.transform.Find("NextMissionSpawnPoint");
		}
		Assert.Null(GameObject.Find("Mission_3_Panel(Clone)"));
	}
}
