/*
 * Plays an intro: after optional half-second-delayed Amplify calls on bg and then on renQun, it
 * shrinks this object's x scale to zero frame by frame. After that it shrinks target the same way,
 * unless Data.isCh is set.
 */
using UnityEngine;
using System.Collections;

public class ShowText : MonoBehaviour {
	
	public Transform target;
	public Zoom bg;
	public Zoom[] renQun;
	private Transform myTF;
	private bool canShow = false;
	
	IEnumerator Start () {
		
		myTF = transform;
		if (Data.isCh)
		{
			// Moving down half the world height while doubling the local height keeps the top edge
			// fixed: a height of 1 centred at 0 spans -0.5..0.5 and afterwards spans -1.5..0.5.
			myTF.position = new Vector3(myTF.position.x,myTF.position.y - myTF.lossyScale.y / 2,myTF.position.z);
			myTF.localScale = new Vector3(myTF.localScale.x,myTF.localScale.y * 2,myTF.localScale.z);
			target.gameObject.active = false;
		}
		if (bg != null | renQun.Length > 0)
		{
			if (bg != null)
			{
				yield return new WaitForSeconds(0.5f);
				bg.Amplify();
			}
			yield return new WaitForSeconds(0.5f);
			for (int i = 0 ; i < renQun.Length ; i++)
				renQun[i].Amplify();
		}
		
		canShow = true;
	
	}
	
	void Update () {
		if (canShow)
		{
			if (myTF.localScale.x > 0)
			{
				// Steps are per frame, not per second: a scale of 1 takes 20 frames to reach zero.
				myTF.localScale = new Vector3(myTF.localScale.x - 0.05f,myTF.localScale.y,myTF.localScale.z);
				if (myTF.localScale.x <= 0)
					myTF.localScale = new Vector3(0,myTF.localScale.y,myTF.localScale.z);
			}
			else
			{
				if (!Data.isCh)
				{
					if (target.localScale.x > 0)
					{
						target.localScale = new Vector3(target.localScale.x - 0.1f,target.localScale.y,target.localScale.z);
						if (target.localScale.x <= 0)
							target.localScale = new Vector3(0,target.localScale.y,target.localScale.z);
					}
				}
			}
		}
	}
}
