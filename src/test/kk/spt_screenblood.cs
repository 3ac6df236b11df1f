/*
 * Fades a GUI texture's alpha toward zero at 0.5 per second, first capping it at 0.6 and clamping
 * it to 0 once it drops below zero.
 */
using UnityEngine;
using System;

[Serializable]
public class spt_screenblood : MonoBehaviour
	{

	
	public virtual void Update ()
		{
		if (guiTexture.color.a > 0) {
			// Because the cap is applied first, a flash at alpha 1 fades from 0.6.
			if (guiTexture.color.a > 0.6f) {
		
				Color capped = guiTexture.color;
				capped.a = 0.6f;
				guiTexture.color = capped;
			}
		
			Color color = guiTexture.color;
			color.a = guiTexture.color.a - Time.deltaTime / 2;
			guiTexture.color = color;
		
			if (guiTexture.color.a < 0) {
				color = guiTexture.color;
				color.a = 0;
				guiTexture.color = color;
			}
		
		}
	
		}

	public virtual void Main ()
		{
		}
	}
