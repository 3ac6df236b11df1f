/*
 * Input popup with one line of text. Reflesh fills title, default text, two button labels, max
 * length and confirm side from the packed string, with fallbacks for missing fields. A tap reaches
 * the manager once. The confirm button sends the text label, or the default text when the label is
 * empty, and the other button sends an empty string.
 */
using UnityEngine;

[System.Serializable]
public class PopupOneLine : MonoBehaviour {
	
	////	Inspector	////
	
	public PopupManager manager;
	public bool messageSent;
	public UILabel titleLabel;
	public UILabel textLabel;
	public UILabel but1Label;
	public UILabel but2Label;
	public UIInput myInput;
	
	public string defaultText;
	public bool confirmOnRight;
	
	public PopupOneLine () {
		this.confirmOnRight = true;
	}
	
	////	Notification methods	////
	
	public virtual void ButtonTap (string text) {
		if (this.messageSent) return;
		this.messageSent = true;
		
		// Buttons are matched by label text: with confirmOnRight the label equal to but2 confirms,
		// otherwise the one equal to but1.
		if ((this.confirmOnRight && text == this.but2Label.text)
			|| (!this.confirmOnRight && text == this.but1Label.text)) {
			if (!string.IsNullOrEmpty(this.textLabel.text)) {
				this.manager.ButtonTap(this.textLabel.text);
			}
			else {
				this.manager.ButtonTap(this.defaultText);
			}
		}
		else {
			this.manager.ButtonTap(string.Empty);
		}
	}
	
	public virtual void Reflesh (string text) {
		string[] tempStrs = null;
		tempStrs = System.Text.RegularExpressions.Regex.Split(text, "<meow>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		if (tempStrs.Length > 0) {
			this.titleLabel.text = tempStrs[0];
		}
		else {
			this.titleLabel.text = string.Empty;
		}
		if (tempStrs.Length > 1) {
			this.textLabel.text = tempStrs[1];
			this.defaultText = tempStrs[1];
		}
		else {
			this.textLabel.text = string.Empty;
			this.defaultText = "Default";
		}
		if (tempStrs.Length > 2) {
			this.but1Label.text = tempStrs[2];
		}
		else {
			this.but1Label.text = string.Empty;
		}
		if (tempStrs.Length > 3) {
			this.but2Label.text = tempStrs[3];
		}
		else {
			this.but2Label.text = string.Empty;
		}
		if (tempStrs.Length > 4) {
			// A length that doesn't parse, such as "abc", falls back to 99 characters.
			try {
				this.myInput.maxChars = int.Parse(tempStrs[4]);
			}
			catch (System.Exception) {
				this.myInput.maxChars = 99;
			}
		}
		else {
			this.myInput.maxChars = 99;
		}
		if (tempStrs.Length > 5) {
			// Only exact lowercase "true" keeps confirm on the right; any other sixth field moves
			// it left.
			if (tempStrs[5] == "true") {
				this.confirmOnRight = true;
			}
			else {
				this.confirmOnRight = false;
			}
		}
		else {
			this.confirmOnRight = true;
		}
	}
	
	public virtual void ChangeTitle (string text) {
		this.titleLabel.text = text;
	}
	
	public virtual void ChangeInfo (string text) {
		this.textLabel.text = text;
	}
	
}
