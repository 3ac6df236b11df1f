/*
 * Moves a small sprite along an arc. reset gives it a random spin, an x speed opposite to dir, an
 * upward speed, a lifetime and four bounces, and reads the floor and border positions from named
 * scene objects. Update spins and moves it, applies gravity, stops x motion at the borders and
 * bounces it on the floor until it settles. The object deactivates itself when deadtime runs out,
 * whether or not it has settled. changeshell picks its image through a texture offset.
 */
using UnityEngine;
using System;

[Serializable]
public class spt_shell : MonoBehaviour
	{
	public int rot;
	public float vspeed;
	public float hspeed;
	public float deadtime;
	public float floor;
	public float backboder;
	public float frontboder;
	public int bounce;
	public bool needupdate;
	public Vector2[] picoffset;
	
	public virtual void Start ()
		{
	
		}

	public virtual void Update ()
		{
		if (needupdate) {
		
			Vector3 angles = transform.localEulerAngles;
			angles.z = transform.localEulerAngles.z + rot * Time.deltaTime;
			transform.localEulerAngles = angles;
		
			Vector3 position = transform.position;
			// vspeed drives x and hspeed drives y here.
			position.x = transform.position.x + vspeed * Time.deltaTime;
			transform.position = position;
		
			position = transform.position;
			position.y = transform.position.y + hspeed * Time.deltaTime;
			transform.position = position;
		
			// Gravity is 20 units per second squared, so an upward speed of 3.5 peaks after 0.175
			// seconds.
			hspeed = hspeed - 20 * Time.deltaTime;
		
		
			if (vspeed < 0) {
				// Passing a border stops x motion and clears the remaining bounces, so the next
				// floor hit settles it.
				if (transform.position.x < backboder) {
					vspeed = 0;
					bounce = 0;
				}
			} else {
				if (transform.position.x > frontboder) {
					vspeed = 0;
					bounce = 0;
				}
			}
		
			if (hspeed < 0 && transform.position.y <= floor) {
			
				if (bounce > 0) {
					spt_test_main.SoundPlay (11,transform.position);
					position = transform.position;
					position.y = floor;
					transform.position = position;
					// Each bounce reverses the vertical speed and halves it, so -3 becomes 1.5.
					hspeed = -0.5f * hspeed;
					bounce = bounce - 1;
				} else {
					spt_test_main.SoundPlay (11,transform.position);
					position = transform.position;
					position.y = floor;
					transform.position = position;
					rot = 0;
					vspeed = 0;
					hspeed = 0;
					needupdate = false;
				}
			}	
		
		
		}
	
		// The lifetime keeps running after the object settles, so a settled object stays visible
		// until deadtime passes zero.
		deadtime -= Time.deltaTime;
		if (deadtime < 0)
			gameObject.SetActiveRecursively (false);
		}

	public virtual void reset (float dir)
		{
		rot = UnityEngine.Random.Range (-2000, 2000);
		// With dir 1, vspeed falls in -2 to -1. With dir -1, it falls in 1 to 2.
		vspeed = UnityEngine.Random.Range (-0.5f, 0.5f) - dir * 1.5f;
		hspeed = 3.5f;
		deadtime = 2.5f;
		bounce = 4;
		needupdate = true;
	
		// The same jitter raises the floor by up to 0.15 and moves z by four times that amount, so
		// objects rest at slightly different heights and depths.
		float jitter = UnityEngine.Random.Range (0, 0.15f);
		floor = GameObject.Find ("housefloor").transform.position.y + jitter;
		Vector3 position = transform.position;
		position.z = transform.position.z + jitter * 4;
		transform.position = position;
	
		backboder = GameObject.Find ("shellbackboder").transform.position.x;
		frontboder = GameObject.Find ("shellfrontboder").transform.position.x;
	
		}

	public virtual void changeshell (int shellnum)
		{
		// shellnum must be a valid index into picoffset.
		renderer.material.SetTextureOffset ("_MainTex", picoffset [shellnum]);
		}

	public virtual void Main ()
		{
		}
	}
