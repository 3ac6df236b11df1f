/*
 * Drives the upgrade shop with taps and checks its labels, textures, popups and saved prefs. Open
 * boots the game, runs an optional setup step, loads the upgrade scene and returns its
 * spt_upgrade. Tap waits 0.8 s after each touch so the shop and any popup have reacted before
 * assertions. Static shop fields and Data flags outlive a scene load, so tests reset those they
 * rely on. GoogleIAB records each product id, and a purchase only succeeds after
 * AnswerPaidForTest.
 */
using System;
using UnityEngine;
using Xunit;

/// The upgrade shop (spt_upgrade with Zoom and ChangeImage), driven by touches as on the phone.
public class ShopTests : GameTest, IDisposable
{
	/// A test that turns these on must not leave them to the next (LoadData keeps a full version once on).
	void IDisposable.Dispose()
	{
		// xUnit calls this explicit implementation, so it clears the flags and then runs the base
		// Dispose, which deletes the prefs file.
		Data.isFullVersion = Data.isCh = false;
		Dispose();
	}

	/// The game started (AppStart: popups, data, touches), then the shop loaded; `before` runs between.
	static spt_upgrade Open(Action before = null)
	{
		Data.isFullVersion = false;
		// pageIndex is static and would keep the last test's page. The setup step may still change
		// it before the scene loads.
		spt_upgrade.pageIndex = 0;
		Host.Start();
		Host.Frames(2);
		if (before != null) before();
		Application.LoadLevel("upgrade");
		Host.Wait(0.5f);
		return Find<spt_upgrade>("upgrade");
	}

	static string Shown() { return string.Join("\n", Host.Look()); }
	/// <summary>
	/// Host.Tap reports whether anything was hit, so a missing button fails with its name.
	/// </summary>
	static void Tap(string name) { Assert.True(Host.Tap(name), name); Host.Wait(0.8f); }
	static void Close() { Tap("PopupBut1"); Assert.False(PopupManager.IsDisplaying()); }
	static string Text(string name) { return Find<GUIText>(name).text; }
	static string Tex(string name) { return Find<GUITexture>(name).texture.name; }
	static Zoom BigZoom(spt_upgrade s) { return s.gameObj[0].GetComponent<Zoom>(); }

	static void NoErrors()
	{
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error:"));
	}

	[Fact]
	public void StartShowsWeaponsInfoZoomBonusAndBothLanguages()
	{
		// LmMoney set before opening is moved into playerMoney, saved and zeroed, with a message.
		// The Chinese pass adds a second amount: 300 + 50 = 350.
		spt_upgrade s = Open(() => PlayerPrefs.SetInt("LmMoney", 300));
		Assert.Same(s.GUN_SMALLICON_SELECT[1], s.weaponGUI[1].texture);
		Assert.Same(s.GUN_SMALLICON[5], s.weaponGUI[5].texture);
		Assert.Same(s.GUN_SMALLICON_NOHAVE[2], s.weaponGUI[2].texture);
		Assert.Equal("Pistol", Text("name"));
		Assert.Equal("Already bought", Text("price"));
		Assert.Equal("Ammo:999/999", Text("ammo"));
		// Zoom state 3 at scale 1 is the plain weapon view. An owned weapon's first circle gives
		// state 4 at scale 2.
		Assert.Equal(3, BigZoom(s).zoomState);
		Assert.Equal(1, s.gameObj[0].transform.localScale.x);
		Assert.Same(s.GUN_BIGICON[1], s.weaponBigPicGUI.texture);
		Assert.Equal(s.quanPos[2], Find<GUITexture>("circle2").transform.position);
		Assert.Equal(300, Data.playerMoney);
		Assert.Equal(300, PlayerPrefSec.GetInt("playerMoney"));
		Assert.Equal(0, PlayerPrefs.GetInt("LmMoney"));
		Assert.Contains("You earned 300 gold", Shown());
		Assert.Equal("play_en", Tex("play"));
		Assert.Equal("wait_en", s.waitImg.texture.name);
		Assert.Equal("Weapons Unlock", s.shopGiftText[0].text);
		Close();

		Data.isCh = true;
		PlayerPrefs.SetInt("LmMoney", 50);
		Application.LoadLevel("upgrade");
		Host.Wait(0.5f);
		s = Find<spt_upgrade>("upgrade");
		Assert.Equal("offers_ch", Tex("offers"));
		Assert.Equal("shop_ch", Tex("shop"));
		Assert.Equal("wait_ch", s.waitImg.texture.name);
		Assert.Equal("武器解锁", s.shopGiftText[0].text);
		Assert.Equal("已购买", Text("price"));
		Assert.Contains("你获得了50金币", Shown());
		Assert.Equal(350, Data.playerMoney);
		NoErrors();
	}

	[Fact]
	public void ChoosingWeaponsOpeningPerksAndGoingBack()
	{
		spt_upgrade s = Open();
		// Weapon 3 is not owned. It shows its price and an empty clip, and its circle only brings
		// up a popup.
		Tap("weapon3");
		Assert.Same(s.GUN_SMALLICON_NOHAVE[3], s.weaponGUI[3].texture);
		Assert.Same(s.GUN_SMALLICON[1], s.weaponGUI[1].texture);
		Assert.Equal("Assault Rifle", Text("name"));
		Assert.Equal("Price:6000", Text("price"));
		Assert.Equal("Ammo:0/90", Text("ammo"));
		Assert.Same(s.GUN_BIGICON[3], s.weaponBigPicGUI.texture);
		Assert.Equal(3, BigZoom(s).zoomState);
		Tap("circle0");
		Assert.Contains("No weapon", Shown());
		Close();

		Tap("weapon1");
		Tap("circle0");
		Assert.Equal(4, BigZoom(s).zoomState);
		Assert.Equal(2, s.gameObj[0].transform.localScale.x);
		Assert.True(s.gameObj[3].activeSelf);
		Assert.Null(GameObject.Find("circle1"));
		Assert.Equal("Damage Upgrade", Text("name"));
		Assert.Equal("Level:0/9", Text("ammo"));
		Assert.Equal("Damage:10→11", Text("info"));
		Assert.Equal("Price:180", Text("price"));
		// back first leaves the upgrade view and stays in the shop scene.
		Tap("back");
		Assert.Equal(3, BigZoom(s).zoomState);
		Assert.False(s.gameObj[3].activeSelf);
		Assert.NotNull(GameObject.Find("circle1"));
		Assert.Equal("Pistol", Text("name"));
		Assert.Equal("upgrade", Engine.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void BuyingWeaponUpgradesAndPerkTakesMoneyAndSaves()
	{
		PlayerPrefSec.SetInt("playerMoney", 4200);
		PlayerPrefSec.SetInt("damagUpgradeLevel1", 8);
		PlayerPrefs.Save();
		spt_upgrade s = Open();
		Tap("weapon2");
		Tap("buy");
		// Weapon 2 costs 1350 (4200 - 2850). Ammo and crit then take 480, down to 2370, and the
		// perk 750, down to 1620. Weapon 1's last damage level takes that to 0.
		Assert.Equal(2850, PlayerPrefSec.GetInt("playerMoney"));
		Assert.True(PlayerPrefSec.GetBoolean("gunHave2"));
		Assert.Equal("Already bought", Text("price"));
		Assert.Contains("Purchasing successful", Shown());
		Close();

		Tap("circle1");
		Tap("buy");
		Assert.Equal(1, PlayerPrefSec.GetInt("ammoUpgradeLevel2"));
		// One ammo level lifts weapon 2's clip from 90 to 99, with no popup.
		Assert.Equal(99, Data.maxAmmo[2]);
		Assert.Equal("Level:1/9", Text("ammo"));
		Assert.Equal("Clip Size:33→36", Text("info"));
		Assert.False(PopupManager.IsDisplaying());
		Tap("circle1");
		Tap("circle2");
		Tap("buy");
		Assert.Equal(1, PlayerPrefSec.GetInt("critUpgradeLevel2"));
		Assert.Equal(2370, PlayerPrefSec.GetInt("playerMoney"));
		Tap("circle2");
		Tap("circle3");
		Tap("buy");
		Assert.True(PlayerPrefSec.GetBoolean("havePerk2"));
		// Once a perk or the top level is bought, its mark is disabled and buy is gone.
		Assert.False(s.ShengJi[3].enabled);
		Assert.Null(GameObject.Find("buy"));
		Assert.Equal("1620", Text("money"));
		Assert.Contains("Purchasing successful", Shown());
		Close();

		Tap("weapon1");
		Tap("circle0");
		Tap("buy");
		Assert.Equal(9, PlayerPrefSec.GetInt("damagUpgradeLevel1"));
		Assert.Equal(0, PlayerPrefSec.GetInt("playerMoney"));
		Assert.False(s.ShengJi[0].enabled);
		Assert.Contains("Purchasing successful", Shown());
		Close();

		Tap("weapon3");
		Tap("buy");
		// 6000 is too much at 0 gold. PopupBut1 here leaves the shop on option 2 with the coin
		// list shown.
		Assert.Contains("Insufficient gold", Shown());
		Assert.Contains("Cancel", Shown());
		Assert.False(Data.gunHave[3]);
		Close();
		Assert.Equal(2, spt_upgrade.optionIndex);
		Assert.NotNull(GameObject.Find("coin0"));
		NoErrors();
	}

	[Fact]
	public void LevelPagesWrapLockAndStartLevels()
	{
		// With levelNum 5, levels 1 to 4 show as passed, 5 as open and 6 as locked. A page holds
		// 20 levels, so the next page starts at 21.
		spt_upgrade s = Open(() => Data.levelNum = 5);
		Tap("play");
		Assert.Equal("tile0_passed", Tex("tile0"));
		Assert.Equal("tile0_open", Tex("tile4"));
		Assert.Equal("tile0_locked", Tex("tile5"));
		Assert.Equal("1", Text("num0"));
		Assert.Equal("mode_en", Tex("mode"));
		Tap("next");
		Assert.Equal("21", Text("num0"));
		Assert.Equal("tile1_locked", Tex("tile0"));
		// From the first page, prev goes to the endless page, which has no tiles.
		Tap("prev");
		Tap("prev");
		Assert.Null(GameObject.Find("tile0"));
		Assert.Equal("endless_en", Tex("mode"));
		Tap("next");
		Assert.Equal("1", Text("num0"));
		Tap("tile5");
		Assert.Contains("This level is locked", Shown());
		Close();

		// Level 21 asks for the full game. Unpaid, the purchase fails and the flag stays off.
		Data.levelNum = 21;
		Tap("next");
		Tap("tile0");
		Assert.Equal(new[] { "dz_iab_fullgame" }, GoogleIAB.purchases);
		Assert.Contains("Purchasing failed", Shown());
		Assert.False(Data.isFullVersion);
		Assert.False(s.waitImg.enabled);
		Close();
		Tap("back");
		Assert.Equal(0, spt_upgrade.optionIndex);
		Assert.Null(GameObject.Find("tile0"));
		Tap("play");
		Tap("prev");
		// A level start loads the loading scene with levelIndex 3 and stops the music. Endless
		// below uses levelIndex 2 and tmpLevel 0.
		Host.Tap("tile0");
		Assert.Equal("loading", Engine.loadedLevelName);
		Assert.Equal(3, Data.levelIndex);
		Assert.False(GameObject.Find("music").audio.isPlaying);

		Open(() => spt_upgrade.pageIndex = 5);
		Tap("play");
		Host.Tap("endless");
		Assert.Equal("loading", Engine.loadedLevelName);
		Assert.Equal(0, Data.tmpLevel);
		Assert.Equal(2, Data.levelIndex);
	}

	[Fact]
	public void StoreUnpaidGrantsNothingOfferWallAndBack()
	{
		// Unpaid purchases record the id, hide the wait image and grant nothing, so money stays
		// 100.
		spt_upgrade s = Open(() => Data.playerMoney = 100);
		Tap("shop");
		Assert.Null(GameObject.Find("gift0"));
		Assert.Equal("coins_on_en", Tex("coins"));
		Tap("coin0");
		Assert.Equal(new[] { "dz_iab_cash_0" }, GoogleIAB.purchases);
		Assert.False(s.waitImg.enabled);
		Assert.Contains("Purchasing failed", Shown());
		Close();
		Assert.DoesNotContain("Purchasing failed", Shown());
		Tap("gifts");
		Assert.Null(GameObject.Find("coin0"));
		Assert.Equal("gifts_on_en", Tex("gifts"));
		Tap("gift2");
		Assert.Equal("dz_iab_package_2", GoogleIAB.purchases[1]);
		Assert.Contains("Purchasing failed", Shown());
		Close();
		Assert.Equal(100, Data.playerMoney);
		Assert.False(Data.gunHave[3] || Data.otherGift[2] || PlayerPrefSec.GetBoolean("otherGift2"));
		Tap("back");
		Assert.Equal(0, spt_upgrade.optionIndex);
		Assert.Null(GameObject.Find("gift0"));

		// offers opens the offer wall once. back from the first option goes to the main menu.
		Tap("offers");
		Assert.Equal(1, TapjoyPlugin.offersShown);
		NoErrors();
		Host.Tap("back");
		Assert.Equal("mainmenu", Engine.loadedLevelName);
	}

	[Fact]
	public void PaidProductsAreGrantedAsTheListenerSaysAndSaved()
	{
		spt_upgrade s = Open(() => Data.levelNum = 21);
		Tap("shop");
		// The sums run 5000, 27500, 67500, 157500, 357500, 857500, in both playerMoney and
		// allMoney.
		int[] coins = { 5000, 22500, 40000, 90000, 200000, 500000 };
		for (int j = 0, sum = 0; j < 6; j++)
		{
			GoogleIAB.AnswerPaidForTest();
			Tap("coin" + j);
			sum += coins[j];
			Assert.Equal(sum, PlayerPrefSec.GetInt("playerMoney"));
			Assert.Equal(sum, PlayerPrefSec.GetInt("allMoney"));
			Assert.Contains("Purchasing successful", Shown());
			Close();
			Assert.Equal("" + sum, Text("money"));
		}
		Tap("gifts");
		for (int j = 0; j < 6; j++)
		{
			GoogleIAB.AnswerPaidForTest();
			Tap("gift" + j);
			Assert.True(PlayerPrefSec.GetBoolean("otherGift" + j));
			Close();
			Assert.Equal("item_bought_en", Tex("gift" + j));
			Assert.False(s.shopGiftPics[j].guiTexture.enabled);
		}
		// A bought gift is not sold again, so the twelve purchases are six packs and six gifts.
		Tap("gift0");
		Assert.Equal(12, GoogleIAB.purchases.Count);
		Assert.True(PlayerPrefSec.GetBoolean("gunHave3") && PlayerPrefSec.GetBoolean("havePerk7"));
		Assert.Equal(9, PlayerPrefSec.GetInt("ammoUpgradeLevel2"));
		// 171 is 90 grown by nine tenths at ammo level 9.
		Assert.Equal(171, Data.maxAmmo[2]);
		Assert.Same(s.GUN_SMALLICON[3], s.weaponGUI[3].texture);

		Tap("back");
		Tap("play");
		Tap("next");
		// Paid, the full version is saved and tmpLevel becomes 21. PopupBut1 then starts the level
		// with levelIndex 2.
		GoogleIAB.AnswerPaidForTest();
		Tap("tile0");
		Assert.True(PlayerPrefSec.GetBoolean("isFullVersion"));
		Assert.Equal(21, Data.tmpLevel);
		Host.Tap("PopupBut1");
		Assert.Equal("loading", Engine.loadedLevelName);
		Assert.Equal(2, Data.levelIndex);
	}

	[Fact]
	public void OpensAfterABattleAndFromNewGameOnceAGameWasPlayed()
	{
		Host.Start();
		Host.Frames(2);
		// levelIndex 1 sends the loading scene on to the shop.
		Data.levelIndex = 1;
		Application.LoadLevel("loading");
		Host.Wait(0.5f);
		Assert.Equal("upgrade", Engine.loadedLevelName);

		// With firstGame saved false, a fresh start reaches the main menu, where the new-game rect
		// opens the shop.
		PlayerPrefSec.SetBoolean("firstGame", false);
		PlayerPrefs.Save();
		Host.Start();
		Host.Wait(5);
		Assert.Equal("mainmenu", Engine.loadedLevelName);
		Host.Tap(512, 384);
		Host.Wait(1);
		Tap("NEWGAME_RECT");
		Assert.Equal("upgrade", Engine.loadedLevelName);
		Assert.Equal("Pistol", Text("name"));
		NoErrors();
	}
}
