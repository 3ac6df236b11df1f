/*
 * Turns touch or mouse input into player movement, camera swaps, the push ability, weapon choice,
 * pausing and firing, and keeps the ammo, money and life displays up to date. Update runs
 * DealControl once for each active touch; the part of that coroutine before its first yield runs
 * at once, so the movingdir, firingdir and needdealfire values it sets are already there when
 * Update reads them later in the same frame. dealfire then spends a round from the current gun's
 * clip. preloadgun starts a timed reload, which Update ends through reloadfin and then reloadgun
 * or reloadshotgun. changegun swaps the active gun model and sets its fire rate and reload time.
 * gunAmmo and gunCurClip hold each gun's reserve and loaded rounds, indexed by gun type 1 to 7.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class spt_interface : MonoBehaviour {

public spt_test_main gamemain_spt;

//ui
public GUIText guninfo;

/// <summary>
/// Reserve rounds for each gun type, indexed 1 to 7. Start fills it from Data.maxAmmo, and
/// preloadgun caps it at 999 when a clip is folded back in.
/// </summary>
private int[] gunAmmo = new int[8];
/// <summary>
/// Rounds loaded in each gun's clip. dealfire spends them, and reloadgun or reloadshotgun refill
/// them from gunAmmo.
/// </summary>
private int[] gunCurClip = new int[8];

//directions
public Rect LEFT_RECT;
public Rect RIGHT_RECT;
public Texture2D LEFT_ICON;
public Texture2D RIGHT_ICON;
public Texture2D SWAP_LEFT_ICON;
public Texture2D SWAP_RIGHT_ICON;
public spt_dirbut leftBut;
public spt_dirbut rightBut;
public GUITexture pushGUI;
public GameObject[] pushBtn;
public Vector2 starmove;
private bool leftswap;
private bool rightswap;
/// <summary>
/// Seconds left on the push cooldown. It is set to Data.pushTime when pushing and counted down in
/// Update, which also drives the cooldown fill on pushBtn.
/// </summary>
public static float canpush;
public Texture2D CAN_PUSH;
public Texture2D CANT_PUSH;
/// <summary>
/// While true, Update skips dealfire. DealControl clears it on a Began, Ended or Canceled phase, so
/// a touch held through a camera swap cannot fire until a new touch phase arrives.
/// </summary>
public bool firelock;

public Texture2D FIRE_ICON;
public Texture2D nonepic;

//pause
public GUITexture pauseGUI;
public GUITexture quitGUI;
public Texture quitGUITexture;
public GUITexture resumeGUI;
public Texture resumeGUITexture;
/// <summary>
/// Set by the pause button and cleared by resume. While it is set, DealControl ignores every
/// control except quit and resume.
/// </summary>
private bool pausegame;
public GUITexture pauseScreen;
public Texture pauseScreenTexture;
/// <summary>
/// Time.timeScale saved before the weapon box or the pause screen sets it to 0, and restored when
/// they close.
/// </summary>
public float temptimescale;

//intro
public bool introscreen;

//player
public GameObject mainplayer;
public bool playerdirleft;
/// <summary>
/// Static slowdown factors for left and right walking. DealControl divides the step by 1 plus this
/// value and then sets both back to 0.
/// </summary>
public static float playerblockleft;
public static float playerblockright;
public Vector2 playeronscreen;
public spt_aoe push_spt;

//gun
public GameObject playergun;
public GameObject playerguncur;
public GameObject playergunbody;
public GameObject chainsawblade;
public Transform armpoint;
public Vector2 armpointscreen;
/// <summary>
/// Aim vector in screen pixels from the arm's screen point to the touch. DealControl limits it to
/// 45 degrees from horizontal, and reloads force it to ±9999 on x.
/// </summary>
public Vector2 gundir;
/// <summary>
/// Full aim vector copied before gundir is flattened for gun 5. The thrown object's direction comes
/// from it, so the throw keeps its vertical part.
/// </summary>
public Vector2 tempgundir;
public Transform firepoint;
public Transform firework;
public float fwcount;
public int guntype;
public bool tapfire;
public bool istaping;
public Transform shellpos;
/// <summary>
/// Seconds left in the current reload. A value above 0 means a reload is running, and Update
/// finishes the reload once it drops below 0.
/// </summary>
public float curreloadtime;
public float reloadtime;

//firing
private Vector2 touchPoint;
private TouchPhase touchPhase;
private Vector2 oldPoint;

/// <summary>
/// Per-touch flag in DealControl. It starts true and is cleared as soon as some control handles the
/// touch, so each touch drives at most one action.
/// </summary>
public bool needcmd;

public bool dirarrowon;
/// <summary>
/// Reset to true each frame in Update. The first touch that reaches the firing branch clears it, so
/// only one touch per frame sets the aim.
/// </summary>
public bool firstfire;

public bool firedirchange;
public int firedirlast;

public RaycastHit[] hits;
public bool thisgunsolid;
public bool thisischainsaw;

public int touchcount;

//camera
public GameObject maincamera;
/// <summary>
/// Camera mode 0 to 3 used by reposcam. Modes 2 and 3 are set by swapping at the left and right
/// boundaries, and they also change the shotgun slug's push and hit count.
/// </summary>
public static int camerapos;
public Rect CAM_RECT;
public spt_test_camera cam_spt;

//data transfer
public bool touchs;
/// <summary>
/// Set by DealControl's firing branch. Update then calls dealfire once in the same frame if
/// firelock is off.
/// </summary>
public bool needdealfire;
/// <summary>
/// Fire cooldown in seconds. It is counted down in Update, and a shot may only go off when it is at
/// or below 0.
/// </summary>
public float canfire;
public float firerate;

//bt
public GameObject newbt;
public Vector2 newbtdir;
public spt_bt newbt_spt;

//lei
public GameObject newlei;
public spt_grenade newlei_spt;

//chainsaw
public spt_aoe chainsaw_spt;

//turn
public int movingdir;
//1 ='left';
//2 ='right';

public int firingdir;
//1 = 'left';
//2 = 'right';

public Vector2 playerscreen;

/// <summary>
/// lastmoving and lastfiring keep the previous frame's directions, so Update can run animation and
/// facing changes only on the frame a direction changes.
/// </summary>
public int lastmoving;
public int lastfiring;
public bool changemoving;
public bool changefiring;

public float houseleft;
public float houseright;

//select weapon
public Color[] weaponColors;
public Texture2D[] WP_ICON;
public Texture2D[] WP_GLOW_ICON;
public Texture[] WP_NONE_ICON;
public GUITexture[] weaponIcons;
public Transform[] ammoBar;
private bool weaponBoxIsOpen = false;
public Rect WPS_RECT;
public Texture2D MENU_ICON;

//wave notification
public Rect MONEY_RECT;
/// <summary>
/// Displayed money, which eases toward Data.playerMoney in Update so the counter rolls up instead
/// of jumping.
/// </summary>
public int fakemoney;
public Rect TWINDIRBAR_RECT;

public Rect LIFEBAR_RECT;
public Texture2D ZBCOUNT_ICON;
public Rect ZBCOUNT_RECT;
public Rect ZBCOUNTNUM_RECT;
public GUITexture LIFEBAR;
public Transform LIFEBARTF;
public GUITexture PlayerState;


public Rect WAVENUM_RECT;
public Texture2D[] WAVENUM_ICON;
public int wavenum;

public Rect WAVETYPE_RECT;
public Texture2D[] WAVETYPE_ICON;
public int wavetype;

public float waveinfotime;

public GUIText moneycounter;

private bool lostFocus;
private string btnString;
private int i;
private int j;

/// <summary>
/// Sets up the localized error text, the button rects and camera mode 0, loads every owned gun that
/// has ammo, then equips gun 1.
/// </summary>
public void Start(){

	AdMobAndroid.destroyBanner();

	canpush = 0;

	// The pause screen, resume and quit textures are replaced only when Data.isCh is false. The
	// other branch keeps the textures already on those GUITextures.
	if(!Data.isCh){

		pauseScreen.texture=pauseScreenTexture;
		resumeGUI.texture=resumeGUITexture;
		quitGUI.texture=quitGUITexture;

		Data.errorTitle=Data.errorTitle1;
		Data.errorContent=Data.errorContent1;
		btnString="OK";

		}else{
			Data.errorTitle=Data.errorTitle2;
			Data.errorContent=Data.errorContent2;
			btnString="确定";
			}

//screen rect
    TWINDIRBAR_RECT = new Rect(0, Screen.height-70, Screen.width, 70);
	// These screen rects use a bottom-left origin, the same as touch and mouse positions, so
	// DealControl tests touchPoint against them directly.
	LEFT_RECT=leftBut.guiTexture.GetScreenRect();
    RIGHT_RECT=rightBut.guiTexture.GetScreenRect();

	dirarrowon=true;
	lastmoving=0;
	lastfiring=0;

	push_spt=mainplayer.transform.Find("push").gameObject.GetComponent<spt_aoe>();

	firerate=1;
	canfire=0;
	firelock=true;
	fwcount=0;
	guntype=6;

	camerapos=0;
	reposcam(0);

    WPS_RECT = new Rect(154, 0, 264, 45);
    fakemoney=Data.playerMoney;
    moneycounter.text="$"+fakemoney;

    WAVENUM_RECT = new Rect(Screen.width*0.25f, Screen.height*0.25f, Screen.width*0.5f,Screen.height*0.3f);
    WAVETYPE_RECT = new Rect(Screen.width*0.25f, Screen.height*0.6f, Screen.width*0.5f,Screen.height*0.15f);


	// The loop stops before index 0 because weaponIcons[0] is the current-weapon button, not a gun
	// slot. Each gun's reserve starts at its maximum, and reloadgun fills its clip from that
	// reserve.
	for (i=weaponIcons.Length-1;i>0;i=i-1){
	gunAmmo[i]=Data.maxAmmo[i];
	if (Data.gunHave[i]){
		weaponIcons[i].texture = WP_ICON[i];
		if (gunAmmo[i]>0||gunCurClip[i]>0){
			reloadgun(i);
			}
		}else{
			weaponIcons[i].texture = WP_NONE_ICON[i];

			}
		}

	// guntype was set to 6 above, but this switch makes gun 1 the active gun.
	StartCoroutine(changegun(1));

	}

/// <summary>
/// Runs once per frame in this order: cooldowns, money counter, reload completion, input dispatch,
/// facing and walk animation, firing, then the life bar.
/// </summary>
public void Update(){

	// The direction and fire flags are cleared at the start of each frame, so only touches seen in
	// this frame move or fire.
	needdealfire=false;

	movingdir=0;
	firingdir=0;


	if (canfire>0){
		canfire=canfire-Time.deltaTime;
		}


//push
	if (canpush>0){
		// The fill on the push button follows the fraction of cooldown left. With pushTime 4 and
		// canpush 1, the y scale is 0.25 and the texture offset is 0.75.
		canpush=canpush-Time.deltaTime;
		pushBtn[0].GetComponent<ChangeImage>().Change();
		Vector3 pushscale=pushBtn[1].transform.localScale;
		pushscale.y=canpush/Data.pushTime;
		pushBtn[1].transform.localScale=pushscale;
		Vector2 texscale=pushBtn[2].renderer.material.mainTextureScale;
		texscale.y=canpush/Data.pushTime;
		pushBtn[2].renderer.material.mainTextureScale=texscale;
		Vector2 texoffset=pushBtn[2].renderer.material.mainTextureOffset;
		texoffset.y=1-canpush/Data.pushTime;
		pushBtn[2].renderer.material.mainTextureOffset=texoffset;
		}


	// The counter closes half the gap each frame and snaps once the gap is 2 or less. Going from 0
	// to 100 it shows 50, 75, 87, 93, 96, 98, then 100. A drop in money gives a negative gap, so
	// it snaps at once.
	if (fakemoney!=Data.playerMoney){
		if (Data.playerMoney-fakemoney<=2){
			fakemoney=Data.playerMoney;
			}else{
				fakemoney=(fakemoney+(Data.playerMoney))/2;
				}
			moneycounter.text="$"+fakemoney;
		}

	// When the timer passes below 0, reloadfin restores the gun model. Most guns then refill the
	// whole clip, while the shotgun adds one shell, and reloadshotgun may start the next reload
	// cycle.
	if (curreloadtime>0){
		curreloadtime=curreloadtime-Time.deltaTime;
		if (curreloadtime<0){
			reloadfin();
			if (guntype!=6){
				reloadgun(guntype);
				}else{
					reloadshotgun();
					}
			}
		}

// Handle finger movements based on touch phase.
	firstfire=true;
	// On PC the mouse is turned into touch phases. Button down is Began, held and unmoved is
	// Stationary, held and moved is Moved, and release is Ended. With no button activity the phase
	// is Canceled and DealControl is not started.
	if(Data.runOnPC){
		touchPoint = Input.mousePosition;
		touchPhase = TouchPhase.Canceled;

			if(Input.GetMouseButtonDown(0))
				touchPhase = TouchPhase.Began;
			else if(Input.GetMouseButton(0))
				if((touchPoint - oldPoint) == Vector2.zero)
					touchPhase = TouchPhase.Stationary;
				else
					touchPhase = TouchPhase.Moved;
			else if(Input.GetMouseButtonUp(0))
			touchPhase = TouchPhase.Ended;


	// StartCoroutine runs DealControl at once up to its first yield, using the touchPoint and
	// touchPhase set just above.
	if(touchPhase != TouchPhase.Canceled) StartCoroutine(DealControl());

	}else{
	// At most 5 touches are handled per frame.
	touchcount=Input.touchCount;
	if (touchcount>5){touchcount=5;}
	if (touchcount>0){
		// touchPoint and touchPhase are shared fields, so each touch is written into them just
		// before its own DealControl call reads them.
		for (j=0;j<touchcount;j++){
			touchPoint = Input.GetTouch(j).position;
			touchPhase = Input.GetTouch(j).phase;
		StartCoroutine(DealControl());
			}
		}
	}
	// Kept so that next frame a held mouse button can tell Moved from Stationary.
	oldPoint=touchPoint;

//run
	if (lastmoving==movingdir){changemoving=false;}
		else{
			changemoving=true;
			lastmoving=movingdir;
			}
	if (lastfiring==firingdir){changefiring=false;}
		else{
			changefiring=true;
			lastfiring=firingdir;
			}
	// changemoving and changefiring are true only on the frame a direction changes. A new firing
	// direction flips the player's x scale, with 1 facing left and -1 facing right.
	if (changefiring){
		if (firingdir==1){
			Vector3 playerscale=mainplayer.transform.localScale;
			playerscale.x=1;
			mainplayer.transform.localScale=playerscale;
		}else if (firingdir==2){
			Vector3 playerscale=mainplayer.transform.localScale;
			playerscale.x=-1;
			mainplayer.transform.localScale=playerscale;
			}
		}
	// When not firing, the player faces the walking direction and the gun is re-aimed flat. When
	// firing, walking away from the facing side plays the walk clip backwards at speed -1.5.
	if (changemoving){
		if (movingdir==0){
			mainplayer.animation.CrossFade("idle");
		}else if (movingdir!=0){
			mainplayer.animation.CrossFade("walk");
			if (firingdir==0){
				if (movingdir!=firingdir){
					reposgun();
					}
				if (movingdir==1){
					Vector3 playerscale=mainplayer.transform.localScale;
					playerscale.x=1;
					mainplayer.transform.localScale=playerscale;
					mainplayer.animation["walk"].speed=1.5f;
					}else if (movingdir==2){
						Vector3 playerscale=mainplayer.transform.localScale;
						playerscale.x=-1;
						mainplayer.transform.localScale=playerscale;
						mainplayer.animation["walk"].speed=1.5f;
						}
			}else{
				// Walking the same way the player faces plays the walk clip forward. Walking the
				// other way plays it in reverse.
				if (movingdir==firingdir){
					mainplayer.animation["walk"].speed=1.5f;
					}else{
						mainplayer.animation["walk"].speed=-1.5f;
						}
				}
			}
		}


	// dealfire runs at most once per frame, even when several touches asked to fire.
	if (needdealfire){
		if (firelock==false){
		needdealfire=false;
		dealfire();
			}
		}

	// The bar width is 1.3 times the HP fraction. The tint goes from green to red: at 75 of 100 HP
	// the width is 0.975, red is 0.25 and green is 0.75.
	Vector3 lifescale=LIFEBARTF.localScale;
	lifescale.x=1.3f*Data.playerHP/Data.playerHPMax;
	LIFEBARTF.localScale=lifescale;
	PlayerState.color=new Color((1.3f-LIFEBARTF.localScale.x)/1.3f,LIFEBARTF.localScale.x/1.3f,0);

}

/// <summary>
/// Flips the point's y with Screen.height, to test a position against a rect that uses a top-left
/// origin.
/// </summary>
public bool IsInRect(Vector2 temppos, Rect temprect){
	return temprect.Contains(new Vector2(temppos.x,Screen.height-temppos.y));
	}

public Rect temprect;
/// <summary>
/// Tests the current touchPoint against a GUIElement's screen rect. The rect is also kept in
/// temprect.
/// </summary>
public bool isingui(GUIElement guitransform){
	temprect=guitransform.GetScreenRect();
	return temprect.Contains(touchPoint);
	}

/// <summary>
/// Returns the offset from the touch to the element's center if the touch is inside it, and
/// Vector3.zero if not. A touch exactly at the center also gives zero.
/// </summary>
public Vector3 isinguiwithpos(GUIElement guitransform){
	temprect=guitransform.GetScreenRect();
	if (temprect.Contains(touchPoint)){
		return new Vector3(temprect.x+temprect.width/2-touchPoint.x, temprect.y+temprect.height/2-touchPoint.y, 0);
			}else{
				return Vector3.zero;
				}
	}

/// <summary>
/// Offset from touchPoint to the center of the given rect, with no check that the touch is inside.
/// </summary>
public Vector3 inguipos(Rect guirect){
	return new Vector3(guirect.x+guirect.width/2-touchPoint.x, guirect.y+guirect.height/2-touchPoint.y, 0);
	}

	/// <summary>
	/// Hides the current gun model and shows the child named for the new type. It also points
	/// firepoint and shellpos at that model and sets the fire rate and reload time, with perks
	/// changing some values. It then cancels any running reload. After 0.2 scaled seconds it
	/// refreshes the ammo text and the current-weapon icon.
	/// </summary>
	public IEnumerator changegun(int changetype){
		// Type 0 switches silently. Every other type plays the switch sound.
		if (changetype!=0){spt_test_main.SoundPlay(1,mainplayer.transform.position);}
		guntype=changetype;
		thisgunsolid=false;
		thisischainsaw=false;
		// gun_reload is turned off here for every type except 5 and 7, which never find a
		// gun_reload child.
		switch (changetype){
			case 1:
			reloadtime=1.0f;
			playerguncur.SetActiveRecursively(false);
			playerguncur=playergun.transform.Find("handgun").gameObject;
			playerguncur.SetActiveRecursively(true);
			playergunbody=playerguncur.transform.Find("gun_body").gameObject;
			playerguncur.transform.Find("gun_reload").gameObject.SetActiveRecursively(false);
			firepoint=playerguncur.transform.Find("handgun_fp");
			shellpos=playerguncur.transform.Find("shellpos");
			firerate=0.15f;
			break;

			case 2:
			// Perk 2 halves the uzi's reload time, from 2 seconds to 1.
			if (Data.havePerk[2]){
				reloadtime=1.0f;
				}else{
				reloadtime=2.0f;
				}
			playerguncur.SetActiveRecursively(false);
			playerguncur=playergun.transform.Find("uzi").gameObject;
			playerguncur.SetActiveRecursively(true);
			playergunbody=playerguncur.transform.Find("gun_body").gameObject;
			playerguncur.transform.Find("gun_reload").gameObject.SetActiveRecursively(false);
			firepoint=playerguncur.transform.Find("uzi_fp");
			shellpos=playerguncur.transform.Find("shellpos");
			firerate=0.15f;
			break;

			case 3:
			reloadtime=2.0f;
			playerguncur.SetActiveRecursively(false);
			playerguncur=playergun.transform.Find("m4").gameObject;
			playerguncur.SetActiveRecursively(true);
			playergunbody=playerguncur.transform.Find("gun_body").gameObject;
			playerguncur.transform.Find("gun_reload").gameObject.SetActiveRecursively(false);
			firepoint=playerguncur.transform.Find("m4_fp");
			shellpos=playerguncur.transform.Find("shellpos");
			firerate=0.2f;
			break;

			case 4:
			reloadtime=2.5f;
			playerguncur.SetActiveRecursively(false);
			playerguncur=playergun.transform.Find("sniper").gameObject;
			playerguncur.SetActiveRecursively(true);
			playergunbody=playerguncur.transform.Find("gun_body").gameObject;
			playerguncur.transform.Find("gun_reload").gameObject.SetActiveRecursively(false);
			firepoint=playerguncur.transform.Find("sniper_fp");
			shellpos=playerguncur.transform.Find("shellpos");
			firerate=0.8f;
			break;

			// Types 5 and 7 have a reload time of 0 and are marked solid or chainsaw, which
			// changes how DealControl shapes the aim.
			case 5:
			thisgunsolid=true;
			reloadtime=0;
			playerguncur.SetActiveRecursively(false);
			playerguncur=playergun.transform.Find("lei").gameObject;
			playerguncur.SetActiveRecursively(true);
			playergunbody=playerguncur.transform.Find("gun_body").gameObject;
			firepoint=playerguncur.transform.Find("lei_fp");
			shellpos=playerguncur.transform.Find("shellpos");
			firerate=1;
			break;

			case 6:
			reloadtime=0.25f;
			playerguncur.SetActiveRecursively(false);
			playerguncur=playergun.transform.Find("shotgun").gameObject;
			playerguncur.SetActiveRecursively(true);
			playergunbody=playerguncur.transform.Find("gun_body").gameObject;
			playerguncur.transform.Find("gun_reload").gameObject.SetActiveRecursively(false);
			firepoint=playerguncur.transform.Find("shotgun_fp");
			shellpos=playerguncur.transform.Find("shellpos");
			// Perk 6 shortens the shotgun's time between shots from 1 second to 0.6.
			if (Data.havePerk[6]){
				firerate=0.6f;
				}else{
					firerate=1;
				}
			break;

			case 7:
			thisischainsaw=true;
			reloadtime=0;
			playerguncur.SetActiveRecursively(false);
			playerguncur=playergun.transform.Find("chainsaw").gameObject;
			playerguncur.SetActiveRecursively(true);
			playergunbody=playerguncur.transform.Find("gun_body").gameObject;
			chainsawblade=playerguncur.transform.Find("chainsaw_blade").gameObject;
			chainsaw_spt=chainsawblade.GetComponent<spt_aoe>();
			chainsawblade.active=false;
			firepoint=playerguncur.transform.Find("chainsaw_fp");
			shellpos=playerguncur.transform.Find("shellpos");
			firerate=0.15f;
			break;

			}

		// Speeds up or slows down the fire clip so it lasts exactly one fire interval. A 0.3 s
		// clip with a firerate of 0.15 plays at speed 2.
		playergunbody.animation["fire"].speed = playergunbody.animation["fire"].length/firerate;

		// Clearing the timer cancels any reload that was running on the previous gun, so Update
		// will not finish it on this one.
		curreloadtime=0;
		rebuildgun(playergunbody);

		// Uses scaled time, so while Time.timeScale is 0 the text and icon update only after the
		// game resumes.
		yield return new WaitForSeconds (0.2f);

		updateguninfo(changetype);

		weaponIcons[0].texture=WP_GLOW_ICON[changetype];
		}

	/// <summary>
	/// Fires the current gun once if its cooldown allows, spending one round from gunCurClip. An
	/// empty clip starts a reload, or switches to gun 1 when the reserve is also empty.
	/// </summary>
	public void dealfire() {


		// When the aim direction changed sides, the gun component re-places the gun before the
		// shot.
		if (firedirchange){
			spt_gun gunscript = playergun.GetComponent<spt_gun>();
			gunscript.repos();
			}

		// With shells loaded, a shotgun shot cuts short the shell-by-shell reload, and reloadfin
		// puts the firing model back.
		if (gunCurClip[guntype]>0){
			if (guntype==6){
				if (curreloadtime>0){
					curreloadtime=0;
					reloadfin();
					}
				}

		switch (guntype){
			case 1:
			// Handgun: one shot per new tap, since istaping is true only on a Began phase.
			if (canfire<=0){
				if (istaping){
					// Adding firerate, instead of setting canfire to it, keeps whatever overshoot
					// past 0 the frame left. For example, -0.02 becomes 0.13 with a rate of 0.15,
					// so the average rate holds.
					canfire=canfire+firerate;
					playergunbody.animation["fire"].time=0;
					playergunbody.animation.Play("fire");
					playergunbody.animation["fire"].speed = playergunbody.animation["fire"].length/firerate;
					spt_test_main.SoundPlay(2,mainplayer.transform.position);
					newbt=(GameObject)Resources.Load("Prefabs/bullet",typeof(GameObject));
					newbt=(GameObject)Instantiate(newbt);
					newbt.transform.position=firepoint.position;
					Vector3 btpos=newbt.transform.position;
					// Each projectile gets a z offset between 1 and 1.2 from the fire point.
					btpos.z=btpos.z+(Random.Range(0.0f,0.2f)+1);
					newbt.transform.position=btpos;
					// The speed is always 15 along the aim direction, plus up to ±1 of random
					// spread on each axis.
					newbtdir=gundir/gundir.magnitude*15;
					newbtdir.x=newbtdir.x+Random.Range(-1.0f,1.0f);
					newbtdir.y=newbtdir.y+Random.Range(-1.0f,1.0f);
					newbt_spt=newbt.GetComponent<spt_bt>();
					// Base damage comes from the gun's upgrade table. It is doubled when a random
					// roll falls below critUpgradeLevel times critAddValue. For example, crit
					// level 2 with an add value of 0.05 gives a 10% chance.
					newbt_spt.damage=(int)(Data.damagUpgradeCount[1,Data.damagUpgradeLevel[1]] * ((Random.Range(0.0f,1.0f)>=Data.critUpgradeLevel[1]*Data.critAddValue) ? 1 : 2));
					// Gun experience adds 5% per level, and the result is truncated to int. Base
					// 20 at level 3 gives 23.
					newbt_spt.damage=(int)(newbt_spt.damage*(1+0.05f*spt_test_main.gunexplevel[1]));
					newbt_spt.pushpower=10;
					newbt_spt.movedir=newbtdir;
					newbt_spt.bttype=1;
					spt_test_main.callshell(0,shellpos.position,new Vector3(firingdir,0,0));
					spt_test_main.callsp(10,firepoint.position+new Vector3(0,0,0.1f),firepoint.position+(Vector3)newbtdir);
					gunCurClip[1]=gunCurClip[1]-1;
					updateguninfo(1);
					}
			}


			break;

			// The uzi keeps firing while held, with no tap check, and has the widest rifle spread
			// at ±1.6.
			case 2:
			if (canfire<=0){
				canfire=canfire+firerate;
				playergunbody.animation["fire"].time=0;
				playergunbody.animation.Play("fire");
				playergunbody.animation["fire"].speed = playergunbody.animation["fire"].length/firerate;
				spt_test_main.SoundPlay(20,mainplayer.transform.position);
				newbt=(GameObject)Resources.Load("Prefabs/bullet",typeof(GameObject));
				newbt=(GameObject)Instantiate(newbt);
				newbt.transform.position=firepoint.position;
				Vector3 btpos=newbt.transform.position;
				btpos.z=btpos.z+(Random.Range(0.0f,0.2f)+1);
				newbt.transform.position=btpos;
				newbtdir=gundir/gundir.magnitude*15;
				newbtdir.x=newbtdir.x+Random.Range(-1.6f,1.6f);
				newbtdir.y=newbtdir.y+Random.Range(-1.6f,1.6f);
				newbt_spt=newbt.GetComponent<spt_bt>();
				newbt_spt.damage=(int)(Data.damagUpgradeCount[2,Data.damagUpgradeLevel[2]] * ((Random.Range(0.0f,1.0f)>=Data.critUpgradeLevel[2]*Data.critAddValue) ? 1 : 2));
				newbt_spt.damage=(int)(newbt_spt.damage*(1+0.05f*spt_test_main.gunexplevel[2]));
				newbt_spt.pushpower=10;
				newbt_spt.movedir=newbtdir;
				newbt_spt.bttype=2;
				spt_test_main.callshell(0,shellpos.position,new Vector3(firingdir,0,0));
				spt_test_main.callsp(10,firepoint.position+new Vector3(0,0,0.1f),firepoint.position+(Vector3)newbtdir);
				gunCurClip[2]=gunCurClip[2]-1;
				updateguninfo(2);
				}


			break;

			case 3:
			if (canfire<=0){
				canfire=canfire+firerate;
				playergunbody.animation["fire"].time=0;
				playergunbody.animation.Play("fire");
				playergunbody.animation["fire"].speed = playergunbody.animation["fire"].length/firerate;
				spt_test_main.SoundPlay(4,mainplayer.transform.position);
				newbt=(GameObject)Resources.Load("Prefabs/bullet",typeof(GameObject));
				newbt=(GameObject)Instantiate(newbt);
				newbt.transform.position=firepoint.position;
				Vector3 btpos=newbt.transform.position;
				btpos.z=btpos.z+(Random.Range(0.0f,0.2f)+1);
				newbt.transform.position=btpos;
				newbtdir=gundir/gundir.magnitude*15;
				// Perk 3 narrows the spread from ±1 to ±0.3 on each axis.
				if (!Data.havePerk[3]){
					newbtdir.x=newbtdir.x+Random.Range(-1.0f,1.0f);
					newbtdir.y=newbtdir.y+Random.Range(-1.0f,1.0f);
				}else{
					newbtdir.x=newbtdir.x+Random.Range(-0.3f,0.3f);
					newbtdir.y=newbtdir.y+Random.Range(-0.3f,0.3f);
					}
				newbt_spt=newbt.GetComponent<spt_bt>();
				newbt_spt.damage=(int)(Data.damagUpgradeCount[3,Data.damagUpgradeLevel[3]] * ((Random.Range(0.0f,1.0f)>=Data.critUpgradeLevel[3]*Data.critAddValue) ? 1 : 2));
				newbt_spt.damage=(int)(newbt_spt.damage*(1+0.05f*spt_test_main.gunexplevel[3]));
				newbt_spt.pushpower=10;
				newbt_spt.movedir=newbtdir;
				newbt_spt.bttype=3;
				spt_test_main.callshell(2,shellpos.position,new Vector3(firingdir,0,0));
				spt_test_main.callsp(11,firepoint.position+new Vector3(0,0,0.1f),firepoint.position+(Vector3)newbtdir);
				gunCurClip[3]=gunCurClip[3]-1;
				updateguninfo(3);
				}

			break;

			case 4:
			if (canfire<=0){
				// Sniper: one shot per tap, with no spread and pushpower 30. Perk 4 uses the
				// bulletap prefab in place of the plain bullet.
				if(istaping){
					canfire=canfire+firerate;
					playergunbody.animation["fire"].time=0;
					playergunbody.animation.Play("fire");
					// The fire clip plays at normal speed here, instead of being fitted to
					// firerate as the other guns do.
					playergunbody.animation["fire"].speed = 1;
					spt_test_main.SoundPlay(7,mainplayer.transform.position);
					if (Data.havePerk[4]){
						newbt=(GameObject)Resources.Load("Prefabs/bulletap",typeof(GameObject));
					}else{
						newbt=(GameObject)Resources.Load("Prefabs/bullet",typeof(GameObject));
						}
				newbt=(GameObject)Instantiate(newbt);
				newbt.transform.position=firepoint.position;
				Vector3 btpos=newbt.transform.position;
				btpos.z=btpos.z+(Random.Range(0.0f,0.2f)+1);
				newbt.transform.position=btpos;
				newbtdir=gundir/gundir.magnitude*15;
				newbt_spt=newbt.GetComponent<spt_bt>();
				newbt_spt.damage=(int)(Data.damagUpgradeCount[4,Data.damagUpgradeLevel[4]] * ((Random.Range(0.0f,1.0f)>=Data.critUpgradeLevel[4]*Data.critAddValue) ? 1 : 2));
				newbt_spt.damage=(int)(newbt_spt.damage*(1+0.05f*spt_test_main.gunexplevel[4]));
				// canhit is set to 4 for this gun's bullet. The other bullet guns leave it at the
				// prefab's value.
				newbt_spt.canhit=4;
				newbt_spt.pushpower=30;
				newbt_spt.movedir=newbtdir;
				newbt_spt.bttype=4;
				spt_test_main.callshell(3,shellpos.position,new Vector3(firingdir,0,0));
				spt_test_main.callsp(12,firepoint.position+new Vector3(0,0,0.1f),firepoint.position+(Vector3)newbtdir);
				gunCurClip[4]=gunCurClip[4]-1;
					updateguninfo(4);
					}
				}


			break;

			case 5:
			if (canfire<=0){
				if(istaping){
					canfire=canfire+firerate;
					playergunbody.animation["fire"].time=0;
					playergunbody.animation.Play("fire");
					playergunbody.animation["fire"].speed = 1;
					spt_test_main.SoundPlay(11,mainplayer.transform.position);

					// Gun 5 spawns the grenade prefab at speed 5 along tempgundir, which keeps the
					// vertical aim that gundir lost. The grenade is parented to the player and
					// given a reference back to this script.
					newlei=(GameObject)Resources.Load("Prefabs/grenade",typeof(GameObject));
					newlei=(GameObject)Instantiate(newlei);
					newlei.transform.position=firepoint.position;
					Vector3 leipos=newlei.transform.position;
					leipos.z=leipos.z+(Random.Range(0.0f,0.2f)+1);
					newlei.transform.position=leipos;
					newbtdir=tempgundir/tempgundir.magnitude*5;
				newlei_spt=newlei.GetComponent<spt_grenade>();
				newlei_spt.damage=(int)(Data.damagUpgradeCount[5,Data.damagUpgradeLevel[5]] * ((Random.Range(0.0f,1.0f)>=Data.critUpgradeLevel[5]*Data.critAddValue) ? 1 : 2));
				newlei_spt.damage=(int)(newlei_spt.damage*(1+0.05f*spt_test_main.gunexplevel[5]));
				newlei_spt.movedir=newbtdir;
				newlei_spt.bttype=5;
				gunCurClip[5]=gunCurClip[5]-1;
					updateguninfo(5);

			// this code makes the missile becomes the child of the player
			newlei.transform.parent=mainplayer.transform;

			//send the signal to the missile.
			newlei_spt.interface_spt=this;

					}
				}


			break;

			case 6:
			if (canfire<=0){
				// Shotgun: one shot per tap, or held fire with perk 6. Each shot adds 0.3 camera
				// shake.
				if (istaping||Data.havePerk[6]){
					spt_test_camera.screenshake=spt_test_camera.screenshake+0.3f;
				canfire=canfire+firerate;
				playergunbody.animation["fire"].time=0;
				playergunbody.animation.Play("fire");
				playergunbody.animation["fire"].speed = playergunbody.animation["fire"].length/firerate;
				spt_test_main.SoundPlay(7,mainplayer.transform.position);

				// Five pellets, each with up to ±4 random spread and pushpower 60.
				for (j=0;j<5;j=j+1){
					newbt=(GameObject)Resources.Load("Prefabs/bullet",typeof(GameObject));
					newbt=(GameObject)Instantiate(newbt);
					newbt.transform.position=firepoint.position;
					Vector3 pelletpos=newbt.transform.position;
					pelletpos.z=pelletpos.z+(Random.Range(0.0f,0.2f)+1);
					newbt.transform.position=pelletpos;
					newbtdir=gundir/gundir.magnitude*15;
					newbtdir.x=newbtdir.x+Random.Range(-4.0f,4.0f);
					newbtdir.y=newbtdir.y+Random.Range(-4.0f,4.0f);
					newbt_spt=newbt.GetComponent<spt_bt>();
					newbt_spt.damage=(int)(Data.damagUpgradeCount[6,Data.damagUpgradeLevel[6]] * ((Random.Range(0.0f,1.0f)>=Data.critUpgradeLevel[6]*Data.critAddValue) ? 1 : 2));
					newbt_spt.damage=(int)(newbt_spt.damage*(1+0.05f*spt_test_main.gunexplevel[6]));
					newbt_spt.pushpower=60;
					newbt_spt.movedir=newbtdir;
					newbt_spt.bttype=6;
				}

					// A sixth projectile from the bulletap prefab goes straight along the aim,
					// with its trail child disabled.
					newbt=(GameObject)Resources.Load("Prefabs/bulletap",typeof(GameObject));
					newbt=(GameObject)Instantiate(newbt);
					newbt.transform.Find("trail").gameObject.active=false;
					newbt.transform.position=firepoint.position;
					Vector3 slugpos=newbt.transform.position;
					slugpos.z=slugpos.z+(Random.Range(0.0f,0.2f)+1);
					newbt.transform.position=slugpos;
					newbtdir=gundir/gundir.magnitude*15;
					newbt_spt=newbt.GetComponent<spt_bt>();
					newbt_spt.movedir=newbtdir;
					// In camera modes 0 and 1 the slug has pushpower 500 and hits 6. In modes 2
					// and 3 it has pushpower 200 and hits 3.
					if (camerapos==0||camerapos==1){
						newbt_spt.pushpower=500;
						newbt_spt.canhit=6;
					}else{
						newbt_spt.pushpower=200;
						newbt_spt.canhit=3;
					}
					newbt_spt.bttype=6;
					spt_test_main.callshell(1,shellpos.position,new Vector3(firingdir,0,0));
					spt_test_main.callsp(11,firepoint.position+new Vector3(0,0,0.1f),firepoint.position+(Vector3)newbtdir);
				gunCurClip[6]=gunCurClip[6]-1;
				updateguninfo(6);
					}
				}


			break;

			// The chainsaw fires no projectile. It switches on the blade's area component for each
			// use.
			case 7:
			if (canfire<=0){
				spt_test_camera.screenshake=spt_test_camera.screenshake+0.1f;
				canfire=canfire+firerate;
				playergunbody.animation["fire"].time=0;
				playergunbody.animation.Play("fire");
				playergunbody.animation["fire"].speed = playergunbody.animation["fire"].length/firerate;
				spt_test_main.SoundPlay(12,mainplayer.transform.position);
				chainsawblade.active=true;
				// Each blade activation takes a new number from the global counter, so every
				// activation gets its own number.
				spt_aoe.globalaoenum++;
				chainsaw_spt.myaoenum=spt_aoe.globalaoenum;
				chainsaw_spt.deathclock=2;
				chainsaw_spt.bttype=7;
				chainsaw_spt.damage = (int)(Data.damagUpgradeCount[7,Data.damagUpgradeLevel[7]] * ((Random.Range(0.0f,1.0f)>=Data.critUpgradeLevel[7]*Data.critAddValue) ? 1 : 2));
				chainsaw_spt.damage=(int)(chainsaw_spt.damage*(1+0.05f*spt_test_main.gunexplevel[7]));
				gunCurClip[7]=gunCurClip[7]-1;
				updateguninfo(7);
			}

			break;
			}
			// Emptying the clip with reserve left starts a reload at once.
			if (gunCurClip[guntype]<=0){
				if (gunAmmo[guntype]>0){
					preloadgun();
					}
				}
		}else{
			// Firing on an empty clip starts a reload if one is not already running. With no
			// reserve left, the gun switches to gun 1, which always refills to a full clip.
			if (gunAmmo[guntype]>0){
				if (!(curreloadtime>0)){
					preloadgun();
					}
			}else{
				StartCoroutine(changegun(1));
				}

			}
		}

	/// <summary>
	/// Points the gun flat toward the walking side. Facing left adds a 180° z rotation with y scale
	/// 1, and facing right uses y scale -1, so the model does not appear upside down.
	/// </summary>
	public void reposgun(){
		if (movingdir==1){
			playergun.transform.LookAt(new Vector3(-100,playergun.transform.position.y,playergun.transform.position.z));
			Vector3 gunscale=playergun.transform.localScale;
			gunscale.y=1;
			playergun.transform.localScale=gunscale;
			Vector3 gunangles=playergun.transform.localEulerAngles;
			gunangles.z=180;
			playergun.transform.localEulerAngles=gunangles;
		}else if (movingdir==2){
			playergun.transform.LookAt(new Vector3(100,playergun.transform.position.y,playergun.transform.position.z));
			Vector3 gunscale=playergun.transform.localScale;
			gunscale.y=-1;
			playergun.transform.localScale=gunscale;
			}
		}

	/// <summary>
	/// Sets the camera follow target and slow turning for each mode. Direction arrows and the push
	/// button work only in modes 0 and 1.
	/// </summary>
	public void reposcam(int pos){
		switch (pos){
			case 0:
			cam_spt.followplayer=1;
			cam_spt.slowturning=false;
			dirarrowon=true;
			break;

			case 1:
			cam_spt.followplayer=1;
			cam_spt.slowturning=true;
			dirarrowon=true;
			break;

			case 2:
			cam_spt.followplayer=2;
			cam_spt.slowturning=true;
			dirarrowon=false;
			break;

			case 3:
			cam_spt.followplayer=3;
			cam_spt.slowturning=true;
			dirarrowon=false;
			break;
			}
		}

	/// <summary>
	/// Handles one touch, checked in order. When the weapon box is open it gets the touch alone.
	/// Otherwise come the walk buttons, push, the weapon button, the pause button, then aiming.
	/// After that, the pause and intro screens get their turn. needcmd falls to false as soon as
	/// one control takes the touch.
	/// </summary>
	public IEnumerator DealControl(){
		needcmd=true;

		// A Canceled phase, a dead player, the pause screen or the intro blocks every in-game
		// control. The pause and intro handling at the end still runs.
		if (touchPhase == TouchPhase.Canceled||Data.playerHP<=0||pausegame||introscreen==true){
			needcmd=false;
		}
		// Lets firing resume only on a touch boundary, so a swap that was triggered while the
		// finger is held does not turn into a shot.
		if (firelock==true){
			if(touchPhase == TouchPhase.Began||touchPhase == TouchPhase.Ended||touchPhase == TouchPhase.Canceled){
				firelock=false;
				}
			}

		//weapon box
		if (weaponBoxIsOpen){
			// While the box is open, time is stopped. Releasing on the current-weapon icon closes
			// the box and restores the saved time scale.
			if (needcmd && weaponIcons[0].HitTest(touchPoint) && touchPhase == TouchPhase.Ended){
				spt_test_main.SoundPlay(0,mainplayer.transform.position);
				weaponIcons[0].GetComponent<MoveIcon>().HideIcon();
				Time.timeScale=temptimescale;
				weaponBoxIsOpen=false;
				needcmd=false;
				yield break;
			}

			// Touching a gun icon highlights it, and releasing on it equips it if the gun is owned
			// and has any rounds. Once a gun icon is hit the coroutine ends, whether or not it
			// changed guns, and a touch outside all icons ends it too.
			for ( i=1;i<weaponIcons.Length;i=i+1){

			if (needcmd && weaponIcons[i].HitTest(touchPoint)){
				weaponIcons[i].GetComponent<ChangeImage>().Change();

				if (touchPhase == TouchPhase.Ended){
					if (Data.gunHave[i]){
						if (gunAmmo[i]>0||gunCurClip[i]>0){
							StartCoroutine(changegun(i));
							spt_test_main.SoundPlay(0,mainplayer.transform.position);
							weaponIcons[0].GetComponent<MoveIcon>().HideIcon();
							Time.timeScale=temptimescale;
							weaponBoxIsOpen=false;
							}
						}
					needcmd=false;

				}
				yield break;
				}
			}
			yield break;
			}
		//weapon box end

		if (needcmd){
			// Left walk button. needcmd is cleared first, so a held walk touch never also aims.
			if (LEFT_RECT.Contains(touchPoint)){
				needcmd=false;
				// After reaching the left boundary, a fresh press swaps to camera mode 2 and hides
				// the push button. If the camera is already in mode 2, the touch is passed on to
				// the later controls.
				if (leftswap){
					if (camerapos!=2){
						// Only a Began phase swaps, so holding the button at the boundary swaps
						// once.
						if (touchPhase==TouchPhase.Began){
							leftBut.change(nonepic);
							pushBtn[0].SetActiveRecursively(false);
							gamemain_spt.indoorpartswap(false);

							camerapos=2;
							reposcam(2);
							firelock=true;
							}
					}else{
						// Gives the touch back, so the later checks, including aiming, can handle
						// it.
						needcmd=true;
						}
				}else{
				// Walking left undoes a right-side swap. If the camera was on either outer mode,
				// it returns to mode 1 and the push button is shown again.
				if(rightswap==true){
					rightswap=false;
					rightBut.change(RIGHT_ICON);
					if (camerapos!=0&&camerapos!=1){
						pushBtn[0].SetActiveRecursively(true);
						gamemain_spt.indoorpartswap(true);
						camerapos=1;
						reposcam(1);
						firelock=true;
						}
					}
				leftBut.Walk();
						Vector3 leftpos=mainplayer.transform.position;
						// Step of 2 units per second divided by 1 plus the block factor. With
						// playerblockleft at 1 the player moves 1 unit per second.
						leftpos.x=leftpos.x-2/(1+playerblockleft)*Time.deltaTime;
						mainplayer.transform.position=leftpos;
						// Walking past houseleft clamps the player to it and arms leftswap, and
						// the button shows the swap icon.
						if (mainplayer.transform.position.x<houseleft){
							leftswap=true;

							leftBut.change(SWAP_LEFT_ICON);

							Vector3 leftstop=mainplayer.transform.position;
							leftstop.x=houseleft;
							mainplayer.transform.position=leftstop;
							}
						// Read by Update in this same frame to choose the walk animation and
						// facing.
						movingdir=1;
					}
				}
				// Right walk button, the mirror of the left one: camera mode 3 at the houseright
				// boundary, and speed reduced by playerblockright.
				if (RIGHT_RECT.Contains(touchPoint)){
				needcmd=false;
				if (rightswap){
					if (camerapos!=3){
						if (touchPhase==TouchPhase.Began){
							rightBut.change(nonepic);
							pushBtn[0].SetActiveRecursively(false);
							gamemain_spt.indoorpartswap(false);

							camerapos=3;
							reposcam(3);
							firelock=true;
							}
					}else{
						needcmd=true;
					}
				}else{
				if(leftswap==true){
					leftswap=false;
					leftBut.change(LEFT_ICON);
					if (camerapos!=0&&camerapos!=1){
						pushBtn[0].SetActiveRecursively(true);
						gamemain_spt.indoorpartswap(true);
						camerapos=1;
						reposcam(1);
						firelock=true;
						}
					}
				rightBut.Walk();
						Vector3 rightpos=mainplayer.transform.position;
						rightpos.x=rightpos.x+2/(1+playerblockright)*Time.deltaTime;
						mainplayer.transform.position=rightpos;
						if (mainplayer.transform.position.x>houseright){
							rightswap=true;
							rightBut.change(SWAP_RIGHT_ICON);
							Vector3 rightstop=mainplayer.transform.position;
							rightstop.x=houseright;
							mainplayer.transform.position=rightstop;
							}
						movingdir=2;
					}
				}


				// The push button works only in camera modes 0 and 1. The press is used up even
				// during cooldown, but the push only fires when canpush is at or below 0.
				if (pushGUI.HitTest(touchPoint)){
					if(dirarrowon){
						needcmd=false;
						if(canpush<=0){
							// Starts the cooldown that Update counts down and shows on pushBtn.
							canpush=Data.pushTime;
							spt_test_main.callsp(15,mainplayer.transform.position,mainplayer.transform.localScale);
							push_spt.gameObject.active=true;
							// Each push takes a new area number from the same global counter the
							// chainsaw uses.
							spt_aoe.globalaoenum++;
							push_spt.myaoenum=spt_aoe.globalaoenum;
							push_spt.deathclock=2;
							push_spt.pushpower=5000;
							push_spt.damage=10;
							spt_test_main.SoundPlay(21, mainplayer.transform.position);
							}
						}
					}

			}

			// Block factors are cleared after every touch's movement step, so each one only
			// affects the movement already computed.
			playerblockright=	0;
			playerblockleft=	0;
			//when touch the weapen sctatus
			if (needcmd && weaponIcons[0].HitTest(touchPoint) && !weaponBoxIsOpen){
				// Opening the box on release refills each gun's bar as 1.7 times the total rounds
				// over the maximum. Unowned guns show 0. A gun whose bar is empty gets
				// weaponColors[1] as its pressed color.
				if (touchPhase == TouchPhase.Ended){
					spt_test_main.SoundPlay(0,mainplayer.transform.position);

					for (i=1;i<ammoBar.Length;i=i+1){
						Vector3 barscale=ammoBar[i].localScale;
						barscale.x=1.7f*(Data.gunHave[i]?(gunAmmo[i]+gunCurClip[i]):0)/Data.maxAmmo[i];
						ammoBar[i].localScale=barscale;
						weaponIcons[i].GetComponent<ChangeImage>().mouseDownColor=weaponColors[(ammoBar[i].localScale.x<=0)?1:0];
					}

					weaponIcons[0].GetComponent<MoveIcon>().ShowIcon();
					needcmd=false;
					// Saves the time scale before stopping time, so closing the box can put it
					// back.
					temptimescale=Time.timeScale;
					Time.timeScale=0.0f;
					weaponBoxIsOpen=true;
					}

				yield break;
				}


		//when pauseGUI touched
			if (needcmd && pauseGUI.HitTest(touchPoint)&&pauseGUI.gameObject.active){
				// The pause screen, resume and quit buttons zoom in one after another. Time is
				// stopped only after that, because WaitForSeconds uses scaled time and would never
				// finish once the time scale is 0.
				pauseGUI.GetComponent<ChangeImage>().Change();
				if (touchPhase == TouchPhase.Ended){
					needcmd=false;

					pausegame=true;
					pauseScreen.GetComponent<Zoom>().Amplify();
					yield return new WaitForSeconds(0.2f);
					resumeGUI.GetComponent<Zoom>().Amplify();
					yield return new WaitForSeconds(0.1f);
					quitGUI.GetComponent<Zoom>().Amplify();
					temptimescale=Time.timeScale;
					Time.timeScale=0.0f;
					}

				yield break;
				}

			//firing
			if (needcmd && firstfire){
				// Aims from the first remaining touch of this frame. A Began phase counts as a tap
				// for the tap-only guns.
				needcmd=false;
				firstfire=false;
				if (touchPhase == TouchPhase.Began){
					istaping=true;
					}else{
						istaping=false;
						}
				armpointscreen=maincamera.camera.WorldToScreenPoint(armpoint.position);
				playerscreen=maincamera.camera.WorldToScreenPoint(mainplayer.transform.position);

				// The firing side comes from the arm's screen x: a touch left of the arm fires
				// left (1), and otherwise fires right (2).
				if (armpointscreen.x>touchPoint.x){
					firingdir=1;
					}else{
						firingdir=2;
						}
				if (firingdir!=firedirlast){
					firedirchange=true;
					}

				firedirlast=firingdir;

				// Both points are in screen pixels, so gundir is in pixels too. dealfire
				// normalizes it before use.
				gundir=touchPoint-armpointscreen;

				needdealfire=true;

		if (needdealfire){
			// Gun 5 aims its model flat. Its throw direction is kept in tempgundir before the
			// angle limit below.
			if (thisgunsolid){
				tempgundir=gundir;
				gundir.y=0;
				}
			// The chainsaw cannot aim below horizontal.
			if (thisischainsaw){
				if (gundir.y<0){
					gundir.y=0;
					}
				}

			// Steeper than 45°, x is pushed out to match |y|. For example, (10, 50) becomes (50,
			// 50). When x is 0 it takes y's sign, so (0, -30) becomes (-30, -30).
			if (Mathf.Abs(gundir.x)<Mathf.Abs(gundir.y)){

				if (gundir.x<0){
					gundir.x=-1;
					gundir.x=gundir.x*Mathf.Abs(gundir.y);
				}else{

					if (gundir.x>0){
						gundir.x=1;
						gundir.x=gundir.x*Mathf.Abs(gundir.y);
						}else{
							if (gundir.x==0){
								gundir.x=gundir.y;
								}
							}
					}
					}

				// During a reload the gun is held flat toward the firing side instead of following
				// the touch.
				if (curreloadtime>0){
						if (firingdir==1){
							gundir=new Vector2(-9999, 0);
							}else{
								gundir=new Vector2(9999, 0);
								}
						}

				// playergun looks at a point ten times gundir out. When the side changes, its y
				// scale and z rotation are flipped to mirror the model, as in reposgun.
				playergun.transform.LookAt(new Vector3(gundir.x*10,gundir.y*10,playergun.transform.position.z));
				if (firedirchange){
					if (firingdir==1){
						Vector3 gunscale=playergun.transform.localScale;
						gunscale.y=1;
						playergun.transform.localScale=gunscale;
						Vector3 gunangles=playergun.transform.localEulerAngles;
						gunangles.z=180;
						playergun.transform.localEulerAngles=gunangles;
						}else if (firingdir==2){
							Vector3 gunscale=playergun.transform.localScale;
							gunscale.y=-1;
							playergun.transform.localScale=gunscale;
							}
					}
				}
			}

		// Checked after the in-game controls, so it still runs while needcmd is false because the
		// game is paused.
		if (pausegame){

			if (quitGUI.HitTest(touchPoint)&&quitGUI.gameObject.active){

				quitGUI.GetComponent<ChangeImage>().Change();
				if (touchPhase == TouchPhase.Ended){

					// Quit: adds experience, marks the game over and loads the "loading" scene.
					// The time scale is set back to 1 so the next scene does not start frozen.
					spt_test_main.addexp();
					Data.levelIndex=0;
					Data.firstGame=false;
					Data.gameOver=true;
					Application.LoadLevel("loading");
					Time.timeScale=1.0f;
					}
				}

			if (resumeGUI.HitTest(touchPoint)&&resumeGUI.gameObject.active){

				resumeGUI.GetComponent<ChangeImage>().Change();
				if (touchPhase == TouchPhase.Ended){
					// Time is restored before the staggered zoom-out, because the WaitForSeconds
					// calls here use scaled time.
					Time.timeScale=temptimescale;
					quitGUI.GetComponent<Zoom>().Minify();
					yield return new WaitForSeconds(0.1f);
					resumeGUI.GetComponent<Zoom>().Minify();
					yield return new WaitForSeconds(0.2f);
					pauseScreen.GetComponent<Zoom>().Minify();
					pausegame=false;
					}
				}
			}
		// Any new touch ends the intro, restores the saved time scale and notifies gamemain_spt.
		if (introscreen){
			if (touchPhase == TouchPhase.Began){
				introscreen=false;
				Time.timeScale=temptimescale;
				gamemain_spt.fuckintro();
				}
			}
		}

	/// <summary>
	/// Stores the wave number and type and sets waveinfotime to 3.
	/// </summary>
	public void displaywave(int tempwavenum,int tempwavetype){
		waveinfotime=3;
		wavenum=tempwavenum;
		wavetype=tempwavetype;
		}

	/// <summary>
	/// Refills a gun's clip from its reserve. The clip size comes from the ammo upgrade table,
	/// except gun 5, which always holds 3.
	/// </summary>
	public void reloadgun(int tempguntype){
		var tempmaxclip=(tempguntype!=5)?Data.ammoUpgradeCount[tempguntype,Data.ammoUpgradeLevel[tempguntype]]:3;
		int needammo=(int)(tempmaxclip-gunCurClip[tempguntype]);
		// Gun 1 always gets a full clip and keeps 999 in reserve, so it never runs dry.
		if (tempguntype==1){
			gunCurClip[1]=(int)Data.ammoUpgradeCount[1,Data.ammoUpgradeLevel[1]];
			gunAmmo[1]=999;
		}else{
			// If the reserve covers the missing rounds, the clip is filled. Otherwise the whole
			// reserve goes in: with a clip size of 30, 5 loaded and 10 in reserve, the clip ends
			// at 15 and the reserve at 0.
			if (gunAmmo[tempguntype]>=needammo){
				gunCurClip[tempguntype]=(int)((tempguntype!=5)?Data.ammoUpgradeCount[tempguntype,Data.ammoUpgradeLevel[tempguntype]]:3);
				gunAmmo[tempguntype]=gunAmmo[tempguntype]-needammo;
			}else{
				gunCurClip[tempguntype]=gunCurClip[tempguntype]+gunAmmo[tempguntype];
				gunAmmo[tempguntype]=0;
				}
			}
		updateguninfo(tempguntype);
		}

	/// <summary>
	/// Loads one shell per reload cycle and starts another cycle until the clip reaches its
	/// upgraded size or the reserve is empty.
	/// </summary>
	public void reloadshotgun(){
		if (gunAmmo[6]>0){
			gunAmmo[6]=gunAmmo[6]-1;
			gunCurClip[6]=gunCurClip[6]+1;
			if (gunAmmo[6]>0 && gunCurClip[6] < Data.ammoUpgradeCount[6,Data.ammoUpgradeLevel[6]]){
				preloadgun();
				}
			}
		updateguninfo(6);
		}

	/// <summary>
	/// Brings back the firing model after a reload. The shotgun gets a 0.6 s firing delay and plays
	/// its fire2 clip. Other guns play the reload-done sound.
	/// </summary>
	public void reloadfin(){
		playergunbody.SetActiveRecursively(true);
		playerguncur.transform.Find("gun_reload").gameObject.SetActiveRecursively(false);
		if (guntype==6){
			canfire=0.6f;
			playergunbody.animation["fire2"].time=0;
			playergunbody.animation.Play("fire2");
			}else{
				spt_test_main.SoundPlay(10, mainplayer.transform.position);
				}
		rebuildgun(playergunbody);
		}

	/// <summary>
	/// Starts a timed reload when reserve rounds remain. Update finishes it once curreloadtime runs
	/// out.
	/// </summary>
	public void preloadgun(){

		if (gunAmmo[guntype]>0){
			if (guntype!=6){
				// Every gun except the shotgun puts its loaded rounds back into the reserve,
				// capped at 999. reloadgun then draws a full clip, so no rounds are lost.
				gunAmmo[guntype]=gunAmmo[guntype]+gunCurClip[guntype];
				if (gunAmmo[guntype]>999){
					gunAmmo[guntype]=999;
					}
				gunCurClip[guntype]=0;
				updateguninfo(guntype);
				}

			// Points the gun flat toward the side the player faces, judged by the sign of the
			// player's x scale.
			if (mainplayer.transform.localScale.x>0){
				gundir=new Vector2(-9999, 0);
				playergun.transform.LookAt(new Vector3(gundir.x,gundir.y,playergun.transform.position.z));
				Vector3 gunscale=playergun.transform.localScale;
				gunscale.y=1;
				playergun.transform.localScale=gunscale;
				Vector3 gunangles=playergun.transform.localEulerAngles;
				gunangles.z=180;
				playergun.transform.localEulerAngles=gunangles;
				}else{
					gundir=new Vector2(9999, 0);
					playergun.transform.LookAt(new Vector3(gundir.x,gundir.y,playergun.transform.position.z));
					Vector3 gunscale=playergun.transform.localScale;
					gunscale.y=-1;
					playergun.transform.localScale=gunscale;
					}


			// Swaps the firing model for the gun_reload model and stretches its reload clip to
			// last exactly reloadtime. A 1 s clip with a 2.5 s reload plays at speed 0.4.
			playergunbody.SetActiveRecursively(false);
			GameObject temp_reloadmodel=(playerguncur.transform.Find("gun_reload")).gameObject;
			temp_reloadmodel.SetActiveRecursively(true);
			temp_reloadmodel.animation["reload"].time=0;
			temp_reloadmodel.animation["reload"].speed=temp_reloadmodel.animation["reload"].length/reloadtime;
			temp_reloadmodel.animation.Play("reload");
			curreloadtime=reloadtime;
			rebuildgun(temp_reloadmodel);
			spt_test_main.SoundPlay(9, mainplayer.transform.position);
			}
		}

	/// <summary>
	/// The parameter hides the guntype field, so the text and bar show the gun passed in, which may
	/// not be the equipped one.
	/// </summary>
	public void updateguninfo(int guntype){
		switch (guntype){
			case 5:
			case 7:
			// Guns 5 and 7 show only the loaded count. Other guns show clip/reserve, and type 0
			// returns before anything is changed.
			guninfo.text=""+gunCurClip[guntype];
			break;
			default:
			if (guntype==0){return;}
		guninfo.text=""+gunCurClip[guntype]+"/"+gunAmmo[guntype];
			break;
		}
		Vector3 barscale=ammoBar[0].localScale;
		// Same bar formula as the weapon box: 1.7 times the total rounds over the maximum, and 0
		// for an unowned gun.
		barscale.x=1.7f*(Data.gunHave[guntype]?(gunAmmo[guntype]+gunCurClip[guntype]):0)/Data.maxAmmo[guntype];
		ammoBar[0].localScale=barscale;
		}

	/// <summary>
	/// Shows or hides named child parts of the given model from perks and upgrades. It uses the
	/// guntype field, not the model, to pick the rules.
	/// </summary>
	public void rebuildgun(GameObject gun){
		switch (guntype){
		case 1:
			gun.transform.Find("objpPlane09").gameObject.active=Data.havePerk[1];
			break;
		case 2:
			// The uzi hides one pair of parts below ammo upgrade level 5 and a different pair from
			// level 5 up.
			if (Data.ammoUpgradeLevel[2]<5){
				gun.transform.Find("objpPlane09").gameObject.active=false;
				gun.transform.Find("objobjpPlane09").gameObject.active=false;
			}else{
				gun.transform.Find("objpPlane10").gameObject.active=false;
				gun.transform.Find("objobjpPlane10").gameObject.active=false;
				}
			break;
		case 3:
			gun.transform.Find("objpPlane10").gameObject.active=Data.havePerk[3];
			break;
		}
		}
}
