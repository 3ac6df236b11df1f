/*
 * Drives the battle scene through a host that taps, holds, waits and steps frames, then reads the
 * player's side of the fight from the scene's components and from Data and PlayerPrefSec. Each
 * test sets Data or saved values first and then calls Battle, which loads the scene and fills the
 * shared gm and ui fields. Every helper below reads those fields, so Battle must run before
 * Zombie, At, Take or Clip. Hits are made by turning a zombie part into a screen point with At and
 * tapping it. Most tests end with NoErrors, which scans the log.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// The battle's player: HUD, moving, the seven weapons, reloads, weapon box, push, pause; hits come from the physics.
public class BattlePlayerTests : GameTest
{
	/// <summary>
	/// Set by each Battle call and replaced when a test loads the scene again; null until then.
	/// </summary>
	spt_test_main gm;
	spt_interface ui;

	/// <summary>
	/// Each test gets a fresh instance, so Data is reloaded before each one and the two display
	/// flags are forced off.
	/// </summary>
	public BattlePlayerTests()
	{
		Data.LoadData();
		Data.runOnPC = false;
		Data.showInfo = false;
	}

	/// Level 1; a quiet one has no waves and doors that hold, for zombies placed by the test.
	void Battle(bool quiet)
	{
		// Battle always plays level 1; levels are picked through Data.tmpLevel before the scene
		// loads.
		Data.tmpLevel = 1;
		Engine.LoadFirstScene("thegame");
		gm = Engine.FindAll<spt_test_main>()[0];
		ui = gm.interyourface_spt;
		// Zero enemies on both sides and a 999-second wave time keep waves from spawning while a
		// test runs.
		if (quiet) { gm.backenemynum = gm.frontenemynum = 0; gm.wavetime = 999; }
		Host.Frames(15);
		// The back door's HP is raised only after the 15 frames have run, so zombies placed at the
		// door by Zombie cannot break it.
		if (quiet) Data.backDoorHP = 1e6f;
	}

	/// A zombie of a kind at the back door, the player a metre inside from it.
	spt_zombie Zombie(int kind, int hp)
	{
		// createzombie leaves the zombie it made in gm.zombie_spt, which is read straight away,
		// before another call can replace it.
		gm.createzombie(1, new[] { kind });
		spt_zombie z = gm.zombie_spt;
		Host.Frames(1);
		// Only x is changed: the zombie keeps the height and depth it spawned at, and the player
		// is put 0.7 to its right.
		z.transform.position = new Vector3(-3.5f, z.transform.position.y, z.transform.position.z);
		z.hp = hp;
		gm.mainplayer.transform.position = new Vector3(-2.8f, 0, 5);
		Host.Frames(2);
		return z;
	}

	/// <summary>
	/// Projects a point up world units above the transform through the main camera, giving the
	/// screen point a Tap needs; 0.8 is used below for the body.
	/// </summary>
	Vector2 At(Transform t, float up) { return gm.maincamera.camera.WorldToScreenPoint(t.position + new Vector3(0, up, 0)); }

	void Tap(Vector2 p) { Host.Tap(p.x, p.y); }

	/// <summary>
	/// Opens the weapon box, waits 20 frames for the icons to slide out, then taps the weapon's
	/// icon named "wp" plus its number.
	/// </summary>
	void Take(int gun)
	{
		Host.Tap("weaponbox");
		Host.Frames(20);
		Host.Tap("wp" + gun);
		Host.Wait(1);
	}

	/// <summary>
	/// Reads the loaded count in front of the slash in the gun text, so "7/999" gives 7.
	/// </summary>
	int Clip() { return int.Parse(ui.guninfo.text.Split('/')[0]); }

	/// <summary>
	/// Fails the test if any log line starts with "Error:".
	/// </summary>
	void NoErrors() { Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error:")); }

	[Fact]
	public void HudStartsInTheLanguageWithOwnedWeaponsTheHandgunLifeAndMoney()
	{
		// Owning weapon 3 makes its box icon "wp3", while unowned weapon 2 shows "wp_none2".
		Data.gunHave[3] = true;
		Battle(true);
		Assert.Equal("pausescreen_en", ui.pauseScreen.texture.name);
		Assert.Equal("quitbtn_en", ui.quitGUI.texture.name);
		Assert.Equal(ui.leftBut.guiTexture.GetScreenRect(), ui.LEFT_RECT);
		Assert.Equal(ui.rightBut.guiTexture.GetScreenRect(), ui.RIGHT_RECT);
		Assert.Equal("wp3", ui.weaponIcons[3].texture.name);
		Assert.Equal("wp_none2", ui.weaponIcons[2].texture.name);
		Assert.Equal(1, ui.guntype);
		Assert.True(gm.playergun.transform.Find("handgun").gameObject.activeSelf);
		Assert.False(gm.playergun.transform.Find("shotgun").gameObject.activeSelf);
		Assert.Equal("7/999", ui.guninfo.text);
		Assert.Equal("wp_glow1", ui.weaponIcons[0].texture.name);

		// Money is raised by 100, but the counter shows "$50" after one frame and "$100" ten
		// frames later, so it climbs toward the sum over frames.
		Data.playerHP = 125;
		Data.playerMoney += 100;
		Host.Frames(1);
		Assert.Equal(0.65f, ui.LIFEBARTF.localScale.x, 3);
		Assert.Equal(new Color(0.5f, 0.5f, 0), ui.PlayerState.color);
		Assert.Equal("$50", ui.moneycounter.text);
		Host.Frames(10);
		Assert.Equal("$100", ui.moneycounter.text);
		NoErrors();
	}

	[Fact]
	public void HoldingADirectionWalksTurnsAndSwapsTheCameraAtTheHouseEdges()
	{
		Battle(true);
		Transform player = gm.mainplayer.transform;
		// Half a second held right moves the player 1 to 1.1 units, and localScale.x of -1 is how
		// he faces right.
		Host.Hold("rightbut", 0.5f);
		Assert.InRange(player.position.x, 1, 1.1f);
		Assert.Equal(-1, player.localScale.x);
		Host.Hold("leftbut", 0.5f);
		Assert.Equal(0, player.position.x, 1);
		Assert.Equal(1, player.localScale.x);
		Host.Frames(1);
		Assert.True(player.animation.IsPlaying("idle"));

		// a zombie at the player's side slows him
		spt_zombie z = Zombie(1, 1000);
		player.position = new Vector3(0, 0, 5);
		z.transform.position = new Vector3(-0.3f, 0, 5);
		z.changeorder(5);
		Host.Frames(5);
		float x = player.position.x;
		Host.Hold("leftbut", 0.5f);
		// Unslowed, half a second moves about 1 unit; beside the zombie the test expects 0.3 to
		// 0.7.
		Assert.InRange(x - player.position.x, 0.3f, 0.7f);
		UnityEngine.Object.Destroy(z.gameObject);

		// at the house's edge the arrow turns to a door; a touch takes the camera outdoors, the other way back
		Host.Hold("leftbut", 2);
		Assert.Equal(ui.houseleft, player.position.x, 3);
		Host.Frames(40);
		Assert.Equal("left_swap", ui.leftBut.guiTexture.texture.name);
		Host.Tap("leftbut");
		Host.Frames(40);
		// camerapos 2 and followplayer 2 mean outdoors; 1 and 1 mean indoors, where the indoor
		// part and push button come back.
		Assert.Equal(2, spt_interface.camerapos);
		Assert.Equal(2, ui.cam_spt.followplayer);
		Assert.False(gm.part_indoor.activeSelf);
		Assert.True(gm.part_outdoor.activeSelf);
		Assert.False(ui.pushGUI.gameObject.activeSelf);
		Assert.Equal("none", ui.leftBut.guiTexture.texture.name);
		Host.Tap("rightbut");
		Host.Frames(40);
		Assert.Equal(1, spt_interface.camerapos);
		Assert.Equal(1, ui.cam_spt.followplayer);
		Assert.True(gm.part_indoor.activeSelf);
		Assert.True(ui.pushGUI.gameObject.activeSelf);
		Assert.Equal("left", ui.leftBut.guiTexture.texture.name);
		Assert.True(player.position.x > ui.houseleft);
		NoErrors();
	}

	[Fact]
	public void GunsHitHeadBodyAndHelmetWithRanksCritsAndFireRate()
	{
		// Owns weapons 1 to 7; index 0 is left out.
		for (int i = 1; i < 8; i++) Data.gunHave[i] = true;
		Data.critUpgradeLevel[1] = 20;
		// 2500 experience gives the handgun rank 2, as the table in BattleWorldTests maps
		// 1000–2499 to 1 and 2500–4999 to 2.
		PlayerPrefSec.SetInt("gunexp1", 2500);
		Battle(true);

		// handgun: one shot a touch, double damage by crit, +10% by rank 2; head twice the body, helmet half
		spt_zombie z = Zombie(1, 60);
		// Two taps on the head box fire two rounds, leaving 6 of the 7 in the clip, and throw a
		// shell and a spark.
		Tap(At(z.transform.Find("headbox"), 0));
		Tap(At(z.transform.Find("headbox"), 0));
		Assert.Equal(6, Clip());
		Assert.True(((spt_shell)spt_test_main.shell_handgun[0]).gameObject.activeSelf);
		Assert.True(spt_test_main.spark_small_spt.gameObject.activeSelf || spt_test_main.spark_small2_spt.gameObject.activeSelf);
		Host.Frames(20);
		// Two head hits take 44 of 60, 22 a shot; a body shot then kills the 16 left, and money
		// rises with the kill.
		Assert.Equal(60 - 44, z.hp);
		int money = Data.playerMoney;
		Tap(At(z.transform, 0.8f));
		Host.Frames(20);
		Assert.False(z.needreportdead);
		Assert.True(Data.playerMoney > money);
		// shots[1] counts the handgun's shots that hit: the two head shots, with the body shot not
		// counted.
		Assert.Equal(2, spt_test_main.shots[1]);
		z = Zombie(4, 100);
		Tap(At(z.transform.Find("helmbox"), 0.04f));
		Host.Frames(20);
		// The helmet hit takes 11, half a head hit's 22.
		Assert.Equal(89, z.hp);
		UnityEngine.Object.Destroy(z.gameObject);

		// the top, the ground and the far wall stop a bullet with a spark and a sound
		gm.mainplayer.transform.position = new Vector3(0, 0, 5);
		int sparks = spt_test_main.spark_solid_using;
		// Taps at the top edge, the bottom edge and the left edge, each after a 0.2 s wait so the
		// handgun can fire again.
		foreach (Vector2 p in new[] { new Vector2(512, 767), new Vector2(512, 0), new Vector2(0, 425) })
		{
			Host.Wait(0.2f);
			Tap(p);
			spt_bt bt = ui.newbt_spt;
			Host.Wait(1);
			// A bullet that hit something solid has no rigidbody left and lies inside the house's
			// bounds.
			Assert.False(bt.rigidbody);
			Assert.InRange(bt.transform.position.y, -1, 3.2f);
			Assert.InRange(bt.transform.position.x, -11, 3.6f);
		}
		// The solid spark pool has five slots used in turn, so three hits move the index by three
		// modulo 5.
		Assert.Equal((sparks + 3) % 5, spt_test_main.spark_solid_using);
		Assert.Equal(3, GameObject.Find("sound_pa").audio.playCount);

		// held: the uzi and M4 fire at their rates, every bullet a body hit
		foreach (int[] gun in new[] { new[] { 2, 12 }, new[] { 3, 25 } })
		{
			z = Zombie(1, 1000);
			Take(gun[0]);
			Host.Hold(At(z.transform, 0.8f), 1);
			Host.Frames(20);
			// Both clips hold 30 when taken, so 30 minus what is left is the count fired in one
			// second of holding.
			int fired = 30 - Clip();
			Assert.InRange(fired, gun[0] == 2 ? 6 : 5, 8);
			// Every bullet is a body hit; for example eight uzi bullets leave 1000 − 96 = 904.
			Assert.Equal(1000 - gun[1] * fired, z.hp);
			UnityEngine.Object.Destroy(z.gameObject);
		}
		NoErrors();
	}

	[Fact]
	public void SniperShotgunChainsawAndGrenadesHitAsWritten()
	{
		for (int i = 1; i < 8; i++) Data.gunHave[i] = true;
		// havePerk[4] is set for this test; the expected damage below is measured with it on.
		Data.havePerk[4] = true;
		Battle(true);

		// the sniper's AP bullet goes through both zombies, the second hit weaker
		spt_zombie a = Zombie(1, 1000), b = Zombie(1, 1000);
		Take(4);
		Tap(At(a.transform, 0.8f));
		Host.Frames(20);
		// The bullet passes the first zombie for 180 and hits the second for 135, three quarters
		// of that, 315 in all.
		Assert.Equal(2000 - 180 - 135, a.hp + b.hp);

		// shotgun: spread pellets and a slug, which passes six zombies indoors, three outdoors
		Take(6);
		Tap(At(a.transform, 0.8f));
		Host.Frames(20);
		// The shotgun's pellets deal more than the sniper's 315 and push at least one zombie back.
		Assert.True(a.hp + b.hp < 2000 - 315);
		Assert.True(a.bepush + b.bepush > 0);
		foreach (int pos in new[] { 0, 2 })
		{
			// camerapos is set directly, 0 for indoors and 2 for outdoors, to change how many
			// zombies the slug may pass.
			spt_interface.camerapos = pos;
			Host.Wait(1);
			Tap(new Vector2(1019, 425));
			// Only bullets whose deathclock is still above 1.9 are counted, which picks out the
			// ones from this tap.
			spt_bt[] shot = Engine.FindAll<spt_bt>().Where(t => t.deathclock > 1.9f).ToArray();
			// A shot is six bullets, all with rigidbodies and six different directions, one of
			// them the slug.
			Assert.Equal(6, shot.Count(t => t.rigidbody));
			Assert.Equal(6, shot.Select(t => t.movedir).Distinct().Count());
			spt_bt slug = shot.Single(t => t.name == "bulletap(Clone)");
			// canhit is how many zombies the slug may still pass through: six indoors, three
			// outdoors.
			Assert.Equal(pos == 0 ? 6 : 3, slug.canhit);
			Assert.False(slug.transform.Find("trail").gameObject.activeSelf);
		}
		spt_interface.camerapos = 0;

		// the chainsaw's blade cuts what it touches, 50 a cut
		Host.Frames(60);
		// The chainsaw test starts both zombies from 1000 again, so damage is counted from there.
		a.hp = b.hp = 1000;
		Take(7);
		Host.Hold(At(a.transform, 0.8f), 0.5f);
		int cut = 2000 - a.hp - b.hp;
		// Half a second held must cut at least six times, and damage comes only in whole cuts of
		// 50.
		Assert.True(cut >= 300 && cut % 50 == 0);
		// Holding the chainsaw uses its ammo, so at least three units are gone from the count.
		Assert.True(Clip() <= 47);

		// a grenade is thrown, bursts on a zombie, its blast hurting both once; another bursts after its time
		a.hp = b.hp = 1000;
		Take(5);
		Tap(At(a.transform, 0.8f));
		Host.Frames(60);
		// One grenade's blast takes 150 from each zombie once, and one of the three grenades is
		// used.
		Assert.Equal(850, a.hp);
		Assert.Equal(850, b.hp);
		Assert.Equal(2, Clip());
		Host.Wait(1);
		// A tap near the top throws the second grenade away from the zombies, so it bursts on its
		// timer, not on a hit.
		Host.Tap(512, 760);
		Host.Wait(2.8f);
		// No burst 2.8 s after the throw; twenty frames later the explosion effect is on and the
		// far blast has not hurt the zombie.
		Assert.False(GameObject.Find("boom(Clone)"));
		Host.Frames(20);
		Assert.True(spt_test_main.lei_explo_spt.gameObject.activeSelf);
		Assert.Equal(850, a.hp);
		NoErrors();
	}

	[Fact]
	public void ReloadsShellByShellAndEmptyWeaponsFallBackToTheHandgun()
	{
		Data.gunHave[6] = true;
		Battle(true);
		Vector2 left = new Vector2(5, 425);
		// Seven taps empty the handgun's 7-round clip, nine frames apart so each one fires, and
		// the gun shows its reload art.
		for (int i = 0; i < 7; i++) { Tap(left); Host.Frames(9); }
		Transform gun = ui.playerguncur.transform;
		Assert.True(gun.Find("gun_reload").gameObject.activeSelf);
		Assert.False(gun.Find("gun_body").gameObject.activeSelf);
		Host.Wait(1);
		// After a second of reloading the clip is full again; 999 reserve is shown for the
		// handgun.
		Assert.Equal("7/999", ui.guninfo.text);
		Assert.True(gun.Find("gun_body").gameObject.activeSelf);

		// the shotgun reloads one shell at a time; a touch stops it
		Take(6);
		Assert.Equal("8/16", ui.guninfo.text);
		// Eight shots and eight one-second waits end with 3 loaded and 13 in reserve, three shells
		// reloaded one at a time from 16.
		for (int i = 0; i < 8; i++) { Tap(left); Host.Wait(1); }
		Assert.Equal("3/13", ui.guninfo.text);
		// A tap during the reload stops it, and the count stays at 3/13.
		Tap(left);
		Host.Wait(1);
		Assert.Equal("3/13", ui.guninfo.text);

		// three grenades, then the handgun
		Take(5);
		// Each tap throws one grenade and the weapon stays 5 until the third is gone, then falls
		// back to the handgun, 1.
		for (int i = 0; i < 3; i++) { Assert.Equal(5, ui.guntype); Tap(left); Host.Wait(1.1f); }
		Assert.Equal(3, Engine.FindAll<spt_grenade>().Count);
		Assert.Equal(1, ui.guntype);
		NoErrors();
	}

	[Fact]
	public void WeaponBoxPausesShowsAmmoAndTakesAnOwnedWeapon()
	{
		Data.gunHave[6] = true;
		Battle(true);
		Host.Tap("weaponbox");
		// Opening the weapon box stops game time at once, before its icons slide in.
		Assert.Equal(0, Time.timeScale);
		Host.Frames(20);
		Assert.True(GameObject.Find("weaponblack"));
		// wp6 sits five steps of 0.09 right of 0.3, at 0.75.
		Assert.Equal(0.3f + 0.09f * 5, GameObject.Find("wp6").transform.position.x, 3);
		// An owned weapon's ammo bar has a length; an unowned one's is 0, and the two get
		// different press colours.
		Assert.Equal(1.7f, ui.ammoBar[6].localScale.x, 3);
		Assert.Equal(0, ui.ammoBar[2].localScale.x);
		Assert.Equal(ui.weaponColors[1], ui.weaponIcons[2].GetComponent<ChangeImage>().mouseDownColor);
		Assert.Equal(ui.weaponColors[0], ui.weaponIcons[6].GetComponent<ChangeImage>().mouseDownColor);
		// Tapping an unowned weapon keeps the box open and time stopped; tapping an owned one
		// closes it and sets time back to 1.
		Host.Tap("wp2");
		Assert.Equal(0, Time.timeScale);
		Host.Tap("wp6");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(6, ui.guntype);
		Host.Frames(20);
		Assert.False(GameObject.Find("wp6"));
		Assert.False(GameObject.Find("weaponblack"));
		Assert.Equal("wp_glow6", ui.weaponIcons[0].texture.name);
		// Opening and closing the box again without picking leaves the weapon and game time as
		// they were.
		Host.Tap("weaponbox");
		Host.Tap("weaponbox");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(6, ui.guntype);
		NoErrors();
	}

	[Fact]
	public void PushKnocksBackAndWaitsItsTimeWithItsBarFilling()
	{
		Battle(true);
		spt_zombie z = Zombie(1, 1000);
		Host.Tap("pushbtn");
		// Each push takes 10 HP and pushes the zombie back by more than 150.
		Assert.Equal(990, z.hp);
		Assert.True(z.bepush > 150);
		Host.Wait(7.5f);
		// At 7.5 s the push bar is half full, and a tap then does nothing; after 15 s in all the
		// push works again.
		Assert.Equal(0.5f, ui.pushBtn[1].transform.localScale.y, 1);
		Host.Tap("pushbtn");
		Assert.Equal(990, z.hp);
		Host.Wait(7.5f);
		Host.Tap("pushbtn");
		Assert.Equal(980, z.hp);
		NoErrors();
	}

	[Fact]
	public void PauseResumesOrQuitsToLoadingSavingExperience()
	{
		Battle(true);
		spt_zombie z = Zombie(1, 1000);
		Host.Tap("pausebtn");
		Host.Frames(30);
		Assert.Equal(0, Time.timeScale);
		// Host.Look lists what is drawn; the pause screen image must be there while paused and
		// gone once resumed.
		Assert.Contains(Host.Look(), l => l.StartsWith("image pausescreen"));
		Host.Tap("resumebtn");
		Assert.Equal(1, Time.timeScale);
		Host.Frames(40);
		Assert.DoesNotContain(Host.Look(), l => l.StartsWith("image pausescreen") || l.StartsWith("image resumebtn"));
		// One handgun hit before quitting; quitting saves it as gunexp1 = 1, loads "loading", sets
		// levelIndex 0 and restores time.
		Tap(At(z.transform, 0.8f));
		Host.Frames(20);
		Host.Tap("pausebtn");
		Host.Frames(30);
		Host.Tap("quitbtn");
		Assert.Contains("loading", Engine.loadedScenes);
		Assert.Equal(0, Data.levelIndex);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, PlayerPrefSec.GetInt("gunexp1"));
		NoErrors();
	}

	[Fact]
	public void LevelOneIsWonByTouchingBesideTheZombies()
	{
		Battle(false);
		int money = Data.playerMoney;
		// Runs while the scene is "thegame", tapping the live zombie nearest the player every
		// eight frames, and fails after 2000 rounds.
		for (int n = 0; Engine.loadedLevelName == "thegame"; n++)
		{
			Assert.True(n < 2000, "not won");
			spt_zombie z = Engine.FindAll<spt_zombie>().Where(t => t.needreportdead).OrderBy(t => Math.Abs(t.transform.position.x - gm.mainplayer.transform.position.x)).FirstOrDefault();
			// The tap point's x is clamped to 5..1019, as zombies off screen would give points the
			// tap cannot reach.
			if (z) { Vector2 p = At(z.transform, 0.8f); Host.Tap(Mathf.Clamp(p.x, 5, 1019), p.y); }
			Host.Frames(8);
		}
		// Winning level 1 moves levelIndex to 1 and saves levelNum 2, with money above the start.
		Assert.Equal(1, Data.levelIndex);
		Assert.Equal(2, PlayerPrefSec.GetInt("levelNum"));
		Assert.True(Data.playerMoney > money);
		NoErrors();
	}
}
