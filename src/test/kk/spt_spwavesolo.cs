/*
 * Slides the object along x. mypos moves from 1.5 to 0.5 over 0.25 seconds, holds until 2 seconds,
 * then continues to -0.5 by 2.25 seconds. Left objects use mypos directly, and others mirror it as
 * 1 - mypos.
 */
using UnityEngine;
using System;

[Serializable]
public class spt_spwavesolo : MonoBehaviour
	{
	public bool isleft;
	public float mypos;
	public float borntime;
	
	public virtual void Start ()
		{
		mypos = 1.5f;
		borntime = 0;
		}

	public virtual void Update ()
		{
		borntime += Time.deltaTime;
		// After 2.25 seconds no branch runs, so mypos keeps its last value of about -0.5.
		if (borntime < 0.25f)
			mypos = 1.5f - 4 * borntime;
		else if (borntime < 2)
			mypos = 0.5f;
		else if (borntime < 2.25f)
			mypos = 0.5f - 4 * (borntime - 2);
	
		if (isleft) {
			Vector3 position = gameObject.transform.position;
			position.x = mypos;
			gameObject.transform.position = position;
		} else {
			Vector3 position = gameObject.transform.position;
			position.x = 1 - mypos;
			gameObject.transform.position = position;
		}
	
		}

	public virtual void Main ()
		{
		}
	}
