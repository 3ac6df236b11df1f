/*
 * Animates the object's y scale over 2.5 seconds and then destroys it. The scale grows from 0 to
 * 0.4 over the first 0.4 seconds, holds at 0.4, and shrinks back to 0 between 2.1 and 2.5 seconds.
 */
using UnityEngine;
using System;

[Serializable]
public class spt_spwave : MonoBehaviour
	{
	public float fuckofftime;
	
	public virtual void Start ()
		{
		fuckofftime = 0;
		}

	public virtual void Update ()
		{
		fuckofftime += Time.deltaTime;
	
		if (fuckofftime <= 0.4f) {
			Vector3 scale = transform.localScale;
			scale.y = fuckofftime;
			transform.localScale = scale;
		} else {
			if (fuckofftime >= 2.1f) {
				Vector3 scale = transform.localScale;
				// 2.5 minus the elapsed time gives 0.4 at 2.1 seconds, which matches the hold
				// value, and 0 at 2.5 seconds.
				scale.y = 2.5f - fuckofftime;
				transform.localScale = scale;
			} else {
				Vector3 scale = transform.localScale;
				scale.y = 0.4f;
				transform.localScale = scale;
			}
		}
	
	
		if (fuckofftime >= 2.5f)
			UnityEngine.Object.Destroy (gameObject);
		}

	public virtual void Main ()
		{
		}
	}
