/*
 * Spinner popup that turns a transform by real elapsed time and shows a caption. Update adds
 * rotateSpeed degrees per second to an angle, wraps it past 360 and snaps the shown angle down to
 * a multiple of disPlayPart, so the spin can move in fixed steps.
 */
using UnityEngine;

[System.Serializable]
public class PopupAssHole : MonoBehaviour {
	
	////	Inspector	////
	
	public PopupManager manager;
	public bool messageSent;
	public UILabel textLabel;
	public Transform assHole;
	
	public float realDeltaTime;
	public double lastRealTime;
	public float realRotateAngel;
	public float rotateSpeed;
	public float displayRotateAngel;
	public float disPlayPart;
	public bool clockWish;
	
	public PopupAssHole () {
		this.rotateSpeed = 360;
		this.disPlayPart = 1;
		this.clockWish = true;
	}
	
	public virtual void Awake () {
		this.lastRealTime = Time.realtimeSinceStartup;
	}
	
	public virtual void Update () {
		this.realDeltaTime = (float)(Time.realtimeSinceStartup - this.lastRealTime);
		this.lastRealTime = Time.realtimeSinceStartup;
		
		this.realRotateAngel += this.realDeltaTime * this.rotateSpeed;
		if (this.realRotateAngel > 360) {
			this.realRotateAngel -= 360;
		}
		// Example: angle 47.3 with disPlayPart 30 floors to 1 * 30 = 30; with the default 1 it
		// shows 47.
		this.displayRotateAngel = Mathf.Floor(this.realRotateAngel / this.disPlayPart) * this.disPlayPart;
		// clockWish sets a negative Z angle, otherwise a positive one; X and Y are kept.
		if (this.clockWish) {
			this.assHole.localEulerAngles = new Vector3(this.assHole.localEulerAngles.x, this.assHole.localEulerAngles.y, -this.displayRotateAngel);
		}
		else {
			this.assHole.localEulerAngles = new Vector3(this.assHole.localEulerAngles.x, this.assHole.localEulerAngles.y, this.displayRotateAngel);
		}
	}
	
	////	Notification methods	////
	
	public virtual void Reflesh (string text) {
		string[] tempStrs = null;
		// Split returns at least one element for any string, so only the first field, the caption,
		// is used.
		tempStrs = System.Text.RegularExpressions.Regex.Split(text, "<meow>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		if (tempStrs.Length > 0) {
			this.textLabel.text = tempStrs[0];
		}
	}
	
	public virtual void ChangeInfo (string text) {
		this.textLabel.text = text;
	}

	
}
