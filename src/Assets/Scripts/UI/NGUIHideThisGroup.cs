/*
 * Tween callback that deactivates this object and all its children when the tween plays reversed.
 */
using UnityEngine;

[System.Serializable]
public class NGUIHideThisGroup : MonoBehaviour {

	////	Notification methods	////
	
	public virtual void Hide (UITweener tweener) {
		if (tweener.mAmountPerDelta < 0) {
			this.gameObject.SetActiveRecursively(false);
		}
	}
	
}
