/*
 * Animates a GUI button in two ways. Walk must be called every frame to keep it active. While it
 * is active, the texture cycles through startPic every intervalTime seconds; when calls stop,
 * MouseUp shows the stopPic matching spt_interface.camerapos. Separately, change cross-fades the
 * texture to a new one.
 */
using UnityEngine;

public class spt_dirbut : MonoBehaviour
{
	public Texture[] startPic;
	public Texture[] stopPic;
	
	public float intervalTime;
	
	
	private bool changing;
	private float changetime;
	private Texture2D changeto;
	private float changealpha;
	
	
	
	/// <summary>
	/// Frames left before release: Walk resets it to 2, so MouseUp fires on the second Update
	/// without a Walk call.
	/// </summary>
	private int downTime=0;
	private bool canChange;
	private float changeTime;
	private int picIndex = 0;
	
	public void Update () 
	{
		
		if(downTime > 0)
		{
			downTime -- ;
			
			if(canChange)
			{
				
				changeTime -= Time.deltaTime;
				
				
				// The first frame change happens at once, because changeTime starts at 0.
				if(changeTime < 0)
				{
					changeTime = intervalTime;
					
					guiTexture.texture=startPic[picIndex];
					
					picIndex++;
					
					
					if(picIndex >= startPic.Length)
					{
						picIndex = 0;
					}
				}
				
			}
			
			
			
			if(downTime == 0)MouseUp();
		}
		
		
		
		if(changing)
		{
			// changetime advances two units per second. Alpha falls from 0.5 to 0 over 0.25 s, the
			// texture swaps at the midpoint, and alpha climbs back to 0.5 by 0.5 s.
			if(changetime > 1)
			{
				changing=false;
				changetime=0;
				changealpha=0.5f;
			}else if(changetime > 0.5f)
			{
				changealpha=changetime-0.5f;
				
				changetime+=Time.deltaTime*2;
				
			}else
			{
				changealpha=0.5f-changetime;
				
				changetime+=Time.deltaTime*2;
				
				if(changetime > 0.5f)
				{
					guiTexture.texture=changeto;
				}
			}
			
			
			
			Color tmpcolor = guiTexture.color;
			tmpcolor.a = changealpha;
			guiTexture.color = tmpcolor;
		}
	}
	
	
	public void MouseUp()
	{
		
		// stopPic must have more entries than the largest camerapos value it is indexed with.
		if(stopPic.Length > 0)guiTexture.texture=stopPic[spt_interface.camerapos];
	}
	
	
	public void MouseDown()
	{
		
		if(startPic.Length > 0) canChange = true;
	}
	
	
	public void Walk()
	{
		if(downTime == 0)MouseDown();
		downTime=2;
		
	}
	
	
	
	
	public void change(Texture2D temptexture)
	{
		changing = true;
		changeto = temptexture;
		
		changetime=0;
		changealpha=0.5f;
		
		
	}
	
}
