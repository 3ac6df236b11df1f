/*
 * Gives a 3D object or a GUITexture visual feedback when pressed. On press it fades toward
 * mouseDownColor or an overlay image and can enlarge; on release it eases back. Start records the
 * released appearance, detects which kind of object it is on, and builds a hidden child that shows
 * mouseDownImage if one is set. MouseDown and MouseUp set the direction and passTime; Update then
 * plays the transition using real time. Change gives a press that releases itself two frames
 * later, for callers that have no release event.
 */
using UnityEngine;

public class ChangeImage : MonoBehaviour {
	
	private		Texture			mouseUpImage		;
	public		Texture			mouseDownImage		;
	public		bool			superposition		;
	
	private		Color			mouseUpColor		;
	public		Color			mouseDownColor		=	new Color(0.5f, 0.5f, 0.5f, 0.5f);
	
	private		Vector3			mouseUpScale		;
	public		float			amplify				=	0.2f;
	
	public		float			transTime			=	0.1f;
	
	/// <summary>
	/// Frames left before Change releases automatically; 0 means no release is pending.
	/// </summary>
	private		int				downTime			;
	private		bool			isGUI				;
	private		bool			havePic				;
	/// <summary>
	/// Seconds left in the current transition, from transTime down to 0. mouseDown sets the
	/// direction.
	/// </summary>
	private		float			passTime;
	private		bool			mouseDown;
	private		GameObject		changePic;
	private		double			startTime;
	private		double			deltaTime;
	
	// Use this for initialization
	public void Start () {
		if (gameObject.guiTexture == null) {
			// Non-GUI objects are switched to a shader that has the _TintColor property the rest
			// of this class reads and writes.
			renderer.material.shader	=	Shader.Find("Particles/Alpha Blended");
			mouseUpImage				=	renderer.material.mainTexture;
			mouseUpColor				=	renderer.material.GetColor("_TintColor");
			isGUI						=	false;
		} else {
			mouseUpImage				=	guiTexture.texture;
			mouseUpColor				=	guiTexture.color;
			isGUI						=	true;
		}
		if (mouseDownImage != null) {
			havePic						=	true;
			
			changePic					=	new GameObject();
			changePic.name				=	gameObject.name + "_change";
			changePic.transform.parent	=	gameObject.transform;
			changePic.transform.localScale	=	new Vector3(1, 1, 1);
			// The child stays hidden until MouseDown turns it on.
			changePic.active			=	false;
			
			if (isGUI) {
				changePic.AddComponent(typeof(GUITexture));
				changePic.guiTexture.texture	=	mouseDownImage;
				// It starts fully transparent, so turning it on shows nothing until the fade
				// raises its alpha.
				changePic.guiTexture.color		=	new Color(mouseDownColor.r, mouseDownColor.g, mouseDownColor.b, 0);
				changePic.transform.localPosition	=	new Vector3(0, 0, 0.1f);
			} else {
				changePic.AddComponent(typeof(MeshRenderer));
				changePic.renderer.material		=	renderer.material;
				changePic.AddComponent(typeof(MeshFilter));
				changePic.GetComponent<MeshFilter>().mesh	=	gameObject.GetComponent<MeshFilter>().mesh;
				changePic.renderer.material.mainTexture			=	mouseDownImage;
				changePic.renderer.material.SetColor("_TintColor", new Color(mouseDownColor.r, mouseDownColor.g, mouseDownColor.b, 0));
				changePic.transform.localRotation	=	Quaternion.identity;
				changePic.transform.localPosition	=	new Vector3(0, 0, 0.1f);
			}
		}
		mouseUpScale	=	transform.localScale;
	}
	
	// Update is called once per frame
	public void Update() {
		// realtimeSinceStartup does not depend on timeScale, so the transition still runs while
		// the game is slowed or paused.
		deltaTime			=	Time.realtimeSinceStartup - startTime;
		startTime			=	Time.realtimeSinceStartup;
		
		if (downTime > 0) {
			downTime--;
			// This performs the automatic release armed by Change.
			if (downTime == 0) MouseUp();
		}
		if (passTime > 0) {
			// passTime is clamped at 0 so the last frame lands exactly on the end values.
			passTime = (float)(passTime - deltaTime);
			if (passTime < 0) {
				passTime = 0;
			}
			if (havePic) {
				if (!superposition) {
					if (isGUI) {
						// When not superposed, the base image fades out while pressed. For
						// example, with transTime 0.1 and passTime 0.04, the base is at 40% alpha
						// and the overlay at 60%.
						guiTexture.color = new Color(mouseUpColor.r, mouseUpColor.g, mouseUpColor.b, mouseUpColor.a * (!mouseDown ? transTime - passTime : passTime) / transTime);
					} else {
						renderer.material.SetColor("_TintColor", new Color(mouseUpColor.r, mouseUpColor.g, mouseUpColor.b, mouseUpColor.a * (!mouseDown ? transTime - passTime : passTime) / transTime));
					}
				}
				if (isGUI) {
					changePic.guiTexture.color			=	new Color(mouseDownColor.r, mouseDownColor.g, mouseDownColor.b, mouseDownColor.a * (!mouseDown ? passTime : transTime - passTime) / transTime);
				} else {
					changePic.renderer.material.SetColor("_TintColor", new Color(mouseDownColor.r, mouseDownColor.g, mouseDownColor.b, mouseDownColor.a * (!mouseDown ? passTime : transTime - passTime) / transTime));
				}
				// The overlay is hidden only after a release transition has fully finished.
				if (passTime == 0 && !mouseDown) changePic.active = false;
			} else {
				if (isGUI) {
					// Without an overlay, the color is blended from mouseDownColor at full press
					// to mouseUpColor at full release.
					guiTexture.color = Color.Lerp(mouseDownColor, mouseUpColor, (!mouseDown ? transTime - passTime : passTime) / transTime);
				} else {
					renderer.material.SetColor("_TintColor", Color.Lerp(mouseDownColor, mouseUpColor, (!mouseDown ? transTime - passTime : passTime) / transTime));
				}
			}
			if (amplify != 0) {
				// At full press the scale is mouseUpScale × (1 + amplify), so amplify 0.2 gives
				// 1.2 times the size.
				transform.localScale =	mouseUpScale * (1 + (!mouseDown ? passTime : transTime - passTime) * amplify / transTime);
			}
		}
	}
	
	public void MouseDown() {
		if (havePic) changePic.active = true;
		if (transTime > 0) {
			// Mirroring passTime lets a reversal start from the current point. For example,
			// pressed with 0.03 s left (base alpha 0.3), a release sets passTime to 0.07, which
			// also gives base alpha 0.3, so the image does not jump.
			passTime		=	transTime - passTime;
			mouseDown		=	true;
		} else {
			if (havePic) {
				if (isGUI) {
					changePic.guiTexture.color		=	mouseDownColor;
					// With superposition the base image stays visible under the overlay.
					guiTexture.color 				=	!superposition ? new Color(mouseUpColor.r, mouseUpColor.g, mouseUpColor.b, 0) : mouseUpColor;
				} else {
					changePic.renderer.material.SetColor("_TintColor", mouseDownColor);
					renderer.material.SetColor("_TintColor", !superposition ? new Color(mouseUpColor.r, mouseUpColor.g, mouseUpColor.b, 0) : mouseUpColor);
				}
			} else {
				if (isGUI) {
					guiTexture.color 				=	mouseDownColor;
				} else {
					renderer.material.SetColor("_TintColor", mouseDownColor);
				}
			}
			if (amplify != 0) transform.localScale 	=	mouseUpScale * (1 + amplify);
		}
	}
	public void MouseUp() {
		if (transTime > 0) {
			passTime		=	transTime - passTime;
			mouseDown		=	false;
		} else {
			if (havePic) {
				changePic.active							=	false;
				if (isGUI) {
					changePic.guiTexture.color				=	new Color(mouseDownColor.r, mouseDownColor.g, mouseDownColor.b, 0);
					guiTexture.color						=	mouseUpColor;
				} else {
					changePic.renderer.material.SetColor("_TintColor", new Color(mouseDownColor.r, mouseDownColor.g, mouseDownColor.b, 0));
					renderer.material.SetColor("_TintColor",	mouseUpColor);
				}
			} else {
				if (isGUI) {
					guiTexture.color 						=	mouseUpColor;
				} else {
					renderer.material.SetColor("_TintColor", mouseUpColor);
				}
			}
			
			if (amplify != 0) transform.localScale 			=	mouseUpScale;
		}
	}
	public void Change	() {
		// Only the first call of a burst presses; each further call resets the two-frame release
		// countdown.
		if (downTime == 0) MouseDown();
		downTime		=	2;
	}
}
