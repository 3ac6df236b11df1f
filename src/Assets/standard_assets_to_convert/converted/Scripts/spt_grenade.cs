/*
 * Handles a thrown grenade. It stays kinematic until throwtime runs out, then leaves its parent
 * and flies along the interface's gun direction. It explodes when explotime runs out, or early
 * when it hits a hitbox after release. The object is destroyed once deathclock runs out.
 */
using System;
using UnityEngine;


[System.Serializable]
public class spt_grenade : MonoBehaviour
{
	public Vector2 movedir;
	public float deathclock;
	public float explotime;
	public int damage;
	public int bttype;
	public int pushpower;
	public float throwtime = 0.25f;
	public spt_interface interface_spt;

	public void Start()
	{
		// Zeroes x and y velocity, then freezes the body so it does not move while the throw delay
		// counts down.
		Vector3 velocity = rigidbody.velocity;
		velocity.x = 0;
		rigidbody.velocity = velocity;
		velocity = rigidbody.velocity;
		velocity.y = 0;
		rigidbody.velocity = velocity;
		rigidbody.isKinematic = true;
		transform.Find("trail").gameObject.active = false;
		this.explotime = 3.0f;
		this.deathclock = 5.0f;
	}

	public void Update()
	{
		if (this.throwtime > 0)
		{
			this.throwtime -= Time.deltaTime;
			if (this.throwtime <= 0)
			{
				rigidbody.isKinematic = false;
				transform.Find("trail").gameObject.active = true;
				transform.parent = null;
				// Normalises the gun direction and scales it to speed 7.5, so tempgundir (3,4)
				// gives (4.5,6).
				this.movedir = this.interface_spt.tempgundir / this.interface_spt.tempgundir.magnitude * 7.5f;
				rigidbody.velocity = new Vector3(this.movedir.x, this.movedir.y, 0);
			}
		}

		// Pins x rotation to 0 and y rotation to 180 every frame, so only z rotation can change.
		Vector3 angles = transform.eulerAngles;
		angles.x = 0;
		transform.eulerAngles = angles;
		angles = transform.eulerAngles;
		angles.y = 180;
		transform.eulerAngles = angles;
		if (this.explotime > 0)
		{
			this.explotime -= Time.deltaTime;
			if (this.explotime <= 0)
				this.explo();
		}

		if (this.deathclock > 0)
		{
			this.deathclock -= Time.deltaTime;
			if (this.deathclock <= 0)
				UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public void OnCollisionEnter(Collision collision)
	{
		switch (collision.gameObject.name)
		{
			case "headbox":
			case "bodybox":
			case "helmbox":
				// Only counts once the grenade is released; 0.01 makes the next Update trigger
				// explo.
				if (this.throwtime <= 0)
					this.explotime = 0.01f;
				break;
		}
	}

	public virtual void explo()
	{
		// Setting -1 stops Update from calling explo again.
		this.explotime = -1;
		renderer.enabled = false;
		UnityEngine.Object.Destroy(rigidbody);
		UnityEngine.Object.Destroy(collider);
		spt_test_main.SoundPlay(13, transform.position);
		spt_test_camera.screenshake += 1;
		GameObject boom = (GameObject)Resources.Load("Prefabs/boom", typeof(GameObject));
		boom = (GameObject)UnityEngine.Object.Instantiate(boom);
		boom.transform.position = this.transform.position;
		spt_aoe aoe = (spt_aoe)boom.GetComponent(typeof(spt_aoe));
		aoe.damage = this.damage;
		aoe.bttype = this.bttype;
		// Reads the blast scale from the upgrade table at the level stored for index 5, then
		// applies it to both the blast and the effect spawned below.
		float resize = Data.ammoUpgradeCount[5, Data.ammoUpgradeLevel[5]];
		boom.transform.localScale = new Vector3(resize, resize, resize);
		spt_test_main.callsp(7, (transform.position + new Vector3(0, 0, -2)), new Vector3(resize, resize, resize));
	}

	public virtual void Main ()
	{
	}
}
