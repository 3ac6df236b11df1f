/*
 * Shows one of four texture frames of a door, picked by its hit points relative to Data.doorHPMax.
 */
using UnityEngine;

public class spt_door : MonoBehaviour
{
	public Vector2[] framepos;
	
	public void Start()
	{
		
		renderer.material.SetTextureOffset("_MainTex",framepos[0]);
	}
	
	
	public void Update () 
	{
	
	}
	
	/// <summary>
	/// With a doorHPMax of 100: hp above 80 shows frame 0, 41–80 shows frame 1, 1–40 shows frame 2,
	/// and 0 or less shows frame 3.
	/// </summary>
	public void changeframe(int myhp)
	{
		if(myhp > Data.doorHPMax*0.8f)//*4/5
		{
			renderer.material.SetTextureOffset("_MainTex",framepos[0]);
		}else if(myhp > Data.doorHPMax*0.4f)//*2/5
		{
			renderer.material.SetTextureOffset("_MainTex",framepos[1]);
		}else if(myhp > 0)
		{
			renderer.material.SetTextureOffset("_MainTex",framepos[2]);
		}else
		{
			renderer.material.SetTextureOffset("_MainTex",framepos[3]);
		}
		
		
	}
}
