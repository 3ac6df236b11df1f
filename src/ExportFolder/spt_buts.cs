/*
 * Moves the object along x at flyingspeed units per second and, when asked, halts it as soon as it
 * passes x = 0.
 */
using UnityEngine;

public class spt_buts : MonoBehaviour {
	
	public float flyingspeed = 0;
	public bool stoponcenter = false;
	
	void Update () {
		transform.position= new Vector3(transform.position.x+Time.deltaTime*flyingspeed,transform.position.y,transform.position.z);
		if(stoponcenter==true)
		{
			if(transform.position.x>0)
			{
				transform.position= new Vector3(0,transform.position.y,transform.position.z);
				flyingspeed=0;
				stoponcenter=false;
			}
		}
	}
	
	public void comehere()
	{
		// Starting at -1 with speed 4 brings it to the centre in about 0.25 s, where Update stops
		// it.
		transform.position= new Vector3(-1,transform.position.y,transform.position.z);
		flyingspeed=4f;
		stoponcenter=true;
	}
	
	public void fuckoff()
	{
		flyingspeed=4;
		stoponcenter=false;
	}
	
}
