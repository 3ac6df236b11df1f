/*
 * Long-text popup with one button. Reflesh puts the second delimited field on the button and the
 * first on the body, and a tap is forwarded once to the manager.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PopupLongText : MonoBehaviour {

	////	Inspector	////
	
	public PopupManager manager;
	public bool messageSent;
	public UILabel textLabel;
	public UILabel but1Label;
	
	////	Notification methods	////
	
	public virtual void ButtonTap (string text) {
		// messageSent lets only the first tap reach the manager, so a double tap cannot pop two
		// queue entries.
		if (this.messageSent) return;
		this.messageSent = true;
		
		this.manager.ButtonTap(text);
	}
	
	public virtual IEnumerator Reflesh (string text) {
		string[] tempStrs = null;
		tempStrs = System.Text.RegularExpressions.Regex.Split(text, "<meow>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		if (tempStrs.Length > 1) {
			this.but1Label.text = tempStrs[1];
		}
		else {
			this.but1Label.text = string.Empty;
		}
		
		yield return null;
		
		// Hides the body by zeroing its alpha while the new text is set, then restores the saved
		// color ten frames later.
		Color tempColor = new Color();
		tempColor = this.textLabel.color;
		this.textLabel.color = new Color(0, 0, 0, 0);
		
		if (tempStrs.Length > 0) {
			this.textLabel.text = tempStrs[0];
		}
		else {
			this.textLabel.text = string.Empty;
		}
		
		for (var i = 0 ; i < 10 ; ++ i) {
			yield return null;
		}
		
		this.textLabel.color = tempColor;
	}
	
	public virtual void ChangeInfo (string text) {
		this.textLabel.text = text;
	}
	
}
