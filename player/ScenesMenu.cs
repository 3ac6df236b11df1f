// The main menu: spt_mainmenu with its three button panels (spt_buts, parked off the screen at the
// left until comehere() slides one in), the title (spt_titlesp), the shaking background (spt_titlebg),
// the option and statistics pieces, the offer button, the click sounds, a flickering background
// picture (spt_switchPic), and the blood and push marks left where tapped.
using UnityEngine;

public static partial class Scenes
{
	// gameTexture as spt_mainmenu indexes it: Chinese and English pairs of each button and panel.
	static readonly string[] menuTextures = ("off_ch on_ch lang_ch lang_en title_ch title_en tap_ch tap_en newgame_ch newgame_en "
		+ "option_ch option_en stat_ch stat_en optionpanel_ch optionpanel_en off_en on_en language_ch language_en "
		+ "statpanel_ch statpanel_en offers_ch offers_en").Split(' ');

	static void RegisterMenu()
	{
		Engine.RegisterScene("mainmenu", BuildMenu);
		Engine.RegisterPrefab("Prefabs/titleblood", () => Mark("titleblood"));
		Engine.RegisterPrefab("Prefabs/titlepush", () => Mark("titlepush"));
	}

	// A mark that stays a moment, then fades out and destroys itself.
	static GameObject Mark(string name)
	{
		spt_titlesp s = Gui(name, null, 0.5f, 0.5f, 64, 64).gameObject.AddComponent<spt_titlesp>();
		s.baoliutime = 0.3f;
		s.xiaoshispeed = 1;
		return s.gameObject;
	}

	static GUIText Text(string name, Transform parent, float x, float y)
	{
		GameObject g = Obj(name, parent);
		g.transform.position = new Vector3(x, y, 0);
		g.transform.localScale = Vector3.zero;
		return g.AddComponent<GUIText>();
	}

	// A GUI texture sized by its scale (the whole screen at scale one), as the background and title are.
	static GUITexture Full(string name, float x, float y, float w, float h)
	{
		GUITexture t = Gui(name, null, x, y, 0, 0);
		t.transform.localScale = new Vector3(w, h, 1);
		return t;
	}

	static void Park(Transform t) { t.position = new Vector3(-1, 0, 0); }

	static void BuildMenu()
	{
		spt_mainmenu m = Obj("mainmenu", null).AddComponent<spt_mainmenu>();
		m.gameTexture = new Texture[menuTextures.Length];
		for (int i = 0; i < menuTextures.Length; i++) m.gameTexture[i] = new Texture2D(menuTextures[i]);
		m.msgStr = new string[] { "奖励", "您获得了", "金币", "确定", "Bonus", "You have earned ", " coins.", "OK" };
		m.sounds = new GameObject[4];
		m.sounds[2] = Obj("clicksound", null);
		m.sounds[3] = Obj("pushsound", null);
		m.sounds[2].AddComponent<AudioSource>();
		m.sounds[3].AddComponent<AudioSource>();

		Full("titlebg", 0.5f, 0.5f, 1, 1).gameObject.AddComponent<spt_titlebg>();
		spt_switchPic fire = Full("bgfire", 0.5f, 0.3f, 1, 0.4f).gameObject.AddComponent<spt_switchPic>();
		fire.pics = new Texture[] { new Texture2D("fire0"), new Texture2D("fire1"), new Texture2D("fire2") };
		m.titlesp = Full("titlesp", 0.5f, 0.55f, 0.7f, 0.35f).gameObject.AddComponent<spt_titlesp>();
		m.titlesp.imtheonlyone = true;
		m.titlesp.baoliutime = 999;
		m.titlesp.tagetpos = new Rect(0.3f, 0.78f, 0.5f, 0.25f);
		m.tapwenzi = Gui("tapwenzi", null, 0.5f, 0.15f, 400, 60).gameObject;
		m.lmBtn = Gui("lmBtn", null, 0.9f, 0.92f, 120, 60);
		m.lmStu = Gui("lmStu", null, 0.5f, 0.5f, 600, 400);
		m.lmShow = Gui("lmShow", m.lmStu.transform, 0.5f, 0.35f, 200, 60);
		m.lmStu.gameObject.active = false;

		m.buts1_spt = Obj("buts1", null).AddComponent<spt_buts>();
		Transform b = m.buts1_spt.transform;
		m.NEWGAME_RECT = Gui("NEWGAME_RECT", b, 0.75f, 0.5f, 260, 70);
		m.OPTION_RECT = Gui("OPTION_RECT", b, 0.75f, 0.38f, 260, 70);
		m.STAT_RECT = Gui("STAT_RECT", b, 0.75f, 0.26f, 260, 70);
		Park(b);

		m.buts3_spt = Obj("buts3", null).AddComponent<spt_buts>();
		b = m.buts3_spt.transform;
		m.optionPanel = Gui("optionPanel", b, 0.5f, 0.5f, 640, 480);
		m.soundSetBtn = Gui("soundSetBtn", b, 0.62f, 0.66f, 160, 60);
		m.musicSetBtn = Gui("musicSetBtn", b, 0.62f, 0.54f, 160, 60);
		m.introSetBtn = Gui("introSetBtn", b, 0.62f, 0.42f, 160, 60);
		m.languageBtn = Gui("languageBtn", b, 0.62f, 0.30f, 160, 60);
		m.OPTIONRETURN_RECT = Gui("OPTIONRETURN_RECT", b, 0.5f, 0.17f, 200, 60);
		Park(b);

		m.buts4_spt = Obj("buts4", null).AddComponent<spt_buts>();
		b = m.buts4_spt.transform;
		m.statrPanel = Gui("statrPanel", b, 0.5f, 0.5f, 640, 480);
		m.totalkill = Text("totalkill", b, 0.6f, 0.7f);
		m.killrate = Text("killrate", b, 0.6f, 0.64f);
		m.moneyearn = Text("moneyearn", b, 0.6f, 0.58f);
		m.moneyspent = Text("moneyspent", b, 0.6f, 0.52f);
		m.wpfit = new GUIText[8];
		for (int i = 1; i < 8; i++) m.wpfit[i] = Text("wpfit" + i, b, 0.6f, 0.5f - 0.04f * i);
		m.STATRETURN_RECT = Gui("STATRETURN_RECT", b, 0.5f, 0.12f, 200, 60);
		Park(b);
	}
}
