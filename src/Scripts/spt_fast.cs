/*
 * Doubles the playback speed of the walk animation once, at Start.
 */
using UnityEngine;

public class spt_fast : MonoBehaviour
{
	
	public void Start()
	{
		
		animation["walk"].speed=2f;
		
	}
	
}
