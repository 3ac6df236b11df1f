/*
 * Holds one level's wave settings as public fields set in the inspector: wave count, origins and
 * times, back and front rates and counts, six unit lists per side, and global multipliers for
 * speed, money, HP and attack. No code in this class reads or checks them.
 */
using UnityEngine;
using System;

[Serializable]
public class spt_leveldata : MonoBehaviour
	{
	public int wavecount;
	public int[] wavefrom;
	public float[] wavetime;
	
	public float[] backwaverate;
	public float[] frontwaverate;
	public int[] backnum;
	public int[] frontnum;
	public int[] backwave1;
	public int[] backwave2;
	public int[] backwave3;
	public int[] backwave4;
	public int[] backwave5;
	public int[] backwave6;
	public int[] frontwave1;
	public int[] frontwave2;
	public int[] frontwave3;
	public int[] frontwave4;
	public int[] frontwave5;
	public int[] frontwave6;
	public float globalspeedmulti;
	public float globalmoneymulti;
	public float globalhpmulti;
	public float globalattackmulti;
	
	public spt_leveldata ()
		{

		}

	public virtual void Main ()
		{
		}
	}
