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
		if (borntime < 0.25f)
			mypos = 1.5f - 4 * borntime;
		else if (borntime < 2)
			mypos = 0.5f;
		else if (borntime < 2.25f)
			mypos = 0.5f - 4 * (borntime - 2);
	
		if (isleft) {
			float a = mypos;
			Vector3 aa = gameObject.transform.position;
			float aaa;
			aa.x = aaa = a;
			Vector3 aaaa;
			gameObject.transform.position = aaaa = aa;
		} else {
			float b = 1 - mypos;
			Vector3 bb = gameObject.transform.position;
			float bbb;
			bb.x = bbb = b;
			Vector3 bbbb;
			gameObject.transform.position = bbbb = bb;
		}
	
		}

	public virtual void Main ()
		{
		}
	}
