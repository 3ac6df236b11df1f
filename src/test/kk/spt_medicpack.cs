/*
 * Heals the player by 5 HP, capped at Data.playerHPMax, when the player comes near this object,
 * then blocks healing for 1.5 seconds.
 */
using UnityEngine;
using System;


[Serializable]
public class spt_medicpack : MonoBehaviour
	{
	public Transform playertransform;
	public float healcount;
	public bool canheal;
	
	public virtual void Update ()
		{
		// The cooldown counts down only while healing is blocked, and healing is allowed again
		// once it reaches zero or below.
		if (!canheal) {
			healcount -= Time.deltaTime;
			if (healcount <= 0)
				canheal = true;
		}
	
		// Only the x distance is compared, so a player at any height within 0.3 on x triggers the
		// heal.
		if (Mathf.Abs (playertransform.position.x - transform.position.x) < 0.3f && canheal) {
			Data.playerHP = Data.playerHP + 5;
			if (Data.playerHP > Data.playerHPMax)
				Data.playerHP = Data.playerHPMax;
			spt_test_main.callsp (14, transform.position + new Vector3 (0, 0, -0.1f), Vector3.zero);
			canheal = false;
			healcount = 1.5f;
		}
	
		}

	public virtual void Main ()
		{
		}
	}
