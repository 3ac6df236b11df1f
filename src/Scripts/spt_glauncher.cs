/*
 * Every 21 frames, loads the grenade prefab and spawns a copy here. Each copy gets a random
 * velocity of up to 10 in x and y and a random spin about z.
 */
using UnityEngine;

public class spt_glauncher : MonoBehaviour
{
	
	
	
	public int brush;
	
	public void Update () 
	{
		brush++;
		
		
		// brush climbs to 21 before it resets, so spawns happen every 21 frames and the interval
		// in seconds depends on frame rate.
		if(brush > 20)
		{
			brush=0;
			
			
			
			GameObject bt = Resources.Load("Prefabs/grenade",typeof(GameObject)) as GameObject;
			bt=(GameObject)Instantiate(bt);
			bt.transform.position=gameObject.transform.position;
			
			bt.rigidbody.velocity = new Vector3(Random.Range(-10f,10f),Random.Range(-10f,10f),0);
			
			float spinspeed=Random.Range(-10f,10f);
			// The spin is set only on z, through a copy, because angularVelocity returns a copy.
			Vector3 tmpangular = bt.rigidbody.angularVelocity;
			tmpangular.z=spinspeed;
			bt.rigidbody.angularVelocity=tmpangular;
				
			
			
		}
		
	}
}
