/*
 * Declares the abstract popup calls every subclass must implement: four that take a text string,
 * and Main.
 */
using UnityEngine;

[System.Serializable]
public abstract class PopupInterface : MonoBehaviour {
	
	////	Notification methods	////
	
	public abstract void ButtonTap (string text);
	
	public abstract void Reflesh (string text);
	
	public abstract void ChangeTitle (string text);
	
	public abstract void ChangeInfo (string text);
	
	public abstract void Main ();
	
}
