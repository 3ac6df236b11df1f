// The "PopupPreLoad" scene that PopupManager.Inti() loads additively: the manager on the popups'
// root, its camera, the background whose tween hides camera and background when played back, and
// each popup as an inactive template under prefabRoot (CreatWidget copies and activates it).
using UnityEngine;

public static partial class Scenes
{
	static void RegisterPopups()
	{
		Engine.RegisterScene("PopupPreLoad", BuildPopups);
	}

	static void BuildPopups()
	{
		GameObject root = Obj("PopupRoot", null);
		PopupManager m = root.AddComponent<PopupManager>();
		m.popupRoot = root;
		m.myRoot = root.AddComponent<UIRoot>();
		m.myCamera = Obj("PopupCamera", root.transform).AddComponent<Camera>();
		m.myCamera.gameObject.active = false;

		GameObject bg = m.backGround = Obj("PopupBackGround", root.transform);
		UITweener tween = bg.AddComponent<UITweener>();
		tween.eventReceiver = bg;
		tween.callWhenFinished = "Hide";
		bg.AddComponent<HideCamera>().cameraNeedHide = m.myCamera;
		bg.AddComponent<NGUIHideThisGroup>();
		bg.active = false;
		m.prefabRoot = Obj("PopupWidgets", root.transform).transform;

		GameObject g = m.prefabOneButton = Popup(m, "OneButton");
		PopupOneButton one = g.AddComponent<PopupOneButton>();
		one.manager = m;
		one.windowTF = Window(g);
		one.titleLabel = Label("Title", g.transform, 170, 360);
		one.textLabel = Label("Text", g.transform, 0, 360);
		one.but1Label = Button("PopupBut1", g, 0);

		g = m.prefabTwoButtons = Popup(m, "TwoButtons");
		PopupTwoButtons two = g.AddComponent<PopupTwoButtons>();
		two.manager = m;
		two.windowTF = Window(g);
		two.titleLabel = Label("Title", g.transform, 170, 360);
		two.textLabel = Label("Text", g.transform, 0, 360);
		two.but1Label = Button("PopupBut1", g, -100);
		two.but2Label = Button("PopupBut2", g, 100);

		g = m.prefabThreeButtons = Popup(m, "ThreeButtons");
		PopupThreeButtons three = g.AddComponent<PopupThreeButtons>();
		three.manager = m;
		three.windowTF = Window(g);
		three.titleLabel = Label("Title", g.transform, 170, 360);
		three.textLabel = Label("Text", g.transform, 0, 360);
		three.but1Label = Button("PopupBut1", g, -140);
		three.but2Label = Button("PopupBut2", g, 0);
		three.but3Label = Button("PopupBut3", g, 140);

		g = m.prefabAssHole = Popup(m, "AssHole");
		PopupAssHole spin = g.AddComponent<PopupAssHole>();
		spin.manager = m;
		spin.textLabel = Label("Text", g.transform, -60, 360);
		spin.assHole = Obj("Spinner", g.transform).transform;

		g = m.prefabLongText = Popup(m, "LongText");
		PopupLongText lng = g.AddComponent<PopupLongText>();
		lng.manager = m;
		lng.textLabel = Label("Text", g.transform, 40, 600);
		lng.but1Label = Button("PopupBut1", g, 0);

		g = m.prefabOneLineInput = Popup(m, "OneLineInput");
		PopupOneLine line = g.AddComponent<PopupOneLine>();
		line.manager = m;
		line.titleLabel = Label("Title", g.transform, 100, 360);
		line.myInput = Obj("Input", g.transform).AddComponent<UIInput>();
		line.textLabel = line.myInput.label = Label("Text", line.myInput.transform, 0, 360);
		line.but1Label = Button("PopupBut1", g, -100);
		line.but2Label = Button("PopupBut2", g, 100);

		g = m.prefabSimpleTexture = Popup(m, "SimpleTexture");
		PopupSimpleTexture pic = g.AddComponent<PopupSimpleTexture>();
		pic.manager = m;
		pic.root = m.myRoot;
		pic.myTexture = Obj("PopupPic", g.transform).AddComponent<UITexture>();
		pic.myTexture.material = new Material();
		UIButtonMessage tap = pic.myTexture.gameObject.AddComponent<UIButtonMessage>();
		tap.target = g;
		tap.functionName = "TextureTap";

		foreach (Transform t in m.prefabRoot) t.gameObject.active = false;
	}

	/// A popup's object under prefabRoot, with its "Popup" clip shown on real time.
	static GameObject Popup(PopupManager m, string name)
	{
		GameObject g = Obj(name, m.prefabRoot);
		g.AddComponent<Animation>().AddClip(new AnimationClip("Popup", 0.3f), "Popup");
		g.AddComponent<PopupAnimationDisplayer>();
		return g;
	}

	/// The window sprite, its height made for six lines of text.
	static Transform Window(GameObject popup)
	{
		Transform w = Obj("Window", popup.transform).transform;
		w.localScale = new Vector3(440, 400, 1);
		return w;
	}

	/// A label at a height, its scale the font size (30), wrapping at lineWidth.
	static UILabel Label(string name, Transform parent, float y, int lineWidth)
	{
		UILabel l = Obj(name, parent).AddComponent<UILabel>();
		l.transform.localPosition = new Vector3(0, y, 0);
		l.transform.localScale = new Vector3(30, 30, 1);
		l.lineWidth = lineWidth;
		return l;
	}

	/// A button at the window's foot that sends its label's text to the popup; returns the label.
	static UILabel Button(string name, GameObject popup, float x)
	{
		GameObject b = Obj(name, popup.transform);
		b.transform.localPosition = new Vector3(x, -170, 0);
		ButtonMessageSender s = b.AddComponent<ButtonMessageSender>();
		s.myMidget = popup;
		return s.myLabel = Label("Label", b.transform, 0, 200);
	}
}
