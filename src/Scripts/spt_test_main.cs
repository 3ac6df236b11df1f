/*
 * Runs one level of a two-sided defence game in which enemies spawn at the back and front spawn
 * points, batter the two doors, and are later placed inside the house. Awake must run first: it
 * loads the player, gun and level-data prefabs, links them into the interface, camera and medic
 * pack, fills fixed pools of effect objects, finds the sound objects, resets the static counters
 * and loads wave 0. Update then counts down one spawn timer per side, advances waves through
 * loadwave when needkill reaches zero or the wave timer runs out, and ends the level in slow
 * motion on victory or player death before saving and loading the "loading" scene. Much of the
 * state is static, so other scripts can call callsp, callshell, SoundPlay, pushzb and addexp
 * without a reference. Zombies passed to pushzb wait in the static queue zbinhouse until zbrepos
 * moves them indoors, one per zombierate seconds.
 */
using UnityEngine;
[System.Serializable]
public class spt_test_main : MonoBehaviour
{
	/// <summary>
	/// Awake sets both door renderers to the same texture, taken from doorPics by the highest door
	/// gift flag, so doorPics needs at least four entries.
	/// </summary>
	public GameObject[] doors;
	public Texture[] doorPics;
	/// <summary>
	/// Set in Awake to two 100x100 rectangles side by side, the second starting at x = 100.
	/// </summary>
	public Rect FPS_RECT;
	public Rect OBJ_RECT;
	public int objcount;
	public GameObject mainplayer;
	public GameObject playershootpanel;
	public GameObject leftblood;
	public GameObject rightblood;
	public Transform playerarmpoint;
	[System.NonSerialized]
	public static   bool youdied;
	[System.NonSerialized]
	public static   float thislevelkill;
	[System.NonSerialized]
	public static   float thislevelheadshot;
	[System.NonSerialized]
	public static   int thislevelbeginmoney;
	public GameObject playergun;
	public spt_gun playergun_spt;
	public GameObject playergunbody;
	public Transform firepoint;
	[System.NonSerialized]
	public static   int[] gunexpcur;
	[System.NonSerialized]
	public static   int[] gunexplevel;
	public spt_interface interyourface_spt;
	public GameObject interyourface;
	public spt_test_camera camera_spt;
	public GameObject maincamera;
	public GameObject followbg;
	public GameObject backdoor;
	public GameObject frontdoor;
	public GameObject backboder;
	public GameObject frontboder;
	public GameObject backzbpos;
	public GameObject frontzbpos;
	/// <summary>
	/// Drop spots inside the house. Awake and zbrepos start at index 1, so index 0 is never read.
	/// </summary>
	public GameObject[] inhousezbpos=new GameObject[3];
	public GameObject backenter;
	public GameObject frontenter;
	public GameObject housefloor;
	public GameObject shelfleft;
	public GameObject shelfright;
	public GameObject shelfground;
	public GameObject part_indoor;
	public GameObject part_outdoor;
	[System.NonSerialized]
	public static   int enemynum;
	[System.NonSerialized]
	public static   int needkill;
	/// <summary>
	/// Countdown of the slow-motion ending, in scaled seconds. A negative value means no ending is
	/// under way, and Awake starts it at -1.
	/// </summary>
	public float slowtime;
	public spt_door backdoor_spt;
	public spt_door frontdoor_spt;
	public GameObject thisleveldata;
	public spt_leveldata leveldata_spt;
	/// <summary>
	/// For each side: backenemynum and frontenemynum are the spawns left, the arrays hold the enemy
	/// type ids to choose from, the rates are the seconds between spawns, and the times are
	/// countdowns to the next spawn. Back enemies appear at backzbpos with the west tip, front
	/// enemies at frontzbpos with the east tip.
	/// </summary>
	public int backenemynum;
	public int frontenemynum;
	public int[] backenemyarray;
	public int[] frontenemyarray;
	public float backenemyrate;
	public float frontenemyrate;
	public float backenemytime;
	public float frontenemytime;
	/// <summary>
	/// Taken from the level data for each wave. A value of 1 spawns at the back only, 2 spawns at
	/// the front only, and any other value spawns on both sides. Values from 4 to 20 also show an
	/// intro and values above 20 load a special wave.
	/// </summary>
	public int wavetype;
	public int totalwave;
	public int curwave;
	/// <summary>
	/// Seconds left before Update forces the next wave even if enemies remain. It is set from the
	/// level data in loadwave.
	/// </summary>
	public float wavetime;
	public spt_enemyfrom eastenemytip;
	public spt_enemyfrom westenemytip;
	[System.NonSerialized]
	public static   float globalspeedmulti;
	[System.NonSerialized]
	public static   float globalmoneymulti;
	[System.NonSerialized]
	public static   float globalhpmulti;
	[System.NonSerialized]
	public static   float globalattackmulti;
	[System.NonSerialized]
	public static   UnityScript.Lang.Array zbinhouse=new UnityScript.Lang.Array();
	public float zombietime;
	/// <summary>
	/// Seconds between zbrepos calls, equal to 2 - 0.1 × level with a floor of 0.3. For example,
	/// level 5 gives 1.5 s and level 20 gives 0, which is raised to 0.3.
	/// </summary>
	public float zombierate;
	public GameObject newzombie;
	public spt_zombie zombie_spt;
	/// <summary>
	/// Random offset from -4 to 4 drawn by createzombie. createpet reuses whatever value the most
	/// recent createzombie call drew.
	/// </summary>
	public float posplus;
	public float pospluslast;
	[System.NonSerialized]
	public static   int housezbnum;
	/// <summary>
	/// While true, Update counts down zombietime and calls zbrepos. It is set when ten or more
	/// zombies are queued or when the queue covers every remaining kill, and zbrepos clears it once
	/// the queue is empty.
	/// </summary>
	public bool zbattack;
	[System.NonSerialized]
	public static   UnityScript.Lang.Array small_blood=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   UnityScript.Lang.Array small_blood2=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   UnityScript.Lang.Array big_blood=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   UnityScript.Lang.Array big_blood2=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   UnityScript.Lang.Array head_blood=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   UnityScript.Lang.Array shell_handgun=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   UnityScript.Lang.Array splash_helm1=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   UnityScript.Lang.Array splash_helm2=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   UnityScript.Lang.Array smoke=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   int[] shots;
	[System.NonSerialized]
	public static   int small_blood_using;
	[System.NonSerialized]
	public static   int big_blood_using;
	[System.NonSerialized]
	public static   int head_blood_using;
	[System.NonSerialized]
	public static   int shell_handgun_using;
	[System.NonSerialized]
	public static   int splash_helm_using;
	[System.NonSerialized]
	public static   int smoke_using;
	[System.NonSerialized]
	public static   spt_sp dogshock_spt;
	[System.NonSerialized]
	public static   spt_sp lei_explo_spt;
	[System.NonSerialized]
	public static   UnityScript.Lang.Array blood_full=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   UnityScript.Lang.Array blood_full2=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   int full_blood_using;
	[System.NonSerialized]
	public static   UnityScript.Lang.Array blood_sniper=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   int sniper_blood_using;
	[System.NonSerialized]
	public static   UnityScript.Lang.Array spark_solid=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   int spark_solid_using;
	[System.NonSerialized]
	public static   spt_sp spark_small_spt;
	[System.NonSerialized]
	public static   spt_sp spark_small2_spt;
	[System.NonSerialized]
	public static   spt_sp spark_big_spt;
	[System.NonSerialized]
	public static   spt_sp spark_big2_spt;
	[System.NonSerialized]
	public static   spt_sp spark_sniper_spt;
	[System.NonSerialized]
	public static   spt_sp spark_sniper2_spt;
	[System.NonSerialized]
	public static   spt_sp addhp_spt;
	[System.NonSerialized]
	public static   spt_sp bobo_spt;
	[System.NonSerialized]
	public static   UnityScript.Lang.Array knockdoor=new UnityScript.Lang.Array();
	[System.NonSerialized]
	public static   int knockdoor_using;
	[System.NonSerialized]
	public static   GameObject snd_btn;
	[System.NonSerialized]
	public static   GameObject snd_changewp;
	[System.NonSerialized]
	public static   GameObject snd_fire_handgun;
	[System.NonSerialized]
	public static   GameObject snd_fire_m4;
	[System.NonSerialized]
	public static   GameObject snd_fire_shotgun;
	[System.NonSerialized]
	public static   GameObject snd_reloadstart;
	[System.NonSerialized]
	public static   GameObject snd_reloadfin;
	[System.NonSerialized]
	public static   GameObject snd_shelldrop;
	[System.NonSerialized]
	public static   GameObject snd_chainsaw;
	[System.NonSerialized]
	public static   GameObject snd_explo;
	[System.NonSerialized]
	public static   GameObject snd_fezombiedead1;
	[System.NonSerialized]
	public static   GameObject snd_fezombiedead2;
	[System.NonSerialized]
	public static   GameObject snd_mazombiedead1;
	[System.NonSerialized]
	public static   GameObject snd_mazombiedead2;
	[System.NonSerialized]
	public static   GameObject snd_mazombiedead3;
	[System.NonSerialized]
	public static   GameObject snd_headshot;
	[System.NonSerialized]
	public static   GameObject snd_fire_uzi;
	[System.NonSerialized]
	public static   GameObject snd_push;
	[System.NonSerialized]
	public static   GameObject snd_victory;
	[System.NonSerialized]
	public static   GameObject snd_lose;
	[System.NonSerialized]
	public static   GameObject snd_ding;
	[System.NonSerialized]
	public static   GameObject snd_pa;
	[System.NonSerialized]
	public static   GameObject snd_door;
	[System.NonSerialized]
	public static   GameObject snd_doorcrush;
	/// <summary>
	/// Intro panel from the last ShowIntro call, which fuckintro calls into, so ShowIntro must have
	/// run before fuckintro.
	/// </summary>
	public spt_gameinfo curgameinfo_spt;
	public spt_medicpack medpack_spt;
	public spt_blackscreen blackscreen;
	public spt_dayclear dayclear;
	public Texture dayClearPic;
	private int i;
	private int j;
	/// <summary>
	/// Builds the level in order: door strength, player and gun, interface and camera links, scene
	/// anchors, level data and the first wave, difficulty multipliers, effect pools and then
	/// sounds. Later steps read objects found or created by earlier ones.
	/// </summary>
	public void  Awake (){
		// The highest gift flag wins. Flag 5 gives 400 door HP with texture 3, otherwise flag 4
		// gives 300 with texture 2, otherwise flag 3 gives 200 with texture 1, and with none of
		// these set the doors get 100 HP and texture 0.
		if (Data.otherGift [5])
		{
			Data.doorHPMax=400;
			doors[0].renderer.material.mainTexture = doorPics[3];
			doors[1].renderer.material.mainTexture = doorPics[3];
		}
		else
		{
			if (Data.otherGift [4])
			{
				Data.doorHPMax=300;
				doors[0].renderer.material.mainTexture = doorPics[2];
				doors[1].renderer.material.mainTexture = doorPics[2];
			}
			else
			{
				if (Data.otherGift [3])
				{
					Data.doorHPMax=200;
					doors[0].renderer.material.mainTexture = doorPics[1];
					doors[1].renderer.material.mainTexture = doorPics[1];
				}
				else
				{
					Data.doorHPMax=100;
					doors[0].renderer.material.mainTexture = doorPics[0];
					doors[1].renderer.material.mainTexture = doorPics[0];
				}
			}
		}
		// When isCh is set, the day-clear banner uses dayClearPic instead of its default texture.
		if (Data.isCh) dayclear.gameObject.guiTexture.texture =dayClearPic;
		PlayerPrefSec.SetBoolean ("firstGame", false);
		thislevelkill=0;
		thislevelheadshot=0;
		// Snapshot of money at level start, used by addexp to find what this level earned.
		thislevelbeginmoney=Data.playerMoney;
		FPS_RECT = new Rect (0, 0, 100, 100);
		OBJ_RECT = new Rect (100, 0, 100, 100);
		// Resources.Load returns the prefab asset and Instantiate makes the scene copy. The same
		// variable is reused, so afterwards it holds the instance.
		mainplayer = (GameObject)Resources.Load ("Prefabs/mainplayer", typeof(GameObject));
		mainplayer = (GameObject)Instantiate (mainplayer);
		// The gun's targetTransform is set to this bone, so the gun follows the player's arm.
		playerarmpoint=mainplayer.transform.Find("Bone05").transform;
		playergun = (GameObject)Resources.Load ("Prefabs/guns", typeof(GameObject));
		playergun = (GameObject)Instantiate (playergun);
		playergun_spt = (spt_gun)playergun.GetComponent (typeof(spt_gun));
		playergun_spt.targetTransform=playerarmpoint;
		playergunbody=playergun.transform.Find("shotgun/gun_body").gameObject;
		firepoint = playergun.transform.Find("shotgun/shotgun_fp").transform;
		// Deactivating everything and then reactivating only the root leaves each child, including
		// every gun model, inactive until other code switches one on.
		playergun.SetActiveRecursively(false);
		playergun.active =true;
		gunexpcur=new int[8];
		gunexplevel=new int[8];
		// Experience thresholds of 1000, 2500, 5000 and 10000 map to levels 1 to 4. For example,
		// 3000 experience gives level 2 and 999 gives level 0.
		for (var ey=1; ey<8; ey++)
		{
			gunexpcur[ey]=PlayerPrefSec.GetInt ("gunexp"+ey);
			if (gunexpcur[ey]>=10000) gunexplevel[ey]=4; else if (gunexpcur[ey]>=5000) gunexplevel[ey]=3; else if (gunexpcur[ey]>=2500) gunexplevel[ey]=2; else if (gunexpcur[ey]>=1000) gunexplevel[ey]=1; else gunexplevel[ey]=0;
		}
		// The interface receives the player, the gun root, the shotgun model as the current gun,
		// the arm and fire points, and this script, so it must run after the gun lookups above.
		interyourface_spt = (spt_interface)interyourface.GetComponent (typeof(spt_interface));
		interyourface_spt.mainplayer = mainplayer;
		interyourface_spt.playergun = playergun;
		interyourface_spt.playerguncur = playergun.transform.Find("shotgun").gameObject;
		interyourface_spt.armpoint=playerarmpoint;
		interyourface_spt.firepoint=firepoint;
		interyourface_spt.playergunbody=playergunbody;
		interyourface_spt.gamemain_spt=this;
		// The camera follows the player and moves two background layers. predef is called only
		// after both background transforms are assigned.
		camera_spt =(spt_test_camera)maincamera.GetComponent (typeof(spt_test_camera));
		camera_spt.targetTransform = mainplayer.transform;
		// followbg is reused for both lookups, so afterwards it holds bg_front.
		followbg = GameObject.Find ("bg_back");
		camera_spt.bgTransform = followbg.transform;
		followbg = GameObject.Find ("bg_front");
		camera_spt.bgTransform2 = followbg.transform;
		interyourface_spt.maincamera = maincamera;
		interyourface_spt.cam_spt = (spt_test_camera)maincamera.GetComponent(typeof(spt_test_camera));
		camera_spt.predef();
		if (Data.musicEnable) maincamera.audio.Play();
		// Scene anchors are looked up by exact object name. A missing object leaves its field
		// null, and the first later use of that field throws.
		backdoor = GameObject.Find ("backdoor");
		frontdoor = GameObject.Find ("frontdoor");
		backboder = GameObject.Find ("backboder");
		frontboder = GameObject.Find ("frontboder");
		backzbpos = GameObject.Find ("backzbpos");
		frontzbpos = GameObject.Find ("frontzbpos");
		inhousezbpos[1]=GameObject.Find ("inhousezbpos");
		inhousezbpos[2]=GameObject.Find ("inhousezbpos2");
		inhousezbpos[3]=GameObject.Find ("inhousezbpos3");
		backenter = GameObject.Find ("backenter");
		frontenter = GameObject.Find ("frontenter");
		housefloor = GameObject.Find ("housefloor");
		shelfleft = GameObject.Find ("shelfleft");
		shelfright = GameObject.Find ("shelfright");
		shelfground = GameObject.Find ("shelfground");
		// The interface gets the house's horizontal bounds from the x positions of the two border
		// objects.
		interyourface_spt.houseleft=backboder.transform.position.x;
		interyourface_spt.houseright=frontboder.transform.position.x;
		// Both doors and the player start each level at full HP.
		Data.frontDoorHP = Data.doorHPMax;
		Data.backDoorHP = Data.doorHPMax;
		Data.playerHP = Data.playerHPMax;
		// slowtime -1 means no ending is running, and needkill starts at 0 so that loadwave can
		// add the first wave's counts.
		slowtime =-1;
		needkill = 0;
		// Levels up to 35 load their own prefab, and later levels cycle through prefabs 23 to 35.
		// For example, level 36 loads level23, 48 loads level35 and 49 loads level23 again.
		thisleveldata = (GameObject)Resources.Load ("Prefabs/levels/level" + ((Data.tmpLevel<=35) ? Data.tmpLevel : 23 + ((Data.tmpLevel-36)%13)), typeof(GameObject));
		thisleveldata = (GameObject)Instantiate (thisleveldata);
		leveldata_spt = (spt_leveldata)thisleveldata.GetComponent (typeof(spt_leveldata));
		// totalwave must be set and the level data loaded before loadwave(0) reads the wave
		// tables.
		totalwave = leveldata_spt.wavecount;
		loadwave (0);
		globalspeedmulti = 1 + leveldata_spt.globalspeedmulti;
		globalmoneymulti = 1 + leveldata_spt.globalmoneymulti;
		globalhpmulti = 1 + leveldata_spt.globalhpmulti;
		globalattackmulti = 1 + leveldata_spt.globalattackmulti;
		// Past level 35, speed and attack grow by 10% for each 13-level cycle: level 36 multiplies
		// them by 1.1 and level 49 by 1.2.
		if (Data.tmpLevel>35)
		{
			globalspeedmulti*=1 + (((Data.tmpLevel-36)/13 + 1)*0.1f);
			globalattackmulti*=1 + (((Data.tmpLevel-36)/13 + 1)*0.1f);
		}
		// Replaying a level below the highest one unlocked pays only 30% of the money multiplier.
		if (Data.tmpLevel < Data.levelNum) globalmoneymulti *= 0.3f;
		zombierate = 2 - (0.1f * Data.tmpLevel);
		if (zombierate < 0.3f) zombierate = 0.3f;
		zombietime = zombierate;
		posplus = 0;
		zbattack = false;
		// The static lists and counters survive a scene reload, so they are emptied here to drop
		// references left over from the previous scene.
		zbinhouse.clear();
		shots=new int[8];
		for (var e=0; e<8; e++)
		{
			shots[e]=0;
		}
		small_blood.clear();
		small_blood2.clear();
		big_blood.clear();
		big_blood2.clear();
		head_blood.clear();
		splash_helm1.clear();
		splash_helm2.clear();
		blood_full.clear();
		blood_full2.clear();
		blood_sniper.clear();
		smoke.clear();
		spark_solid.clear();
		knockdoor.clear();
		// Five of each pooled effect are created, matching the wrap limit of 5 used in callsp.
		// predef runs on each object before it is deactivated.
		for (var n=0; n<5; n++)
		{
			var s=(GameObject)Resources.Load("Prefabs/blood_small", typeof(GameObject));
			s=(GameObject)Instantiate(s);
			var ss_spt=(spt_sp)s.GetComponent(typeof(spt_sp));
			small_blood.push(ss_spt);
			ss_spt.predef();
			s.SetActiveRecursively(false);
			
			var s2=(GameObject)Resources.Load("Prefabs/blood_small2", typeof(GameObject));
			s2=(GameObject)Instantiate(s2);
			var ss2_spt=(spt_sp)s2.GetComponent(typeof(spt_sp));
			small_blood2.push(ss2_spt);
			ss2_spt.predef();
			s2.SetActiveRecursively(false);
			
			var b=(GameObject)Resources.Load("Prefabs/blood_big", typeof(GameObject));
			b=(GameObject)Instantiate(b);
			var bb_spt=(spt_sp)b.GetComponent(typeof(spt_sp));
			big_blood.push(bb_spt);
			bb_spt.predef();
			b.SetActiveRecursively(false);
			
			var b2=(GameObject)Resources.Load("Prefabs/blood_big2", typeof(GameObject));
			b2=(GameObject)Instantiate(b2);
			var bb2_spt=(spt_sp)b2.GetComponent(typeof(spt_sp));
			big_blood2.push(bb2_spt);
			bb2_spt.predef();
			b2.SetActiveRecursively(false);
			
			var h=(GameObject)Resources.Load("Prefabs/blood_head", typeof(GameObject));
			h=(GameObject)Instantiate(h);
			var hh_spt=(spt_sp)h.GetComponent(typeof(spt_sp));
			head_blood.push(hh_spt);
			hh_spt.predef();
			h.SetActiveRecursively(false);
			
			var s1=(GameObject)Resources.Load("Prefabs/splash_helm1", typeof(GameObject));
			s1=(GameObject)Instantiate(s1);
			var ssa_spt=(spt_sp)s1.GetComponent(typeof(spt_sp));
			splash_helm1.push(ssa_spt);
			ssa_spt.predef();
			s1.SetActiveRecursively(false);
			
			var s2a=(GameObject)Resources.Load("Prefabs/splash_helm2", typeof(GameObject));
			s2a=(GameObject)Instantiate(s2a);
			var ssb_spt=(spt_sp)s2a.GetComponent(typeof(spt_sp));
			splash_helm2.push(ssb_spt);
			ssb_spt.predef();
			s2a.SetActiveRecursively(false);
			
			var sm=(GameObject)Resources.Load("Prefabs/smoke", typeof(GameObject));
			sm=(GameObject)Instantiate(sm);
			var sm_spt=(spt_sp)sm.GetComponent(typeof(spt_sp));
			smoke.push(sm_spt);
			sm_spt.predef();
			sm.SetActiveRecursively(false);
			
			var f=(GameObject)Resources.Load("Prefabs/blood_full", typeof(GameObject));
			f=(GameObject)Instantiate(f);
			var ff_spt=(spt_sp)f.GetComponent(typeof(spt_sp));
			blood_full.push(ff_spt);
			ff_spt.predef();
			f.SetActiveRecursively(false);
			
			var f2=(GameObject)Resources.Load("Prefabs/blood_full2", typeof(GameObject));
			f2=(GameObject)Instantiate(f2);
			var ff2_spt=(spt_sp)f2.GetComponent(typeof(spt_sp));
			blood_full2.push(ff2_spt);
			ff2_spt.predef();
			f2.SetActiveRecursively(false);
			
			var bs=(GameObject)Resources.Load("Prefabs/blood_sniper", typeof(GameObject));
			bs=(GameObject)Instantiate(bs);
			var bs_spt=(spt_sp)bs.GetComponent(typeof(spt_sp));
			blood_sniper.push(bs_spt);
			bs_spt.predef();
			bs.SetActiveRecursively(false);
			
			var ss=(GameObject)Resources.Load("Prefabs/spark_solid", typeof(GameObject));
			ss=(GameObject)Instantiate(ss);
			var sss_spt=(spt_sp)ss.GetComponent(typeof(spt_sp));
			spark_solid.push(sss_spt);
			sss_spt.predef();
			ss.SetActiveRecursively(false);
			
			var kd=(GameObject)Resources.Load("Prefabs/knockdoor", typeof(GameObject));
			kd=(GameObject)Instantiate(kd);
			var kd_spt=(spt_sp)kd.GetComponent(typeof(spt_sp));
			knockdoor.push(kd_spt);
			kd_spt.predef();
			kd.SetActiveRecursively(false);
		}
		// The smoke, spark_solid and knockdoor indices are not reset here, but they keep their
		// last value, which is still within 0 to 4.
		small_blood_using=0;
		big_blood_using=0;
		head_blood_using=0;
		splash_helm_using=0;
		full_blood_using=0;
		sniper_blood_using=0;
		// Single effects each have one instance and no index.
		var d=(GameObject)Resources.Load("Prefabs/dogshock", typeof(GameObject));
		d=(GameObject)Instantiate(d);
		dogshock_spt=(spt_sp)d.GetComponent(typeof(spt_sp));
		dogshock_spt.predef();
		d.SetActiveRecursively(false);
		
		var ind=(GameObject)Resources.Load("Prefabs/lei_explo", typeof(GameObject));
		ind=(GameObject)Instantiate(ind);
		lei_explo_spt=(spt_sp)ind.GetComponent(typeof(spt_sp));
		lei_explo_spt.predef();
		ind.SetActiveRecursively(false);
		
		var spk1=(GameObject)Resources.Load("Prefabs/spark_small", typeof(GameObject));
		spk1=(GameObject)Instantiate(spk1);
		spark_small_spt=(spt_sp)spk1.GetComponent(typeof(spt_sp));
		spark_small_spt.predef();
		spk1.SetActiveRecursively(false);
		
		var spk2=(GameObject)Resources.Load("Prefabs/spark_small2", typeof(GameObject));
		spk2=(GameObject)Instantiate(spk2);
		spark_small2_spt=(spt_sp)spk2.GetComponent(typeof(spt_sp));
		spark_small2_spt.predef();
		spk2.SetActiveRecursively(false);
		
		var spk3=(GameObject)Resources.Load("Prefabs/spark_big", typeof(GameObject));
		spk3=(GameObject)Instantiate(spk3);
		spark_big_spt=(spt_sp)spk3.GetComponent(typeof(spt_sp));
		spark_big_spt.predef();
		spk3.SetActiveRecursively(false);
		
		var spk4=(GameObject)Resources.Load("Prefabs/spark_big2", typeof(GameObject));
		spk4=(GameObject)Instantiate(spk4);
		spark_big2_spt=(spt_sp)spk4.GetComponent(typeof(spt_sp));
		spark_big2_spt.predef();
		spk4.SetActiveRecursively(false);
		
		var spk5=(GameObject)Resources.Load("Prefabs/spark_sniper", typeof(GameObject));
		spk5=(GameObject)Instantiate(spk5);
		spark_sniper_spt=(spt_sp)spk5.GetComponent(typeof(spt_sp));
		spark_sniper_spt.predef();
		spk5.SetActiveRecursively(false);
		
		var spk6=(GameObject)Resources.Load("Prefabs/spark_sniper2", typeof(GameObject));
		spk6=(GameObject)Instantiate(spk6);
		spark_sniper2_spt=(spt_sp)spk6.GetComponent(typeof(spt_sp));
		spark_sniper2_spt.predef();
		spk6.SetActiveRecursively(false);
		
		var addhp1=(GameObject)Resources.Load("Prefabs/addhp", typeof(GameObject));
		addhp1=(GameObject)Instantiate(addhp1);
		addhp_spt=(spt_sp)addhp1.GetComponent(typeof(spt_sp));
		addhp_spt.predef();
		addhp1.SetActiveRecursively(false);
		
		var boboss=(GameObject)Resources.Load("Prefabs/bobo", typeof(GameObject));
		boboss=(GameObject)Instantiate(boboss);
		bobo_spt=(spt_sp)boboss.GetComponent(typeof(spt_sp));
		bobo_spt.predef();
		boboss.SetActiveRecursively(false);
		
		// Five shell objects are created, each reset with 0 and then hidden. callshell cycles
		// through them with shell_handgun_using.
		shell_handgun.clear();
		for (var w=0; w<5; w++)
		{
			var handshell=(GameObject)Resources.Load("Prefabs/shell_handgun", typeof(GameObject));
			handshell=(GameObject)Instantiate(handshell);
			var handshell_spt=(spt_shell)handshell.GetComponent(typeof(spt_shell));
			shell_handgun.push(handshell_spt);
			handshell_spt.reset(0);
			handshell.SetActiveRecursively(false);
		}
		shell_handgun_using=0;
		// SoundPlay reads these objects by type code, so each name must exist in the scene.
		snd_btn=GameObject.Find ("sound_btn");snd_changewp=GameObject.Find ("sound_changewp");snd_fire_handgun=GameObject.Find ("sound_fire_handgun");snd_fire_shotgun=GameObject.Find ("sound_fire_shotgun");snd_fire_m4=GameObject.Find ("sound_fire_m4");snd_reloadstart=GameObject.Find ("sound_reloadstart");snd_reloadfin=GameObject.Find ("sound_reloadfin");snd_shelldrop=GameObject.Find ("sound_shelldrop");snd_chainsaw=GameObject.Find ("sound_chainsaw");snd_explo=GameObject.Find ("sound_explo");
		snd_fezombiedead1=GameObject.Find ("sound_fezombiedead1");snd_fezombiedead2=GameObject.Find ("sound_fezombiedead2");
		snd_mazombiedead1=GameObject.Find ("sound_mazombiedead1");snd_mazombiedead2=GameObject.Find ("sound_mazombiedead2");snd_mazombiedead3=GameObject.Find ("sound_mazombiedead3");
		snd_headshot=GameObject.Find ("sound_headshot");snd_fire_uzi=GameObject.Find ("sound_fire_uzi");snd_victory=GameObject.Find("sound_victory");snd_lose=GameObject.Find("sound_lose");
		snd_push=GameObject.Find ("sound_push");snd_ding=GameObject.Find("sound_ding");snd_pa=GameObject.Find("sound_pa");snd_door=GameObject.Find("sound_door");
		snd_doorcrush=GameObject.Find("sound_doorcrush");
		spt_aoe.globalaoenum=0;
		// The medic pack follows the instantiated player, not the prefab.
		medpack_spt.playertransform=mainplayer.transform;
	}
	/// <summary>
	/// Runs every frame: spawning on each side, detecting wave changes, checking for win and loss,
	/// running the slow-motion ending, and placing queued zombies indoors.
	/// </summary>
	public void  Update (){
		// Once the countdown reaches 0 and spawns remain, it restarts at backenemyrate and one
		// enemy spawns at the back. With none left, the west tip stops flashing. The first spawn
		// of a wave comes 2.5 s after loadwave.
		backenemytime-=Time.deltaTime;
		if (backenemytime <= 0 && backenemynum > 0)
		{
			backenemytime = backenemyrate;
			backenemynum--;
			createzombie(1,backenemyarray);
		} else if (backenemynum <= 0){
			westenemytip.needflash(false);
		}
		frontenemytime-=Time.deltaTime;
		if (frontenemytime <= 0 && frontenemynum > 0)
		{
			frontenemytime = frontenemyrate;
			frontenemynum--;
			createzombie(2,frontenemyarray);
		} else if (frontenemynum <= 0){
			eastenemytip.needflash(false);
		}
		// A queue of ten, or a queue at least as long as the remaining kills, switches on indoor
		// placement.
		housezbnum = zbinhouse.length;
		wavetime-=Time.deltaTime;
		if (housezbnum >= 10 || needkill <= zbinhouse.length) zbattack = true;
		// The wave advances when every kill is done or its time runs out, but never while an intro
		// is open. Level 0 reloads wave 0 forever, with counts rising through curwave. Other
		// levels step through the waves until totalwave, and after the last wave only needkill ==
		// 0 wins.
		if ((needkill == 0 || wavetime < 0) && !interyourface_spt.introscreen)
		{
			curwave++;
			if (Data.tmpLevel == 0)
			{
				loadwave(0);
			} else if (curwave < totalwave){
				loadwave(curwave);
			} else if (needkill == 0 && slowtime<=0){
				// Victory: time runs at 0.2 speed and a 1.4 s ending starts. needkill is set to -1
				// so this branch cannot repeat, and wavetime is set to 999 so the timer cannot
				// trigger again.
				wavetime = 999;
				Time.timeScale=(0.2f);
				slowtime=(1.4f);
				dayclear.gameObject.active=true;
				needkill = -1;
				SoundPlay(22,mainplayer.transform.position);
			}
		}
		// On death, the full-blood effect and the lose sound play, the player and gun are moved to
		// z = -9999 to take them out of view, and a 1 s slow-motion ending starts. Because
		// slowtime is then positive, this runs only once.
		if (Data.playerHP <= 0  && slowtime <=0)
		{
			SoundPlay(23,mainplayer.transform.position);
			callsp(8,mainplayer.transform.position,new Vector3(mainplayer.transform.localScale.x,0,0));
			var newmainpos=mainplayer.transform.position;
			newmainpos.z=-9999;
			mainplayer.transform.position=newmainpos;
			var newgunpos=playergun.transform.position;
			newgunpos.z=-9999;
			playergun.transform.position=newgunpos;
			slowtime=(1.0f);
			Time.timeScale = 0.2f;
		}
		// slowtime falls by scaled time, so at timeScale 0.2 the 1.4 s victory ending lasts about
		// 7 real seconds and the 1 s death ending about 5. The black screen appears during the
		// final 0.5.
		if (slowtime >= 0)
		{
			if (slowtime <= 0.5f) blackscreen.gameObject.active = true;
			slowtime-=Time.deltaTime;
			if (slowtime < 0)
			{
				if (needkill == -1) {
					// Only winning the highest unlocked level unlocks the next one.
					if (Data.tmpLevel == Data.levelNum) Data.levelNum++;
					if (Data.tmpLevel == Data.maxLevel ) {
						Data.levelIndex = 0;//全剧终
						Debug.Log("全剧终");
					} else {
						Data.levelIndex = 1;//过关
						Debug.Log("过关");
					}
				} else {
					Data.levelIndex = 1;//失败
					Debug.Log("失败");
				}
				// Time.timeScale is reset before the scene changes, because it carries over
				// between scenes. addexp runs before savegame, and both write to the saved
				// preferences.
				Time.timeScale = 1;
				Data.firstGame=false;
				Data.gameOver=true;
				addexp();
				savegame();
				Application.LoadLevel("loading");
			}
		}
		// Indoor placement is timed separately from spawning and runs only while zbattack is set.
		if (zbattack)
		{
			zombietime-=Time.deltaTime;
			if (zombietime <= 0) zbrepos();
		}
	}
	/// <summary>
	/// Spawns one enemy at the back when creatpos is 1, or at the front for any other value. Its
	/// type comes from typearray, and the method links it to the doors, entrances, player and this
	/// script.
	/// </summary>
	public void  createzombie (int creatpos, int[] typearray ){
		var arrayvalue=0;
		// On level 0, the choice is limited to the first curwave + 1 types. For example, curwave 2
		// with five types allows indices 0 to 2. Random.Range with int arguments excludes the
		// upper bound.
		if (Data.tmpLevel == 0)
		{
			arrayvalue = curwave + 1;
			if (arrayvalue > typearray.Length) arrayvalue = typearray.Length;
		} else {
			arrayvalue=typearray.Length;
		}
		var wavenum = UnityEngine.Random.Range(0, arrayvalue);
		// On level 0, every fourth wave forces type index curwave / 4, wrapped by the array
		// length. For example, curwave 8 gives index 2, and curwave 12 with three types wraps 3 to
		// 0.
		if (Data.tmpLevel == 0 && curwave%4 == 0)
		{
			wavenum = curwave / 4;
			if (wavenum >= typearray.Length) wavenum %= typearray.Length;
		}
		// The prefab name is "zombie" followed by the type id, such as zombie5 for type 5.
		newzombie = (GameObject)Resources.Load("Prefabs/zombie" + typearray[wavenum], typeof(GameObject));
		newzombie = (GameObject)Instantiate(newzombie);
		// The random offset shifts depth by posplus / 10 and height by posplus / 64. For example,
		// posplus 4 gives z + 0.4 and y + 0.0625, which spreads enemies out along a line.
		posplus = Random.Range (-4.0f, 4.0f);
		zombie_spt = (spt_zombie)newzombie.GetComponent(typeof(spt_zombie));
		zombie_spt.posplus = posplus;
		zombie_spt.backdoor = backdoor;
		zombie_spt.frontdoor = frontdoor;
		zombie_spt.backenter = backenter;
		zombie_spt.frontenter = frontenter;
		zombie_spt.mainplayer = mainplayer;
		zombie_spt.mytype = typearray[wavenum];
		zombie_spt.configscale();
		if (creatpos == 1)
		{
			newzombie.transform.position = backzbpos.transform.position;
			// The order value, 1 for the back and 2 for the front, is passed to changeorder.
			zombie_spt.changeorder(1);
		} else {
			newzombie.transform.position = frontzbpos.transform.position;
			zombie_spt.changeorder(2);
		}
		// Outdoor walking limits are the two spawn points.
		zombie_spt.leftendx = backzbpos.transform.position.x;
		zombie_spt.rightendx = frontzbpos.transform.position.x;
		var newposz = newzombie.transform.position.z + (posplus/10);
		var poscalcz = newzombie.transform.position;
		poscalcz.z = newposz;
		newzombie.transform.position = poscalcz;
		var newposy = newzombie.transform.position.y + (posplus/64);
		var poscalcy = newzombie.transform.position;
		poscalcy.y = newposy;
		newzombie.transform.position = poscalcy;
		// The child named toutwo is hidden when the enemy spawns.
		newzombie.transform.Find("toutwo").gameObject.active=false;
		zombie_spt.gamemain_spt=this;
	}
	/// <summary>
	/// Spawns a type-13 companion linked to its master in both directions and adds one to needkill,
	/// so the pet must be killed too. It is placed 0.01 above and 0.06 behind the master and uses
	/// the master's order.
	/// </summary>
	public void  createpet (spt_zombie master_spt ){
		needkill++;
		newzombie = (GameObject)Resources.Load("Prefabs/zombie13", typeof(GameObject));
		newzombie = (GameObject)Instantiate(newzombie);
		zombie_spt = (spt_zombie)newzombie.GetComponent(typeof(spt_zombie));
		zombie_spt.posplus = posplus;
		zombie_spt.backdoor = backdoor;
		zombie_spt.frontdoor = frontdoor;
		zombie_spt.backenter = backenter;
		zombie_spt.frontenter = frontenter;
		zombie_spt.mainplayer = mainplayer;
		zombie_spt.gamemain_spt= this;
		zombie_spt.mytype = 13;
		zombie_spt.dogmood=1;
		zombie_spt.imapet=true;
		zombie_spt.mymaster_spt=master_spt;
		master_spt.mydog_spt=zombie_spt;
		zombie_spt.configscale();
		newzombie.transform.position = master_spt.transform.position + new Vector3(0,0.01f,0.06f);
		zombie_spt.changeorder(master_spt.order);
		zombie_spt.leftendx = backzbpos.transform.position.x;
		zombie_spt.rightendx = frontzbpos.transform.position.x;
	}
	/// <summary>
	/// Adds each gun's count in shots to its saved experience, capped at 10001 just above the
	/// level-4 threshold, then zeroes the counts. It also adds this level's kills, headshots and
	/// money change to the saved totals. It relies on the shots array created in Awake.
	/// </summary>
	public static   void  addexp (){
		for (var i=1; i<8; i++)
		{
			int exptmp;
			exptmp = PlayerPrefSec.GetInt ("gunexp"+i);
			PlayerPrefSec.SetInt ("gunexp"+i, exptmp+shots[i]);
			if (PlayerPrefSec.GetInt ("gunexp"+i)>10001) PlayerPrefSec.SetInt ("gunexp"+i,10001);
			shots[i]=0;
		}
		PlayerPrefSec.SetInt ("totalkill", (int)(thislevelkill+PlayerPrefSec.GetInt ("totalkill")));
		PlayerPrefSec.SetInt ("totalheadshot", (int)(thislevelheadshot+PlayerPrefSec.GetInt ("totalheadshot")));
		// The money change can be negative if more was spent than earned during the level.
		Data.allMoney+=(Data.playerMoney-thislevelbeginmoney);
		PlayerPrefSec.SetInt ("allMoney", Data.allMoney);
	}
	/// <summary>
	/// Appends to the queue that zbrepos empties from the front.
	/// </summary>
	public static   void  pushzb (GameObject zbneedpush ){
		zbinhouse.Push(zbneedpush);
	}
	
	/// <summary>
	/// Restarts the placement timer on every call. An empty queue switches attack mode off.
	/// Otherwise the oldest queued zombie is reactivated and dropped at a random indoor spot.
	/// </summary>
	public void  zbrepos (){
		zombietime = zombierate;
		if (zbinhouse.length <=0)
		{
			zbattack=false;
		} else {
			GameObject needmovezombie = null;
			var a = zbinhouse.Shift();
			// zbinhouse holds untyped elements, so the element is converted to GameObject before
			// the cast.
			if (!(a is GameObject)) a = Boo.Lang.Runtime.RuntimeServices.Coerce(a, typeof(GameObject));
			needmovezombie =(GameObject)a;
			needmovezombie.SetActiveRecursively(true);
			needmovezombie.transform.Find("toutwo").gameObject.active = false;
			// An int Random.Range of 1 to 4 yields 1, 2 or 3.
			var randrepos = Random.Range(1, 4);
			var position = needmovezombie.transform.position;
			position.x = inhousezbpos[randrepos].transform.position.x;
			needmovezombie.transform.position = position;
			position = needmovezombie.transform.position;
			position.y = inhousezbpos[randrepos].transform.position.y;
			needmovezombie.transform.position = position;
			zombie_spt = (spt_zombie)needmovezombie.GetComponent(typeof(spt_zombie));
			zombie_spt.housefloor = housefloor;
			// trueposz records the depth before the spot-specific z shift below.
			zombie_spt.trueposz = needmovezombie.transform.position.z;
			// A dog moved indoors turns angry and stops being a pet, and an owner moved indoors
			// loses its dog flag.
			if (zombie_spt.imadog)
			{
				zombie_spt.dogangry();
				zombie_spt.imapet=false;
			}
			if (zombie_spt.ihaveadog)
			{
				zombie_spt.ihaveadog=false;
			}
			switch ( randrepos)
			{
			// Spots 1 and 2 use order 7 and push depth back by 1 plus the spot's height above the
			// floor. For example, a spot 0.5 above housefloor adds 1.5 to z.
			case 1:
				zombie_spt.changeorder(7);
				position = needmovezombie.transform.position;
				position.z = needmovezombie.transform.position.z + (1 + inhousezbpos[randrepos].transform.position.y - housefloor.transform.position.y);
				needmovezombie.transform.position = position;
				break;
			case 2:
				zombie_spt.changeorder(7);
				position = needmovezombie.transform.position;
				position.z = needmovezombie.transform.position.z + (1 + inhousezbpos[randrepos].transform.position.y - housefloor.transform.position.y);
				needmovezombie.transform.position = position;
				break;
			case 3:
				// Spot 3 is the shelf: order 8, the shelf and floor heights and its edge x values
				// go to the zombie, depth moves back by 1, and x is jittered by up to ±0.5.
				zombie_spt.changeorder(8);
				zombie_spt.shelfy = shelfleft.transform.position.y;
				zombie_spt.dropaimy = shelfleft.transform.position.y;
				zombie_spt.floory = shelfground.transform.position.y;
				zombie_spt.shelfleftx = shelfleft.transform.position.x;
				zombie_spt.shelfrightx = shelfright.transform.position.x;
				position = needmovezombie.transform.position;
				position.z = needmovezombie.transform.position.z + 1;
				needmovezombie.transform.position = position;
				position = needmovezombie.transform.position;
				position.x = needmovezombie.transform.position.x + Random.Range(-0.5f,0.5f);
				needmovezombie.transform.position = position;
				break;
			}
			// Starts the drop with a downward speed. Walking limits switch from the outdoor spawn
			// points to the house borders.
			zombie_spt.dropspeed = -0.75f;
			zombie_spt.leftendx = backboder.transform.position.x;
			zombie_spt.rightendx = frontboder.transform.position.x;
		}
	}
	/// <summary>
	/// Plays effect sptype at sppos. spdir means different things by case: a world point to face in
	/// cases 1, 3, 5, 9 to 13 and 16, a facing sign in x in cases 2, 8 and 4, a whole scale in case
	/// 7, and a z scale in case 15. Any other sptype does nothing.
	/// </summary>
	public static   void  callsp (int sptype, Vector3 sppos, Vector3 spdir ){
		switch  (sptype)
		{
		case 1:
			// An int Random.Range of 1 to 3 returns 1 or 2, so each variant list is picked half
			// the time. Both lists share small_blood_using.
			var randupdown1=UnityEngine.Random.Range(1, 3);
			spt_sp ss_sp=null;
			if (randupdown1 == 1)
			{
				var ss1 = small_blood[small_blood_using];
				if (!(ss1 is spt_sp)) ss1 = Boo.Lang.Runtime.RuntimeServices.Coerce(ss1, typeof(spt_sp));
				ss_sp = (spt_sp)ss1;
			} else {
				var ss2= small_blood2[small_blood_using];
				if (!(ss2 is spt_sp)) ss2 = Boo.Lang.Runtime.RuntimeServices.Coerce(ss2, typeof(spt_sp));
				ss_sp=(spt_sp)ss2;
			}
			ss_sp.transform.position = sppos;
			// After facing spdir, the y scale goes negative when the target is to the right, and
			// the z rotation is 180 when it is to the left, otherwise 0. When the x values are
			// equal, both branches pick the positive scale and 0.
			ss_sp.transform.LookAt(spdir);
			if (spdir.x > sppos.x)
			{
				var newyscale1=-1 * Mathf.Abs(ss_sp.transform.localScale.y);
				var newyscalecalc1 = ss_sp.transform.localScale;
				newyscalecalc1.y = newyscale1;
				ss_sp.transform.localScale = newyscalecalc1;
			} else {
				var newyscale2=Mathf.Abs(ss_sp.transform.localScale.y);
				var newyscalecalc2 = ss_sp.transform.localScale;
				newyscalecalc2.y = newyscale2;
				ss_sp.transform.localScale = newyscalecalc2;
			}
			if (spdir.x - sppos.x < 0)
			{
				var newquaternion1 = 180;
				var newquaternioncalc1 = ss_sp.transform.localEulerAngles;
				newquaternioncalc1.z = newquaternion1;
				ss_sp.transform.localEulerAngles = newquaternioncalc1;
			} else {
				var newquaternion2 = 0;
				var newquaternioncalc2 = ss_sp.transform.localEulerAngles;
				newquaternioncalc2.z = newquaternion2;
				ss_sp.transform.localEulerAngles = newquaternioncalc2;
			}
			// Activating the object, then calling changeframe and zeroing framecurtime, restarts
			// the animation from its first frame.
			ss_sp.gameObject.SetActiveRecursively(true);
			ss_sp.changeframe();
			ss_sp.framecurtime=0;
			// Wraps the index after five uses, so it always stays between 0 and 4.
			small_blood_using++;
			if (small_blood_using >= 5) small_blood_using = 0;
			break;
		case 2:
			var hh = head_blood[head_blood_using];
			if (!(hh is spt_sp)) hh = Boo.Lang.Runtime.RuntimeServices.Coerce(hh, typeof(spt_sp));
			spt_sp hh_sp = (spt_sp)hh;
			hh_sp.transform.position = sppos;
			// Head blood is mirrored only by the sign of spdir.x, which is treated as a direction
			// and not as a point.
			if (spdir.x > 0)
			{
				var newzscale1=-1 * Mathf.Abs(hh_sp.transform.localScale.z);
				var newzscalecalc1 = hh_sp.transform.localScale;
				newzscalecalc1.z = newzscale1;
				hh_sp.transform.localScale = newzscalecalc1;
			} else {
				var newzscale2=Mathf.Abs(hh_sp.transform.localScale.z);
				var newzscalecalc2 = hh_sp.transform.localScale;
				newzscalecalc2.z = newzscale2;
				hh_sp.transform.localScale = newzscalecalc2;
			}
			hh_sp.gameObject.SetActiveRecursively(true);
			hh_sp.changeframe();
			hh_sp.framecurtime=0;
			head_blood_using++;
			if (head_blood_using >= 5) head_blood_using = 0;
			break;
		case 3:
			spt_sp shsh_sp = null;
			var randupdown = UnityEngine.Random.Range(1, 3);
			if (randupdown == 1)
			{
				var shsh1 = splash_helm1[splash_helm_using];
				if (!(shsh1 is spt_sp)) shsh1 = Boo.Lang.Runtime.RuntimeServices.Coerce(shsh1, typeof(spt_sp));
				shsh_sp = ( spt_sp)shsh1;
			} else {
				var shsh2= splash_helm2[splash_helm_using];
				if (!(shsh2 is spt_sp)) shsh2 = Boo.Lang.Runtime.RuntimeServices.Coerce(shsh2, typeof(spt_sp));
				shsh_sp=(spt_sp)shsh2;
			}
			shsh_sp.transform.position = sppos;
			shsh_sp.transform.LookAt(spdir);
			if (spdir.x > sppos.x)
			{
				var newyscale1=-1 * Mathf.Abs(shsh_sp.transform.localScale.y);
				var newyscalecalc1 = shsh_sp.transform.localScale;
				newyscalecalc1.y = newyscale1;
				shsh_sp.transform.localScale = newyscalecalc1;
			} else {
				var newyscale2=Mathf.Abs(shsh_sp.transform.localScale.y);
				var newyscalecalc2 = shsh_sp.transform.localScale;
				newyscalecalc2.y = newyscale2;
				shsh_sp.transform.localScale = newyscalecalc2;
			}
			if (spdir.x - sppos.x < 0)
			{
				var newquaternion1 = 180;
				var newquaternioncalc1 = shsh_sp.transform.localEulerAngles;
				newquaternioncalc1.z = newquaternion1;
				shsh_sp.transform.localEulerAngles = newquaternioncalc1;
			} else {
				var newquaternion2 = 0;
				var newquaternioncalc2 = shsh_sp.transform.localEulerAngles;
				newquaternioncalc2.z = newquaternion2;
				shsh_sp.transform.localEulerAngles = newquaternioncalc2;
			}
			shsh_sp.gameObject.SetActiveRecursively(true);
			shsh_sp.changeframe();
			shsh_sp.framecurtime=0;
			splash_helm_using++;
			if (splash_helm_using >= 5) splash_helm_using = 0;
			break;
		case 4:
			var smm = smoke[smoke_using];
			if (!(smm is spt_sp)) smm = Boo.Lang.Runtime.RuntimeServices.Coerce(smm, typeof(spt_sp));
			var sm_sp = ( spt_sp)smm;
			sm_sp.transform.position = sppos;
			// For smoke, spdir.y == 0 sets x rotation 0 and y rotation 270, spdir.y == 1 sets only
			// y rotation 270, and both mirror z scale by the sign of spdir.x. Any other y leaves
			// the rotation and scale as they were.
			if (spdir.y == 0)
			{
				var newquaternion1 = 0;
				var newquaternioncalc1 = sm_sp.transform.localEulerAngles;
				newquaternioncalc1.x = newquaternion1;
				sm_sp.transform.localEulerAngles = newquaternioncalc1;
				var newquaternion2 = 270;
				var newquaternioncalc2 = sm_sp.transform.localEulerAngles;
				newquaternioncalc2.y = newquaternion2;
				sm_sp.transform.localEulerAngles = newquaternioncalc2;
				if (spdir.x > 0)
				{
					var newzscale1=-1 * Mathf.Abs(sm_sp.transform.localScale.z);
					var newzscalecalc1 = sm_sp.transform.localScale;
					newzscalecalc1.z = newzscale1;
					sm_sp.transform.localScale = newzscalecalc1;
				} else {
					var newzscale2=Mathf.Abs(sm_sp.transform.localScale.z);
					var newzscalecalc2 = sm_sp.transform.localScale;
					newzscalecalc2.z = newzscale2;
					sm_sp.transform.localScale = newzscalecalc2;
				}
			} else if (spdir.y == 1){
				var newquaternion3 = 270;
				var newquaternioncalc3 = sm_sp.transform.localEulerAngles;
				newquaternioncalc3.y = newquaternion3;
				sm_sp.transform.localEulerAngles = newquaternioncalc3;
				if (spdir.x > 0)
				{
					var newzscale1=-1 * Mathf.Abs(sm_sp.transform.localScale.z);
					var newzscalecalc1 = sm_sp.transform.localScale;
					newzscalecalc1.z = newzscale1;
					sm_sp.transform.localScale = newzscalecalc1;
				} else {
					var newzscale2=Mathf.Abs(sm_sp.transform.localScale.z);
					var newzscalecalc2 = sm_sp.transform.localScale;
					newzscalecalc2.z = newzscale2;
					sm_sp.transform.localScale = newzscalecalc2;
				}
			}
			sm_sp.gameObject.SetActiveRecursively(true);
			sm_sp.changeframe();
			sm_sp.framecurtime=0;
			smoke_using++;
			if (smoke_using >= 5) smoke_using = 0;
			break;
		case 5:
			spt_sp bss = null;
			var randupdown5 = UnityEngine.Random.Range(1, 3);
			if (randupdown5 == 1)
			{
				var bss1 = big_blood[big_blood_using];
				if (!(bss1 is spt_sp)) bss1 = Boo.Lang.Runtime.RuntimeServices.Coerce(bss1, typeof(spt_sp));
				bss = (spt_sp)bss1;
			} else {
				var bss2= big_blood2[big_blood_using];
				if (!(bss2 is spt_sp)) bss2 = Boo.Lang.Runtime.RuntimeServices.Coerce(bss2, typeof(spt_sp));
				bss=(spt_sp)bss2;
			}
			bss.transform.position = sppos;
			bss.transform.LookAt(spdir);
			if (spdir.x > sppos.x)
			{
				var newyscale1=-1 * Mathf.Abs(bss.transform.localScale.y);
				var newyscalecalc1 = bss.transform.localScale;
				newyscalecalc1.y = newyscale1;
				bss.transform.localScale = newyscalecalc1;
			} else {
				var newyscale2=Mathf.Abs(bss.transform.localScale.y);
				var newyscalecalc2 = bss.transform.localScale;
				newyscalecalc2.y = newyscale2;
				bss.transform.localScale = newyscalecalc2;
			}
			if (spdir.x - sppos.x < 0)
			{
				var newquaternion1 = 180;
				var newquaternioncalc1 = bss.transform.localEulerAngles;
				newquaternioncalc1.z = newquaternion1;
				bss.transform.localEulerAngles = newquaternioncalc1;
			} else {
				var newquaternion2 = 0;
				var newquaternioncalc2 = bss.transform.localEulerAngles;
				newquaternioncalc2.z = newquaternion2;
				bss.transform.localEulerAngles = newquaternioncalc2;
			}
			bss.gameObject.SetActiveRecursively(true);
			bss.changeframe();
			bss.framecurtime=0;
			big_blood_using++;
			if (big_blood_using >= 5) big_blood_using = 0;
			break;
		case 6:
			dogshock_spt.transform.position = sppos;
			dogshock_spt.gameObject.SetActiveRecursively(true);
			dogshock_spt.changeframe();
			dogshock_spt.framecurtime=0;
			break;
		case 7:
			lei_explo_spt.transform.position = sppos;
			lei_explo_spt.gameObject.SetActiveRecursively(true);
			lei_explo_spt.changeframe();
			lei_explo_spt.framecurtime=0;
			// Case 7 copies spdir directly into the scale before SetScale runs.
			lei_explo_spt.transform.localScale=spdir;
			lei_explo_spt.SetScale();
			break;
		case 8:
			var randupdownf = UnityEngine.Random.Range(1, 3);
			spt_sp blf_sp = null;
			if (randupdownf == 1)
			{
				var blf1= blood_full[full_blood_using];
				if (!(blf1 is spt_sp)) blf1 = Boo.Lang.Runtime.RuntimeServices.Coerce(blf1, typeof(spt_sp));
				blf_sp = ( spt_sp)blf1;
			} else {
				var blf2= blood_full2[full_blood_using];
				if (!(blf2 is spt_sp)) blf2 = Boo.Lang.Runtime.RuntimeServices.Coerce(blf2, typeof(spt_sp));
				blf_sp =(spt_sp)blf2;
			}
			blf_sp.transform.position = sppos;
			if (spdir.x > 0)
			{
				var newzscale1=-1 * Mathf.Abs(blf_sp.transform.localScale.z);
				var newzscalecalc1 = blf_sp.transform.localScale;
				newzscalecalc1.z = newzscale1;
				blf_sp.transform.localScale = newzscalecalc1;
			} else {
				var newzscale2=Mathf.Abs(blf_sp.transform.localScale.z);
				var newzscalecalc2 = blf_sp.transform.localScale;
				newzscalecalc2.z = newzscale2;
				blf_sp.transform.localScale = newzscalecalc2;
			}
			blf_sp.gameObject.SetActiveRecursively(true);
			blf_sp.changeframe();
			blf_sp.framecurtime=0;
			full_blood_using++;
			if (full_blood_using >= 5) full_blood_using = 0;
			break;
		case 9:
			var bsp = blood_sniper[sniper_blood_using];
			if (!(bsp is spt_sp)) bsp = Boo.Lang.Runtime.RuntimeServices.Coerce(bsp, typeof(spt_sp));
			var bsp_sp = ( spt_sp)bsp;
			bsp_sp.transform.position = sppos;
			bsp_sp.transform.LookAt(spdir);
			if (spdir.x > sppos.x)
			{
				var newyscale1=-1 * Mathf.Abs(bsp_sp.transform.localScale.y);
				var newyscalecalc1 = bsp_sp.transform.localScale;
				newyscalecalc1.y = newyscale1;
				bsp_sp.transform.localScale = newyscalecalc1;
			} else {
				var newyscale2=Mathf.Abs(bsp_sp.transform.localScale.y);
				var newyscalecalc2 = bsp_sp.transform.localScale;
				newyscalecalc2.y = newyscale2;
				bsp_sp.transform.localScale = newyscalecalc2;
			}
			if (spdir.x - sppos.x < 0)
			{
				var newquaternion1 = 180;
				var newquaternioncalc1 = bsp_sp.transform.localEulerAngles;
				newquaternioncalc1.z = newquaternion1;
				bsp_sp.transform.localEulerAngles = newquaternioncalc1;
			} else {
				var newquaternion2 = 0;
				var newquaternioncalc2 = bsp_sp.transform.localEulerAngles;
				newquaternioncalc2.z = newquaternion2;
				bsp_sp.transform.localEulerAngles = newquaternioncalc2;
			}
			bsp_sp.gameObject.SetActiveRecursively(true);
			bsp_sp.changeframe();
			bsp_sp.framecurtime=0;
			sniper_blood_using++;
			if (sniper_blood_using >= 5) sniper_blood_using = 0;
			break;
		case 10:
			var randupdown10=UnityEngine.Random.Range(1, 3);
			spt_sp spk_sp=null;
			// Spark cases 10 to 12 choose between two single instances, so a new call cuts off a
			// spark already running.
			if (randupdown10 == 1)
			{
				spk_sp=spark_small_spt;
			} else {
				spk_sp=spark_small2_spt;
			}
			spk_sp.transform.position = sppos;
			spk_sp.transform.LookAt(spdir);
			if (spdir.x > sppos.x)
			{
				var newyscale1=-1 * Mathf.Abs(spk_sp.transform.localScale.y);
				var newyscalecalc1 = spk_sp.transform.localScale;
				newyscalecalc1.y = newyscale1;
				spk_sp.transform.localScale = newyscalecalc1;
			} else {
				var newyscale2=Mathf.Abs(spk_sp.transform.localScale.y);
				var newyscalecalc2 = spk_sp.transform.localScale;
				newyscalecalc2.y = newyscale2;
				spk_sp.transform.localScale = newyscalecalc2;
			}
			if (spdir.x - sppos.x < 0)
			{
				var newquaternion1 = 180;
				var newquaternioncalc1 = spk_sp.transform.localEulerAngles;
				newquaternioncalc1.z = newquaternion1;
				spk_sp.transform.localEulerAngles = newquaternioncalc1;
			} else {
				var newquaternion2 = 0;
				var newquaternioncalc2 = spk_sp.transform.localEulerAngles;
				newquaternioncalc2.z = newquaternion2;
				spk_sp.transform.localEulerAngles = newquaternioncalc2;
			}
			spk_sp.gameObject.SetActiveRecursively(true);
			spk_sp.changeframe();
			spk_sp.framecurtime=0;
			break;
		case 11:
			var randupdown11=UnityEngine.Random.Range(1, 3);
			spt_sp spk_big_sp=null;
			if (randupdown11 == 1)
			{
				spk_big_sp=spark_big_spt;
			} else {
				spk_big_sp=spark_big2_spt;
			}
			spk_big_sp.transform.position = sppos;
			spk_big_sp.transform.LookAt(spdir);
			if (spdir.x > sppos.x)
			{
				var newyscale1=-1 * Mathf.Abs(spk_big_sp.transform.localScale.y);
				var newyscalecalc1 = spk_big_sp.transform.localScale;
				newyscalecalc1.y = newyscale1;
				spk_big_sp.transform.localScale = newyscalecalc1;
			} else {
				var newyscale2=Mathf.Abs(spk_big_sp.transform.localScale.y);
				var newyscalecalc2 = spk_big_sp.transform.localScale;
				newyscalecalc2.y = newyscale2;
				spk_big_sp.transform.localScale = newyscalecalc2;
			}
			if (spdir.x - sppos.x < 0)
			{
				var newquaternion1 = 180;
				var newquaternioncalc1 = spk_big_sp.transform.localEulerAngles;
				newquaternioncalc1.z = newquaternion1;
				spk_big_sp.transform.localEulerAngles = newquaternioncalc1;
			} else {
				var newquaternion2 = 0;
				var newquaternioncalc2 = spk_big_sp.transform.localEulerAngles;
				newquaternioncalc2.z = newquaternion2;
				spk_big_sp.transform.localEulerAngles = newquaternioncalc2;
			}
			spk_big_sp.gameObject.SetActiveRecursively(true);
			spk_big_sp.changeframe();
			spk_big_sp.framecurtime=0;
			break;
		case 12:
			var randupdown12=UnityEngine.Random.Range(1, 3);
			spt_sp spk_sniper_sp=null;
			if (randupdown12 == 1)
			{
				spk_sniper_sp=spark_sniper_spt;
			} else {
				spk_sniper_sp=spark_sniper2_spt;
			}
			spk_sniper_sp.transform.position = sppos;
			spk_sniper_sp.transform.LookAt(spdir);
			if (spdir.x > sppos.x)
			{
				var newyscale1=-1 * Mathf.Abs(spk_sniper_sp.transform.localScale.y);
				var newyscalecalc1 = spk_sniper_sp.transform.localScale;
				newyscalecalc1.y = newyscale1;
				spk_sniper_sp.transform.localScale = newyscalecalc1;
			} else {
				var newyscale2=Mathf.Abs(spk_sniper_sp.transform.localScale.y);
				var newyscalecalc2 = spk_sniper_sp.transform.localScale;
				newyscalecalc2.y = newyscale2;
				spk_sniper_sp.transform.localScale = newyscalecalc2;
			}
			if (spdir.x - sppos.x < 0)
			{
				var newquaternion1 = 180;
				var newquaternioncalc1 = spk_sniper_sp.transform.localEulerAngles;
				newquaternioncalc1.z = newquaternion1;
				spk_sniper_sp.transform.localEulerAngles = newquaternioncalc1;
			} else {
				var newquaternion2 = 0;
				var newquaternioncalc2 = spk_sniper_sp.transform.localEulerAngles;
				newquaternioncalc2.z = newquaternion2;
				spk_sniper_sp.transform.localEulerAngles = newquaternioncalc2;
			}
			spk_sniper_sp.gameObject.SetActiveRecursively(true);
			spk_sniper_sp.changeframe();
			spk_sniper_sp.framecurtime=0;
			break;
		case 13:
			spt_sp ss_solid_sp=null;
			var ss13= spark_solid[spark_solid_using];
			if (!(ss13 is spt_sp)) ss13 = Boo.Lang.Runtime.RuntimeServices.Coerce(ss13, typeof(spt_sp));
			ss_solid_sp=(spt_sp)ss13;
			ss_solid_sp.transform.position = sppos;
			ss_solid_sp.transform.LookAt(spdir);
			if (spdir.x > sppos.x)
			{
				var newyscale1=-1 * Mathf.Abs(ss_solid_sp.transform.localScale.y);
				var newyscalecalc1 = ss_solid_sp.transform.localScale;
				newyscalecalc1.y = newyscale1;
				ss_solid_sp.transform.localScale = newyscalecalc1;
			} else {
				var newyscale2=Mathf.Abs(ss_solid_sp.transform.localScale.y);
				var newyscalecalc2 = ss_solid_sp.transform.localScale;
				newyscalecalc2.y = newyscale2;
				ss_solid_sp.transform.localScale = newyscalecalc2;
			}
			if (spdir.x - sppos.x < 0)
			{
				var newquaternion1 = 180;
				var newquaternioncalc1 = ss_solid_sp.transform.localEulerAngles;
				newquaternioncalc1.z = newquaternion1;
				ss_solid_sp.transform.localEulerAngles = newquaternioncalc1;
			} else {
				var newquaternion2 = 0;
				var newquaternioncalc2 = ss_solid_sp.transform.localEulerAngles;
				newquaternioncalc2.z = newquaternion2;
				ss_solid_sp.transform.localEulerAngles = newquaternioncalc2;
			}
			ss_solid_sp.gameObject.SetActiveRecursively(true);
			ss_solid_sp.changeframe();
			ss_solid_sp.framecurtime=0;
			spark_solid_using++;
			if (spark_solid_using >= 5) spark_solid_using = 0;
			break;
		case 14:
			addhp_spt.transform.position=sppos;
			addhp_spt.gameObject.SetActiveRecursively(true);
			addhp_spt.changeframe();
			addhp_spt.framecurtime=0;
			break;
		case 15:
			bobo_spt.transform.position=sppos;
			bobo_spt.gameObject.SetActiveRecursively(true);
			bobo_spt.changeframe();
			bobo_spt.framecurtime=0;
			// The z scale becomes spdir.x as passed, so callers supply a signed scale such as -1
			// to mirror it.
			var newbboscalez=spdir.x;
			var cachebboscale=bobo_spt.transform.localScale;
			cachebboscale.z=newbboscalez;
			bobo_spt.transform.localScale=cachebboscale;
			break;
		case 16:
			var ss16= knockdoor[knockdoor_using];
			if (!(ss16 is spt_sp)) ss16 = Boo.Lang.Runtime.RuntimeServices.Coerce(ss16, typeof(spt_sp));
			var knockdoor_sp=(spt_sp)ss16;
			// The knock effect takes x and y from sppos but keeps its own depth, and the target's
			// z is forced to 5 before LookAt.
			var cachekdtposx=sppos.x;
			var cachekdtposx1=knockdoor_sp.transform.position;
			cachekdtposx1.x=cachekdtposx;
			knockdoor_sp.transform.position=cachekdtposx1;
			var cachekdtposy=sppos.y;
			var cachekdtposy1=knockdoor_sp.transform.position;
			cachekdtposy1.y=cachekdtposy;
			knockdoor_sp.transform.position=cachekdtposy1;
			spdir.z=5;
			knockdoor_sp.transform.LookAt(spdir);
			if (spdir.x > sppos.x)
			{
				var newyscale1=-1 * Mathf.Abs(knockdoor_sp.transform.localScale.y);
				var newyscalecalc1 = knockdoor_sp.transform.localScale;
				newyscalecalc1.y = newyscale1;
				knockdoor_sp.transform.localScale = newyscalecalc1;
			} else {
				var newyscale2=Mathf.Abs(knockdoor_sp.transform.localScale.y);
				var newyscalecalc2 = knockdoor_sp.transform.localScale;
				newyscalecalc2.y = newyscale2;
				knockdoor_sp.transform.localScale = newyscalecalc2;
			}
			if (spdir.x - sppos.x < 0)
			{
				var newquaternion1 = 180;
				var newquaternioncalc1 = knockdoor_sp.transform.localEulerAngles;
				newquaternioncalc1.z = newquaternion1;
				knockdoor_sp.transform.localEulerAngles = newquaternioncalc1;
			} else {
				var newquaternion2 = 0;
				var newquaternioncalc2 = knockdoor_sp.transform.localEulerAngles;
				newquaternioncalc2.z = newquaternion2;
				knockdoor_sp.transform.localEulerAngles = newquaternioncalc2;
			}
			knockdoor_sp.gameObject.SetActiveRecursively(true);
			knockdoor_sp.changeframe();
			knockdoor_sp.framecurtime=0;
			knockdoor_using++;
			if (knockdoor_using >= 5) knockdoor_using = 0;
			break;
		}
	}
	/// <summary>
	/// Uses the next of five shell objects, sets its type, places it 0.1 nearer in z than shellpos
	/// and resets it with shelldir.x - 1.5. For example, shelldir.x 1 gives -0.5.
	/// </summary>
	public static   void  callshell (int shelltype , Vector3 shellpos , Vector3 shelldir ){
		var handshell = shell_handgun[shell_handgun_using];
		if (!(handshell is spt_shell)) handshell = Boo.Lang.Runtime.RuntimeServices.Coerce(handshell, typeof(spt_shell));
		var handshell_spt = ( spt_shell)handshell;
		handshell_spt.changeshell(shelltype);
		handshell_spt.transform.position = shellpos;
		var newposzshell = handshell_spt.transform.position.z - 0.1f;
		var newposzshellcalc = handshell_spt.transform.position;
		newposzshellcalc.z = newposzshell;
		handshell_spt.transform.position = newposzshellcalc;
		handshell_spt.reset(shelldir.x - 1.5f);
		handshell_spt.gameObject.SetActiveRecursively(true);
		shell_handgun_using++;
		if (shell_handgun_using >= 5) shell_handgun_using = 0;
	}
	/// <summary>
	/// Does nothing when sound is off. Otherwise it maps the type code to one scene sound object,
	/// moves it to soundpos and restarts it. Stopping first means a rapid repeat cuts off the
	/// previous play.
	/// </summary>
	public static   void  SoundPlay (int soundtype , Vector3 soundpos ){
		if (Data.soundEnable) 
		{
			GameObject soundplaying = null;
			switch (soundtype)
			{
			case 0:
				soundplaying=snd_btn;
				break;
			case 1:
				soundplaying=snd_changewp;
				break;
			case 2:
				soundplaying=snd_fire_handgun;
				break;
			case 4:
				soundplaying=snd_fire_m4;
				break;
			case 7:
				soundplaying=snd_fire_shotgun;
				break;
			case 9:
				soundplaying=snd_reloadstart;
				break;
			case 10:
				soundplaying=snd_reloadfin;
				break;
			case 11:
				soundplaying=snd_shelldrop;
				break;
			case 12:
				soundplaying=snd_chainsaw;
				break;
			case 13:
				soundplaying=snd_explo;
				break;
			case 14:
				soundplaying=snd_fezombiedead1;
				break;
			case 15:
				soundplaying=snd_fezombiedead2;
				break;
			case 16:
				soundplaying=snd_mazombiedead1;
				break;
			case 17:
				soundplaying=snd_mazombiedead2;
				break;
			case 18:
				soundplaying=snd_mazombiedead3;
				break;
			case 19:
				soundplaying=snd_headshot;
				break;
			case 20:
				soundplaying=snd_fire_uzi;
				break;
			case 21:
				soundplaying=snd_push;
				break;
			case 22:
				soundplaying=snd_victory;
				break;
			case 23:
				soundplaying=snd_lose;
				break;
			case 24:
				soundplaying=snd_ding;
				break;
			case 25:
				soundplaying=snd_pa;
				break;
			case 26:
				soundplaying=snd_door;
				break;
			case 27:
				soundplaying=snd_doorcrush;
				break;
			}
			soundplaying.transform.position = soundpos;
			soundplaying.audio.Stop();
			soundplaying.audio.Play();
		}
	}
	/// <summary>
	/// Adds the wave's spawn counts to any counts left unspawned from the previous wave, adds the
	/// same totals to needkill, then sets the type arrays, spawn rates, first-spawn delay, side
	/// tips and any intro or special wave.
	/// </summary>
	public void  loadwave (int wavenum ){
		wavetype = leveldata_spt.wavefrom[wavenum];
		if (Data.tmpLevel == 0)
		{
			// On level 0, the wave type cycles with curwave: 0 gives back only, 1 front only, 2
			// both. Each count gains 5 per curwave, so curwave 3 with backnum 4 spawns 19. The
			// speed and money multipliers also rise by 0.05 per wave.
			wavetime = leveldata_spt.wavetime[wavenum] + (curwave * 5);
			wavetype = (curwave%3)+1;
			if (wavetype != 2) backenemynum += leveldata_spt.backnum[wavenum] + (curwave * 5);
			if (wavetype != 1) frontenemynum += leveldata_spt.frontnum[wavenum] + (curwave * 5);
			globalspeedmulti += 0.05f;
			globalmoneymulti += 0.05f;
			if (wavetype != 2) needkill+=leveldata_spt.backnum[wavenum] + (curwave * 5);
			if (wavetype != 1) needkill+=leveldata_spt.frontnum[wavenum] + (curwave * 5);
		} else {
			wavetime = leveldata_spt.wavetime[wavenum];
			if (wavetype != 2) backenemynum += leveldata_spt.backnum[wavenum];
			if (wavetype != 1) frontenemynum += leveldata_spt.frontnum[wavenum];
			if (wavetype != 2) needkill+=leveldata_spt.backnum[wavenum];
			if (wavetype != 1) needkill+=leveldata_spt.frontnum[wavenum];
			// Past level 35, the current totals are taken out of needkill, scaled by the cycle
			// factor and truncated, then added back. For example, at level 36, 7 back enemies
			// become (int)7.7 = 7 and 10 front enemies become 11.
			if (Data.tmpLevel>35)
			{
				needkill-=backenemynum+frontenemynum;
				backenemynum=(int)(backenemynum * (1 + (((Data.tmpLevel-36)/13 + 1)*0.1f)));
				frontenemynum=(int)(frontenemynum * (1 + (((Data.tmpLevel-36)/13 + 1)*0.1f)));
				needkill+=backenemynum+frontenemynum;
			}
		}
		// Only waves 0 to 5 have arrays, so a higher wavenum keeps the previous wave's arrays. A
		// side skipped by wavetype also keeps its old array.
		switch (wavenum)
		{
		case 0:
			if (wavetype != 2) backenemyarray = leveldata_spt.backwave1;
			if (wavetype != 1) frontenemyarray = leveldata_spt.frontwave1;
			break;
		case 1:
			if (wavetype != 2) backenemyarray = leveldata_spt.backwave2;
			if (wavetype != 1) frontenemyarray = leveldata_spt.frontwave2;
			break;
		case 2:
			if (wavetype != 2) backenemyarray = leveldata_spt.backwave3;
			if (wavetype != 1) frontenemyarray = leveldata_spt.frontwave3;
			break;
		case 3:
			if (wavetype != 2) backenemyarray = leveldata_spt.backwave4;
			if (wavetype != 1) frontenemyarray = leveldata_spt.frontwave4;
			break;
		case 4:
			if (wavetype != 2) backenemyarray = leveldata_spt.backwave5;
			if (wavetype != 1) frontenemyarray = leveldata_spt.frontwave5;
			break;
		case 5:
			if (wavetype != 2) backenemyarray = leveldata_spt.backwave6;
			if (wavetype != 1) frontenemyarray = leveldata_spt.frontwave6;
			break;
		}
		backenemyrate = leveldata_spt.backwaverate[wavenum];
		frontenemyrate = leveldata_spt.frontwaverate[wavenum];
		// The first spawn on each side comes 2.5 s after the wave loads. Past level 35, the rates
		// shrink by 10% per cycle, so a rate of 2 at level 49 becomes 1.6.
		backenemytime = 2.5f;
		frontenemytime = 2.5f;
		if (Data.tmpLevel>35)
			{
				backenemyrate*=1 - (((Data.tmpLevel-36)/13 + 1)*0.1f);
				frontenemyrate*=1 - (((Data.tmpLevel-36)/13 + 1)*0.1f);
			}
		enemynum = backenemynum + frontenemynum;
		if (backenemynum > 0) westenemytip.needflash(true); else westenemytip.needflash(false);
		if (frontenemynum > 0) eastenemytip.needflash(true); else eastenemytip.needflash(false);
		// The else belongs to the inner if: wave types 4 to 20 show an intro, types above 20 load
		// a special wave, and types up to 3 do neither.
		if (wavetype > 3) if (wavetype <= 20) ShowIntro(wavetype); else spwave(wavetype);
	}
	/// <summary>
	/// Saves the unlocked level and the money. On level 0 it also keeps the best kill count seen so
	/// far.
	/// </summary>
	public static   void  savegame (){
		PlayerPrefSec.SetInt ("levelNum", Data.levelNum);
		PlayerPrefSec.SetInt ("playerMoney", Data.playerMoney);
		if (Data.tmpLevel == 0 && thislevelkill > PlayerPrefSec.GetInt ("thislevelkill")) PlayerPrefSec.SetInt ("thislevelkill",(int) thislevelkill);
	}
	/// <summary>
	/// true shows the indoor parts and hides the outdoor ones, and false does the reverse.
	/// </summary>
	public void  indoorpartswap (bool swaptype ){
		part_indoor.SetActiveRecursively(swaptype);
		part_outdoor.SetActiveRecursively(!swaptype);
	}
	public GameObject  gimmehero (){
		return mainplayer;
	}
	/// <summary>
	/// Adds bloodamont to the alpha of the left overlay when splashdir is 1, or of the right
	/// overlay for any other value. Alpha accumulates over calls and is not clamped here.
	/// </summary>
	public void  screensplash (int splashdir, float bloodamont ){
		if (splashdir == 1) 
		{
			var leftcolor = leftblood.guiTexture.color;
			leftcolor.a = leftcolor.a + bloodamont;
			leftblood.guiTexture.color = leftcolor;
		} else {
			var rightcolor = rightblood.guiTexture.color;
			rightcolor.a = rightcolor.a + bloodamont;
			rightblood.guiTexture.color = rightcolor;
		}
	}
	/// <summary>
	/// doordir 1 hits the back door and any other value hits the front door. A door at 0 HP or
	/// below ignores further hits. For example, HP 30 hit for 50 drops to -20, plays the break
	/// sound and passes frame -20 to changeframe.
	/// </summary>
	public void  damagedoor (int doordir, int doordamage ){
		if (doordir == 1)
		{
			if (Data.backDoorHP > 0)
			{
				Data.backDoorHP -= doordamage;
				SoundPlay(26,backdoor.transform.position);
				if (Data.backDoorHP <= 0) SoundPlay(27,backdoor.transform.position);
				backdoor_spt.changeframe((int) Data.backDoorHP);
			}
		} else {
			if (Data.frontDoorHP > 0)
			{
				Data.frontDoorHP -= doordamage;
				SoundPlay(26,frontdoor.transform.position);
				if (Data.frontDoorHP <= 0) SoundPlay(27,frontdoor.transform.position);
				frontdoor_spt.changeframe( (int)Data.frontDoorHP);
			}
		}
	}
	/// <summary>
	/// Runs only when showInfo is set. It stores the current time scale in the interface, flags the
	/// intro as open and pauses the game with timeScale 0, and Update will not advance waves while
	/// that flag is set.
	/// </summary>
	public void  ShowIntro (int intronum ){
		if (Data.showInfo) {
			GameObject intro = null;
			intro = (GameObject)Resources.Load ("Prefabs/intros/intro" + intronum, typeof(GameObject));
			intro = (GameObject) Instantiate (intro);
			interyourface_spt.temptimescale=Time.timeScale;
			interyourface_spt.introscreen=true;
			Time.timeScale=0;
			curgameinfo_spt = (spt_gameinfo)intro.GetComponent (typeof(spt_gameinfo));
			curgameinfo_spt.display ();
		}
	}
	/// <summary>
	/// Loads the special-wave prefab numbered spwavenum and creates one copy of it.
	/// </summary>
	public void  spwave (int spwavenum ){
		GameObject spwaveobj = null;
		spwaveobj = (GameObject)Resources.Load ("Prefabs/spwave/spwave" + spwavenum, typeof(GameObject));
		spwaveobj = (GameObject) Instantiate (spwaveobj);
	}
	/// <summary>
	/// Forwards to the panel from the last ShowIntro call, so ShowIntro must have run first.
	/// </summary>
	public void  fuckintro (){
		curgameinfo_spt.fuckoff();
	}
	public void Main(){}
}
