/*
 * Queues popup requests and shows them one at a time as clones of prefab templates. Static Call
 * methods pack their arguments into one string joined by the delimiter and hand it to AddWidget.
 * AddWidget appends to four parallel lists (type, info, callback object, callback method), where
 * index 0 is the popup on screen. DealNextWidget clones the head entry's template and sends it
 * Reflesh with that string. A popup reports a tap through ButtonTap or NullInfoTap, which call the
 * head's callback and then PopWidget to drop it and show the next.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PopupManager : MonoBehaviour {

	////	Static Properties	////
	
	[System.NonSerialized]
	public static PopupManager singleTon;
	[System.NonSerialized]
	public static int widgetCount;
	/// <summary>
	/// Callback captured by the next AddWidget; it is not cleared, so later popups reuse it until
	/// SetCallBack changes it.
	/// </summary>
	[System.NonSerialized]
	public static GameObject curCallBackObj;
	[System.NonSerialized]
	public static string curCallBackFuction;
	
	////	Inspector	////
	
	public GameObject popupRoot;
	public UIRoot myRoot;
	public Camera myCamera;
	
	/// <summary>
	/// Starts at 0, so the first Update on a screen with nonzero height applies the layout.
	/// </summary>
	public float lastScreenRatio;
	public Transform prefabRoot;
	/// <summary>
	/// Position of prefabRoot as fractions of the UI size; zero leaves the position untouched in
	/// Update.
	/// </summary>
	public Vector2 offset;
	
	/// <summary>
	/// Holds the user's prefabRoot scale while a LongText popup forces scale 1; PopWidget restores
	/// it.
	/// </summary>
	public Vector3 tempSize;
	public GameObject backGround;
	public GameObject curDisPlayObj;
	/// <summary>
	/// Parallel queues: entry i of each list belongs to the same popup, with the head first.
	/// </summary>
	public List<WidgetType> displayingTypeList;
	public List<string> displayingInfoList;
	public List<GameObject> callBackObjList;
	public List<string> callBackFuncList;
	/// <summary>
	/// Textures for SimpleTexture entries only, kept in request order; the head texture is removed
	/// when its SimpleTexture entry is popped.
	/// </summary>
	public List<Texture> textureList;
	
	/// <summary>
	/// Templates cloned by CreatWidget; each clone takes its template's parent, scale and position.
	/// </summary>
	public GameObject prefabOneButton;
	public GameObject prefabTwoButtons;
	public GameObject prefabThreeButtons;
	public GameObject prefabSliderBar;
	public GameObject prefabAssHole;
	public GameObject prefabLongText;
	public GameObject prefabOneLineInput;
	public GameObject prefabSimpleTexture;
	
	public PopupManager () {
		this.tempSize = new Vector3(1, 1, 1);
		
		this.displayingTypeList = new List<WidgetType>();
		this.displayingInfoList = new List<string>();
		this.callBackObjList = new List<GameObject>();
		this.callBackFuncList = new List<string>();
		this.textureList = new List<Texture>();
	}
	
	/// <summary>
	/// Registers the instance that most static methods require; until it is set they return early
	/// or return false.
	/// </summary>
	public virtual void Awake () {
		// Keeps the popup hierarchy across scene loads, so queued popups and the singleton survive
		// them.
		DontDestroyOnLoad(this.popupRoot);
		singleTon = this;
	}
	
	public float screenX;
	public float screenY;
	public float screenRatio;
	
	public virtual void Update () {
		this.screenX = Screen.width;
		this.screenY = Screen.height;
		// Height over width: 1.5 on a 640x960 portrait screen, 0.5625 on 1920x1080.
		this.screenRatio = this.screenY / this.screenX;
		
		if (this.screenRatio != this.lastScreenRatio) {
			this.lastScreenRatio = this.screenRatio;
			
			// Portrait screens grow the UI height with the ratio, so 1.5 gives 1200; landscape
			// stays at 800.
			if (this.screenRatio > 1) {
				this.myRoot.manualHeight = (int)(800 * this.screenRatio);
			}
			else {
				this.myRoot.manualHeight = 800;
			}
			
			// Y scales by the UI height and X by height over ratio, which is the UI width. Offset
			// (0.1, -0.2) at height 1200 and ratio 1.5 gives x 80 and y -240.
			if (this.offset != Vector2.zero) {
				this.prefabRoot.localPosition = new Vector3(this.prefabRoot.localPosition.x, this.myRoot.manualHeight * this.offset.y, this.prefabRoot.localPosition.z);
				this.prefabRoot.localPosition = new Vector3(this.myRoot.manualHeight * this.offset.x / this.screenRatio, this.prefabRoot.localPosition.y, this.prefabRoot.localPosition.z);
			}
		}
	}
	
	////	API methods	////
	
	public static void Inti () {
		// Loads the PopupPreLoad scene additively only when no manager is registered yet.
		if (PopupManager.singleTon) {
			return;	
		}
		Application.LoadLevelAdditive("PopupPreLoad");
	}
	
	public static void SetCallBack (GameObject obj, string func) {
		PopupManager.curCallBackObj = obj;
		PopupManager.curCallBackFuction = func;
	}
	
	/// <summary>
	/// True while the background is active; AddWidget switches it on for the first queued popup.
	/// </summary>
	public static bool IsDisplaying () {
		if (PopupManager.singleTon) {
			return PopupManager.singleTon.backGround.activeSelf;
		}
		return false;
	}
	
	/// <summary>
	/// Stores the offset and applies it at once with the formula Update uses, based on the
	/// screenRatio from the last Update.
	/// </summary>
	public static void SetOffset (Vector2 off) {
		if (!PopupManager.singleTon) {
			return;	
		}
		PopupManager.singleTon.offset = off;
		
		PopupManager.singleTon.prefabRoot.localPosition = new Vector3(PopupManager.singleTon.prefabRoot.localPosition.x, PopupManager.singleTon.myRoot.manualHeight * PopupManager.singleTon.offset.y, PopupManager.singleTon.prefabRoot.localPosition.z);
		
		PopupManager.singleTon.prefabRoot.localPosition = new Vector3(PopupManager.singleTon.myRoot.manualHeight * PopupManager.singleTon.offset.x / PopupManager.singleTon.screenRatio, PopupManager.singleTon.prefabRoot.localPosition.y, PopupManager.singleTon.prefabRoot.localPosition.z);
	}
	
	/// <summary>
	/// Scales the whole popup root; a LongText popup overrides this scale while it is shown.
	/// </summary>
	public static void SetSize (float size) {
		if (!PopupManager.singleTon) {
			return;	
		}
		PopupManager.singleTon.prefabRoot.localScale = new Vector3(size, size, 1);
	}
	
	public static void SetSize (Vector2 size) {
		if (!PopupManager.singleTon) {
			return;	
		}
		PopupManager.singleTon.prefabRoot.localScale = new Vector3(size.x, size.y, 1);
	}
	
	public static void CallPopupOneButton (string title, string text, string but1) {
		if (!PopupManager.singleTon) {
			return;	
		}
		// Packs title, text and button label as three delimited fields; a delimiter inside any
		// argument would shift every later field.
		PopupManager.singleTon.AddWidget(WidgetType.OneButton, title + "<meow>"
										+text + "<meow>"
										+but1);
	}
	
	public static void CallPopupTwoButtons (string title, string text, string but1, string but2) {
		if (!PopupManager.singleTon) {
			return;	
		}
		PopupManager.singleTon.AddWidget(WidgetType.TwoButtons, title + "<meow>"
										+text + "<meow>"
										+but1 + "<meow>"
										+but2);
	}
	
	public static void CallPopupThreeButtons (string title, string text, string but1, string but2, string but3) {
		if (!PopupManager.singleTon) {
			return;	
		}
		PopupManager.singleTon.AddWidget(WidgetType.ThreeButtons, title + "<meow>"
										+text + "<meow>"
										+but1 + "<meow>"
										+but2 + "<meow>"
										+but3);
	}
	
	/// <summary>
	/// Returns false when nothing is shown. Empty arguments leave that part unchanged, and popups
	/// without a ChangeTitle or ChangeInfo handler ignore the message.
	/// </summary>
	public static bool ChangePopupContent (string title, string text) {
		if (!PopupManager.singleTon || !PopupManager.singleTon.curDisPlayObj) {
			return false;
		}
		if (!string.IsNullOrEmpty(title)) {
			PopupManager.singleTon.curDisPlayObj.SendMessage("ChangeTitle", title, SendMessageOptions.DontRequireReceiver);
		}
		if (!string.IsNullOrEmpty(text)) {
			PopupManager.singleTon.curDisPlayObj.SendMessage("ChangeInfo", text, SendMessageOptions.DontRequireReceiver);
		}
		return true;
	}
	
	public static void CallAutoSliderBar (string title, float lifeTime) {
		if (!PopupManager.singleTon) {
			return;	
		}
	}
	
	public static void CallManualSliderBar (string title) {
		if (!PopupManager.singleTon) {
			return;	
		}
	}
	
	public static void CallLongText (string text, string but1) {
		if (!PopupManager.singleTon) {
			return;	
		}
		// Body text first, then the button label, in the field order PopupLongText reads.
		PopupManager.singleTon.AddWidget(WidgetType.LongText, text + "<meow>" + but1);
	}
	
	public static void CallAsshole (string title) {
		if (!PopupManager.singleTon) {
			return;	
		}
		// Title only, with no delimiter; the spinner shows the first field, which here is the
		// whole string.
		PopupManager.singleTon.AddWidget(WidgetType.AssHole, title);
	}
	
	/// <summary>
	/// Pops the head only when it is a spinner, so other popup types are never dismissed here. Its
	/// callback is not invoked, and the return value tells whether an entry was removed.
	/// </summary>
	public static bool CancelAsshole () {
		if (!PopupManager.singleTon) {
			return false;
		}
		if (PopupManager.singleTon.displayingTypeList.Count == 0) {
			return false;
		}
		if (PopupManager.singleTon.displayingTypeList[0] != WidgetType.AssHole) {
			return false;
		}
		
		PopupManager.singleTon.PopWidget();
		
		return true;
	}
	
	public static void CallOneLineInput (string title, string defaultText, string but1, string but2, int maxLength, bool isRightConfirm) {
		if (!PopupManager.singleTon) {
			return;	
		}
		string tempInfo = null;
		// Six fields: title, default text, two button labels, max length and confirm side. For
		// example, ("Name", "", "Cancel", "OK", 12, true) leaves an empty second field and ends
		// with 12 and true.
		tempInfo = title + "<meow>"
					+defaultText + "<meow>"
					+but1 + "<meow>"
					+but2 + "<meow>"
					+maxLength + "<meow>";
		if (isRightConfirm) {
			tempInfo = tempInfo + "true";
		}
		else {
			tempInfo = tempInfo + "false";
		}
		PopupManager.singleTon.AddWidget(WidgetType.OneLineInput, tempInfo);
	}
	
	public static void CallSimpleTexture (Texture newTexture, Vector2 size, bool autoStrench) {
		if (!PopupManager.singleTon) {
			return;	
		}
		
		string tempInfo = null;
		// Width and height are turned into text with the current culture's number format, and
		// PopupSimpleTexture parses them back the same way.
		tempInfo = string.Empty + size.x + "<meow>"
					+size.y + "<meow>";
		if (autoStrench) {
			tempInfo = tempInfo + "true";
		}
		else {
			tempInfo = tempInfo + "false";
		}
		// The texture goes into its own queue and is matched to SimpleTexture entries by order.
		PopupManager.singleTon.textureList.Add(newTexture);
		PopupManager.singleTon.AddWidget(WidgetType.SimpleTexture, tempInfo);
	}
	
	////	Inner methods	////
	
	public virtual void AddWidget (WidgetType type, string info) {
		// All four lists grow together, so index i stays aligned for one popup.
		this.displayingTypeList.Add(type);
		this.displayingInfoList.Add(info);
		this.callBackObjList.Add(PopupManager.curCallBackObj);
		this.callBackFuncList.Add(PopupManager.curCallBackFuction);
	
		// Only the first entry switches on the camera and background and shows a popup; later
		// entries wait until PopWidget reaches them.
		if (this.displayingTypeList.Count == 1) {
			this.myCamera.gameObject.active = true;
			this.backGround.active = true;
			this.backGround.SendMessage("Play", true, SendMessageOptions.DontRequireReceiver);
			this.DealNextWidget();
		}
	}
	
	public virtual void DealNextWidget () {
		// Nothing is shown unless all four lists hold an entry.
		if (this.displayingTypeList.Count > 0 && this.displayingInfoList.Count > 0 && this.callBackObjList.Count > 0 && this.callBackFuncList.Count > 0) {
			if (this.displayingTypeList[0] == WidgetType.OneButton) {
				this.curDisPlayObj = this.CreatWidget(this.prefabOneButton);
			}
			else if (this.displayingTypeList[0] == WidgetType.TwoButtons) {
				this.curDisPlayObj = this.CreatWidget(this.prefabTwoButtons);
			}
			else if (this.displayingTypeList[0] == WidgetType.ThreeButtons) {
				this.curDisPlayObj = this.CreatWidget(this.prefabThreeButtons);
			}
			else if (this.displayingTypeList[0] == WidgetType.AssHole) {
				this.curDisPlayObj = this.CreatWidget(this.prefabAssHole);
			}
			else if (this.displayingTypeList[0] == WidgetType.LongText) {
				// LongText always shows at scale 1; the user scale is saved here and restored when
				// the entry is popped.
				this.tempSize = this.prefabRoot.localScale;
				this.prefabRoot.localScale = new Vector3(1, 1, 1);
				this.curDisPlayObj = this.CreatWidget(this.prefabLongText);
			}
			else if (this.displayingTypeList[0] == WidgetType.OneLineInput) {
				this.curDisPlayObj = this.CreatWidget(this.prefabOneLineInput);
			}
			else if (this.displayingTypeList[0] == WidgetType.SimpleTexture) {
				this.curDisPlayObj = this.CreatWidget(this.prefabSimpleTexture);
				// The head texture belongs to this entry as long as textures and SimpleTexture
				// entries are added and removed in pairs.
				if (this.textureList.Count > 0) {
					this.curDisPlayObj.SendMessage("RefleshPic", this.textureList[0], SendMessageOptions.DontRequireReceiver);
				}
			}
			
			// Every popup gets its packed string and splits it into its own fields.
			this.curDisPlayObj.SendMessage("Reflesh", this.displayingInfoList[0], SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Destroys the shown popup and removes index 0 from each list. It then shows the next entry,
	/// or plays the background out when the queue is empty.
	/// </summary>
	public virtual void PopWidget () {
		if (this.curDisPlayObj) {
			Object.Destroy(this.curDisPlayObj);
		}
		if (singleTon.displayingTypeList.Count > 0) {
			// Undoes LongText's scale override, or drops the texture this SimpleTexture entry
			// used.
			if (this.displayingTypeList[0] == WidgetType.LongText) {
				this.prefabRoot.localScale = this.tempSize;
			}
			else if (this.displayingTypeList[0] == WidgetType.SimpleTexture && this.textureList.Count > 0) {
				this.textureList.RemoveAt(0);
			}
			singleTon.displayingTypeList.RemoveAt(0);
		}
		if (singleTon.displayingInfoList.Count > 0) {
			singleTon.displayingInfoList.RemoveAt(0);
		}
		if (singleTon.callBackObjList.Count > 0) {
			singleTon.callBackObjList.RemoveAt(0);	
		}
		if (singleTon.callBackFuncList.Count > 0) {
			singleTon.callBackFuncList.RemoveAt(0);	
		}
		
		// Play false runs the background's tween in reverse; the camera and background objects are
		// not deactivated here.
		if (singleTon.displayingTypeList.Count == 0) {
			singleTon.backGround.SendMessage("Play", false, SendMessageOptions.DontRequireReceiver);
		}
		else {
			this.DealNextWidget();
		}
	}
	
	/// <summary>
	/// Sends the tapped string to the head's callback when a live object and a non-empty method
	/// name were captured, then pops the entry. The popup is dismissed even without a callback.
	/// </summary>
	public virtual void ButtonTap (string str) {
		if (singleTon.callBackObjList.Count > 0 && singleTon.callBackFuncList.Count > 0 && singleTon.callBackObjList[0] && !string.IsNullOrEmpty(singleTon.callBackFuncList[0])) {
			singleTon.callBackObjList[0].SendMessage(singleTon.callBackFuncList[0], str, SendMessageOptions.DontRequireReceiver);
		}
		this.PopWidget();
	}
	
	/// <summary>
	/// Same as ButtonTap, but the callback method is called with no argument.
	/// </summary>
	public virtual void NullInfoTap () {
		if (singleTon.callBackObjList.Count > 0 && singleTon.callBackFuncList.Count > 0 && singleTon.callBackObjList[0] && !string.IsNullOrEmpty(singleTon.callBackFuncList[0])) {
			singleTon.callBackObjList[0].SendMessage(singleTon.callBackFuncList[0], SendMessageOptions.DontRequireReceiver);
		}
		this.PopWidget();
	}
	
	/// <summary>
	/// Clones a template under the template's own parent with its local scale and position, then
	/// activates the clone and all its children.
	/// </summary>
	public virtual GameObject CreatWidget (GameObject widget) {
		GameObject tempWidget = null;
		tempWidget = Object.Instantiate(widget) as GameObject;
		tempWidget.transform.parent = widget.transform.parent;
		tempWidget.transform.localScale = widget.transform.localScale;
		tempWidget.transform.localPosition = widget.transform.localPosition;
		tempWidget.SetActiveRecursively(true);
		return tempWidget;
	}
	
}
