/*
 * Gives a GUITexture button an idle animation. Every 2 seconds it picks one of six effects at
 * random, runs it for 1 second, and then restores the saved position and scale and sets alpha to
 * 0.5. The Start coroutine handles the timing by setting isChange and type. Update plays the
 * chosen effect while isChange is true and flips dir at each limit so the motion bounces back and
 * forth.
 */
using UnityEngine;
using System.Collections;

public class BtnTX : MonoBehaviour {
	
	private		int			type;
	private		bool		isChange;
	private		bool		dir;
	/// <summary>
	/// Slot 0 holds the starting position and slot 1 the starting local scale. Start overwrites
	/// both, whatever values are set in the Inspector.
	/// </summary>
	public		Vector3[]	startPos		=	new Vector3[2];
	
	private		Transform	MyTF;
	private		GUITexture	MyGUI;
	
	// Use this for initialization
	public	IEnumerator	Start () {
		MyTF		=		gameObject.transform;
		MyGUI		=		gameObject.guiTexture;
		
		startPos[0]	=	MyTF.position;
		startPos[1]	=	MyTF.localScale;
		
		while (true) {
			yield	return	new WaitForSeconds(2);
			
			// With int arguments the upper bound is excluded, so type is 0 to 5, one value for
			// each branch in Update.
			type		=	Random.Range(0, 6);
			isChange	=	true;
			
			yield	return	new WaitForSeconds(1);
			
			isChange	=	false;
			
			// Resetting after every run stops drift from building up between effects.
			MyTF.position = startPos[0];
			MyTF.localScale = startPos[1];
			// Alpha is set to 0.5 after every effect, whatever the texture's starting alpha was.
			MyGUI.color = new Color(MyGUI.color.r, MyGUI.color.g, MyGUI.color.b, 0.5f);
		}
	}
	
	// Update is called once per frame
	public void Update () {
		if (isChange) {
			if		(type == 0) {
				if (dir) {
					// Type 0 moves the button 0.3 units per second and reverses past ±0.01 of the
					// start, so one crossing of the 0.02 span takes about 0.07 seconds.
					MyTF.position	=	new Vector3(MyTF.position.x + Time.deltaTime * 0.3f, MyTF.position.y, MyTF.position.z);
				} else {
					MyTF.position	=	new Vector3(MyTF.position.x - Time.deltaTime * 0.3f, MyTF.position.y, MyTF.position.z);
				}
				
				// dir is never reset, so the first direction of an effect depends on where the
				// last effect left it.
				if (MyTF.position.x > startPos[0].x + 0.01f) dir	=	false;
				if (MyTF.position.x < startPos[0].x - 0.01f) dir	=	true;
			}
			else if	(type == 1) {
				if (dir) {
					MyTF.position 	= 	new Vector3(MyTF.position.x, MyTF.position.y + Time.deltaTime * 0.3f, MyTF.position.z);
				} else {
					MyTF.position 	= 	new Vector3(MyTF.position.x, MyTF.position.y - Time.deltaTime * 0.3f, MyTF.position.z);
				}
				
				if (MyTF.position.y > startPos[0].y + 0.01f) dir	=	false;
				if (MyTF.position.y < startPos[0].y - 0.01f) dir	=	true;
			}
			else if	(type == 2) {
				if (dir) {
					// Scale changes by 4.2 times the start scale per second, so going from full
					// size to 0 takes about 0.24 seconds, or roughly two full shrink-and-grow
					// cycles in the 1 second window.
					MyTF.localScale	=	new Vector3(MyTF.localScale.x + startPos[1].x * Time.deltaTime * 4.2f, MyTF.localScale.y, MyTF.localScale.z);
				} else {
					MyTF.localScale	=	new Vector3(MyTF.localScale.x - startPos[1].x * Time.deltaTime * 4.2f, MyTF.localScale.y, MyTF.localScale.z);
				}
				
				if (MyTF.localScale.x > startPos[1].x) dir	=	false;
				// dir flips only after the value has crossed the limit, so the scale can pass 0 by
				// up to one frame's step.
				if (MyTF.localScale.x < 0) 				dir	=	true;
			}
			else if	(type == 3) {
				if (dir) {
					MyTF.localScale	=	new Vector3(MyTF.localScale.x, MyTF.localScale.y + startPos[1].y * Time.deltaTime * 4.2f, MyTF.localScale.z);
				} else {
					MyTF.localScale	=	new Vector3(MyTF.localScale.x, MyTF.localScale.y - startPos[1].y * Time.deltaTime * 4.2f, MyTF.localScale.z);
				}
				
				if (MyTF.localScale.y > startPos[1].y) 	dir	=	false;
				if (MyTF.localScale.y < 0) 				dir	=	true;
			}
			else if	(type == 4) {
				if (dir) {
					// Type 4 fades alpha at 2.1 per second between 0 and 0.5, about 0.24 seconds
					// each way.
					MyGUI.color	=	new Color(MyGUI.color.r, MyGUI.color.g, MyGUI.color.b, MyGUI.color.a + Time.deltaTime * 2.1f);
				} else {
					MyGUI.color	=	new Color(MyGUI.color.r, MyGUI.color.g, MyGUI.color.b, MyGUI.color.a - Time.deltaTime * 2.1f);
				}
				
				if (MyGUI.color.a > 0.5f) 	dir	=	false;
				if (MyGUI.color.a < 0) 		dir	=	true;
			}
			else if	(type == 5) {
				if (dir) {
					MyTF.localScale	=	new Vector3(MyTF.localScale.x + startPos[1].x * Time.deltaTime * 4.2f, MyTF.localScale.y + startPos[1].y * Time.deltaTime * 4.2f, MyTF.localScale.z);
				} else {
					MyTF.localScale	=	new Vector3(MyTF.localScale.x - startPos[1].x * Time.deltaTime * 4.2f, MyTF.localScale.y - startPos[1].y * Time.deltaTime * 4.2f, MyTF.localScale.z);
				}
				
				// Both axes change in proportion, so checking only x limits the pair.
				if (MyTF.localScale.x > startPos[1].x) 	dir	=	false;
				if (MyTF.localScale.x < 0) 				dir	=	true;
			}
		}
	}
}
