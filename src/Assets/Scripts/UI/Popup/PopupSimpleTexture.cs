/*
 * Picture popup. RefleshPic sets the texture, and Reflesh sizes it from packed width, height and
 * stretch fields relative to the UI root height. A tap notifies the manager once, with no payload.
 */
using UnityEngine;

[System.Serializable]
public class PopupSimpleTexture : MonoBehaviour {

	////	Inspector	////
	
	public PopupManager manager;
	public UIRoot root;
	public bool messageSent;
	public UITexture myTexture;
	
	////	Notification methods	////
	
	public virtual void TextureTap () {
		if (this.messageSent)
			return;
		this.messageSent = true;

		this.manager.NullInfoTap();
	}
	
	public virtual void RefleshPic (Texture tex) {
		this.myTexture.material.mainTexture = tex;
	}
	
	public virtual void Reflesh (string text) {
		string[] tempStrs = null;
		tempStrs = System.Text.RegularExpressions.Regex.Split(text, "<meow>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		float tempX = 0.0f;
		float tempY = 0.0f;
		bool tempStrench = false;
		if (tempStrs.Length > 0) {
			tempX = float.Parse(tempStrs[0]);
		}
		else {
			tempX = 1;
		}
		if (tempStrs.Length > 1) {
			tempY = float.Parse(tempStrs[1]);
		}
		else {
			tempY = 1;
		}
		// Stretching stays on unless the third field is exactly "false".
		if (tempStrs.Length > 2 && tempStrs[2] == "false") {
			tempStrench = false;
		}
		else {
			tempStrench = true;
		}
		
		// Height is y times the UI height. Stretched width uses height over ratio, which is the UI
		// width: x 0.5 at height 1200 and ratio 1.5 gives 400. Unstretched width is x times y
		// times height, so 0.5, 0.5 and 1200 give 300.
		this.myTexture.transform.localScale = new Vector3(this.myTexture.transform.localScale.x, tempY * this.root.manualHeight, this.myTexture.transform.localScale.z);
		if (tempStrench) {
			this.myTexture.transform.localScale = new Vector3(tempX / this.manager.screenRatio * this.root.manualHeight, this.myTexture.transform.localScale.y, this.myTexture.transform.localScale.z);
		}
		else {
			this.myTexture.transform.localScale = new Vector3(tempX * tempY * this.root.manualHeight, this.myTexture.transform.localScale.y, this.myTexture.transform.localScale.z);
		}
	}

}
