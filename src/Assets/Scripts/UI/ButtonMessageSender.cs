/*
 * On click, sends this label's text to the target's ButtonTap handler, if it has one.
 */
using UnityEngine;

[System.Serializable]
public class ButtonMessageSender : MonoBehaviour {
	
	////	Inspector	////
	
	public GameObject myMidget;
	public UILabel myLabel;
	
	////	Unity Overrides	////
	
	public virtual void OnClick () {
		this.myMidget.SendMessage("ButtonTap", this.myLabel.text, SendMessageOptions.DontRequireReceiver);
	}


	
}
