/*
 * Moves the camera each frame to a follow point chosen by followplayer: 1 tracks the target
 * averaged with the x of the scene object "thecenter", 2 uses bgTransform, and any other value
 * uses bgTransform2. With slowturning set, the camera eases toward the point and snaps once within
 * 0.1; otherwise it jumps straight there. It also hides the current wave labels when
 * endwavedisplay runs out. It shakes vertically while the shared static screenshake is positive.
 */
using UnityEngine;
using System;

[Serializable]
public class spt_test_camera : MonoBehaviour
	{
	public Transform targetTransform;
	public Transform bgTransform;
	public Transform bgTransform2;
	public int followplayer;
	public float centerx;
	
	public Vector2 targetdistance;
	
	public GameObject waveinfo;
	public GameObject wavenum;
	public GameObject wavetype;
	
	public GameObject curwavenum;
	public GameObject curwavetype;
	
	public float endwavedisplay;
	
	[NonSerialized]
	public static float screenshake;
	public int shakedir = 1;
	
	
	public Vector2 followpoint;
	public bool slowturning;
	
	
	
	public virtual void Start ()
		{
		screenshake = 0;
		followplayer = 1;
		slowturning = false;
		
		centerx = GameObject.Find ("thecenter").transform.position.x;
	
		}

	public virtual void Update ()
		{
		if (followplayer == 1) {
			// Averaging with centerx moves the camera half as far as the target, so a target at 4
			// with the center at 0 gives 2. The y offset of 0.73 places the point above the
			// target.
			followpoint.x = targetTransform.position.x * 0.5f + centerx * 0.5f;
			followpoint.y = targetTransform.position.y + 0.73f;
		} else if (followplayer == 2) {
			followpoint.x = bgTransform.position.x;
			followpoint.y = bgTransform.position.y;
		} else {
			followpoint.x = bgTransform2.position.x;
			followpoint.y = bgTransform2.position.y;
		}
	
		if (slowturning) {
			targetdistance.x = followpoint.x - transform.position.x;
			targetdistance.y = followpoint.y - transform.position.y;
			// Each frame covers a third of the remaining gap, so a gap of 0.9 leaves 0.6. The
			// number of frames needed to arrive depends on the frame rate.
			if (targetdistance.magnitude < 0.1f) {
				Vector3 position = transform.position;
				position.x = followpoint.x;
				transform.position = position;
				position = transform.position;
				position.y = followpoint.y;
				transform.position = position;
				slowturning = false;
			} else {
				Vector3 position = transform.position;
				position.x = transform.position.x + targetdistance.x / 3;
				transform.position = position;
				position = transform.position;
				position.y = transform.position.y + targetdistance.y / 3;
				transform.position = position;
			}
		} else {
			Vector3 position = transform.position;
			position.x = followpoint.x;
			transform.position = position;
			position = transform.position;
			position.y = followpoint.y;
			transform.position = position;
		}
	
	
		// The timer counts down only while positive, and hides curwavenum and curwavetype on the
		// frame it reaches zero.
		if (endwavedisplay > 0) {
			endwavedisplay -= Time.deltaTime;
			if (endwavedisplay <= 0) {
				curwavenum.active = false;
				curwavetype.active = false;
			}
		}
	
		if (screenshake > 0) {
			// The sign flips every frame, so the offset alternates up and down. When not
			// slowturning, the position was already reset to the follow point above, so the
			// offsets do not build up.
			shakedir *= -1;
			Vector3 position = transform.position;
			position.y = transform.position.y + 0.1f * shakedir * screenshake;
			transform.position = position;
			// Dividing by timeScale makes the shake decay in real time at 2 per second, so a shake
			// of 1 lasts about 0.5 seconds even in slow motion.
			screenshake -= Time.deltaTime / Time.timeScale * 2;
			if (screenshake <= 0)
				screenshake = 0;
		}
	
	
	
		}

	public virtual void predef ()
		{
		}

	public virtual void Main ()
		{


		}


	}
