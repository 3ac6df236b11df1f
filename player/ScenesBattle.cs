// The battle's world: the `thegame` scene (the house with its doors, the zombies' places, the walls
// the bullets meet, the sounds, the camera, the wave tips and screen pictures, and the spt_test_main
// object wired as its inspector was) and the prefabs the battle loads by path: the effect pools, the
// thirteen zombie kinds, the dead meat, the level data (made from the level number), the intro
// pictures and the special-wave banner. The HUD and the player's prefabs are in ScenesBattlePlayer.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterBattle() { BattleWorld.Register(); }

	static class BattleWorld
	{
		// The world along x, back (left) to front (right): zombies come from the ends to the doors.
		const float ZbPosX = 9f, DoorX = 3.6f, EnterX = 3f, FloorY = 0f, WorldZ = 5f, BoxZ = 6f;

		static readonly string[] EffectNames = { "blood_small", "blood_small2", "blood_big", "blood_big2", "blood_head",
			"splash_helm1", "splash_helm2", "smoke", "blood_full", "blood_full2", "blood_sniper", "spark_solid", "knockdoor",
			"dogshock", "lei_explo", "spark_small", "spark_small2", "spark_big", "spark_big2", "spark_sniper", "spark_sniper2",
			"addhp", "bobo" };
		static readonly int[] EffectFrames = { 4, 4, 5, 5, 6, 4, 4, 6, 8, 8, 5, 3, 4, 4, 8, 3, 3, 3, 3, 3, 3, 6, 5 };

		static readonly string[] SoundNames = { "btn", "changewp", "fire_handgun", "fire_shotgun", "fire_m4", "reloadstart",
			"reloadfin", "shelldrop", "chainsaw", "explo", "fezombiedead1", "fezombiedead2", "mazombiedead1", "mazombiedead2", "mazombiedead3",
			"headshot", "fire_uzi", "victory", "lose", "push", "ding", "pa", "door", "doorcrush" };

		// Zombie kinds 1..13: hp, speed, attack, money, dead sound, flags.
		const int Helm = 1, Dog = 2, WithDog = 4, Bat = 8, Fast = 16, Angry = 32;
		static readonly int[,] Kinds = {
			{ 60, 50, 8, 100, 16, 0 },           // 1 walker
			{ 50, 60, 6, 100, 14, 0 },           // 2 woman
			{ 120, 40, 12, 150, 17, 0 },         // 3 fat one
			{ 80, 50, 8, 150, 18, Helm },        // 4 helmet
			{ 40, 80, 5, 15, 0, Dog },           // 5 dog
			{ 60, 55, 8, 120, 16, Fast },        // 6 runner
			{ 80, 50, 8, 150, 17, WithDog },     // 7 with a dog
			{ 30, 120, 4, 15, 0, Bat },          // 8 bat
			{ 160, 40, 14, 200, 18, Helm },      // 9 fat helmet
			{ 300, 35, 20, 300, 17, 0 },         // 10 brute
			{ 100, 70, 10, 200, 16, Helm | Fast },// 11 fast helmet
			{ 60, 60, 8, 20, 0, Dog | Angry },   // 12 angry dog
			{ 30, 80, 5, 10, 0, Dog },           // 13 pet dog (made by createpet)
		};

		public static void Register()
		{
			Engine.RegisterScene("thegame", BuildBattle);
			for (int i = 0; i < EffectNames.Length; i++)
			{
				string name = EffectNames[i];
				int frames = EffectFrames[i];
				Engine.RegisterPrefab("Prefabs/" + name, () => Effect(name, frames));
			}
			Engine.RegisterPrefab("Prefabs/shell_handgun", Shell);
			for (int k = 1; k <= 13; k++) { int kind = k; Engine.RegisterPrefab("Prefabs/zombie" + k, () => Zombie(kind)); }
			Engine.RegisterPrefab("Prefabs/headmeat", () => Meat("headmeat"));
			Engine.RegisterPrefab("Prefabs/bodymeat", () => Meat("bodymeat"));
			for (int n = 0; n <= 35; n++)
			{
				int level = n;
				Engine.RegisterPrefab("Prefabs/levels/level" + n, () => Level(level));
				int intro = IntroOf(n);
				if (intro > 0) Engine.RegisterPrefab("Prefabs/intros/intro" + intro, () => Intro(intro));
			}
			Engine.RegisterPrefab("Prefabs/spwave/spwave" + SpWave, SpWaveBanner);
		}

		/// An object placed in the world, with a blank picture when asked.
		static GameObject Put(string name, Transform parent, float x, float y, float z, bool picture)
		{
			GameObject g = Obj(name, parent);
			g.transform.position = new Vector3(x, y, z);
			if (picture) g.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(name);
			return g;
		}

		/// A box collider the bullets meet, size in world units.
		static GameObject Box(string name, Transform parent, float x, float y, float w, float h, float z)
		{
			GameObject g = Obj(name, parent);
			g.transform.localPosition = new Vector3(x, y, z);
			g.AddComponent<BoxCollider>().size = new Vector3(w, h, 2);
			return g;
		}

		/// A GUI texture of a colour, no alpha until its script shows it.
		static GUITexture Pic(string name, float x, float y, float w, float h, Color color)
		{
			GUITexture t = Gui(name, null, x, y, w, h);
			t.color = color;
			return t;
		}

		static void BuildBattle()
		{
			// backgrounds, sky, the house's indoor and outdoor parts
			Put("bg_back", null, -6.5f, 0.73f, 10, true);
			Put("bg_front", null, 6.5f, 0.73f, 10, true);
			Put("cloud", null, 0, 3, 11, true).AddComponent<spt_cloud>();
			GameObject indoor = Put("part_indoor", null, 0, 0, WorldZ + 2, false);
			Put("house_in", indoor.transform, 0, 1.5f, WorldZ + 2, true);
			spt_solidsp light = Put("house_light", indoor.transform, 0, 3, WorldZ + 1, true).AddComponent<spt_solidsp>();
			light.framepos = Frames(4);
			light.framemax = 3;
			light.framerate = 0.1f;
			GameObject outdoor = Put("part_outdoor", null, 0, 0, WorldZ - 1, false);
			Put("house_out", outdoor.transform, 0, 1.5f, WorldZ - 1, true);

			// places the scripts find by name
			float[] places = {
				-ZbPosX, FloorY, ZbPosX, FloorY, -EnterX, FloorY, EnterX, FloorY, -EnterX, FloorY, EnterX, FloorY,
				-1.5f, 1.6f, 1.5f, 1.6f, -2.2f, 2.6f, -2.8f, 1.2f, -1.6f, 1.2f, -2.2f, FloorY, 0, FloorY, -3.2f, FloorY, 3.2f, FloorY };
			string[] names = { "backzbpos", "frontzbpos", "backenter", "frontenter", "backboder", "frontboder",
				"inhousezbpos", "inhousezbpos2", "inhousezbpos3", "shelfleft", "shelfright", "shelfground", "thecenter",
				"shellbackboder", "shellfrontboder" };
			for (int i = 0; i < names.Length; i++) Put(names[i], null, places[2 * i], places[2 * i + 1], WorldZ, false);
			Put("housefloor", null, 0, FloorY, WorldZ, true);

			// the walls the bullets meet
			GameObject walls = Obj("walls", null);
			Box("groundbox", walls.transform, 0, FloorY - 0.5f, 40, 1, BoxZ);
			Box("topbox", walls.transform, 0, 3.6f, 2 * DoorX, 1, BoxZ);
			Box("wallbox", walls.transform, -ZbPosX - 2, 3, 1, 12, BoxZ);
			Box("wallbox", walls.transform, ZbPosX + 2, 3, 1, 12, BoxZ);

			// doors, with their frames (whole, cracked, broken, open) and a picture per strength
			spt_door[] doors = new spt_door[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject d = Put(i == 0 ? "backdoor" : "frontdoor", null, i == 0 ? -DoorX : DoorX, 0.8f, WorldZ + 0.5f, true);
				doors[i] = d.AddComponent<spt_door>();
				doors[i].framepos = Frames(4);
			}
			foreach (string s in SoundNames) Obj("sound_" + s, null).AddComponent<AudioSource>();

			GameObject cam = Put("Main Camera", null, 0, 0.73f, -10, false);
			cam.AddComponent<Camera>().orthographicSize = 2.5f;
			cam.AddComponent<AudioSource>().loop = true;
			cam.AddComponent<spt_test_camera>();

			spt_medicpack medic = Put("medicpack", null, 2.4f, 0.2f, WorldZ + 0.2f, true).AddComponent<spt_medicpack>();

			// screen pictures: blood at either side, where the enemies come from, day clear, black screen
			GUITexture left = Pic("leftblood", 0.25f, 0.5f, 512, 768, new Color(1, 0, 0, 0));
			GUITexture right = Pic("rightblood", 0.75f, 0.5f, 512, 768, new Color(1, 0, 0, 0));
			left.gameObject.AddComponent<spt_screenblood>();
			right.gameObject.AddComponent<spt_screenblood>();
			spt_enemyfrom west = Pic("westenemytip", 0.04f, 0.5f, 64, 128, new Color(1, 0, 0, 0)).gameObject.AddComponent<spt_enemyfrom>();
			spt_enemyfrom east = Pic("eastenemytip", 0.96f, 0.5f, 64, 128, new Color(1, 0, 0, 0)).gameObject.AddComponent<spt_enemyfrom>();
			Pic("eye", 0.5f, 0.92f, 64, 32, new Color(0, 1, 0, 0)).gameObject.AddComponent<spt_eye>();
			GUITexture clear = Pic("dayclear", 0.5f, 0.6f, 512, 128, new Color(0.5f, 0.5f, 0.5f, 0));
			spt_dayclear dayclear = clear.gameObject.AddComponent<spt_dayclear>();
			clear.gameObject.SetActive(false);
			GUITexture black = Pic("blackscreen", 0.5f, 0.5f, 1024, 768, new Color(0, 0, 0, 0));
			spt_blackscreen blackscreen = black.gameObject.AddComponent<spt_blackscreen>();
			black.gameObject.SetActive(false);

			spt_test_main main = Obj("gamemain", null).AddComponent<spt_test_main>();
			main.doors = new GameObject[] { doors[0].gameObject, doors[1].gameObject };
			main.doorPics = new Texture[4];
			for (int i = 0; i < 4; i++) main.doorPics[i] = new Texture2D("door" + i);
			main.backdoor_spt = doors[0];
			main.frontdoor_spt = doors[1];
			main.interyourface = BuildInterface();
			main.maincamera = cam;
			main.part_indoor = indoor;
			main.part_outdoor = outdoor;
			main.inhousezbpos = new GameObject[4];
			main.leftblood = left.gameObject;
			main.rightblood = right.gameObject;
			main.westenemytip = west;
			main.eastenemytip = east;
			main.medpack_spt = medic;
			main.dayclear = dayclear;
			main.dayClearPic = new Texture2D("dayclear_ch");
			main.blackscreen = blackscreen;
			outdoor.SetActiveRecursively(false);
		}

		/// Texture offsets of a strip of frames.
		static Vector2[] Frames(int count)
		{
			Vector2[] f = new Vector2[count];
			for (int i = 0; i < count; i++) f[i] = new Vector2(i / (float)count, 0);
			return f;
		}

		/// An effect: its frames on the child "sp", played once by spt_sp.
		static GameObject Effect(string name, int frames)
		{
			GameObject g = Obj(name, null);
			spt_sp sp = g.AddComponent<spt_sp>();
			sp.framepos = Frames(frames);
			sp.framemax = frames - 1;
			sp.framerate = 0.05f;
			Put("sp", g.transform, 0, 0, 0, true);
			return g;
		}

		static GameObject Shell()
		{
			GameObject g = Put("shell_handgun", null, 0, 0, 0, true);
			g.AddComponent<spt_shell>().picoffset = Frames(4);
			return g;
		}

		static GameObject Meat(string name)
		{
			GameObject g = Obj(name, null);
			g.AddComponent<spt_deadmeat>();
			g.AddComponent<Animation>().AddClip(new AnimationClip("splash", 1), "splash");
			Put("meat", g.transform, 0, 0.3f, 0, true);
			return g;
		}

		/// A zombie kind: its values, clips, bones, heads, blood point, shadow and hit boxes.
		static GameObject Zombie(int kind)
		{
			int f = Kinds[kind - 1, 5];
			bool dog = (f & Dog) != 0, bat = (f & Bat) != 0, walker = !dog && !bat;
			GameObject g = Obj("zombie" + kind, null);
			spt_zombie z = g.AddComponent<spt_zombie>();
			z.hp = Kinds[kind - 1, 0];
			z.maxspeed = Kinds[kind - 1, 1] / 100f;
			z.myattack = Kinds[kind - 1, 2];
			z.zbMoney = Kinds[kind - 1, 3];
			z.mydeadsound = Kinds[kind - 1, 4];
			z.havehelm = (f & Helm) != 0;
			z.imadog = dog;
			z.imabat = bat;
			z.ihaveadog = (f & WithDog) != 0;
			z.dogmood = dog ? ((f & Angry) != 0 ? 3 : 1) : 0;
			z.pushmulti = walker ? 1 : 1.5f;
			z.anispeed = 1.5f;
			z.sticktime = 0.5f;
			Animation a = g.AddComponent<Animation>();
			foreach (string c in new string[] { "walk", "attack", "dead", "dead2", "run", "jumpattack" })
				a.AddClip(new AnimationClip(c, c == "attack" ? 1.2f : 0.8f), c);
			if ((f & Fast) != 0) g.AddComponent<spt_fast>();

			float h = walker ? 1.7f : 0.6f, y0 = bat ? 0.3f : 0;
			Transform bone = Obj("Bone01", g.transform).transform;
			Put("body", bone, 0, y0 + h / 2, 0, true);
			Box("headbox", g.transform, walker ? 0 : -0.3f, y0 + h * 0.85f, 0.3f, 0.3f, 0);
			if (walker) Box("bodybox", g.transform, 0, h * 0.45f, 0.45f, h * 0.6f, 0);
			else
			{
				// dogs and bats are hit on the bone's box; the house code still switches a top-level one
				Box("bodybox", bone, 0, y0 + h / 2, 0.6f, h * 0.6f, 0);
				Obj("bodybox", g.transform);
			}
			if (z.havehelm) Box("helmbox", g.transform, 0, h, 0.35f, 0.15f, 0);
			foreach (string head in dog ? new string[] { "tou1", "tou2", "tou3", "toutwo" } : new string[] { "touone", "toutwo" })
				Put(head, g.transform, walker ? 0 : -0.3f, y0 + h * 0.85f, 0, true);
			z.mybloodpoint = Put("bloodpoint", g.transform, -0.2f, y0 + h * 0.6f, 0, false).transform;
			if (!bat)
			{
				GameObject shadow = Put("shadow", g.transform, 0, 0.02f, 0.1f, true);
				shadow.AddComponent<spt_shadow>().targetTf = g.transform;
				z.shadow = shadow;
			}
			return g;
		}

		// Levels: the kinds grow with the level; the level bringing a new kind starts with its intro;
		// every fifth level ends with the special wave. Level 0 (endless) has one wave of every kind.
		const int SpWave = 21;

		/// The number of zombie kinds a level uses.
		static int KindsOf(int level) { return level == 0 ? 12 : Mathf.Min(12, (level + 4) / 3); }

		/// The intro shown by a level that brings a new kind (intro N for kind N-3), or 0.
		static int IntroOf(int level)
		{
			int k = KindsOf(level);
			return level > 0 && k > 1 && level == 3 * k - 4 ? k + 3 : 0;
		}

		static GameObject Level(int n)
		{
			GameObject g = Obj("level" + n, null);
			spt_leveldata d = g.AddComponent<spt_leveldata>();
			int waves = n == 0 ? 1 : Mathf.Min(6, 2 + n / 7);
			d.wavecount = waves;
			d.wavefrom = new int[waves];
			d.wavetime = new float[waves];
			d.backwaverate = new float[waves];
			d.frontwaverate = new float[waves];
			d.backnum = new int[waves];
			d.frontnum = new int[waves];
			int[] kinds = new int[KindsOf(n)];
			for (int i = 0; i < kinds.Length; i++) kinds[i] = i + 1;
			for (int w = 0; w < waves; w++)
			{
				d.wavefrom[w] = n < 4 ? w % 2 + 1 : 3;
				d.backnum[w] = d.frontnum[w] = 3 + n / 3 + w;
				d.backwaverate[w] = d.frontwaverate[w] = Mathf.Max(1, 3.5f - 0.07f * n);
				d.wavetime[w] = 30 + 2 * d.backnum[w];
			}
			if (IntroOf(n) > 0) d.wavefrom[0] = IntroOf(n);
			if (n > 0 && n % 5 == 0) d.wavefrom[waves - 1] = SpWave;
			d.backwave1 = d.backwave2 = d.backwave3 = d.backwave4 = d.backwave5 = d.backwave6 = kinds;
			d.frontwave1 = d.frontwave2 = d.frontwave3 = d.frontwave4 = d.frontwave5 = d.frontwave6 = kinds;
			d.globalspeedmulti = 0.01f * n;
			d.globalmoneymulti = 0.02f * n;
			d.globalhpmulti = 0.03f * n;
			d.globalattackmulti = 0.02f * n;
			return g;
		}

		static GameObject Intro(int n)
		{
			GUITexture t = Pic("intro" + n, 0.5f, 0.5f, 600, 400, new Color(0.5f, 0.5f, 0.5f, 0));
			t.gameObject.AddComponent<spt_gameinfo>();
			return t.gameObject;
		}

		/// The special-wave banner: a bar opening on the screen's middle, its words sliding in from both sides.
		static GameObject SpWaveBanner()
		{
			GUITexture bar = Pic("spwave" + SpWave, 0.5f, 0.5f, 0, 0, new Color(0.5f, 0.5f, 0.5f, 0.5f));
			bar.gameObject.AddComponent<spt_spwave>();
			for (int i = 0; i < 2; i++)
				Gui(i == 0 ? "spwave_left" : "spwave_right", bar.transform, i == 0 ? 1.5f : -0.5f, 0.5f, 400, 100)
					.gameObject.AddComponent<spt_spwavesolo>().isleft = i == 0;
			bar.transform.localScale = new Vector3(1, 0, 1);
			return bar.gameObject;
		}
	}
}
