/*
 * Drives one fired bullet. Start sets its velocity from movedir, gives it two seconds to live and
 * picks a blood effect type from bttype. Solid bullets settle a single hit in OnCollisionEnter and
 * then lose their rigidbody and collider. Trigger bullets take an id from spt_aoe's shared counter
 * and pierce up to canhit zombies, losing damage with each one. Every zombie hit calls behit on
 * the zombie's spt_zombie, adds to spt_test_main.shots[bttype] and spawns an effect through
 * callsp.
 */
using UnityEngine;

public class spt_bt : MonoBehaviour
{
	
	
	/// <summary>
	/// Used as the x and y velocity in world units per second, and as the line of flight when
	/// placing blood.
	/// </summary>
	public Vector2 movedir;
	public float deathclock;
	
	
	public bool isnew;
	public int damage;
	public int bttype;
	
	public int pushpower;
	
	public int bloodtype;
	
	public int myaoenum;
	
	public Transform mytail;
	public Vector3 tailendpoint;
	public bool changetail=true;
	public int canhit;
	
	public spt_zombie zombie_spt;
	
	public Vector3 bloodpos;
	public Vector3 blooddir;
	
	public bool shotgunnerf;

	
	public void Start()
	{
		// rigidbody.velocity returns a copy, so each component is set on a local and written back;
		// z keeps its current value. For example, a movedir of (20, 5) gives a velocity of (20, 5,
		// z).
		Vector3 tmpvelocity = rigidbody.velocity;
		tmpvelocity.x=movedir.x;
		rigidbody.velocity = tmpvelocity;
		tmpvelocity = rigidbody.velocity;
		tmpvelocity.y=movedir.y;
		rigidbody.velocity = tmpvelocity;
		
		// Seconds, counted down with Time.deltaTime; this replaces any value set in the inspector.
		deathclock = 2;
		mytail = transform.Find("trail");
		
		
		if(bttype == 6)shotgunnerf=true;
		
		
		// A bttype outside 1–6 leaves bloodtype as it was. For type 6, the integer
		// Random.Range(1,3) returns 1 or 2, so each blood type has an even chance.
		switch(bttype)
		{
		case 1:
			bloodtype=1;
			break;
		case 2:
			bloodtype=1;
			break;
		case 3:
			bloodtype=5;
			break;
		case 4:
			bloodtype=9;
			break;
		case 5:
			bloodtype=5;
			break;
		case 6:
			if(Random.Range(1,3) == 1)bloodtype=1;
			else bloodtype=5;
			break;
		}
		
		
		// Only trigger bullets need an id, because only their handler checks underaoe.
		if(collider.isTrigger)
		{
			spt_aoe.globalaoenum++;
			myaoenum = spt_aoe.globalaoenum;
		}
		
	}
	
	
	
	public void Update()
	{
		deathclock -= Time.deltaTime;
		
		
		if(deathclock <= 0) Destroy(gameObject);
		
		
		if(shotgunnerf)
		{
			
			// Scaling by 1−5·dt each frame decays damage fast, with truncation on every step; at
			// 60 fps the factor is about 0.917, so 30 becomes 27, then 24.
			damage=(int)(damage*(1-5*Time.deltaTime));
			pushpower=(int)(pushpower*(1-5*Time.deltaTime));
			
			
		}
		
		
		tailendpoint=transform.position;
	}
	
	
	
	/// <summary>
	/// changetail lets only the first contact move the tail and apply a hit, but every call still
	/// removes the physics components at the end.
	/// </summary>
	public void OnCollisionEnter(Collision collision)
	{
		if(changetail)
		{
			
			// The offset is scaled by movedir and ranges from −0.008 to 0.004, so it mostly pulls
			// the blood point back along the path.
			float tmpcut = Random.Range(-0.008f,0.004f);
			
			changetail=false;
			// The trail child is snapped to the contact point in x and y and keeps its own z.
			Vector3 tailpos = mytail.position;
			tailpos.x=collision.contacts[0].point.x;
			mytail.position=tailpos;
			tailpos.y=collision.contacts[0].point.y;
			mytail.position=tailpos;
			
			
			if(canhit>0)
			{
				
				switch(collision.gameObject.name)
				{
					
				case "headbox":	
					
					canhit--;
					zombie_spt=collision.transform.root.gameObject.GetComponent(typeof(spt_zombie)) as spt_zombie;
					// A type 1 bullet deals double damage on a headshot when Data.havePerk[1] is
					// set.
					if(bttype == 1 && Data.havePerk[1] == true)//Special Bullet
					{
						zombie_spt.behit(2*damage,pushpower,1);
					}
					else
					{
						zombie_spt.behit(damage,pushpower,1);
					}
					
					spt_test_main.shots[bttype]++;
					
					
					// The blood point is the contact point shifted by movedir·tmpcut, just in
					// front of the zombie root in z. For example, a contact x of 2 with movedir.x
					// 10 and tmpcut −0.005 gives x 1.95.
					bloodpos=new Vector3(collision.contacts[0].point.x+movedir.x*tmpcut,collision.contacts[0].point.y+movedir.y*tmpcut,collision.transform.root.position.z-0.01f);
					
					// The direction point lies one movedir ahead of the contact point.
					blooddir=new Vector3(collision.contacts[0].point.x+movedir.x,collision.contacts[0].point.y+movedir.y,collision.transform.position.z-0.03f);
					
					
					spt_test_main.callsp(bloodtype,bloodpos,blooddir);
					
					
					
					break;
					
					
				case "bodybox":	
					
					canhit--;
					zombie_spt=collision.transform.root.gameObject.GetComponent(typeof(spt_zombie)) as spt_zombie;
					zombie_spt.behit(damage,pushpower,2);
					spt_test_main.shots[bttype]++;
					
					
					
					bloodpos=new Vector3(collision.contacts[0].point.x+movedir.x*tmpcut,collision.contacts[0].point.y+movedir.y*tmpcut,collision.transform.root.position.z-0.01f);
					
					blooddir=new Vector3(collision.contacts[0].point.x+movedir.x,collision.contacts[0].point.y+movedir.y,collision.transform.position.z-0.03f);
					
					
					spt_test_main.callsp(bloodtype,bloodpos,blooddir);
					
					
					
					break;
					
					
				case "helmbox":
					
					// A helmet hit ends all further hits and plays a sound and effect 13 instead
					// of the bullet's blood type.
					canhit=0;
					zombie_spt=collision.transform.root.gameObject.GetComponent(typeof(spt_zombie)) as spt_zombie;
					zombie_spt.behit(damage,pushpower,3);
					spt_test_main.shots[bttype]++;
					
					
					bloodpos=new Vector3(collision.contacts[0].point.x+movedir.x*tmpcut,collision.contacts[0].point.y+movedir.y*tmpcut,collision.transform.root.position.z-0.01f);
					
					blooddir=new Vector3(collision.contacts[0].point.x+movedir.x,collision.contacts[0].point.y+movedir.y,collision.transform.position.z-0.03f);
					
					
					spt_test_main.SoundPlay(24,transform.position);////////////hit helmet
					
					
					// Multiplying by −1 negates all three components, z included.
					spt_test_main.callsp(13,bloodpos,blooddir*(-1));
					
					break;
					
					
				// Ground, wall and top boxes stop the bullet without damage or a shot tally; the
				// Vector2 movedir becomes a Vector3 with z of 0.
				case "groundbox":
					
					canhit=0;
					
					
					bloodpos=collision.contacts[0].point;
					
					blooddir=movedir;
					
					
					spt_test_main.SoundPlay(25,transform.position);
					spt_test_main.callsp(13,bloodpos,blooddir*(-1));
					break;
					
					
					
				case "wallbox":
					
					canhit=0;
					
					
					bloodpos=collision.contacts[0].point;
					
					
					blooddir=movedir;
					
					
					spt_test_main.SoundPlay(25,transform.position);
					spt_test_main.callsp(13,bloodpos,blooddir*(-1));
					break;
					
					
					
				case "topbox":
					
					canhit=0;
					
					
					bloodpos=collision.contacts[0].point;
					
					
					blooddir=movedir;
					
					
					spt_test_main.SoundPlay(25,transform.position);
					spt_test_main.callsp(13,bloodpos,blooddir*(-1));
					break;
					
					
					
				default:
					break;
				}
			}
		}
		
		
		// Destroy takes effect only after the current frame, so the velocity is zeroed first; the
		// bullet object itself stays until deathclock expires.
		rigidbody.velocity = Vector3.zero;
		Destroy(rigidbody);
		Destroy(collider);
		
		
	}
	
	
	/// <summary>
	/// This is the piercing path: underaoe lets each zombie be hit once per bullet, while canhit
	/// caps the total.
	/// </summary>
	public void OnTriggerEnter(Collider collision)
	{
		
		if(canhit>0)
		{
			switch(collision.gameObject.name)
			{
				
			case "headbox":	
				
				zombie_spt=collision.transform.root.gameObject.GetComponent(typeof(spt_zombie)) as spt_zombie;
				if(zombie_spt.underaoe != myaoenum)
				{
					zombie_spt.underaoe = myaoenum;
					canhit--;
					zombie_spt.behit(damage,pushpower,1);
					spt_test_main.shots[bttype]++;
					
					
					//add for a better blood pos
					bloodpos=collision.transform.position + new Vector3(0,0,-0.1f);
					
					// This puts the blood on the bullet's line of flight at the zombie's x, using
					// y0 + (x − x0)·dy/dx. For example, a bullet at (0, 1) with movedir (10, 2)
					// and a zombie at x 5 gives y = 2.
					bloodpos.y = transform.position.y + (bloodpos.x-transform.position.x)/movedir.x*movedir.y;
					
					
					blooddir=new Vector3(transform.position.x+movedir.x,transform.position.y+movedir.y,bloodpos.z-0.1f);
					spt_test_main.callsp(bloodtype,bloodpos,blooddir);
					
					// Each pierce scales damage by 0.75 and push by 0.9, truncated each time: a
					// damage of 40 becomes 30, then 22.
					damage=(int)(damage*0.75f);
					pushpower=(int)(pushpower*0.9f);
				}
				

				break;
				
				
			case "bodybox":	
				
				zombie_spt=collision.transform.root.gameObject.GetComponent(typeof(spt_zombie)) as spt_zombie;
				if(zombie_spt.underaoe != myaoenum)
				{
					zombie_spt.underaoe = myaoenum;
					canhit--;
					zombie_spt.behit(damage,pushpower,2);
					spt_test_main.shots[bttype]++;
					
					
					//add for a better blood pos
					bloodpos=collision.transform.position + new Vector3(0,0,-0.1f);
					
					bloodpos.y = transform.position.y + (bloodpos.x-transform.position.x)/movedir.x*movedir.y;
					
					
					blooddir=new Vector3(transform.position.x+movedir.x,transform.position.y+movedir.y,bloodpos.z-0.1f);
					spt_test_main.callsp(bloodtype,bloodpos,blooddir);
					
					
					damage=(int)(damage*0.75f);
					pushpower=(int)(pushpower*0.9f);
				}
				

				break;
				
				
				
			case "helmbox":
				
				zombie_spt=collision.transform.root.gameObject.GetComponent(typeof(spt_zombie)) as spt_zombie;
				if(zombie_spt.underaoe != myaoenum)
				{
					zombie_spt.underaoe = myaoenum;
					// A helmet stops piercing at once.
					canhit=0;
					zombie_spt.behit(damage,pushpower,1);
					spt_test_main.shots[bttype]++;
					
					bloodpos=collision.transform.position+new Vector3(0,0,-0.1f);
					
					bloodpos.y = transform.position.y + (bloodpos.x-transform.position.x)/movedir.x*movedir.y;
					
					
					blooddir=new Vector3(transform.position.x+movedir.x,transform.position.y+movedir.y,bloodpos.z-0.1f);
					
					spt_test_main.callsp(13,bloodpos,blooddir*(-1));
					
					
					
					damage=(int)(damage*0.75f);
					pushpower=(int)(pushpower*0.9f);
				}
				

				break;
				
				
			default:
				break;
			}
			
			
		}
		// This runs after every trigger entry, including names that match no case, so once canhit
		// is zero the bullet drops its physics on its next trigger contact.
		if(canhit <= 0)
		{
			rigidbody.velocity = Vector3.zero;
			Destroy(rigidbody);
			Destroy(collider);
		}
		
	
}
}
