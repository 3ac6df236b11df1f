/*
 * Scrolls the material's main texture sideways by 0.01 per second, wrapping the offset back below
 * 1.
 */
using UnityEngine;

public class spt_cloud : MonoBehaviour
{
	public Vector2 curoffset;
	
	public void Update () 
	{
		curoffset = renderer.material.GetTextureOffset("_MainTex");
		
		curoffset.x += Time.deltaTime*0.01f;
		
		if(curoffset.x > 1)curoffset.x -= 1;
		
		renderer.material.SetTextureOffset("_MainTex",curoffset);
		
		
	}
}
