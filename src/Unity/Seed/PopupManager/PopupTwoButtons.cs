/*
 * View for a two-button popup. Reflesh unpacks the title, message and two button labels from a
 * string separated by <meow>. It then adjusts the layout from the message label's relative height.
 * ButtonTap forwards only the first tap to the PopupManager.
 */
using UnityEngine;

[System.Serializable]
public class PopupTwoButtons : MonoBehaviour {
	
	public PopupManager manager;
	public bool messageSent;
	public UILabel titleLabel;
	public UILabel textLabel;
	public UILabel but1Label;
	public UILabel but2Label;
	public Transform windowTF;
	
	// Called When player tap a button
	public virtual void ButtonTap(string text){
		// messageSent blocks every later tap; nothing in this class clears it.
		if(messageSent)return;
		messageSent = true;
		manager.ButtonTap(text);
	}
	
	// Set Text of Labels
	public virtual void Reflesh(string text){
		string[] texts = null;
		// Fields are split ignoring case, in the order title, message, button 1, button 2. Absent
		// fields leave their labels empty.
		texts = System.Text.RegularExpressions.Regex.Split( text , "<meow>" , System.Text.RegularExpressions.RegexOptions.IgnoreCase );
		if(texts.Length>0)titleLabel.text = texts[0] ; else titleLabel.text = string.Empty ;
		if(texts.Length>1)textLabel.text = texts[1] ; else textLabel.text = string.Empty ;
		if(texts.Length>2)but1Label.text = texts[2] ; else but1Label.text = string.Empty ;
		if(texts.Length>3)but2Label.text = texts[3] ; else but2Label.text = string.Empty ;
		
		// The baseline here is 6 line units. A relative height of 3 gives sizeFactor 3, so the
		// title drops 60, both buttons rise 60 and the window shrinks by 120. Heights above 6 grow
		// the window.
		float sizeFactor = textLabel.relativeSize.y;
		sizeFactor = 6f-sizeFactor;
		float newY2 = titleLabel.transform.localPosition.y - 20*sizeFactor;
		Vector3 newP2 = titleLabel.transform.localPosition;
		newP2.y = newY2;
		titleLabel.transform.localPosition = newP2;
		
		float newY3 = but1Label.transform.parent.localPosition.y + 20*sizeFactor;
		Vector3 newP3 = but1Label.transform.parent.localPosition;
		newP3.y = newY3;
		but1Label.transform.parent.localPosition = newP3;

		float newY4 = but2Label.transform.parent.localPosition.y + 20*sizeFactor;
		Vector3 newP4 = but2Label.transform.parent.localPosition;
		newP4.y = newY4;
		but2Label.transform.parent.localPosition = newP4;
		
		float newY6 = windowTF.transform.localScale.y - 40*sizeFactor ;
		Vector3 newP6 = windowTF.transform.localScale;
		newP6.y = newY6;
		windowTF.transform.localScale = newP6;
		
		// A missing title pulls the message up 30 and the buttons up 50, and trims the window
		// height by 100.
		if(string.IsNullOrEmpty(titleLabel.text)){
			float newY7 = textLabel.transform.localPosition.y + 30;
			Vector3 newP7 = textLabel.transform.localPosition;
			newP7.y = newY7;
			textLabel.transform.localPosition = newP7;
			
			float newY8 = but1Label.transform.parent.localPosition.y + 50;
			Vector3 newP8 = but1Label.transform.parent.localPosition;
			newP8.y = newY8;
			but1Label.transform.parent.localPosition = newP8;

			float newY9 = but2Label.transform.parent.localPosition.y + 50;
			Vector3 newP9 = but2Label.transform.parent.localPosition;
			newP9.y = newY9;
			but2Label.transform.parent.localPosition = newP9;
			
			float newY11 = windowTF.transform.localScale.y - 100;
			Vector3 newP11 = windowTF.transform.localScale;
			newP11.y = newY11;
			windowTF.transform.localScale = newP11;
		}
		
		
		
	}
	
	// Change Title of window
	// Call bu PopupManager
	public virtual void ChangeTitle(string text){
		titleLabel.text = text;
	}
	
	// Change Info of the content
	// Interface for Timer
	public virtual void ChangeInfo(string text){
		// Only replaces the text; the layout Reflesh computed stays as it was.
		textLabel.text = text;
	}
	
	public virtual void Main (){}
}
