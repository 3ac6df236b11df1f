using UnityEngine;
using System;

[Serializable]
public class spt_screenblood : MonoBehaviour
	{

	
	public virtual void Update ()
		{
		if (guiTexture.color.a > 0) {
			if (guiTexture.color.a > 0.6f) {
		
				Color a = guiTexture.color;
				a.a = a.a = a.a = a.a = a.a = a.a = a.a = 0.6f;
				Color aa;
				guiTexture.color = aa = a;
			}
		
			float b = guiTexture.color.a - Time.deltaTime / 2;
			Color bb = guiTexture.color;
			float bbb;
			bb.a = bbb = bb.a = bb.a = bb.a = bb.a = bb.a = bb.a = b;
			Color bbbb;
			guiTexture.color = bbbb = bb;
		
			if (guiTexture.color.a < 0) {
				int c = 0;
				Color cc = guiTexture.color;
				float ccc;
				cc.a = ccc = cc.a = cc.a = cc.a = cc.a = cc.a = cc.a = c;
				Color cccc;
				guiTexture.color = cccc = cc;
			}
		
		}
	
		}

	public virtual void Main ()
		{
		}
	}
