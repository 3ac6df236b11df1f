/*
 * Plays the Popup clip by hand: speed 0 stops automatic playback, and Update advances it by
 * unscaled real time, so time scale has no effect.
 */
using UnityEngine;

[System.Serializable]
public class PopupAnimationDisplayer : MonoBehaviour {
	public float realDeltaTime;
	public double lastRealTime;
	
	public virtual void Awake () {
		this.animation["Popup"].speed = 0;
		this.animation["Popup"].time = 0;
		
		this.lastRealTime = Time.realtimeSinceStartup;
	}
	
	public virtual void Update () {
		this.realDeltaTime = (float)(Time.realtimeSinceStartup - this.lastRealTime);
		this.lastRealTime = Time.realtimeSinceStartup;
		
		// Caps each step, so a 0.3 s stall advances the clip only 0.05 s.
		if (this.realDeltaTime > 0.05f) {
			this.realDeltaTime = 0.05f;
		}
		
		this.animation["Popup"].time += this.realDeltaTime;
		this.animation.Sample();
	}
}
