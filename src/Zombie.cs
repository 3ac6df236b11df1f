/*
 * Runs one enemy (a plain walker, a dog or a bat) as a per-frame state machine keyed on order.
 * Update advances the current state, changeorder does the setup for each transition, and behit
 * applies damage, knockback and death. Knockback travels from behit to Update through bepush,
 * which Update turns into movecap, a factor that slows or reverses sideways motion. Door and
 * player attacks share one timer pattern: attacktime counts down from the clip length, and damage
 * lands once when it drops below attackrate times sticktime. Facing is stored as localScale.x
 * equal to plus or minus myscale, so configscale must set myscale before any of the
 * direction-changing methods run.
 */
using UnityEngine;

[System.Serializable]
public class spt_zombie
	: MonoBehaviour
{
	/// <summary>
	/// Each field below is public, so Unity serializes it and it can be set per prefab in the
	/// Inspector.
	/// </summary>
	public int mytype;
	public int myattack;
	public float maxspeed;
	public float movespeed;
	public float dropspeed;
	public float realdropspeed;
	/// <summary>
	/// hp is rescaled once in Start by the global multiplier and a random factor, then reduced in
	/// behit. Death is checked only there.
	/// </summary>
	public int hp;
	public float pushmulti;
	/// <summary>
	/// Knockback amount from behit, capped at 150, or 220 for damage type 5. Update drains it at
	/// 320 per second.
	/// </summary>
	public float bepush;
	public float movecap;
	public float posplus;
	/// <summary>
	/// A value of -1 or less means inactive. On a normal death it is set to 3, and Update destroys
	/// the object when it counts down past 0.
	/// </summary>
	public float deathclock;
	/// <summary>
	/// Current state. 0 is dead, 1 and 2 walk right or left toward a door, 3 and 4 attack the back
	/// or front door, 5 chases the player, 6 attacks the player, 7 and 8 drop vertically, 9 walks a
	/// shelf, 10 is the dog's shock pause, and 11 and 12 are dog door attacks.
	/// </summary>
	public int order;
	public bool needreportdead;
	/// <summary>
	/// The z that state 7 restores on landing, because that state shifts z together with y.
	/// </summary>
	public float trueposz;
	public float myscale;
	public bool havehelm;
	public float anispeed;
	public float myrange;
	public spt_test_main gamemain_spt;
	public bool keeppush;
	/// <summary>
	/// Fraction of the attack clip left on attacktime when damage lands. With attackrate 1 and
	/// sticktime 0.6, the hit lands 0.4 s into the swing.
	/// </summary>
	public float sticktime;
	public Transform mybloodpoint;
	public int mydeadsound;
	public int zbMoney;
	public GameObject backdoor;
	public GameObject frontdoor;
	public GameObject backenter;
	public GameObject frontenter;
	public GameObject housefloor;
	public GameObject mainplayer;
	public float backdoorx;
	public float frontdoorx;
	public float backenterx;
	public float frontenterx;
	public float housefloory;
	public float leftendx;
	public float rightendx;
	public float shelfy;
	public float shelfleftx;
	public float shelfrightx;
	public float floory;
	public float dropaimy;
	public GameObject deadmeat;
	public int underaoe;
	bool needchangedir;
	public float attackrate;
	public float attackrate2;
	public float attacktime;
	public bool willdamage;
	public bool needchangdir;
	/// <summary>
	/// Degrees added to the z rotation of Bone01 in LateUpdate. behit sets it to ±20, and Update
	/// eases it back to 0.
	/// </summary>
	public int pain;
	public int monetmulti;
	public bool imadog;
	public bool imapet;
	public Transform mymaster;
	public spt_zombie mymaster_spt;
	/// <summary>
	/// 1 is calm, 2 is shocked and 3 is angry. changemood uses the same values.
	/// </summary>
	public int dogmood;
	public bool ihaveadog;
	/// <summary>
	/// Frame countdown set to 2 in Start. States 1 and 2 decrement it and ask
	/// spt_test_main.createpet for the pet when it reaches 0.
	/// </summary>
	public int needadog;
	public Transform mydog;
	public spt_zombie mydog_spt;
	public float shocktime;
	/// <summary>
	/// The order to return to after the shock state 10 ends.
	/// </summary>
	public int temporder;
	public float dogholdtime;
	public bool imabat;
	public Vector2 flytarget;
	public GameObject shadow;
	/// <summary>
	/// Unity may later overwrite these defaults with serialized values.
	/// </summary>
	public spt_zombie ()
	{
		needreportdead = true;
		myrange = 0.2f;
	}
	
	public virtual void Start ()
	{
		Vector3 pos;
		// In each branch, the hitbox children are moved to world z = 6 and their x and y are kept.
		if (imadog) {
			pos = transform.Find ("Bone01/bodybox").position;
			pos.z = 6f;
			transform.Find ("Bone01/bodybox").position = pos;
			myrange = 1f;
			// Dogs time their door attacks on the jumpattack clip instead of attack.
			attackrate2 = gameObject.animation ["jumpattack"].length;
			changemood (dogmood);
		} else if (imabat) {
			pos = transform.Find ("Bone01/bodybox").position;
			pos.z = 6f;
			transform.Find ("Bone01/bodybox").position = pos;
			// A bat starts 1.2 to 2 units above its spawn point and flies toward a point 1.2 to
			// 1.6 above it. The target's x is the door it is heading for.
			flytarget.y = transform.position.y + Random.Range (1.2f, 1.6f);
			float starty = transform.position.y + Random.Range (1.2f, 2f);
			pos = transform.position;
			pos.y = starty;
			transform.position = pos;
			if (order == 1)
				flytarget.x = backdoorx; else
				flytarget.x = frontdoorx;
			myrange = 0.5f;
		} else {
			pos = transform.Find ("headbox").position;
			pos.z = 6f;
			transform.Find ("headbox").position = pos;
			pos = transform.Find ("bodybox").position;
			pos.z = 6f;
			transform.Find ("bodybox").position = pos;
		}
		if (havehelm) {
			pos = transform.Find ("helmbox").position;
			pos.z = 6f;
			transform.Find ("helmbox").position = pos;
		}
		// For example, hp 100 with globalhpmulti 1.5 and a roll of 1.1 gives 165. The cast
		// truncates the result.
		hp = (int)(hp * spt_test_main.globalhpmulti * Random.Range (0.8f, 1.2f));
		myattack = (int)(myattack * spt_test_main.globalattackmulti);
		deathclock = -1;
		gameObject.animation.wrapMode = WrapMode.Loop;
		// The attack clip's length sets the period of every attack cycle for walkers.
		attackrate = gameObject.animation ["attack"].length;
		attacktime = 0;
		movecap = 0;
		pain = 0;
		mybloodpoint = transform.Find ("bloodpoint");
		// Only walking states 1 and 2 count this down, so the pet appears on the second walking
		// frame.
		if (ihaveadog)
			needadog = 2;
	}
	
	public virtual void Update ()
	{
		Vector3 pos;
		if (pain > 0) {
			// The int cast truncates toward zero. At 60 fps, 20 − 0.5 = 19.5 becomes 19, and −20 +
			// 0.5 becomes −19, so pain moves 1 step toward 0 each frame whenever 30·deltaTime is
			// below 1.
			pain = (int)(pain - 30 * Time.deltaTime);
			if (pain < 0)
				pain = 0;
		} else if (pain < 0) {
			pain = (int)(pain + 30 * Time.deltaTime);
			if (pain > 0)
				pain = 0;
		}
		if (bepush > 0) {
			// bepush 150 gives movecap 9.375. Update then moves by movespeed·dt·(1 − 9.375), which
			// is backwards at 8.375 times the walk speed.
			movecap = bepush / 16;
			if (movecap > 15)
				movecap = 15;
			bepush -= 320 * Time.deltaTime;
			// Once the push runs out, movecap returns to 0 so normal walking resumes.
			if (!(bepush > 0)) {
				movecap = 0;
				animation ["walk"].speed = maxspeed * anispeed;
			}
		}
		switch (order) {
		case 0:
				// In the dead state, a factor of at least 1 stops self-motion. Only knockback
				// larger than that can still slide the corpse.
				if (!(movecap >= 1))
					movecap = 1;
				break;
		case 1:
				if (needadog > 0) {
					needadog--;
					if (needadog <= 0)
						gamemain_spt.createpet (this);
				}
				if (imabat) {
					// posplus/64 shifts the contact point. With posplus 32, the enemy stops half a
					// unit earlier.
					if (transform.position.x + myrange + posplus / 64 > backdoorx) {
						mainplayer = gamemain_spt.gimmehero ();
						flytarget.y = flytarget.y + 0.5f;
						changeorder (5);
					}
				} else if (Data.backDoorHP > 0) {
					if (imadog) {
						if (transform.position.x + myrange + posplus / 64 > backdoorx) {
							pos = transform.position;
							// Snaps the enemy to the exact contact x so it never overlaps the door
							// before it starts attacking.
							pos.x = backdoorx - myrange - posplus / 64;
							transform.position = pos;
							changeorder (11);
						}
					} else if (transform.position.x + myrange + posplus / 64 > backdoorx) {
						pos = transform.position;
						pos.x = backdoorx - myrange - posplus / 64;
						transform.position = pos;
						changeorder (3);
					}
				} else if (transform.position.x + posplus / 64 > backenterx)
					pushme ();
				break;
		case 2:
				if (needadog > 0) {
					needadog--;
					if (needadog <= 0)
						gamemain_spt.createpet (this);
				}
				if (imabat) {
					if (transform.position.x - myrange + posplus / 64 < frontdoorx) {
						mainplayer = gamemain_spt.gimmehero ();
						flytarget.y = flytarget.y + 0.5f;
						changeorder (5);
					}
				} else if (Data.frontDoorHP > 0) {
					if (imadog) {
						if (transform.position.x - myrange + posplus / 64 < frontdoorx) {
							pos = transform.position;
							pos.x = frontdoorx + myrange - posplus / 64;
							transform.position = pos;
							changeorder (12);
						}
					} else if (transform.position.x - myrange + posplus / 64 < frontdoorx) {
						pos = transform.position;
						pos.x = frontdoorx + myrange - posplus / 64;
						transform.position = pos;
						changeorder (4);
					}
				} else if (transform.position.x + posplus / 64 < frontenterx)
					pushme ();
				break;
		case 3:
				// The damage window opens once the timer falls below the sticktime mark.
				// willdamage makes sure it fires only once per swing.
				if (attacktime < attackrate * sticktime) {
					if (willdamage) {
						gamemain_spt.damagedoor (1, myattack);
						if (!(spt_test_camera.screenshake >= 0.5f))
							spt_test_camera.screenshake += 0.1f;
						spt_test_main.callsp (16, mybloodpoint.position + new Vector3 (0f, Random.Range (-0.2f, 0.2f), 0f), new Vector3 (mybloodpoint.position.x - 1, mybloodpoint.position.y + Random.Range (-0.5f, 0.5f), mybloodpoint.position.z - 0.3f));
						willdamage = false;
					}
					// The door is rechecked only at the end of a swing. attacktime is set to 0.1
					// first so the restart block below does not replay the attack clip over the
					// walk that changeorder just started.
					if (attacktime <= 0 && Data.backDoorHP <= 0) {
						attacktime = 0.1f;
						changeorder (1);
					}
				}
				// Restarts the swing: the timer is reset to the clip length, the clip is rewound,
				// and willdamage is armed for the next impact.
				if (attacktime <= 0) {
					attacktime = attackrate;
					gameObject.animation ["attack"].time = 0f;
					gameObject.animation.CrossFade ("attack");
					willdamage = true;
				} else
					attacktime -= Time.deltaTime;
				break;
		case 4:
				// Mirrors state 3 for the front door, which damagedoor receives as 1 or 2 in the
				// first argument.
				if (attacktime < attackrate * sticktime) {
					if (willdamage) {
						gamemain_spt.damagedoor (2, myattack);
						if (!(spt_test_camera.screenshake >= 0.5f))
							spt_test_camera.screenshake += 0.1f;
						spt_test_main.callsp (16, mybloodpoint.position + new Vector3 (0f, Random.Range (-0.2f, 0.2f), 0f), new Vector3 (mybloodpoint.position.x - 1, mybloodpoint.position.y + Random.Range (-0.5f, 0.5f), mybloodpoint.position.z - 0.01f));
						willdamage = false;
					}
					if (attacktime <= 0 && Data.frontDoorHP <= 0) {
						attacktime = 0.1f;
						changeorder (2);
					}
				}
				if (attacktime <= 0) {
					attacktime = attackrate;
					gameObject.animation ["attack"].time = 0f;
					gameObject.animation.CrossFade ("attack");
					willdamage = true;
				} else
					attacktime -= Time.deltaTime;
				break;
		case 5:
				// Attacks only when close enough and not being pushed hard. A bepush above 50
				// keeps the enemy chasing while it slides back.
				if (Mathf.Abs (mainplayer.transform.position.x - transform.position.x) <= myrange && !(bepush > 50)) {
					changeorder (6);
				} else {
					if (imabat)
						flytarget.x = mainplayer.transform.position.x;
					// localScale.x equal to myscale means it is heading left, because changedir
					// sets −myscale when moving right. The direction flips only when the player is
					// more than myrange away on the other side.
					needchangedir = false;
					if (mainplayer.transform.position.x > transform.position.x + myrange)
						if (transform.localScale.x == myscale)
							needchangedir = true;
					if (mainplayer.transform.position.x < transform.position.x - myrange)
						if (transform.localScale.x == -myscale)
							needchangedir = true;
					if (needchangedir)
						changedir ();
				}
				break;
		case 6:
				if (attacktime < attackrate * sticktime) {
					if (willdamage) {
						// The hit lands only if the player is still within twice the range when
						// the swing connects.
						if (Mathf.Abs (mainplayer.transform.position.x - transform.position.x) < myrange * 2) {
							if (Data.playerHP > 0) {
								Data.playerHP -= myattack;
								if (transform.localScale.x > 0)
									gamemain_spt.screensplash (2, myattack / 10f); else
									gamemain_spt.screensplash (1, myattack / 10f);
								// playerHP is clamped at 0 after the subtraction.
								if (Data.playerHP < 0) Data.playerHP = 0;
								spt_test_main.callsp (1, mybloodpoint.position + new Vector3 (Random.Range (-0.1f, 0.1f), 0f, -0.8f), new Vector3 (mybloodpoint.position.x - transform.localScale.x, mybloodpoint.position.y + Random.Range (-0.5f, 0.5f), mybloodpoint.position.z - 0.3f));
							}
							if (spt_interface.canpush > 0) {
								spt_interface.canpush -= myattack;
								// canpush is floored at 0.01, so this path never leaves it at
								// exactly 0.
								if (spt_interface.canpush <= 0)
									spt_interface.canpush = 0.01f;
							}
						}
						willdamage = false;
					}
					if (attacktime < 0 && Mathf.Abs (mainplayer.transform.position.x - transform.position.x) > myrange + 0.1f) {
						attacktime = 0.1f;
						changeorder (5);
					}
				}
				// When closer than myrange − 0.05, the enemy backs away at 2 units per second,
				// away from the side it faces. It is clamped to the level end, and it never ends
				// up more than myrange from the player.
				if (Mathf.Abs (mainplayer.transform.position.x - transform.position.x) < myrange - 0.05f) {
					if (transform.localScale.x > 0) {
						pos = transform.position;
						pos.x = transform.position.x + 2 * Time.deltaTime;
						transform.position = pos;
						if (transform.position.x > rightendx) {
							pos = transform.position;
							pos.x = rightendx;
							transform.position = pos;
						}
						if (!(mainplayer.transform.position.x - transform.position.x >= myrange * -1)) {
							pos = transform.position;
							pos.x = mainplayer.transform.position.x + myrange;
							transform.position = pos;
						}
					} else {
						pos = transform.position;
						pos.x = transform.position.x - 2 * Time.deltaTime;
						transform.position = pos;
						if (transform.position.x < leftendx) {
							pos = transform.position;
							pos.x = leftendx;
							transform.position = pos;
						}
						if (!(mainplayer.transform.position.x - transform.position.x <= myrange)) {
							pos = transform.position;
							pos.x = mainplayer.transform.position.x - myrange;
							transform.position = pos;
						}
					}
				}
				if (bepush > 50) {
					// keeppush stops the following changeorder from clearing bepush, so the push
					// carries into the chase state.
					keeppush = true;
					willdamage = false;
					attacktime = 0.1f;
					changeorder (5);
				}
				if (!imadog && !imabat) {
					// These counters rise by 1 on every frame this walker spends attacking, split
					// by the side it faces.
					if (transform.localScale.x > 0)
						spt_interface.playerblockright += 1; else
						spt_interface.playerblockleft += 1;
				}
				if (attacktime <= 0) {
					attacktime = attackrate;
					gameObject.animation ["attack"].time = 0f;
					gameObject.animation.CrossFade ("attack");
					willdamage = true;
				} else
					attacktime -= Time.deltaTime;
				break;
		case 7:
				pos = transform.position;
				// y and z change together at dropspeed. The sign of dropspeed decides whether
				// landing means going below the floor height or above it.
				pos.y = transform.position.y + dropspeed * Time.deltaTime;
				transform.position = pos;
				pos = transform.position;
				pos.z = transform.position.z + dropspeed * Time.deltaTime;
				transform.position = pos;
				if (dropspeed < 0 && transform.position.y < housefloor.transform.position.y + posplus / 64) {
					// The hitboxes were switched off by changeorder(7) and come back on at
					// landing.
					transform.Find ("headbox").gameObject.active = true;
					transform.Find ("bodybox").gameObject.active = true;
					pos = transform.position;
					pos.z = trueposz;
					transform.position = pos;
					pos = transform.position;
					pos.y = housefloor.transform.position.y + posplus / 64;
					transform.position = pos;
					changeorder (5);
				} else if (dropspeed > 0 && transform.position.y > housefloor.transform.position.y + posplus / 64) {
					transform.Find ("headbox").gameObject.active = true;
					transform.Find ("bodybox").gameObject.active = true;
					pos = transform.position;
					pos.z = trueposz;
					transform.position = pos;
					pos = transform.position;
					pos.y = housefloor.transform.position.y + posplus / 64;
					transform.position = pos;
					changeorder (5);
				}
				// The enemy turns to face the player while dropping but does not start moving,
				// because changedirwhennotmove keeps movespeed at 0.
				needchangedir = false;
				if (mainplayer.transform.position.x > transform.position.x + 0.2f)
					if (transform.localScale.x == myscale)
						needchangedir = true;
				if (mainplayer.transform.position.x < transform.position.x - 0.2f)
					if (transform.localScale.x == -myscale)
						needchangedir = true;
				if (needchangedir)
					changedirwhennotmove ();
				break;
		case 8:
				// Constant acceleration of 20 units/s². After 0.5 s the fall speed is 10 units/s.
				realdropspeed += 20 * Time.deltaTime;
				pos = transform.position;
				pos.y = transform.position.y - realdropspeed * Time.deltaTime;
				transform.position = pos;
				if (transform.position.y < dropaimy + posplus / 64) {
					transform.Find ("headbox").gameObject.active = true;
					transform.Find ("bodybox").gameObject.active = true;
					pos = transform.position;
					pos.y = dropaimy + posplus / 64;
					transform.position = pos;
					spt_test_main.callsp (4, transform.position, Vector3.left);
					spt_test_main.callsp (4, transform.position, Vector3.right);
					// Landing on the shelf height leads to shelf walking (9). Any other target
					// leads to state 7.
					if (dropaimy == shelfy)
						changeorder (9); else
						changeorder (7);
				}
				break;
		case 9:
				// The enemy stays on the shelf only while strictly between its edges and more than
				// 0.2 from the player horizontally. Otherwise it falls to floory.
				if (transform.position.x > shelfleftx && (transform.position.x < shelfrightx && (Mathf.Abs (mainplayer.transform.position.x - transform.position.x) > 0.2f))) {
					needchangedir = false;
					if (mainplayer.transform.position.x > transform.position.x + 0.2f)
						if (transform.localScale.x == myscale)
							needchangedir = true;
					if (mainplayer.transform.position.x < transform.position.x - 0.2f)
						if (transform.localScale.x == -myscale)
							needchangedir = true;
					if (needchangedir)
						changedir ();
				} else {
					dropaimy = floory;
					changeorder (8);
				}
				break;
		case 10:
				shocktime -= Time.deltaTime;
				// shocktime starts at 0.5 s in changeorder(10). Once it runs out, the dog turns
				// angry and returns to the state it was in before.
				if (shocktime <= 0) {
					dogangry ();
					changeorder (temporder);
				}
				break;
		case 11:
				if (dogholdtime <= 0) {
					// Same swing pattern as states 3 and 4, but it uses the jumpattack length.
					// dogholdtime is only counted down while it is positive.
					if (attacktime < attackrate2 * sticktime) {
						if (willdamage) {
							gamemain_spt.damagedoor (1, myattack);
							if (!(spt_test_camera.screenshake >= 0.5f))
								spt_test_camera.screenshake += 0.1f;
							spt_test_main.callsp (16, mybloodpoint.position + new Vector3 (0f, Random.Range (-0.2f, 0.2f), 0f), new Vector3 (mybloodpoint.position.x - 1, mybloodpoint.position.y + Random.Range (-0.5f, 0.5f), mybloodpoint.position.z - 0.3f));
							willdamage = false;
						}
						if (Data.backDoorHP <= 0 && attacktime <= 0) {
							attacktime = 0.1f;
							changeorder (1);
						} else if (attacktime <= 0)
							dogholdtime = 0.01f;
					}
					if (attacktime <= 0) {
						attacktime = attackrate2;
						gameObject.animation ["jumpattack"].time = 0f;
						gameObject.animation.CrossFade ("jumpattack");
						willdamage = true;
					} else
						attacktime -= Time.deltaTime;
				} else
					dogholdtime -= Time.deltaTime;
				break;
		case 12:
				if (dogholdtime <= 0) {
					if (attacktime < attackrate2 * sticktime) {
						if (willdamage) {
							gamemain_spt.damagedoor (2, myattack);
							if (!(spt_test_camera.screenshake >= 0.5f))
								spt_test_camera.screenshake += 0.1f;
							spt_test_main.callsp (16, mybloodpoint.position + new Vector3 (0f, Random.Range (-0.2f, 0.2f), 0f), new Vector3 (mybloodpoint.position.x - 1, mybloodpoint.position.y + Random.Range (-0.5f, 0.5f), mybloodpoint.position.z - 0.3f));
							willdamage = false;
						}
						if (Data.frontDoorHP <= 0 && attacktime <= 0) {
							attacktime = 0.1f;
							changeorder (2);
						} else if (attacktime <= 0)
							dogholdtime = 0.01f;
					}
					if (attacktime <= 0) {
						attacktime = attackrate2;
						gameObject.animation ["jumpattack"].time = 0f;
						gameObject.animation.CrossFade ("jumpattack");
						willdamage = true;
					} else
						attacktime -= Time.deltaTime;
				} else
					dogholdtime -= Time.deltaTime;
				break;
		}
		if (imabat) {
			// The bat moves along the unit vector to flytarget at |movespeed|, so direction comes
			// only from the target.
			Vector3 flydir = new Vector3 (flytarget.x - transform.position.x, flytarget.y - transform.position.y, 0f);
			transform.position = transform.position + Time.deltaTime * flydir / flydir.magnitude * Mathf.Abs (movespeed);
		} else {
			pos = transform.position;
			// Knockback scales motion by (1 − movecap). At 0 the enemy walks normally, at 1 it
			// stands still, and above 1 it is driven backwards.
			pos.x = transform.position.x + movespeed * Time.deltaTime * (1 - movecap);
			transform.position = pos;
		}
		if (movecap > 0) {
			animation ["walk"].speed = maxspeed * anispeed;
			// Only backward motion from knockback is clamped to the level ends.
			if (movecap > 1) {
				if (transform.position.x > rightendx) {
					pos = transform.position;
					pos.x = rightendx;
					transform.position = pos;
				}
				if (transform.position.x < leftendx) {
					pos = transform.position;
					pos.x = leftendx;
					transform.position = pos;
				}
			}
		}
		if (deathclock > 0) {
			deathclock -= Time.deltaTime;
			if (deathclock <= 0)
				Object.Destroy (gameObject);
		}
	}
	
	public virtual void LateUpdate ()
	{
		if (!imabat)
			if (pain != 0) {
				// LateUpdate runs after animation, so this tilt is added to the animated pose each
				// frame instead of being overwritten by it.
				float anglez = transform.Find ("Bone01").transform.eulerAngles.z + pain;
				Vector3 angles = transform.Find ("Bone01").transform.eulerAngles;
				angles.z = anglez;
				transform.Find ("Bone01").transform.eulerAngles = angles;
			}
	}
	
	public virtual void behit (int damage, int pushpower, int damagetype)
	{
		// needadog ≤ 0 means the pet already exists. Hitting its owner sends the dog into shock,
		// saves the dog's state so it can resume it later, and frees it from the pet role.
		if (ihaveadog && needadog <= 0) {
			ihaveadog = false;
			mydog_spt.temporder = mydog_spt.order;
			mydog_spt.changeorder (10);
			mydog_spt.imapet = false;
		}
		// A pet that is hit breaks the link from its owner's side too.
		if (imapet) {
			imapet = false;
			mymaster_spt.ihaveadog = false;
		}
		monetmulti = 1;
		switch (damagetype) {
		case 1:
				// Type 1: double damage, half push. Type 2: normal damage, full push, opposite
				// tilt. Type 3: half damage, half push. Types 4 and 5 ignore pushmulti. Any other
				// type changes no stats but still runs the checks below.
				hp -= damage * 2;
				bepush += pushpower * 0.5f * pushmulti;
				if (bepush > 150)
					bepush = 150;
				pain = 20;
				break;
		case 2:
				hp -= damage;
				bepush += pushpower * pushmulti;
				if (bepush > 150)
					bepush = 150;
				pain = -20;
				break;
		case 3:
				hp = (int)(hp - damage * 0.5f);
				bepush += pushpower * 0.5f * pushmulti;
				if (bepush > 150)
					bepush = 150;
				pain = 20;
				break;
		case 4:
				hp -= damage;
				bepush += pushpower;
				if (bepush > 150)
					bepush = 150;
				// Random.Range with int arguments returns 0 or 1, so pain becomes −20 or 20.
				pain = (int)(40 * (-0.5f + Random.Range (0, 2)));
				if (Data.havePerk [5]) {
					Data.playerHP += 2;
					if (!(Data.playerHP <= Data.playerHPMax))
						Data.playerHP = Data.playerHPMax;
				}
				break;
		case 5:
				hp -= damage;
				bepush += pushpower;
				if (bepush > 220)
					bepush = 220;
				// Type 5 flips the tilt sign with each hit.
				if (pain <= 0)
					pain = 20; else
					pain = -20;
				break;
		}
		// On the shelf, knockback is capped at 35 (movecap about 2.19) so the push stays small.
		if (order == 9 && bepush > 35)
			bepush = 35;
		// A calm dog goes into shock on any hit. changeorder(10) sets dogmood to 2, so this fires
		// only once.
		if (dogmood == 1) {
			temporder = order;
			changeorder (10);
		}
		// needreportdead makes the kill count, money and needkill update once, even if more hits
		// arrive while the death animation plays.
		if (hp <= 0 && needreportdead) {
			spt_test_main.thislevelkill += 1;
			if (!imabat)
				Object.Destroy (shadow);
			if (!imadog && !imabat) {
				spt_test_main.needkill--;
				needreportdead = false;
				// Order 0 pins the corpse in place while deathclock lets the death animation play
				// for 3 s before destruction.
				order = 0;
				deathclock = 3;
				// Walkers pay a tenth of zbMoney. With zbMoney 50, a roll of 1.0 and both
				// multipliers at 1, the player gets 5.
				Data.playerMoney = (int)(Data.playerMoney + zbMoney * Random.Range (0.8f, 1.2f) * spt_test_main.globalmoneymulti * monetmulti / 10);
				transform.Find ("headbox").gameObject.active = false;
				transform.Find ("bodybox").gameObject.active = false;
				if (havehelm)
					transform.Find ("helmbox").gameObject.active = false;
				Vector3 meatscale;
				// A type 1 kill swaps the touone and toutwo children, spawns the headmeat prefab
				// mirrored to this enemy's facing, and plays dead2 once and holds it.
				if (damagetype == 1) {
					spt_test_main.thislevelheadshot += 1;
					transform.Find ("touone").gameObject.active = false;
					transform.Find ("toutwo").gameObject.active = true;
					spt_test_main.callsp (2, transform.Find ("toutwo").position, new Vector3 (transform.localScale.x, 0f, 0f));
					deadmeat = (GameObject) Resources.Load ("Prefabs/headmeat", typeof(GameObject));
					deadmeat = (GameObject) Object.Instantiate (deadmeat);
					deadmeat.transform.position = transform.position;
					meatscale = deadmeat.transform.localScale;
					meatscale.x = transform.localScale.x;
					deadmeat.transform.localScale = meatscale;
					gameObject.animation.wrapMode = WrapMode.ClampForever;
					animation ["dead2"].speed = 0.65f;
					gameObject.animation ["dead2"].time = 0f;
					gameObject.animation.CrossFade ("dead2");
					spt_test_main.SoundPlay (19, transform.position);
				} else if (damagetype == 4 || damagetype == 5) {
					spt_test_main.callsp (8, transform.position, new Vector3 (transform.localScale.x, 0f, 0f));
					deadmeat = (GameObject) Resources.Load ("Prefabs/bodymeat", typeof(GameObject));
					deadmeat = (GameObject) Object.Instantiate (deadmeat);
					deadmeat.transform.position = transform.position;
					meatscale = deadmeat.transform.localScale;
					meatscale.x = transform.localScale.x;
					deadmeat.transform.localScale = meatscale;
					Object.Destroy (gameObject);
					spt_test_main.SoundPlay (19, transform.position);
				} else {
					gameObject.animation.wrapMode = WrapMode.ClampForever;
					animation ["dead"].speed = 0.65f;
					gameObject.animation ["dead"].time = 0f;
					gameObject.animation.CrossFade ("dead");
					spt_test_main.SoundPlay (mydeadsound, transform.position);
				}
			} else {
				// Dogs and bats pay the full zbMoney with no division, increase the
				// thislevelheadshot counter, and are destroyed immediately.
				spt_test_main.thislevelheadshot += 1;
				needreportdead = false;
				spt_test_main.needkill--;
				Data.playerMoney = (int)(Data.playerMoney + zbMoney * Random.Range (0.8f, 1.2f) * spt_test_main.globalmoneymulti * monetmulti);
				spt_test_main.callsp (2, transform.Find ("Bone01/bodybox").position + new Vector3 (0f, 0.1f, 0f), new Vector3 (transform.localScale.x, 0f, 0f));
				Object.Destroy (gameObject);
				spt_test_main.SoundPlay (19, transform.position);
			}
			if (damagetype == 5 && Data.havePerk [7]) {
				Data.playerHP += 3;
				if (!(Data.playerHP <= Data.playerHPMax))
					Data.playerHP = Data.playerHPMax;
			}
		}
	}
	
	public virtual void changeorder (int neworder)
	{
		Vector3 scale;
		// keeppush protects bepush through exactly one transition, then clears itself.
		if (keeppush)
			keeppush = false; else
			bepush = 0;
		// Every transition clears movecap, so knockback only shows again after the next Update
		// recomputes it from bepush.
		movecap = 0;
		order = neworder;
		switch (order) {
		case 1:
				movespeed = maxspeed;
				scale = transform.localScale;
				scale.x = -myscale;
				transform.localScale = scale;
				animation ["walk"].speed = maxspeed * anispeed;
				gameObject.animation.wrapMode = WrapMode.Loop;
				gameObject.animation.CrossFade ("walk");
				// Door positions are reread from their objects on each walking transition.
				backdoorx = backdoor.transform.position.x;
				backenterx = backenter.transform.position.x;
				break;
		case 2:
				movespeed = -maxspeed;
				scale = transform.localScale;
				scale.x = myscale;
				transform.localScale = scale;
				animation ["walk"].speed = maxspeed * anispeed;
				gameObject.animation.wrapMode = WrapMode.Loop;
				gameObject.animation.CrossFade ("walk");
				frontdoorx = frontdoor.transform.position.x;
				frontenterx = frontenter.transform.position.x;
				break;
		case 3:
				movespeed = 0;
				gameObject.animation.wrapMode = WrapMode.ClampForever;
				break;
		case 4:
				movespeed = 0;
				gameObject.animation.wrapMode = WrapMode.ClampForever;
				break;
		case 5:
				gameObject.animation.wrapMode = WrapMode.Loop;
				gameObject.animation.CrossFade ("walk");
				// Chasing picks its direction from the player's current side.
				changedir ();
				break;
		case 6:
				movespeed = 0;
				gameObject.animation.wrapMode = WrapMode.ClampForever;
				break;
		case 7:
				movespeed = 0;
				gameObject.animation.wrapMode = WrapMode.Loop;
				gameObject.animation.CrossFade ("walk");
				changedirwhennotmove ();
				// Hitboxes stay off throughout states 7 and 8 and are switched back on when the
				// enemy lands.
				transform.Find ("headbox").gameObject.active = false;
				transform.Find ("bodybox").gameObject.active = false;
				break;
		case 8:
				movespeed = 0;
				realdropspeed = 0;
				gameObject.animation.wrapMode = WrapMode.Loop;
				gameObject.animation.CrossFade ("attack");
				changedirwhennotmove ();
				transform.Find ("headbox").gameObject.active = false;
				transform.Find ("bodybox").gameObject.active = false;
				break;
		case 9:
				gameObject.animation.wrapMode = WrapMode.Loop;
				gameObject.animation.CrossFade ("walk");
				changedir ();
				break;
		case 10:
				movespeed = 0;
				// Entering shock marks the dog as mood 2, which stops behit from triggering shock
				// again.
				dogmood = 2;
				changemood (dogmood);
				shocktime = 0.5f;
				break;
		case 11:
				movespeed = 0;
				dogholdtime = 0.01f;
				gameObject.animation.wrapMode = WrapMode.ClampForever;
				break;
		case 12:
				movespeed = 0;
				// A tiny hold so the first jumpattack starts a frame after the dog arrives at the
				// door.
				dogholdtime = 0.01f;
				gameObject.animation.wrapMode = WrapMode.ClampForever;
				break;
		}
	}
	
	public virtual void pushme ()
	{
		// spt_test_main.pushzb receives the enemy, and then its whole hierarchy is deactivated.
		spt_test_main.pushzb (gameObject);
		gameObject.SetActiveRecursively (false);
	}
	
	public virtual void changedir ()
	{
		Vector3 scale;
		// A player at exactly the same x counts as being on the right.
		if (!(mainplayer.transform.position.x < transform.position.x))
		{
			movespeed = maxspeed;
			scale = transform.localScale;
			scale.x = -myscale;
			transform.localScale = scale;
		}
		else
		{
			movespeed = -maxspeed;
			scale = transform.localScale;
			scale.x = myscale;
			transform.localScale = scale;
		}
		// Walk speed is reapplied because knockback and mood changes also write to maxspeed and
		// animation speed.
		animation ["walk"].speed = maxspeed * anispeed;
	}
	
	public virtual void changedirwhennotmove ()
	{
		Vector3 scale;
		if (!(mainplayer.transform.position.x < transform.position.x))
		{
			movespeed = 0;
			scale = transform.localScale;
			scale.x = -myscale;
			transform.localScale = scale;
		}
		else
		{
			movespeed = 0;
			scale = transform.localScale;
			scale.x = myscale;
			transform.localScale = scale;
		}
	}
	
	public virtual void configscale ()
	{
		// A pet copies its owner's already randomized speed. Otherwise the base speed is
		// randomized by ±10% and scaled by the global speed multiplier.
		if (imapet)
			maxspeed = mymaster_spt.maxspeed; else
			maxspeed = maxspeed * Random.Range (0.9f, 1.1f) * spt_test_main.globalspeedmulti;
		// Every later facing check compares against this value, so localScale.x has to be in its
		// base orientation when this is called.
		myscale = transform.localScale.x;
	}
	
	public virtual void changemood (int moodtype)
	{
		switch (moodtype) {
		case 1:
				transform.Find ("tou1").gameObject.active = true;
				transform.Find ("tou2").gameObject.active = false;
				transform.Find ("tou3").gameObject.active = false;
				break;
		case 2:
				transform.Find ("tou1").gameObject.active = false;
				transform.Find ("tou2").gameObject.active = true;
				transform.Find ("tou3").gameObject.active = false;
				spt_test_main.callsp (6, transform.position + new Vector3 (-0.2f * transform.localScale.x, 0.6f, 0f), Vector3.zero);
				break;
		case 3:
				transform.Find ("tou1").gameObject.active = false;
				transform.Find ("tou2").gameObject.active = false;
				transform.Find ("tou3").gameObject.active = true;
				// Swaps the names of the walk and run clips through a temporary "none" name, so
				// every later CrossFade("walk") plays the run clip.
				animation ["walk"].name = "none";
				animation ["run"].name = "walk";
				animation ["none"].name = "run";
				animation.CrossFade ("walk");
				// An angry dog runs 2.7 to 3.3 times faster. It keeps heading left if it was in
				// state 2, and otherwise heads right.
				maxspeed = maxspeed * spt_test_main.globalspeedmulti * Random.Range (2.7f, 3.3f);
				if (order == 2)
					movespeed = -maxspeed; else
					movespeed = maxspeed;
				break;
		}
	}
	
	public virtual void dogangry ()
	{
		dogmood = 3;
		changemood (dogmood);
	}
}
