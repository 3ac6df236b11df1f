// The start as the player runs it: app start, main menu, loading, picture room.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the game through Host starts, taps, keys and timed waits, and then reads back
/// scene names, GUI objects and saved prefs; prefs are saved before Host.Start so that the game
/// reads them when it loads.
/// </summary>
public class StartTests : GameTest
{
	/// Starts the game and waits for the main menu; with start, taps to start and waits for the buttons.
	static spt_mainmenu Menu(bool start)
	{
		Host.Start();
		// The wait has to outlast the logo scene, and the check below stops the test at once if
		// the menu has not loaded by then.
		Host.Wait(4.5f);
		Assert.Equal("mainmenu", Engine.loadedLevelName);
		// The tap slides the menu buttons in, and half a second is the time the tap-to-start test
		// shows them needing to reach x 0.
		if (start) { Host.Tap("tapwenzi"); Host.Wait(0.5f); }
		return Find<spt_mainmenu>("mainmenu");
	}

	/// <summary>
	/// Tex returns the texture name, which in these tests carries a button's state and language,
	/// such as on_en or off_ch.
	/// </summary>
	static string Tex(string name) { return Find<GUITexture>(name).texture.name; }
	static string Txt(string name) { return Find<GUIText>(name).text; }
	static float X(string name) { return GameObject.Find(name).transform.position.x; }

	[Fact]
	public void AppStartSetsUpLoadsDataAndFadesLogosInTurnIntoMenu()
	{
		PlayerPrefSec.SetInt("playerMoney", 250);
		PlayerPrefs.Save();
		Host.Start();
		GUITexture a = Find<GUITexture>("logo1"), b = Find<GUITexture>("logo2");
		float top = 0;
		// Steps one frame at a time until the first scene hands over, with a 300-frame cap so that
		// a stalled load fails instead of hanging.
		while (Engine.loadedLevelName == Scenes.First)
		{
			Assert.True(Engine.frameCount < 300, "mainmenu never loaded");
			Host.Frames(1);
			top = Math.Max(top, a.color.a);
			// No frame may show both logos at once, which is how the test proves that they fade in
			// turn.
			Assert.True(a.color.a <= 0 || b.color.a <= 0, "both logos shown");
		}
		// Logo 1 peaks at about half alpha, and logo 2 is still at least half shown when the menu
		// takes over.
		Assert.InRange(top, 0.5f, 0.52f);
		Assert.True(b.color.a >= 0.5f);
		Assert.Equal(1, PlayerPrefSec.GetFloat("version"));
		Assert.Equal(250, Data.playerMoney);
		Assert.True(Data.firstGame);
		Assert.Same(TaskManager.singleTon, Engine.FindAll<TaskManager>().Single());
		Assert.Same(PopupManager.singleTon, Engine.FindAll<PopupManager>().Single());
		Host.Frames(1);
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
		Assert.True(GameObject.Find("music").audio.isPlaying);
		Assert.True(GameObject.Find("sound"));
	}

	[Fact]
	public void MenuTapToStartThenOptionsToggleAndSave()
	{
		spt_mainmenu m = Menu(false);
		Assert.Equal(-1, X("buts1"));
		Host.Tap("tapwenzi");
		Assert.Equal(0.15f, GameObject.Find("titleblood(Clone)").transform.position.y, 3);
		Host.Wait(0.5f);
		Assert.False(GameObject.Find("tapwenzi"));
		Assert.Equal(0, X("buts1"));
		Assert.Equal(0.3f, X("titlesp"), 2);

		Host.Tap("OPTION_RECT");
		Host.Wait(0.5f);
		Assert.Equal(0, X("buts3"));
		// Opening options moves the main buttons past x 1 while the options set lands at x 0, and
		// a banner ad shows until the player returns.
		Assert.True(X("buts1") > 1);
		Assert.True(AdMobAndroid.bannerShown);
		// All three toggles start on and one tap turns each off; turning music off stops the music
		// object at once.
		foreach (string b in new[] { "soundSetBtn", "musicSetBtn", "introSetBtn" })
		{
			Assert.Equal("on_en", Tex(b));
			Host.Tap(b);
			Assert.Equal("off_en", Tex(b));
		}
		Assert.False(GameObject.Find("music").audio.isPlaying);
		Host.Tap("languageBtn");
		Assert.Equal("language_ch", Tex("languageBtn"));
		Assert.Equal("off_ch", Tex("soundSetBtn"));
		Assert.Equal("newgame_ch", m.NEWGAME_RECT.texture.name);
		// Intro goes back on, so the saved mix is sound off, music off, intro on and Chinese,
		// which the checks after Restart read back through Data.
		Host.Tap("introSetBtn");
		Assert.Equal("on_ch", Tex("introSetBtn"));
		Host.Tap("OPTIONRETURN_RECT");
		Host.Wait(0.5f);
		Assert.Equal(0, X("buts1"));
		Assert.False(AdMobAndroid.bannerShown);

		Restart();
		Data.LoadData();
		Assert.False(Data.soundEnable);
		Assert.False(Data.musicEnable);
		Assert.True(Data.showInfo);
		Assert.True(Data.isCh);
	}

	[Fact]
	public void StatisticsShowKillsRateMoneyAndWeaponRanks()
	{
		// Index 0 is unused; 1000 gives Apprentice and 999 gives Novice, so these two values
		// straddle that rank boundary.
		int[] exp = { 0, 10000, 5000, 2500, 1000, 999, 0, 0 };
		for (int i = 1; i < 8; i++) PlayerPrefSec.SetInt("gunexp" + i, exp[i]);
		PlayerPrefSec.SetInt("totalkill", 40);
		PlayerPrefSec.SetInt("totalheadshot", 10);
		PlayerPrefSec.SetInt("allMoney", 900);
		PlayerPrefSec.SetInt("playerMoney", 300);
		PlayerPrefs.Save();
		Menu(true);
		Host.Tap("STAT_RECT");
		Host.Wait(0.5f);
		Assert.Equal(0, X("buts4"));
		// Kill rate is headshots over kills, so 10 of 40 gives 25%, and money spent is earned
		// minus held, 900 minus 300 giving 600.
		Assert.Equal(new[] { "40", "25%", "900", "600" }, new[] { "totalkill", "killrate", "moneyearn", "moneyspent" }.Select(Txt));
		Assert.Equal(new[] { "Master", "Expert", "Regular", "Apprentice", "Novice", "Novice", "Novice" }, Enumerable.Range(1, 7).Select(i => Txt("wpfit" + i)));
		Host.Tap("STATRETURN_RECT");
		Host.Wait(0.5f);
		Assert.Equal(0, X("buts1"));
	}

	[Fact]
	public void OfferBonusIsAddedSavedZeroedAndShownInPopup()
	{
		PlayerPrefs.SetInt("LmMoney", 500);
		PlayerPrefSec.SetInt("playerMoney", 100);
		PlayerPrefs.Save();
		Menu(false);
		// The menu load adds the pending 500 to the 100 held, saves 600, and also adds 500 to the
		// total earned.
		Assert.Equal(600, Data.playerMoney);
		Assert.Equal(600, PlayerPrefSec.GetInt("playerMoney"));
		Assert.Equal(500, PlayerPrefSec.GetInt("allMoney"));
		// The default of -1 tells a stored zero apart from a deleted key.
		Assert.Equal(0, PlayerPrefs.GetInt("LmMoney", -1));
		Assert.True(PopupManager.IsDisplaying());
		Assert.Contains(Host.Look(), l => l.Contains("You have earned 500 coins."));
		Host.Tap("tapwenzi");
		Assert.True(GameObject.Find("tapwenzi"));

		Host.Tap("PopupBut1");
		Assert.Contains("OK-----------", Debug.lines);
		Assert.Empty(Application.openedURLs);
		Host.Wait(2);
		Assert.False(PopupManager.IsDisplaying());
		Host.Tap("tapwenzi");
		Assert.False(GameObject.Find("tapwenzi"));
	}

	[Fact]
	public void NewGameLoadsPictureRoomThroughLoadingOnFirstGameElseShop()
	{
		Menu(true);
		Host.Tap("NEWGAME_RECT");
		Assert.Equal("loading", Engine.loadedLevelName);
		spt_loading l = Find<spt_loading>("loading");
		int lit = 0;
		bool partly = false;
		// Counts the lit progress segments each frame: the count may never fall, partly records a
		// frame with 1 to 9 lit so the bar is seen filling in steps, and the count must end at 10.
		while (Engine.loadedLevelName == "loading")
		{
			Assert.True(Engine.frameCount < 600, "loading never ended");
			Host.Frames(1);
			int n = l.progress.Count(p => p.enabled);
			Assert.True(n >= lit);
			partly |= n > 0 && n < 10;
			lit = n;
		}
		Assert.True(partly);
		Assert.Equal(10, lit);
		Assert.Equal("picroom", Engine.loadedLevelName);

		PlayerPrefSec.SetBoolean("firstGame", false);
		PlayerPrefs.Save();
		Menu(true);
		Host.Tap("NEWGAME_RECT");
		Assert.Equal(1, Data.levelIndex);
		Assert.Equal("loading", Engine.loadedLevelName);
	}

	[Fact]
	public void PictureRoomPagesInChineseThenLoadsTheGame()
	{
		Menu(true);
		Host.Tap("OPTION_RECT");
		Host.Wait(0.5f);
		Host.Tap("languageBtn");
		Host.Tap("OPTIONRETURN_RECT");
		Host.Wait(0.5f);
		Host.Tap("NEWGAME_RECT");
		Host.Wait(0.5f);
		Assert.Equal("picroom", Engine.loadedLevelName);
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal("pic" + i, Engine.FindAll<GUITexture>().Single(t => t.name.StartsWith("pic")).name);
			Assert.Equal("text" + i + "_ch", Tex("text" + i));
			Assert.True(GameObject.Find("music").audio.isPlaying);
			Host.Tap("next");
		}
		// The third next sets level 2, loads loading and stops the music.
		Assert.Equal(2, Data.levelIndex);
		Assert.Equal("loading", Engine.loadedLevelName);
		Assert.False(GameObject.Find("music").audio.isPlaying);
	}

	[Fact]
	public void PcModeMouseKeysOfferButtonAndTapsOnNothing()
	{
		// runOnPC is static, so the finally block puts it back for the other tests.
		Data.runOnPC = true;
		try
		{
			Host.Start();
			Application.platform = RuntimePlatform.WindowsPlayer;
			Host.Wait(4.5f);
			Host.Tap("lmBtn");
			Assert.Equal(1, TapjoyPlugin.offersShown);
			Assert.True(GameObject.Find("tapwenzi"));
			Host.Tap("tapwenzi");
			Assert.False(GameObject.Find("tapwenzi"));

			// A tap at screen point (100, 600) plays the push sound and spawns titlepush at y
			// 600/768, about 0.781, then jolts the background's pixel inset, which settles back to
			// 0 within half a second.
			Host.Tap(100, 600);
			Assert.Equal(1, Find<AudioSource>("pushsound").playCount);
			Assert.Equal(600f / 768, GameObject.Find("titlepush(Clone)").transform.position.y, 3);
			Assert.NotEqual(0, Find<GUITexture>("titlebg").pixelInset.y);
			Host.Wait(0.5f);
			Assert.Equal(0, Find<GUITexture>("titlebg").pixelInset.y);

			Host.Key(KeyCode.F1);
			// F1 picks 960×640 full screen and key 3 picks 1136×640 windowed.
			Assert.Equal(new[] { 960, 640 }, new[] { Screen.width, Screen.height });
			Assert.True(Screen.fullScreen);
			Host.Key(KeyCode.Alpha3);
			Assert.Equal(new[] { 1136, 640 }, new[] { Screen.width, Screen.height });
			Assert.False(Screen.fullScreen);
		}
		finally { Data.runOnPC = false; }
	}
}
