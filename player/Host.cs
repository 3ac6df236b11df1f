// The host's input and screen, shared by the console player and the tests: taps, holds, keys and
// typed text turned into the touches and messages that Unity's player would give the scripts.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Host
{
	/// The NGUI object that the last tap selected.
	static GameObject selected;

	/// Starts the game afresh: a clean engine, every scene registered, the first scene (or the one named) built.
	public static void Start(string scene = Scenes.First)
	{
		Boot();
		Engine.LoadFirstScene(scene);
	}

	/// A clean engine with every scene and prefab registered, and nothing loaded.
	public static void Boot()
	{
		Engine.Reset();
		selected = null;
		Scenes.RegisterAll();
	}

	public static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Step(); }
	public static void Wait(float seconds) { Engine.Run(seconds); }

	/// The centre of an active object's GUI texture or text on the screen, or null.
	public static Vector2? ScreenPoint(string name)
	{
		GameObject g = GameObject.Find(name);
		if (!g) return null;
		GUIElement e = (GUIElement)g.GetComponent(typeof(GUIElement));
		if (!e) return null;
		Rect r = e.GetScreenRect();
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	/// A touch at the centre of the named GUI element, or for an NGUI object, as NGUI's camera does:
	/// "OnSelect" false to the object selected before and true to this one, then "OnClick".
	public static bool Tap(string name)
	{
		Vector2? p = ScreenPoint(name);
		if (p.HasValue) { Tap(p.Value.x, p.Value.y); return true; }
		GameObject g = GameObject.Find(name);
		if (!g) return false;
		if (g != selected)
		{
			if (selected) selected.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			selected = g;
			g.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
		g.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Frames(1);
		return true;
	}

	public static void Tap(float x, float y) { Hold(new Vector2(x, y), 0); }

	public static bool Hold(string name, float seconds)
	{
		Vector2? p = ScreenPoint(name);
		if (!p.HasValue) return false;
		Hold(p.Value, seconds);
		return true;
	}

	/// A touch (and the mouse, for PC mode) held at a point: began, stationary for the time, ended.
	public static void Hold(Vector2 point, float seconds)
	{
		Touch(point, TouchPhase.Began);
		for (int n = (int)Math.Round(seconds / Engine.frameStep); n > 0; n--) Touch(point, TouchPhase.Stationary);
		Touch(point, TouchPhase.Ended);
	}

	static void Touch(Vector2 point, TouchPhase phase)
	{
		Input.SetTouch(point, phase);
		Input.SetMouse(point, phase != TouchPhase.Ended, phase == TouchPhase.Began, phase == TouchPhase.Ended);
		Engine.Step();
		if (phase == TouchPhase.Ended) Input.SetMouse(point, false, false, false);
	}

	public static void Key(KeyCode key) { Input.PressKey(key); Engine.Step(); }

	public static void Type(string text) { Input.inputString = text; Engine.Step(); }

	/// What the screen shows, as text: the active GUI texts, labels, and GUI textures with their texture
	/// (GUI elements only while some of them is on the screen, as panels slide in and out, and textures
	/// only with a size, as Zoom pieces shrink to nothing).
	public static List<string> Look()
	{
		List<string> lines = new List<string>();
		foreach (GUIText t in Engine.FindAll<GUIText>()) if (t.enabled && OnScreen(t)) lines.Add("text  " + t.name + ": " + t.text);
		foreach (UILabel l in Engine.FindAll<UILabel>()) if (l.enabled && !string.IsNullOrEmpty(l.text)) lines.Add("label " + l.name + ": " + l.text);
		foreach (GUITexture t in Engine.FindAll<GUITexture>())
			if (t.enabled && OnScreen(t, true)) lines.Add("image " + t.name + ": " + (t.texture ? t.texture.name : "none") + " alpha " + t.color.a.ToString("0.00"));
		return lines;
	}

	static bool OnScreen(GUIElement e, bool sized = false)
	{
		Rect r = e.GetScreenRect();
		if (sized && (r.width == 0 || r.height == 0)) return false;
		return r.x <= Screen.width && r.x + r.width >= 0 && r.y <= Screen.height && r.y + r.height >= 0;
	}
}
