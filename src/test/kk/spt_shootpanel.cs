/*
 * Empty MonoBehaviour. Its Update and Main do nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class spt_shootpanel : MonoBehaviour
	{
	
	public virtual void Update ()
		{

		}

	public virtual void Main ()
		{
		}
	}
