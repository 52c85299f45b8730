/*
 * Drives the main menu built by Program.Start. It checks anchor layout, world and level buttons
 * unlocked from prefs, step-by-step panel navigation, option toggles, reset, language, exit,
 * credits and Game Center reporting. Panel moves appear in the engine log as "Name: Bring In" or
 * "Dismiss" with "Forward" or "Back", and sounds and notifications have log lines of their own.
 * Tests therefore assert on those lines and on MenuManager state fields that switch between 1 and
 * 2. Timed effects are checked on both sides of their delay with "wait".
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Looked up by name on each call, so after "load MainMenu" it returns the reloaded manager.
	/// </summary>
	static MenuManager Menu() { return Play.Find<MenuManager>("MenuManager"); }

	/// <summary>
	/// Checks all three coordinates; every anchor tested here has z = 25.
	/// </summary>
	static void AssertAt(float x, float y, string point)
	{
		Vector3 position = GameObject.Find(point).transform.position;
		Assert.Equal(new[] { x, y, 25f }, new[] { position.x, position.y, position.z });
	}

	[Fact]
	public void MainMenuLayout()
	{
		Play.Menu();
		// 960 x 640 through an orthographic camera of size 5 at the origin, 25 in front of it
		AssertAt(-7.5f, -5, "OptionsPanelPoint");
		AssertAt(7.5f, -5, "SocialPanelPoint");
		AssertAt(7.5f, 5, "TotalStarCountPoint");
		AssertAt(7.5f, 5, "TR_EN_Panel_Point");
		// Both points sit 0.3125 units, 20 pixels at 64 pixels per unit, in from the top-left
		// corner on each axis.
		AssertAt(-7.1875f, 4.6875f, "InfoPanelPoint");
		AssertAt(-7.1875f, 4.6875f, "LeftCornerPoint");
		// With no unlock prefs only World 1 is open; the locked World 2 and 3 buttons click with
		// the error sound.
		Assert.Equal("World_1_Panel", GameObject.Find("World_1_Unlocked(Clone)").transform.parent.name);
		Assert.Equal("ButtonClickError", Play.Find<UIButton>("World_2_Locked(Clone)").soundOnClick.name);
		Assert.Equal("ButtonClickError", Play.Find<UIButton>("World_3_Locked(Clone)").soundOnClick.name);
		Assert.Contains("TotalStarCountText reads 0", Engine.Log);
		Assert.NotNull(GameObject.Find("LogoPanel(Clone)"));
		Assert.Equal("PlayButtonPanel(Clone)", GameObject.Find("PlayButtonMenu").transform.parent.name);
		Assert.Equal("LeftCornerPoint", GameObject.Find("BackButtonPanel(Clone)").transform.parent.name);
		// Of the two leaderboard buttons, only GameCenterButton exists.
		Assert.Null(GameObject.Find("OpenFeintButton"));
		Assert.NotNull(GameObject.Find("GameCenterButton"));
		foreach(string button in new[] { "Options_Button", "ResetGame", "ShareButton", "TwitterButton", "FacebookButton", "InfoButton", "GameCenterButton" })
			Assert.Equal("ButtonClickNormal", Play.Find<UIButton>(button).soundOnClick.name);
		Assert.Equal("ButtonClickNormal", Play.Find<UIStateToggleBtn>("SoundOnOff").soundToPlay.name);
		Assert.Equal("ButtonClickNormal", Play.Find<UIStateToggleBtn>("MusicOnOff").soundToPlay.name);
	}

	[Fact]
	public void UnlockedWorldsAndStarCountComeFromThePrefs()
	{
		Engine.Reset();
		// Unlocking levels 11 and 21, the first of worlds 2 and 3, opens those worlds and removes
		// their locked buttons.
		PlayerPrefs.SetInt("Level_11Unlock", 1);
		PlayerPrefs.SetInt("Level_21Unlock", 1);
		PlayerPrefs.SetInt("TotalStarCount", 17);
		Program.Start();
		Assert.Equal("ButtonClickNormal", Play.Find<UIButton>("World_2_Unlocked(Clone)").soundOnClick.name);
		Assert.Equal("ButtonClickNormal", Play.Find<UIButton>("World_3_Unlocked(Clone)").soundOnClick.name);
		Assert.Null(GameObject.Find("World_2_Locked(Clone)"));
		Assert.Contains("TotalStarCountText reads 17", Engine.Log);
	}

	[Fact]
	public void LevelGrid()
	{
		Engine.Reset();
		PlayerPrefs.SetInt("Level_2Unlock", 1);
		Program.Start();
		// Thirty buttons sit in rows of five, two rows per world. For level 13: panel index 12 / 5
		// = 2 gives World_2_First5, x = -2.4 + 1.2 × 2 = 0, and the even row gives y = 0.628. With
		// Level_2Unlock, levels 1 and 2 click normally and levels 3 onward click with the error
		// sound.
		string[] panels = { "World_1_First5", "World_1_Second5", "World_2_First5", "World_2_Second5", "World_3_First5", "World_3_Second5" };
		for(int level = 1; level <= 30; level++)
		{
			GameObject button = GameObject.Find("Level_" + level);
			Assert.Equal(level, button.GetComponent<LevelManager>().levelNum);
			Assert.Equal(panels[(level - 1) / 5], button.transform.parent.name);
			Assert.Equal(-2.4f + 1.2f * ((level - 1) % 5), button.transform.position.x, 4);
			Assert.Equal((level - 1) / 5 % 2 == 0 ? 0.628f : -0.838f, button.transform.position.y, 4);
			Assert.Equal(level <= 2 ? "ButtonClickNormal" : "ButtonClickError", button.GetComponent<UIButton>().soundOnClick.name);
		}
		Assert.Null(GameObject.Find("Level_31"));
	}

	[Fact]
	public void MenuNavigation()
	{
		Play.Menu();
		// Play moves to step 2 and brings in the world panels.
		Play.Do("tap PlayButtonMenu");
		Assert.Equal(2, Menu().currentStep);
		Assert.Contains("World_3_Panel: Bring In Forward", Engine.Log);
		// The locked world does nothing; the unlocked one moves to step 3 and shows its level
		// pages.
		Play.Do("tap World_2_Locked", "tap World_1_Unlocked");
		Assert.Equal(3, Menu().currentStep);
		Assert.Contains("World_1_Second5: Bring In Forward", Engine.Log);
		// Each Back tap steps back once: from 3 to 2, putting the world panel back, then from 2 to
		// 1.
		Play.Do("tap BackButton");
		Assert.Equal(2, Menu().currentStep);
		Assert.Contains("World_1_First5: Dismiss Forward", Engine.Log);
		Assert.Contains("World_1_Panel: Bring In Back", Engine.Log);
		Play.Do("tap BackButton");
		Assert.Equal(1, Menu().currentStep);
		Assert.Contains("PlayButtonPanel(Clone): Bring In Back", Engine.Log);
	}

	[Fact]
	public void WorldLevelsActOnlyAtTheWorldsStep()
	{
		Engine.Reset();
		PlayerPrefs.SetInt("Level_11Unlock", 1);
		Program.Start();
		// Tapping a world at step 1 does nothing. Of the two Play taps, only the first acts: the
		// logo is dismissed once and the step stays at 2.
		Play.Do("tap World_2_Unlocked", "tap PlayButtonMenu", "tap PlayButtonMenu");
		Assert.Equal(2, Menu().currentStep);
		Assert.DoesNotContain("World_2_First5: Bring In Forward", Engine.Log);
		Assert.Equal(1, Play.Count("LogoPanel(Clone): Dismiss Back"));
		// A second tap on the same world does not bring its pages in again, and Back dismisses
		// World 2's pages, not World 1's.
		Play.Do("tap World_2_Unlocked", "tap World_2_Unlocked", "tap BackButton");
		Assert.Equal(1, Play.Count("World_2_First5: Bring In Forward"));
		Assert.Contains("World_2_Second5: Dismiss Forward", Engine.Log);
		Assert.DoesNotContain("World_1_First5: Dismiss Forward", Engine.Log);
	}

	[Fact]
	public void OptionsAndSocialPanelsToggle()
	{
		Play.Menu();
		// Each button toggles its state from 1 to 2 and back, bringing its panels in on open and
		// back on close; no SharePanel is ever moved.
		Play.Do("tap Options_Button");
		Assert.Equal(2, Menu().optionsButtonState);
		Assert.Contains("ResetPanel: Bring In Forward", Engine.Log);
		Play.Do("tap Options_Button");
		Assert.Equal(1, Menu().optionsButtonState);
		Assert.Contains("OptionsPanel: Bring In Back", Engine.Log);
		Play.Do("tap ShareButton");
		Assert.Equal(2, Menu().shareButtonState);
		Assert.Contains("GC_OF_Panel: Bring In Forward", Engine.Log);
		Play.Do("tap ShareButton");
		Assert.Equal(1, Menu().shareButtonState);
		Assert.Contains("FacebookPanel: Bring In Back", Engine.Log);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("SharePanel"));
	}

	[Fact]
	public void SoundAndMusicMuteOnlyWhileOptionsAreOpenAndStaySaved()
	{
		Play.Menu();
		// The toggles do nothing while the options panel is closed, so neither pref is written.
		Play.Do("tap SoundOnOff", "tap MusicOnOff");
		Assert.Null(Play.Pref("MuteSoundFX"));
		Assert.Null(Play.Pref("MuteMusic"));
		Play.Do("tap Options_Button", "tap SoundOnOff", "tap MusicOnOff");
		Assert.Equal(1, Play.Pref("MuteSoundFX"));
		Assert.Equal(1, Play.Pref("MuteMusic"));
		Assert.Contains("sound MenuMusic muted", Engine.Log);
		// Clearing the log isolates the close tap, which now plays no click sound because sound FX
		// are muted.
		Engine.Log.Clear();
		Play.Do("tap Options_Button");
		Assert.DoesNotContain("sound ButtonClickNormal at pitch 1", Engine.Log);
		// Reloading the menu restores the muted state from prefs and shows both toggles as Off;
		// unmuting writes 0.
		Play.Do("load MainMenu");
		Assert.True(Play.Find<AudioManagerMenu>("_AudioManager_Menu").muteSound);
		Assert.Equal("Off", Play.Find<UIStateToggleBtn>("SoundOnOff").StateName);
		Assert.Equal("Off", Play.Find<UIStateToggleBtn>("MusicOnOff").StateName);
		Play.Do("tap Options_Button", "tap SoundOnOff");
		Assert.Equal(0, Play.Pref("MuteSoundFX"));
		Assert.Contains("sound ButtonClickNormal unmuted", Engine.Log);
	}

	[Fact]
	public void ResetGame()
	{
		Play.Menu();
		PlayerPrefs.SetInt("TotalStarCount", 9);
		// A second tap while the panel is open does not bring it in again.
		Play.Do("tap ResetGame", "tap ResetGame");
		Assert.Equal(1, Play.Count("ResetGamePanel: Bring In Forward"));
		Play.Do("tap ResetNo");
		Assert.Contains("ResetGameBlackPanel: Bring In Back", Engine.Log);
		Assert.Equal(1, Menu().resetButtonState);
		// ResetYes empties every pref, including the star count set above, posts LoadNextLevel and
		// reloads MainMenu between 0.9 and 1.1 seconds later.
		Play.Do("tap ResetGame", "tap ResetYes");
		Assert.Empty(Engine.Prefs);
		Assert.Contains("notification LoadNextLevel", Engine.Log);
		Play.Do("wait 0.9");
		Assert.Equal(1, Play.Count("scene MainMenu loaded"));
		Play.Do("wait 0.2");
		Assert.Equal(2, Play.Count("scene MainMenu loaded"));
	}

	[Fact]
	public void LanguageIsSavedAndPosted()
	{
		Play.Menu();
		// Each tap switches the language, saves it and posts it; after two taps the pref reads EN
		// while the toggle's state name reads TR.
		Play.Do("tap TR_EN_Button");
		Assert.Equal("TR", Play.Pref("Language"));
		Assert.Contains("notification Language_TR", Engine.Log);
		Play.Do("tap TR_EN_Button");
		Assert.Equal("EN", Play.Pref("Language"));
		Assert.Contains("notification Language_EN", Engine.Log);
		Assert.Equal("TR", Play.Find<UIStateToggleBtn>("TR_EN_Button").StateName);
	}

	[Fact]
	public void ExitGame()
	{
		Play.Menu();
		// At step 1, Back toggles the exit panel from state 1 to 2 and back.
		Play.Do("tap BackButton");
		Assert.Equal(2, Menu().exitGamePanelState);
		Assert.Contains("ExitGamePanel: Bring In Forward", Engine.Log);
		Play.Do("tap BackButton");
		Assert.Equal(1, Menu().exitGamePanelState);
		Assert.Equal("ExitGamePanel: Bring In Back", Engine.Log.Last(l => l.StartsWith("ExitGamePanel")));
		Play.Do("tap BackButton", "tap QuitNo");
		Assert.Equal(1, Menu().exitGamePanelState);
		Assert.Contains("ExitGamePanel: Bring In Back", Engine.Log);
		// QuitYes posts QuitGame, and the quit takes effect between 0.9 and 1.1 seconds later.
		Play.Do("tap BackButton", "tap QuitYes");
		Assert.Contains("notification QuitGame", Engine.Log);
		Play.Do("wait 0.9");
		Assert.False(Engine.quit);
		Play.Do("wait 0.2");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SocialPagesOpen()
	{
		Play.Menu();
		// Each social button logs an open of its own page.
		Play.Do("tap TwitterButton", "tap FacebookButton");
		Assert.Contains("open https://twitter.com/example_game", Engine.Log);
		Assert.Contains("open http://facebook.com/example_game", Engine.Log);
	}

	[Fact]
	public void CreditsScrollAndEarnAchievement22()
	{
		Play.Menu();
		// Twenty-eight seconds of credits is not enough; by 29 seconds achievement 22 is done,
		// sent while signed in and logged once.
		Play.Do("tap InfoButton", "wait 28");
		Assert.Null(Play.Pref("Achievement_22"));
		Play.Do("wait 1");
		Assert.Equal(1, Play.Pref("Achievement_22"));
		Assert.Equal(100, Play.Pref("Achievement_22_Percentage"));
		Assert.Equal(0, Play.Pref("Achievement_22_HasNotSended"));
		Assert.Equal(1, Play.Count("Game Center: achievement 22 reported at 100%"));
		// Three seconds later the list has scrolled back near its top, and 22 has still been
		// reported only once.
		Play.Do("wait 3");
		Assert.True(Play.Find<UIScrollList>("CreditsScrollList").ScrollPosition < 0.1f);
		Assert.Equal(1, Play.Count("Game Center: achievement 22 reported at 100%"));
	}

	[Fact]
	public void CreditsStopWhileAFingerIsDownOrThePanelIsClosed()
	{
		Play.Menu();
		UIScrollList credits = Play.Find<UIScrollList>("CreditsScrollList");
		// The credits do not move while their panel is closed.
		Play.Do("wait 1");
		Assert.Equal(0, credits.ScrollPosition);
		Play.Do("tap InfoButton", "wait 1");
		float scrolled = credits.ScrollPosition;
		Assert.True(scrolled > 0);
		// One finger on the screen freezes the scroll exactly where it is.
		Input.touchCount = 1;
		Play.Do("wait 1");
		Assert.Equal(scrolled, credits.ScrollPosition);
		Input.touchCount = 0;
		// Closing the panel sets its state back to 1, and the list moves less than 0.01 after
		// that.
		Play.Do("tap InfoButton", "wait 1");
		Assert.Equal(1, Menu().credtsButtonState);
		Assert.Contains("CreditsPanel: Bring In Back", Engine.Log);
		Assert.True(credits.ScrollPosition - scrolled < 0.01f);
	}

	[Fact]
	public void Achievement22IsQueuedWhenSignedOut()
	{
		Play.Menu();
		// Signing out after startup still completes 22 at 29 seconds, but the report is queued
		// instead of sent.
		GameCenterBinding.signedIn = false;
		Play.Do("tap InfoButton", "wait 29");
		Assert.Equal(1, Play.Pref("Achievement_22"));
		Assert.Equal(1, Play.Pref("Achievement_22_HasNotSended"));
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Game Center: achievement 22"));
	}

	[Fact]
	public void SignInResendsQueuedReports()
	{
		Play.Level();
		GameManager gameManager = Play.Find<GameManager>("GameManager");
		// A level loaded directly is signed out, so 30 stops, 10% of the 300 needed, are queued
		// when RestartLevel flushes them.
		gameManager.stopCount = 30;
		Play.Do("post RestartLevel");
		Assert.Equal(1, Play.Pref("Achievement_08_HasNotSended"));
		// A key whose flag reads 0 is not resent.
		PlayerPrefs.SetInt("Achievement_21_HasNotSended", 0);
		// Loading the menu signs in and resends the queued 08 report exactly once, clearing its
		// flag.
		Play.Do("load MainMenu", "wait 0.1");
		Assert.Contains("Game Center: player signed in", Engine.Log);
		Assert.Equal(1, Play.Count("Game Center: achievement 08 reported at 10%"));
		Assert.Equal(0, Play.Pref("Achievement_08_HasNotSended"));
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Game Center: achievement 21"));
		Play.Do("tap GameCenterButton");
		Assert.Contains("Game Center: achievements shown: 08 10%", Engine.Log);
	}
}
