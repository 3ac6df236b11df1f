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
			float a = fuckofftime;
			Vector3 aa = transform.localScale;
			float aaa;
			aa.y = aaa = a;
			Vector3 aaaa;
			transform.localScale = aaaa = aa;
		} else {
			if (fuckofftime >= 2.1f) {
				float b = 2.5f - fuckofftime;
				Vector3 bb = transform.localScale;
				float bbb;
				bb.y = bbb = b;
				Vector3 bbbb;
				transform.localScale = bbbb = bb;
			} else {
				float c = 0.4f;
				Vector3 cc = transform.localScale;
				float ccc;
				cc.y = ccc = c;
				Vector3 cccc;
				transform.localScale = cccc = cc;
			}
		}
	
	
		if (fuckofftime >= 2.5f)
			UnityEngine.Object.Destroy (gameObject);
		}

	public virtual void Main ()
		{
		}
	}
