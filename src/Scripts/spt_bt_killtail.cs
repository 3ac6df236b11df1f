/*
 * Destroys its object 0.5 seconds after another script sets needkill. Start clears needkill, so it
 * must be set after Start has run.
 */
using UnityEngine;

public class spt_bt_killtail : MonoBehaviour
{

	
	public bool needkill;
	public float killtime;
	
	
	public void Start()
	{
		
		
		needkill = false;
		killtime = 0.5f;
		
	}

	
	
	public void Update () 
	{
		
		if(needkill)
		{
			
			if(killtime <= 0)
			{
				Destroy(gameObject);
			}
			else
			{
				killtime -= Time.deltaTime;
			}
			
		}
		
	}
}
