/*
 * Plays the splash animation from the start at 0.65 speed and destroys the object after two
 * seconds.
 */
using UnityEngine;

public class spt_deadmeat : MonoBehaviour
{
	public float deathclock;
	
	public void Start()
	{
		deathclock = 2;
		gameObject.animation["splash"].time=0;
		animation["splash"].speed=0.65f;
		gameObject.animation.Play("splash");
		
	}
	
	
	public void Update () 
	{
		deathclock -= Time.deltaTime;
		if(deathclock <= 0) Destroy(gameObject);
	}
	
	
	
}
