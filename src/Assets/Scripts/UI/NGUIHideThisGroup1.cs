/*
 * Deactivates this object and all its children when the given tweener is playing backwards, that
 * is, when its amount per delta is negative.
 */
using UnityEngine;

[System.Serializable]
public class NGUIHideThisGroup1 : MonoBehaviour {

	public virtual void Hide ( UITweener tweener ){
		if(tweener.mAmountPerDelta<0)gameObject.SetActiveRecursively ( false );
	}
	
	public virtual void Main (){}
}
