/*
 * Makes a GUI marker blink while flash is set and hides it when flashing is turned off.
 */
using UnityEngine;

public class spt_enemyfrom : MonoBehaviour
{
	public bool flash;
	
	public float alphaadd;
	public float curalpha;
	
	public void Start()
	{
		alphaadd=3;
		curalpha=guiTexture.color.a;
		
		
	}
	
	
	public void Update () 
	{
		if(flash)
		{
			// Alpha moves between 0 and 0.5 at 3 units per second, clamped at each end, so each
			// half-cycle takes about a sixth of a second.
			curalpha += alphaadd * Time.deltaTime;
			
			if(curalpha > 0.5f)
			{
				curalpha = 0.5f;
				alphaadd = -3;
				
			}else if(curalpha < 0 )
			{
				curalpha = 0 ;
				
				alphaadd = 3;
			}
			
			Color tmpcolor = guiTexture.color;
			tmpcolor.a = curalpha;
			guiTexture.color = tmpcolor;
			
		}
		
	
	}
	
	
	
	public void needflash(bool need)
	{
		if(need)
		{
			
			flash=true;
			
		}else
		{
			flash=false;
			// Turning flashing off sets alpha to 0 but leaves curalpha as it was, so flashing
			// resumes from that value.
			Color tmpcolor = guiTexture.color;
			tmpcolor.a = 0;
			guiTexture.color = tmpcolor;
		}
	}
}
