// The upgrade shop scene ("upgrade", loaded by `loading` after a battle or from the main menu's new
// game): spt_upgrade with its weapon icons, the big picture and its zoom rects (Zoom), the perk
// circles, buttons (ChangeImage), level tiles, the coin and gift store, texts, sounds and blank art.
// The "music" and "sound" objects it finds are the ones AppStart keeps.
using UnityEngine;

public static partial class Scenes
{
	// UITextures by index as spt_upgrade reads them ("-": an index it never reads).
	const string ShopTextureNames =
		"tile0_open tile0_locked tile0_passed tile1_open tile1_locked tile1_passed tile2_open tile2_locked tile2_passed " +
		"tile3_open tile3_locked tile3_passed tile4_open tile4_locked tile4_passed mode_ch endless_ch mode_en endless_en " +
		"coins_on_ch coins_off_ch gifts_on_ch gifts_off_ch - - coins_on_en coins_off_en gifts_on_en gifts_off_en - - back_en " +
		"item_ch item_bought_ch item_en item_bought_en buy_ch buy_en upgrade_ch upgrade_en play_en wait_ch wait_en offers_ch shop_ch";

	static void RegisterShop()
	{
		Engine.RegisterScene("upgrade", BuildShop);
	}

	static void BuildShop()
	{
		// The big picture (full screen at scale 1), the background and the board, each zoomed by Zoom.
		GameObject big = Obj("bigpic", null);
		big.transform.position = new Vector3(0.5f, 0.5f, 0);
		GUITexture bigTex = big.AddComponent<GUITexture>();
		big.AddComponent<Zoom>();
		GameObject[] gameObj = new GameObject[7];
		gameObj[0] = big;
		gameObj[1] = ShopZoom("background");
		gameObj[2] = ShopZoom("board");
		gameObj[3] = Obj("light", null);
		gameObj[5] = Obj("levels", null);
		gameObj[6] = Obj("store", null);

		Texture[] ui = new Texture[45];
		string[] names = ShopTextureNames.Split(' ');
		for (int i = 0; i < ui.Length; i++) if (names[i] != "-") ui[i] = new Texture2D(names[i]);

		// Weapon icons in a row, the big picture starting from each icon (gunRec), and the glow under the chosen one.
		GUITexture[] weapons = new GUITexture[8];
		Texture2D[] small = new Texture2D[8], select = new Texture2D[8], nohave = new Texture2D[8], bigIcon = new Texture2D[8];
		Rect[] gunRec = new Rect[7];
		GUITexture glow = Gui("glow", null, 0.08f, 0.1f, 100, 80);
		for (int i = 1; i < 8; i++)
		{
			float x = 0.08f + 0.1f * (i - 1);
			weapons[i] = Gui("weapon" + i, null, x, 0.1f, 90, 70);
			small[i] = new Texture2D("gun" + i);
			select[i] = new Texture2D("gun" + i + "_chosen");
			nohave[i] = new Texture2D("gun" + i + "_notowned");
			bigIcon[i] = new Texture2D("gun" + i + "_big");
			gunRec[i - 1] = new Rect(x - 0.5f, 0.1f - 0.5f, 0.1f, 0.1f);
		}

		// Perk circles (each with its upgrade arrow) and their places on each weapon's picture.
		GUITexture[] quan = new GUITexture[4], arrows = new GUITexture[4];
		Vector3[] quanPos = new Vector3[28];
		for (int i = 0; i < 28; i++) quanPos[i] = new Vector3(0.25f + 0.15f * (i % 4), 0.5f + 0.02f * (i / 4), 0);
		for (int i = 0; i < 4; i++)
		{
			quan[i] = ShopButton("circle" + i, null, quanPos[i].x, quanPos[i].y, 70, 70);
			arrows[i] = Gui("arrow" + i, quan[i].transform, quanPos[i].x, quanPos[i].y, 24, 24);
		}

		// Level page: 20 tiles with numbers, the endless mode tile, previous and next.
		GUITexture[] levels = new GUITexture[23];
		GUIText[] numbers = new GUIText[20];
		for (int j = 0; j < 20; j++)
		{
			levels[j] = ShopButton("tile" + j, gameObj[5].transform, 0.15f + 0.15f * (j % 5), 0.75f - 0.17f * (j / 5), 100, 90);
			numbers[j] = ShopText("num" + j, levels[j].transform, 0, 0, "");
		}
		levels[20] = ShopButton("endless", gameObj[5].transform, 0.45f, 0.5f, 200, 150);
		levels[21] = ShopButton("prev", gameObj[5].transform, 0.04f, 0.5f, 60, 100);
		levels[22] = ShopButton("next", gameObj[5].transform, 0.92f, 0.5f, 60, 100);
		GUITexture mode = Gui("mode", gameObj[5].transform, 0.3f, 0.93f, 200, 60);

		// Store page: the coin and gift tabs, six buttons each with a picture (and the gifts' names).
		GUITexture[] coinBtns = new GUITexture[6], giftBtns = new GUITexture[6];
		ChangeImage[] coinPics = new ChangeImage[6], giftPics = new ChangeImage[6];
		GUIText[] giftTexts = new GUIText[6];
		string[] giftNames = { "武器解锁", "瞬间换弹", "武器满级", "防御1级", "防御2级", "防御3级" };
		for (int i = 0; i < 6; i++)
		{
			float x = 0.2f + 0.25f * (i % 3), y = 0.6f - 0.3f * (i / 3);
			coinBtns[i] = ShopButton("coin" + i, gameObj[6].transform, x, y, 180, 120);
			coinPics[i] = ShopButton("coinpic" + i, coinBtns[i].transform, x, y, 80, 80).GetComponent<ChangeImage>();
			giftBtns[i] = ShopButton("gift" + i, gameObj[6].transform, x, y, 180, 120);
			giftPics[i] = ShopButton("giftpic" + i, giftBtns[i].transform, x, y, 80, 80).GetComponent<ChangeImage>();
			giftTexts[i] = ShopText("gifttext" + i, giftBtns[i].transform, x, y - 0.06f, giftNames[i]);
		}
		GUITexture coinsTab = ShopButton("coins", gameObj[6].transform, 0.3f, 0.85f, 200, 70);
		GUITexture giftsTab = ShopButton("gifts", gameObj[6].transform, 0.55f, 0.85f, 200, 70);

		GUITexture wait = Gui("wait", null, 0.5f, 0.5f, 300, 200);
		wait.enabled = false;
		GameObject[] sounds = new GameObject[4];
		sounds[2] = Obj("buysound", null);
		sounds[3] = Obj("selectsound", null);
		sounds[2].AddComponent<AudioSource>();
		sounds[3].AddComponent<AudioSource>();

		spt_upgrade s = Obj("upgrade", null).AddComponent<spt_upgrade>();
		s.weaponBigPicGUI = bigTex;
		s.ammoGUI = ShopText("ammo", null, 0.75f, 0.78f, "");
		s.upgradeInfo = ShopText("info", null, 0.75f, 0.72f, "");
		s.moneyGUI = ShopText("money", null, 0.6f, 0.93f, "");
		s.info_nameGUI = ShopText("name", null, 0.75f, 0.9f, "");
		s.info_priceGUI = ShopText("price", null, 0.75f, 0.84f, "");
		s.upgradeInfoStr = new string[] { "", "Scope: aim farther", "Reloads faster", "Laser sight: more hits", "Bullets pierce zombies", "Grenades heal you", "Fires full-auto", "Kills heal you" };
		s.upgradeInfoStr2 = new string[] { "", "瞄准镜", "快速装弹", "激光瞄准", "穿甲子弹", "医疗手雷", "全自动", "血腥治疗" };
		s.weaponName = new string[] { "", "Pistol", "Uzi", "Assault Rifle", "Sniper Rifle", "Grenade", "Shotgun", "Chainsaw" };
		s.msgStr = new string[] { "奖励", "你获得了", "金币", "确定", "Bonus", "You earned ", " gold", "OK" };
		s.weaponGUI = weapons;
		s.GUN_SMALLICON = small;
		s.GUN_SMALLICON_SELECT = select;
		s.GUN_SMALLICON_NOHAVE = nohave;
		s.GUN_BIGICON = bigIcon;
		s.GUANG_ICON = glow;
		s.gunRec = gunRec;
		s.UITextures = ui;
		s.gameObj = gameObj;
		s.quan = quan;
		s.quanPos = quanPos;
		s.ShengJi = arrows;
		s.buyBigGUI = ShopButton("buy", null, 0.9f, 0.34f, 150, 80);
		s.playBtn = ShopButton("play", null, 0.9f, 0.1f, 150, 80);
		s.shopBtn = ShopButton("shop", null, 0.9f, 0.22f, 150, 80);
		s.backBtn = ShopButton("back", null, 0.07f, 0.93f, 120, 70);
		s.lmBtn = Gui("offers", null, 0.93f, 0.93f, 120, 70);
		s.levels = levels;
		s.levelNumbers = numbers;
		s.gameMode = mode;
		s.shopMoneyTitleBtn = coinsTab;
		s.shopMoneyBtns = coinBtns;
		s.shopMoneyPics = coinPics;
		s.shopGiftTitleBtn = giftsTab;
		s.shopGiftBtns = giftBtns;
		s.shopGiftPics = giftPics;
		s.shopGiftText = giftTexts;
		s.waitImg = wait;
		s.sounds = sounds;
	}

	/// A GUI texture that darkens when pressed (ChangeImage).
	static GUITexture ShopButton(string name, Transform parent, float x, float y, float w, float h)
	{
		GUITexture t = Gui(name, parent, x, y, w, h);
		t.gameObject.AddComponent<ChangeImage>();
		return t;
	}

	static GUIText ShopText(string name, Transform parent, float x, float y, string text)
	{
		GameObject g = Obj(name, parent);
		g.transform.position = new Vector3(x, y, 0);
		g.transform.localScale = Vector3.zero;
		GUIText t = g.AddComponent<GUIText>();
		t.text = text;
		return t;
	}

	/// A full-screen object that Zoom grows from half its size.
	static GameObject ShopZoom(string name)
	{
		GameObject g = Obj(name, null);
		g.transform.position = new Vector3(0.5f, 0.5f, 0);
		g.AddComponent<Zoom>().startRect = new Rect(0, 0, 0.5f, 0.5f);
		return g;
	}
}
