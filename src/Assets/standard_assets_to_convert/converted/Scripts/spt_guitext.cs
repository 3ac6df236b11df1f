/*
 * Cycles the GUI texture colour every frame through 30 steps, going green to yellow to red and
 * back, at half alpha; for example, step 15 gives (1, 0.5, 0).
 */
using System;
using UnityEngine;


[System.Serializable]
public class spt_guitext : MonoBehaviour
{
	public int colortype = 1;

	public void Update()
	{
		this.colortype++;
		if (this.colortype > 30)
			this.colortype = 1;
		if (this.colortype <= 10)
			guiTexture.color = new Color(0.1f * this.colortype, 1, 0, 0.5f);
		else if (this.colortype <= 20)
			guiTexture.color = new Color(1, 1 - 0.1f * (this.colortype - 10), 0, 0.5f);
		else if (this.colortype <= 30)
			guiTexture.color = new Color(1 - 0.1f * (this.colortype - 20), 0.1f * (this.colortype - 20), 0, 0.5f);
	}

	public virtual void Main ()
	{
	}
}
