/*
 * Tween callback that switches off a camera's object, but only when the tween plays in reverse.
 */
using UnityEngine;

[System.Serializable]
public class HideCamera : MonoBehaviour {
	
	////	Inspector	////
	
	public Camera cameraNeedHide;
	
	////	Notification methods	////
	
	public virtual void Hide (UITweener tweener) {
		if (tweener.mAmountPerDelta < 0) {
			this.cameraNeedHide.gameObject.active = false;
		}
	}

	
}
