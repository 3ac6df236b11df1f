/*
 * Plays a short zoom-and-fade animation on a GUI texture over 0.7 seconds and then deactivates it.
 * Each frame it scales the pixelInset captured at Start by changescale and sets the alpha.
 */
using UnityEngine;

public class spt_dayclear : MonoBehaviour
{
	public float timecounter;
	
	
	public Rect intirect;
	
	public void Start()
	{
		
		
		intirect = guiTexture.pixelInset;
		timecounter=0;
		
	}
	
	
	
	public void Update () 
	{
		timecounter+=Time.deltaTime;
		
		
		
		// Phases: it shrinks from scale 3 to 1 while fading in to alpha 0.5, holds until 0.6 s,
		// then grows and fades out. For example, at t = 0.05 the scale is 2 and alpha is 0.25.
		if(timecounter < 0.1f)
		{
			changescale = 3 - 20*timecounter;
			
			alpha=5*timecounter;
			
			
		}else if(timecounter >= 0.1f && timecounter <= 0.6f)
		{
			changescale = 1;
			alpha=0.5f;
			
		}else if(timecounter > 0.6f && timecounter <= 0.7f)
		{
			changescale=1+20*(timecounter-0.6f);
			
			alpha=0.5f-5*(timecounter-0.6f);
			
			
		}else if(timecounter > 0.7f)
		{
			
			// The rect and colour writes below still run this frame, using the last frame's
			// values.
			gameObject.active=false;
		}
		
		
		guiTexture.pixelInset = new Rect(intirect.x*changescale,intirect.y*changescale,intirect.width*changescale,intirect.height*changescale);
		
		Color tmpcolor = guiTexture.color;
		tmpcolor.a = alpha;
		guiTexture.color = tmpcolor;
	}
	
	
	
	public float alpha;
	private float changescale;
}
