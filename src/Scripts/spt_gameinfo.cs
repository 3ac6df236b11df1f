/*
 * Fades a GUI texture in or out at 0.03 alpha per frame, so the speed depends on frame rate.
 * display starts a fade-in from 0 up to 0.5; the other call starts a fade-out from 0.5 that ends
 * by deactivating the object. Each call clears the other flag, so the two fades never run
 * together.
 */
using UnityEngine;

public class spt_gameinfo : MonoBehaviour
{

	public bool needdisplay;
	public bool needfuckoff;
	
	public void Update () 
	{
		
		
		if(needdisplay)
		{
			if(guiTexture.color.a < 0.5f)
			{
				float tmpcolor = guiTexture.color.a+0.03f;
				Color newcolor = guiTexture.color;
				newcolor.a = tmpcolor;
				guiTexture.color = newcolor;
				
				// At 0.03 per frame, alpha passes 0.45 after about 16 frames and is snapped to
				// exactly 0.5.
				if(guiTexture.color.a > 0.45f)
				{
					tmpcolor = 0.5f;
					newcolor = guiTexture.color;
					newcolor.a = tmpcolor;
					guiTexture.color = newcolor;
					needdisplay=false;
				}
			}
		}
		
		
		if(needfuckoff)
		{
			
			float tmpcolor = guiTexture.color.a - 0.03f;
			
			
			Color newcolor = guiTexture.color;
			newcolor.a = tmpcolor;
			guiTexture.color = newcolor;
			
			
			
			// The object is deactivated once alpha drops below 0.05, so it never reaches zero
			// alpha.
			if(guiTexture.color.a < 0.05f)
			{
				gameObject.active=false;
				needfuckoff=false;
			}
			
			
		}
		
		
		
	}
	
	
	public void display()
	{
		
		int tmpcolor= 0;
		
		
		Color newcolor = guiTexture.color;
		newcolor.a = tmpcolor;
		guiTexture.color = newcolor;
		
		
		
		needdisplay=true;
		needfuckoff=false;
	}
	
	public void fuckoff()
	{
		
		float tmpcolor = 0.5f;
		
		
		Color newcolor = guiTexture.color;
		newcolor.a = tmpcolor;
		guiTexture.color = newcolor;
		needdisplay=false;
		needfuckoff=true;
	}
	
	
}
