/*
 * Tints a GUI texture by warning level. Update moves curalpha up and down between 0 and 0.6 at a
 * rate that grows with the level. Only changeto writes the colour and curalpha to the texture, so
 * the on-screen alpha changes only when changeto is called.
 */
using UnityEngine;

public class spt_eye : MonoBehaviour
{
	
	public float warninglevel;
	
	public bool mustred;
	
	public float alphaadd;
	public float curalpha;
	
	public void Start()
	{
		alphaadd=1;
		curalpha=guiTexture.color.a;
		
		
	}
	
	
	
	public void Update () 
	{
		
		
		if(warninglevel > 0)
		{
			// The step is level/5 per second; at level 5, alpha goes from 0 to 0.6 in 0.6 seconds.
			curalpha += alphaadd * warninglevel * Time.deltaTime / 5;
			
			if(curalpha > 0.6f)
			{
				curalpha = 0.6f;
				alphaadd = -1;
				
			}else if(curalpha < 0 )
			{
				curalpha = 0 ;
				
				alphaadd = 1;
			}
		}else
		{
			curalpha = 0;
		}
	
	}
	
	
	
	public void changeto(float tempwarninglevel,bool tempmustred)
	{
		
		
		warninglevel = tempwarninglevel;
		
		mustred = tempmustred;
		
		
		if(warninglevel > 0)
		{
			if(mustred)
			{
				guiTexture.color = new Color(1,0,0);
			}else
			{
				// Green shifts to red: level 5 gives (0.6, 1, 0), level 7.5 gives (0.8, 0.5, 0),
				// and level 10 or more is pure red.
				if(warninglevel <= 5)
				{
					guiTexture.color = new Color(0.12f*warninglevel,1,0);
				}else
				{
					if(warninglevel < 10)
					{
						guiTexture.color = new Color(0.6f+0.08f*(warninglevel-5),1-0.2f*(warninglevel-5),0);
					}else
					{
						guiTexture.color = new Color(1,0,0);
					}
				}
			}
		}
		
		
		Color tmpcolor = guiTexture.color;
		tmpcolor.a = curalpha;
		guiTexture.color = tmpcolor;
		
	}
}
