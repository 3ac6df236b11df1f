/*
 * Plays a one-shot sprite animation on a child named "sp". predef must run first to find the child
 * and show framemin. Update then advances one frame every framerate seconds and, after framemax,
 * returns to framemin and deactivates the object. SetScale sizes the child from
 * Data.ammoUpgradeLevel[5].
 */
using UnityEngine;
using System;

[Serializable]
public class spt_sp : MonoBehaviour
	{
	public Vector2[] framepos;
	public int framemin;
	public int framemax;
	public float framerate;
	
	public int framecur;
	public float framecurtime;
	public GameObject mysp;
	
	public virtual void Start ()
		{
	
		}

	public virtual void Update ()
		{
		framecurtime += Time.deltaTime;
		if (framecurtime >= framerate) {
			framecurtime = 0;
			framecur = framecur + 1;
			// changeframe still runs after deactivation, so the child is left on framemin when it
			// is activated again.
			if (framecur > framemax) {
				framecur = framemin;
				gameObject.SetActiveRecursively (false);
			
			}
		
			changeframe ();
		}
		}

	public virtual void predef ()
		{

		mysp = transform.Find ("sp").gameObject;
		mysp.renderer.material.SetTextureOffset ("_MainTex", framepos [framemin]);
		}

	public virtual void changeframe ()
		{
		mysp.renderer.material.SetTextureOffset ("_MainTex", framepos [framecur]);
		}

	public virtual void SetScale ()
		{
		Vector3 scale = mysp.transform.localScale;
		// Level 0 gives a scale of 1.5 and each level adds 0.05, so level 4 gives 1.7.
		scale.x = Data.ammoUpgradeLevel [5] * 0.05f + 1.5f;
		mysp.transform.localScale = scale;
	
		scale = mysp.transform.localScale;
		scale.y = Data.ammoUpgradeLevel [5] * 0.05f + 1.5f;
		mysp.transform.localScale = scale;
	
		}

	public virtual void Main ()
		{
		}
	}
