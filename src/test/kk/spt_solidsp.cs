/*
 * Every framerate seconds, shows a random frame from framemin to framemax inclusive by setting the
 * material's texture offset. It repeats for as long as the object is active.
 */
using UnityEngine;
using System;

[Serializable]
public class spt_solidsp : MonoBehaviour
	{
	public Vector2[] framepos;
	public int framemin;
	public int framemax;
	public float framerate;
	
	public int framecur;
	public float framecurtime;
	public int lastframe = 0;
	
	public virtual void Start ()
		{
		framecur = framemin;
	
		}

	public virtual void Update ()
		{
		framecurtime += Time.deltaTime;
		// The timer resets to 0 rather than subtracting framerate, so any leftover time is
		// dropped.
		if (framecurtime >= framerate) {
			framecurtime = 0;
			framecur = UnityEngine.Random.Range (framemin, framemax + 1);
		
		
			// A frame that repeats the last one moves to the next frame, wrapping to framemin.
			// When the range has two or more frames, consecutive frames therefore differ.
			if (framecur == lastframe) {
				framecur++;
				if (framecur > framemax)
					framecur = framemin;
			}
		
		
			lastframe = framecur;
		
		
			changeframe ();
		}
		}

	public virtual void changeframe ()
		{
		renderer.material.SetTextureOffset ("_MainTex", framepos [framecur]);
		}

	public virtual void Main ()
		{
		}
	}
