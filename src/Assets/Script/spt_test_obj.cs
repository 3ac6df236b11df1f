using UnityEngine;

public class spt_test_obj : MonoBehaviour {
	
	public int rot,dir;
	public float dttime,amiframe,curframe;
	
	// Use this for initialization
	public void Start (){
	
		rot   = 0;
		dir   = 1;
		dttime= 0;
		
		amiframe=0.2f;
		curframe=0;
	}
	
	// Update is called once per frame
	public void Update (){
		curframe +=Time.deltaTime;
		rot = rot +1;
		// rot cycles 0..3, advancing once per frame, not per second.
		if(rot >= 4){rot=rot-4;}
		
		dttime+=Time.deltaTime;
		if(dttime>1){dttime=0;}
		
		// Overshoot past amiframe is dropped, not carried over.
		if(curframe >amiframe){curframe=0;}
	}
}
