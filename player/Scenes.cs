// The scenes and prefabs of the game, built in code as Unity's player would load them from the
// project's scene files, with only the objects, components and inspector values the scripts read.
// Each part registers its scenes and prefabs by name with the engine.
using UnityEngine;

public static partial class Scenes
{
	/// The first scene, the one holding AppStart.
	public const string First = "appstart";

	public static void RegisterAll()
	{
		RegisterStart();
		RegisterMenu();
		RegisterTasks();
		RegisterPopups();
		RegisterShop();
		RegisterBattle();
		RegisterBattlePlayer();
		RegisterDemo();
	}

	/// A new object, under a parent when one is given (local position zero).
	public static GameObject Obj(string name, Transform parent)
	{
		GameObject g = new GameObject(name);
		if (parent != null) { g.transform.parent = parent; g.transform.localPosition = Vector3.zero; }
		return g;
	}

	/// A GUI texture at a viewport position with a size in pixels, holding a blank texture.
	public static GUITexture Gui(string name, Transform parent, float x, float y, float w, float h)
	{
		GameObject g = Obj(name, parent);
		g.transform.position = new Vector3(x, y, 0);
		g.transform.localScale = Vector3.zero;
		GUITexture t = g.AddComponent<GUITexture>();
		t.texture = new Texture2D(name);
		t.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		return t;
	}
}
