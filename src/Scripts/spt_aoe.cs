/*
 * Applies one hit of damage from a short-lived area object to each zombie it touches. Start takes
 * a new id from a static counter that spt_bt also uses. Every handler compares that id with the
 * zombie's underaoe field and then writes it there, so a zombie whose head and body boxes both
 * touch this object is hit only once. Blade areas pass pushpower and spawn effect 5 near the
 * struck box, while other areas pass zero push. Update counts the lifetime down in frames, then
 * deactivates or destroys the object.
 */
using UnityEngine;

public class spt_aoe : MonoBehaviour
{
	
	/// <summary>
	/// One sequence shared with trigger bullets in spt_bt, so areas and piercing bullets in a run
	/// draw distinct ids.
	/// </summary>
	public static int globalaoenum=0;
	
	/// <summary>
	/// Written into spt_zombie.underaoe to mark a zombie as already hit by this object.
	/// </summary>
	public int myaoenum;
	
	/// <summary>
	/// Counted in frames, not seconds: it drops by one per Update, so the real lifetime depends on
	/// frame rate.
	/// </summary>
	public int deathclock;
	
	public int pushpower;
	public int damage;
	
	public bool isblade;
	/// <summary>
	/// Index into spt_test_main.shots, the per-type hit tally.
	/// </summary>
	public int bttype;
	
	public spt_zombie zombie_spt;
	
	
	public void Start()
	{
		// The counter is incremented before it is read, so ids start at 1 and differ from an int's
		// default of 0.
		globalaoenum++;
		myaoenum = globalaoenum;
	}
	
	public void Update () 
	{
		
		deathclock --;
		
		
		if(deathclock <= 0)
		{
			// Blade objects are only deactivated, with their children, so the object survives;
			// anything that reactivates it must first reset deathclock, which is already at or
			// below zero.
			if(isblade)gameObject.SetActiveRecursively(false);else Destroy(gameObject);
		}
	}
	
	
	/// <summary>
	/// The physics-collision path uses the same once-per-zombie check but spawns no effect and adds
	/// nothing to the shot tally.
	/// </summary>
	public void OnCollisionEnter(Collision collision)
	{
		
		switch(collision.gameObject.name)
		{
			
		case "headbox":	

			// The hit boxes sit under the zombie, so the spt_zombie component is looked up on the
			// transform root.
			zombie_spt=collision.transform.root.gameObject.GetComponent(typeof(spt_zombie)) as spt_zombie;
			// This check and the write after it are what keep one area object from damaging the
			// same zombie twice.
			if(zombie_spt.underaoe != myaoenum)
			{
				zombie_spt.underaoe = myaoenum;
				
				if(isblade)
				{
					zombie_spt.behit(damage,pushpower,5);
				}
				else
				{
					zombie_spt.behit(damage,0,4);
				}
			}
			
			break;
			
			
		case "bodybox":	

			zombie_spt=collision.transform.root.gameObject.GetComponent(typeof(spt_zombie)) as spt_zombie;
			
			
			if(zombie_spt.underaoe != myaoenum)
			{
				zombie_spt.underaoe = myaoenum;
				
				if(isblade)
				{
					zombie_spt.behit(damage,pushpower,5);
				}
				else
				{
					zombie_spt.behit(damage,0,4);
				}
			}
			
			break;

		default:
			break;
		}
		
	}
	
	
	
	/// <summary>
	/// The trigger path adds the shot tally and, for blades, an effect at the struck box.
	/// </summary>
	public void OnTriggerEnter(Collider collision)
	{
		
		switch(collision.gameObject.name)
		{
			
		case "headbox":	

			zombie_spt=collision.transform.root.gameObject.GetComponent(typeof(spt_zombie)) as spt_zombie;
			if(zombie_spt.underaoe != myaoenum)
			{
				zombie_spt.underaoe = myaoenum;
				
				if(isblade)
				{
					zombie_spt.behit(damage,pushpower,5);
					
					// The effect's start point is jittered up to ±0.2 in x and ±0.1 in y around
					// this object, and placed 0.1 in front of the struck box in z.
					float tmpx=transform.position.x + Random.Range(-0.2f,0.2f);
					float tmpy=transform.position.y + Random.Range(-0.1f,0.1f);
					Vector3 targetpos = new Vector3(tmpx,tmpy,collision.transform.position.z-0.1f);
					
					
					
					// The end point is up to ±1 away in x and y at the same z; for example a start
					// of (3, 1, -0.1) could give (3.7, 0.4, -0.1).
					Vector3 tmppos = new Vector3(targetpos.x + Random.Range(-1f,1f), targetpos.y + Random.Range(-1f,1f), targetpos.z);
					
					spt_test_main.callsp(5,targetpos,tmppos);
				}
				else
				{
					zombie_spt.behit(damage,0,4);
				}
			}
			// This tally is outside the underaoe check, so it rises on every head or body trigger
			// entry, including repeat entries by a zombie this object has already hit.
			spt_test_main.shots[bttype]++;
			
			break;
			
			
		case "bodybox":	

			zombie_spt=collision.transform.root.gameObject.GetComponent(typeof(spt_zombie)) as spt_zombie;
			
			
			if(zombie_spt.underaoe != myaoenum)
			{
				zombie_spt.underaoe = myaoenum;
				
				if(isblade)
				{
					zombie_spt.behit(damage,pushpower,5);
					
					float tmpx=transform.position.x + Random.Range(-0.2f,0.2f);
					float tmpy=transform.position.y + Random.Range(-0.1f,0.1f);
					Vector3 targetpos = new Vector3(tmpx,tmpy,collision.transform.position.z-0.1f);
					
					
					
					Vector3 tmppos = new Vector3(targetpos.x + Random.Range(-1f,1f), targetpos.y + Random.Range(-1f,1f), targetpos.z);
					
					spt_test_main.callsp(5,targetpos,tmppos);
				}
				else
				{
					zombie_spt.behit(damage,0,4);
				}
			}
			spt_test_main.shots[bttype]++;
			
			break;

		default:
			break;
		}
		
	}
	
	/// <summary>
	/// This runs on every physics step while the overlap lasts, so the underaoe check limits it to
	/// one hit per zombie; here the shot tally sits inside that check.
	/// </summary>
	public void OnTriggerStay(Collider collision)
	{
		switch(collision.gameObject.name)
		{
			
		case "headbox":	

			zombie_spt=collision.transform.root.gameObject.GetComponent(typeof(spt_zombie)) as spt_zombie;
			if(zombie_spt.underaoe != myaoenum)
			{
				zombie_spt.underaoe = myaoenum;
				spt_test_main.shots[bttype]++;
				
				if(isblade)
				{
					zombie_spt.behit(damage,pushpower,5);
					
					float tmpx=transform.position.x + Random.Range(-0.2f,0.2f);
					float tmpy=transform.position.y + Random.Range(-0.1f,0.1f);
					Vector3 targetpos = new Vector3(tmpx,tmpy,collision.transform.position.z-0.1f);
					
					
					
					// The end point's z is set to 0 here, not to targetpos.z as in OnTriggerEnter.
					Vector3 tmppos = new Vector3(targetpos.x + Random.Range(-1f,1f), targetpos.y + Random.Range(-1f,1f), 0);
					
					spt_test_main.callsp(5,targetpos,tmppos);
				}
				else
				{
					zombie_spt.behit(damage,0,4);
				}
			}
			
			break;
			
			
		case "bodybox":	

			zombie_spt=collision.transform.root.gameObject.GetComponent(typeof(spt_zombie)) as spt_zombie;
			
			if(zombie_spt.underaoe != myaoenum)
			{
				zombie_spt.underaoe = myaoenum;
				spt_test_main.shots[bttype]++;
				
				
				
				if(isblade)
				{
					zombie_spt.behit(damage,pushpower,5);
					
					float tmpx=transform.position.x + Random.Range(-0.2f,0.2f);
					float tmpy=transform.position.y + Random.Range(-0.1f,0.1f);
					Vector3 targetpos = new Vector3(tmpx,tmpy,collision.transform.position.z-0.1f);
					
					
					
					
					Vector3 tmppos = new Vector3(targetpos.x + Random.Range(-1f,1f), targetpos.y + Random.Range(-1f,1f), 0);
					
					spt_test_main.callsp(5,targetpos,tmppos);
				}
				else
				{
					zombie_spt.behit(damage,0,4);
				}
			}
			
			break;

		default:
			break;
		}
		
	}
	
}
