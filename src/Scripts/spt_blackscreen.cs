/*
 * Fades the GUI texture in at two alpha units per second and stops once alpha reaches 0.5.
 */
using UnityEngine;

public class spt_blackscreen : MonoBehaviour
{
	public void Update () 
	{
		
		if(guiTexture.color.a < 0.5f)
		{
			float tmpalpha=guiTexture.color.a + Time.deltaTime*2;
			Color tmpcolor = guiTexture.color;
			tmpcolor.a = tmpalpha;
			guiTexture.color = tmpcolor;
		}
	}
}
