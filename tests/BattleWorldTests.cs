/*
 * Loads the battle scene through the GameTest Battle helper at chosen levels and checks the world
 * side: level setup from gifts, saved experience and level number, wave timing and sides, zombie
 * kinds reacting to hits, the medic pack, the camera, and how a level ends in loss or win.
 * Zombies, KillAll and Until are shared by the tests: Until steps single frames until a condition
 * holds, and the end-of-level tests run their checks inside it as the scene changes. Values saved
 * through PlayerPrefSec are read back to check what a level stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// The battle's world: the thegame scene, waves, zombies, medic pack, camera, end of a level.
public class BattleWorldTests : GameTest
{
	public BattleWorldTests() { Data.LoadData(); }

	/// <summary>
	/// A zombie counts as alive while needreportdead is set, so this list skips the dying and the
	/// dead.
	/// </summary>
	static List<spt_zombie> Zombies() { return Engine.FindAll<spt_zombie>().FindAll(z => z.needreportdead); }

	/// <summary>
	/// The third argument of behit picks the part hit; 1 is the head, so each kill here also counts
	/// as a headshot.
	/// </summary>
	static void KillAll() { foreach (spt_zombie z in Zombies()) z.behit(9999, 0, 1); }

	/// Steps frames until the condition holds, failing after the given seconds.
	static void Until(Func<bool> done, float seconds)
	{
		// The budget is seconds times 60 frames, for example 36 s gives 2160 frames; the test
		// fails when it runs out first.
		for (int n = (int)(seconds * 60); !done(); n--) { Assert.True(n > 0, "timed out"); Host.Frames(1); }
	}

	/// <summary>
	/// Reads the main texture offset, which is how a sheet sprite's current frame shows.
	/// </summary>
	static Vector2 Frame(GameObject g) { return g.renderer.material.GetTextureOffset("_MainTex"); }

	[Fact]
	public void LevelStartsFromGiftsSavedExperienceAndLevelNumber()
	{
		for (int gift = 2; gift <= 5; gift++)
		{
			// Only otherGift[3..5] is set, with the matching one true; gift 2 sets none of them.
			for (int i = 3; i <= 5; i++) Data.otherGift[i] = i == gift;
			spt_test_main gm = Battle(1);
			// Gift 2 gives door 0; gifts 3 to 5 give doors 1 to 3, with 100 HP per step, so gift 5
			// gives 400.
			int door = gift < 3 ? 0 : gift - 2;
			Assert.Equal(100 * (door + 1), Data.doorHPMax);
			Assert.Equal(Data.doorHPMax, Data.frontDoorHP);
			Assert.Equal("door" + door, gm.doors[0].renderer.material.mainTexture.name);
			Assert.Equal("door" + door, gm.doors[1].renderer.material.mainTexture.name);
		}
		Assert.False(PlayerPrefSec.GetBoolean("firstGame", true));
		// Index 0 is not saved; the rest test each side of the rank steps, for example 999 gives
		// 0, 1000 gives 1 and 10000 gives 4.
		int[] exp = { 0, 999, 1000, 2500, 4999, 5000, 9999, 10000 };
		for (int i = 1; i < 8; i++) PlayerPrefSec.SetInt("gunexp" + i, exp[i]);
		spt_test_main m = Battle(1);
		Assert.Equal(new[] { 0, 0, 1, 2, 2, 3, 3, 4 }, spt_test_main.gunexplevel);
		// The blood, door knock and handgun shell pools each hold five.
		Assert.Equal(new[] { 5, 5, 5, 5 }, new[] { spt_test_main.small_blood.length, spt_test_main.blood_full.length, spt_test_main.knockdoor.length, spt_test_main.shell_handgun.length });
		Assert.False(spt_test_main.lei_explo_spt.gameObject.activeSelf);
		Assert.Same(m.mainplayer, m.interyourface_spt.mainplayer);
		Assert.Equal(250, Data.playerHP);
		Assert.Equal(2, m.totalwave);
		Assert.Equal(1.9f, m.zombierate, 3);
		Assert.Equal(1.01f, spt_test_main.globalspeedmulti, 3);

		// past level 35 the data of 23..35 come back, faster and harder; a replayed level pays less
		Data.levelNum = 45;
		// Level 40 runs on the data of 27, since past 35 the levels 23 to 35 repeat, 36 being 23;
		// the 1.1 factor makes it faster and harder.
		m = Battle(40);
		Assert.StartsWith("level27", m.thisleveldata.name);
		Assert.Equal(1.27f * 1.1f, spt_test_main.globalspeedmulti, 3);
		Assert.Equal(1.54f * 1.1f, spt_test_main.globalattackmulti, 3);
		// Money pays 0.3 of the rate because levelNum 45 is above 40, so the level was played
		// before.
		Assert.Equal(1.54f * 0.3f, spt_test_main.globalmoneymulti, 3);
		// (3 + 9) × 1.1 = 13.2, cut to 13 back enemies.
		Assert.Equal((int)((3 + 9) * 1.1f), m.backenemynum);
		Assert.Equal(0.3f, m.zombierate, 3);
		m = Battle(66); // 12 a side, each 15.6 at 1.3: the kills to make are the zombies to come
		Assert.Equal(m.backenemynum + m.frontenemynum, spt_test_main.needkill);
	}

	[Fact]
	public void WavesSpawnAtTheirSideAndTheNextComesOnTimeOrKills()
	{
		spt_test_main gm = Battle(1);
		Host.Wait(2.6f);
		// The first zombie appears within 2.6 s, alone, with order 1, from the west past x −8.5,
		// and only the west tip flashes.
		spt_zombie z = Assert.Single(Zombies());
		Assert.Equal(1, z.order);
		Assert.True(z.transform.position.x < -8.5f);
		Assert.True(gm.westenemytip.flash);
		Assert.False(gm.eastenemytip.flash);
		Host.Wait(3.5f);
		Assert.Equal(2, Zombies().Count);
		Until(() => gm.curwave == 1, 36);
		// Wave 1 sets needkill to 7, comes from the east, and its zombie gets order 2.
		Assert.Equal(7, spt_test_main.needkill);
		Assert.True(gm.eastenemytip.flash);
		Host.Wait(2.6f);
		Assert.Equal(2, Zombies().Last().order);

		// endless level: each wave killed brings the next, bigger and faster, from another side
		gm = Battle(0);
		// KillAll runs every frame, so the endless level's next wave comes only because the
		// previous one is dead.
		Until(() => { KillAll(); return gm.curwave == 1; }, 15);
		Assert.Equal(2, gm.wavetype);
		Assert.Equal(8, gm.frontenemynum);
		Assert.Equal(0, gm.backenemynum);
		Assert.Equal(1.05f, spt_test_main.globalspeedmulti, 3);
		Assert.True(gm.wavetime > 40);
	}

	[Fact]
	public void IntroWavePausesUntilATouchAndSpecialWaveShowsItsBanner()
	{
		spt_test_main gm = Battle(5);
		GameObject intro = GameObject.Find("intro6(Clone)");
		Assert.True(intro);
		// The intro stops game time and nothing spawns during four seconds of waiting; a tap
		// clears it and sets time back to 1.
		Assert.Equal(0, Time.timeScale);
		Host.Wait(4);
		Assert.Empty(Zombies());
		Host.Tap(512, 500);
		Assert.Equal(1, Time.timeScale);
		Assert.False(gm.interyourface_spt.introscreen);
		Host.Wait(1);
		Assert.False(intro.activeSelf);
		Host.Wait(1.6f);
		Assert.NotEmpty(Zombies());
		Until(() => gm.curwave == 1, 40);
		// Reaching wave 1 on this level shows a special wave banner, which is gone three seconds
		// later.
		GameObject banner = GameObject.Find("spwave21(Clone)");
		Assert.True(banner);
		Host.Wait(3);
		Assert.False(banner);
	}

	[Fact]
	public void ZombiesDieByTheirHitsAndDogsPetsAndBatsAct()
	{
		spt_test_main gm = Battle(1);
		// Each zombie is made with createzombie and read from zombie_spt at once, before the next
		// call replaces it.
		Func<int, spt_zombie> make = k => { gm.createzombie(1, new[] { k }); return gm.zombie_spt; };
		spt_zombie head = make(1), body = make(2), helm = make(4), dog = make(5), master = make(7), bat = make(8);
		Host.Frames(3);
		int money = Data.playerMoney;
		AudioSource headshot = GameObject.Find("sound_headshot").audio;
		head.behit(9999, 0, 1);
		Assert.True(Data.playerMoney > money);
		// A head kill pays money, counts one headshot, shows the head piece "toutwo", throws a
		// head prop and plays the headshot sound.
		Assert.Equal(1, spt_test_main.thislevelheadshot);
		Assert.True(head.transform.Find("toutwo").gameObject.activeSelf);
		Assert.True(GameObject.Find("headmeat(Clone)"));
		Assert.Equal(1, headshot.playCount);

		float x = body.transform.position.x;
		int hp = body.hp;
		// The second argument pushes the zombie back, seen as x going down over five frames; the
		// damage is 10.
		body.behit(10, 100, 2);
		Assert.Equal(hp - 10, body.hp);
		Host.Frames(5);
		Assert.True(body.transform.position.x < x);
		body.behit(9999, 0, 2);
		Assert.True(body.animation.IsPlaying("dead"));
		hp = helm.hp;
		// A helmet hit, part 3, takes half: 20 does 10.
		helm.behit(20, 0, 3);
		Assert.Equal(hp - 10, helm.hp);
		helm.behit(9999, 0, 4);
		Host.Frames(1);
		// The helmet zombie is gone the next frame, while the body-killed one plays "dead" and
		// goes only after about three seconds.
		Assert.False(helm);
		Assert.True(GameObject.Find("bodymeat(Clone)"));
		Assert.Equal(3, spt_test_main.thislevelkill);
		Host.Wait(3.1f);
		Assert.False(body);

		// a hit dog is shocked, then runs angry; a zombie's pet follows it and is freed when it is hit
		float speed = dog.maxspeed;
		// A hit dog switches to order 10 and head "tou2", then after 0.6 s to order 1, head
		// "tou3", and more than twice its speed.
		dog.behit(1, 0, 2);
		Assert.Equal(10, dog.order);
		Assert.True(dog.transform.Find("tou2").gameObject.activeSelf);
		Host.Wait(0.6f);
		Assert.True(dog.transform.Find("tou3").gameObject.activeSelf);
		Assert.Equal(1, dog.order);
		Assert.True(dog.maxspeed > 2 * speed);
		// A pet walks at its master's speed; hitting the master sets the pet free, as a dog with
		// order 10.
		spt_zombie pet = master.mydog_spt;
		Assert.True(pet.imapet);
		Assert.Equal(master.maxspeed, pet.maxspeed);
		master.behit(1, 0, 2);
		Assert.False(pet.imapet);
		Assert.Equal(10, pet.order);

		// a bat flies over the door to the player and bites
		Assert.True(bat.transform.position.y > 1);
		// The bat starts above 1, reaches order 6, and two seconds later has bitten the player.
		Until(() => bat.order == 6, 15);
		Host.Wait(2);
		Assert.True(Data.playerHP < Data.playerHPMax);
		int needkill = spt_test_main.needkill;
		bat.behit(9999, 0, 2);
		// Killing the bat lowers needkill by one and removes it the next frame.
		Assert.Equal(needkill - 1, spt_test_main.needkill);
		Host.Frames(1);
		Assert.False(bat);
	}

	[Fact]
	public void MedicPackHealsInReachAndCameraFollowsAndShakes()
	{
		spt_test_main gm = Battle(1);
		Host.Frames(1);
		Data.playerHP = 100;
		Transform player = gm.mainplayer.transform;
		// Putting the player 0.2 from the pack heals 5 in one frame; for the next second it does
		// not heal again.
		player.position = new Vector3(gm.medpack_spt.transform.position.x + 0.2f, player.position.y, player.position.z);
		Host.Frames(1);
		Assert.Equal(105, Data.playerHP);
		Assert.True(spt_test_main.addhp_spt.gameObject.activeSelf);
		Host.Wait(1);
		Assert.Equal(105, Data.playerHP);
		// Healing stops at the maximum: from two below, 0.6 s later HP is exactly playerHPMax.
		Data.playerHP = Data.playerHPMax - 2;
		Host.Wait(0.6f);
		Assert.Equal(Data.playerHPMax, Data.playerHP);

		Transform cam = gm.maincamera.transform;
		// The camera keeps x at half the player's x and y 0.73 above him; a set screenshake moves
		// y off that in one frame.
		Assert.Equal(player.position.x * 0.5f, cam.position.x, 3);
		Assert.Equal(player.position.y + 0.73f, cam.position.y, 3);
		spt_test_camera.screenshake = 0.5f;
		Host.Frames(1);
		Assert.NotEqual(player.position.y + 0.73f, cam.position.y, 3);
	}

	[Fact]
	public void FirstBattleFromLoadingIsLostWhenNothingIsDone()
	{
		Data.levelIndex = 2;
		Data.tmpLevel = 1;
		// Both block counters start at 0 so the test can see the zombies block the player.
		spt_interface.playerblockleft = spt_interface.playerblockright = 0;
		Engine.LoadFirstScene("loading");
		// The loading scene must move on to "thegame" within a second.
		Until(() => Engine.loadedLevelName == "thegame", 1);
		spt_test_main gm = Engine.FindAll<spt_test_main>()[0];
		GameObject door = gm.backdoor;
		AudioSource knock = GameObject.Find("sound_door").audio, crush = GameObject.Find("sound_doorcrush").audio;
		HashSet<float> frames = new HashSet<float>();
		HashSet<int> orders = new HashSet<int>();
		float blood = 0;
		bool slow = false;
		// Runs at most 90 seconds while the player does nothing, recording door frames, zombie
		// orders, the most screen blood and whether the slow black-screen end showed, until the
		// scene changes.
		Until(() =>
		{
			if (Engine.loadedLevelName != "thegame") return true;
			frames.Add(Frame(door).x);
			foreach (spt_zombie z in Zombies()) orders.Add(z.order);
			blood = Math.Max(blood, gm.leftblood.guiTexture.color.a + gm.rightblood.guiTexture.color.a);
			// A time scale of 0.2 with the black screen on is the losing slow-down.
			slow |= Time.timeScale == 0.2f && gm.blackscreen.gameObject.activeSelf;
			return false;
		}, 90);
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error:"));
		// the door's four pictures as it breaks, knocks and its crash; zombies at the door, dropping
		// in at the three places (the shelf too), hunting and biting the player
		Assert.Equal(new[] { 0, 0.25f, 0.5f, 0.75f }, frames.OrderBy(f => f));
		Assert.True(knock.playCount > 5);
		Assert.True(crush.playCount > 0);
		// Every order seen must be one of these seven.
		Assert.Subset(orders, new HashSet<int> { 1, 3, 5, 6, 7, 8, 9 });
		Assert.True(blood > 0);
		Assert.True(spt_interface.playerblockleft + spt_interface.playerblockright > 0);
		Assert.True(slow);
		// A lost first battle still moves levelIndex to 1, keeps levelNum 1, clears firstGame,
		// saves totalkill and then loads "upgrade".
		Assert.Equal(1, Data.levelIndex);
		Assert.Equal(1, PlayerPrefSec.GetInt("levelNum"));
		Assert.False(PlayerPrefSec.GetBoolean("firstGame", true));
		Assert.True(PlayerPrefSec.HasKey("totalkill"));
		Until(() => Engine.loadedScenes.Contains("upgrade"), 1);
	}

	[Fact]
	public void AllKilledWinsTheLevelAndSavesTheCounts()
	{
		try
		{
			// Runs twice: first with maxLevel 100, then with maxLevel 1 on levelNum 3, which sends
			// the player back to levelIndex 0.
			foreach (int max in new[] { 100, 1 })
			{
				Data.levelNum = max == 1 ? 3 : 1;
				spt_test_main gm = Battle(1);
				int money = Data.playerMoney;
				// shots[2] = 40 is saved at the end as gunexp2; the second run adds 40 more, for
				// 80.
				spt_test_main.shots[2] = 40;
				bool clear = false;
				Data.maxLevel = max;
				Until(() =>
				{
					if (Engine.loadedLevelName != "thegame") return true;
					KillAll();
					// A time scale of 0.2 with the day-clear picture on is the winning slow-down.
					clear |= Time.timeScale == 0.2f && gm.dayclear.gameObject.activeSelf;
					return false;
				}, 60);
				Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error:"));
				Assert.True(clear);
				Assert.Equal(max == 1 ? 0 : 1, Data.levelIndex);
				Assert.Equal(max == 1 ? 3 : 2, PlayerPrefSec.GetInt("levelNum"));
				Assert.Equal(Data.playerMoney, PlayerPrefSec.GetInt("playerMoney"));
				Assert.True(Data.playerMoney > money);
				Assert.Equal(Data.allMoney, PlayerPrefSec.GetInt("allMoney"));
				Assert.Equal(max == 1 ? 80 : 40, PlayerPrefSec.GetInt("gunexp2"));
				// Saved totals add up over the two runs: 7 kills a run, all headshots since
				// KillAll hits part 1.
				Assert.Equal(max == 1 ? 14 : 7, PlayerPrefSec.GetInt("totalkill"));
				Assert.Equal(max == 1 ? 14 : 7, PlayerPrefSec.GetInt("totalheadshot"));
			}
		}
		finally { Data.maxLevel = 100; }
	}
}
