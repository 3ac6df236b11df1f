/*
 * Gives the object a per-frame Update that does nothing.
 */
using UnityEngine;

public class spt_firework : MonoBehaviour
{
	
	
	public void Update () 
	{
		
	}
}
