// The first scene (AppStart with its two logos, and the music and sound it keeps), the loading
// screen (spt_loading and its progress pieces) and the picture room (spt_picmanager's pages).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The page count sizes infos, texts and textures alike, so one page index reaches a page's
	/// object, its text slot and its texture in all three arrays.
	/// </summary>
	const int PicPages = 3;

	static void RegisterStart()
	{
		Engine.RegisterScene(First, () =>
		{
			AppStart app = Obj("AppStart", null).AddComponent<AppStart>();
			app.bgSwitch = new GUITexture[2];
			for (int i = 0; i < 2; i++)
			{
				app.bgSwitch[i] = Gui("logo" + (i + 1), app.transform, 0.5f, 0.5f, 512, 256);
				// Each logo starts invisible with alpha 0, and the 0.5 grey is GUITexture's
				// untinted colour.
				app.bgSwitch[i].color = new Color(0.5f, 0.5f, 0.5f, 0);
			}
			app.dontDestroyObj = new GameObject[] { Obj("music", null), Obj("sound", null) };
			foreach (GameObject g in app.dontDestroyObj) g.AddComponent<AudioSource>();
		});

		Engine.RegisterScene("loading", () =>
		{
			spt_loading l = Obj("loading", null).AddComponent<spt_loading>();
			l.progress = new GUITexture[10];
			// The ten progress pieces run left to right from x 0.3 in steps of 0.044, so piece 9
			// sits at 0.696, and each starts disabled.
			for (int i = 0; i < 10; i++) (l.progress[i] = Gui("progress" + i, l.transform, 0.3f + 0.044f * i, 0.1f, 40, 20)).enabled = false;
		});

		Engine.RegisterScene("picroom", () =>
		{
			spt_picmanager p = Obj("picmanager", null).AddComponent<spt_picmanager>();
			p.next = Gui("next", p.transform, 0.9f, 0.1f, 120, 60);
			p.infos = new GameObject[PicPages];
			p.texts = new GUITexture[PicPages];
			p.textures = new Texture[PicPages];
			for (int i = 0; i < PicPages; i++)
			{
				p.infos[i] = Obj("info" + i, p.transform);
				Gui("pic" + i, p.infos[i].transform, 0.5f, 0.6f, 800, 450);
				p.texts[i] = Gui("text" + i, p.infos[i].transform, 0.5f, 0.2f, 800, 120);
				// The textures load as text0_ch, text1_ch and text2_ch, one for each page.
				p.textures[i] = new Texture2D("text" + i + "_ch");
				// Only page 0 starts active, and pages 1 and 2 are built inactive.
				p.infos[i].SetActiveRecursively(i == 0);
			}
		});
	}
}
