/*
 * Scales the background to cover screens that are not 16:9. If targets are set, it then runs a
 * timed intro that calls Amplify on Zoom components in a fixed order, with sounds when sound is
 * enabled. The coroutine indexes target up to 11 and sounds up to 1, so both arrays must be at
 * least that long.
 */
using UnityEngine;
using System.Collections;

public class BackGround : MonoBehaviour {
	
	public	Transform[]		target;
	public	GameObject[]	sounds;
	
	// Use this for initialization
	public IEnumerator Start () {
		// This is 16:9 divided by the screen aspect. On 4:3 it is 1.78 / 1.33 ≈ 1.33, which is
		// stretched into x. On a 2:1 screen it is about 0.89, so y becomes 1 / 0.89 ≈ 1.125. The
		// computed value replaces the current axis scale; it does not multiply it.
		float	bgWidth					=	16 * Screen.height / (9f * Screen.width);
		if (bgWidth >= 1) {
			transform.localScale	=	new Vector3(bgWidth, transform.localScale.y, transform.localScale.z);
		} else {
			transform.localScale	=	new Vector3(transform.localScale.x, 1 / bgWidth, transform.localScale.z);
		}
		
		if (target.Length > 0) {
			yield	return	new WaitForSeconds(0.5f);
			
			target[1].GetComponent<Zoom>().Amplify();
			if (Data.soundEnable) sounds[0].audio.Play();
			
			yield	return	new WaitForSeconds(0.5f);
			
			target[2].GetComponent<Zoom>().Amplify();
			if (Data.soundEnable) sounds[0].audio.Play();
			
			yield	return	new WaitForSeconds(0.5f);
			
			// Targets 9 down to 4 are triggered in reverse order, 0.1 seconds apart.
			target[9].GetComponent<Zoom>().Amplify();
			yield	return	new WaitForSeconds(0.1f);
			target[8].GetComponent<Zoom>().Amplify();
			yield	return	new WaitForSeconds(0.1f);
			target[7].GetComponent<Zoom>().Amplify();
			yield	return	new WaitForSeconds(0.1f);
			target[6].GetComponent<Zoom>().Amplify();
			yield	return	new WaitForSeconds(0.1f);
			target[5].GetComponent<Zoom>().Amplify();
			yield	return	new WaitForSeconds(0.1f);
			target[4].GetComponent<Zoom>().Amplify();
			
			yield	return	new WaitForSeconds(0.5f);
			
			// Target 11 is zoomed only while its x scale still equals its Zoom start width.
			if (target[11].transform.localScale.x == target[11].GetComponent<Zoom>().startRect.width) {
				target[11].GetComponent<Zoom>().Amplify();
				if (Data.soundEnable) {
					// The 0.15 second delay before the second sound is waited only when sound is
					// on.
					yield	return	new WaitForSeconds(0.15f);
					sounds[1].audio.Play();
				}
			}
		}
	}
}
