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
			if (targetdistance.magnitude < 0.1f) {
				float a = followpoint.x;
				Vector3 aa = transform.position;
				float aaa;
				aa.x = aaa = a;
				Vector3 aaaa;
				transform.position = aaaa = aa;
				float b = followpoint.y;
				Vector3 bb = transform.position;
				float bbb;
				bb.y = bbb = b;
				Vector3 bbbb;
				transform.position = bbbb = bb;
				slowturning = false;
			} else {
				float c = transform.position.x + targetdistance.x / 3;
				Vector3 cc = transform.position;
				float ccc;
				cc.x = ccc = c;
				Vector3 cccc;
				transform.position = cccc = cc;
				float d = transform.position.y + targetdistance.y / 3;
				Vector3 dd = transform.position;
				float ddd;
				dd.y = ddd = d;
				Vector3 dddd;
				transform.position = dddd = dd;
			}
		} else {
			float e = followpoint.x;
			Vector3 ee = transform.position;
			float eee;
			ee.x = eee = e;
			Vector3 eeee;
			transform.position = eeee = ee;
			float f = followpoint.y;
			Vector3 ff = transform.position;
			float fff;
			ff.y = fff = f;
			Vector3 ffff;
			transform.position = ffff = ff;
		}
	
	
		if (endwavedisplay > 0) {
			endwavedisplay -= Time.deltaTime;
			if (endwavedisplay <= 0) {
				curwavenum.active = false;
				curwavetype.active = false;
			}
		}
	
		if (screenshake > 0) {
			shakedir *= -1;
			float g = transform.position.y + 0.1f * shakedir * screenshake;
			Vector3 gg = transform.position;
			float ggg;
			gg.y = ggg = g;
			Vector3 gggg;
			transform.position = gggg = gg;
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
