/*
 * Runs the weapon upgrade, level select and store menu. Update turns the mouse (on PC) or the
 * first touch into touchPoint and touchPhase, then starts the DealControl coroutine, which
 * hit-tests the GUI for the page chosen by the static optionIndex: 0 for weapons and upgrades, 1
 * for level select, 2 for the store. Purchases with in-game money change the shared Data fields,
 * persist them through PlayerPrefSec and call changeinfo to redraw the labels from gunselect,
 * perkselect and infotype. Real-money purchases go through perchaseIAP and come back as result
 * strings to IAPListener. Popups report back to PopupListener, which acts on the popupID that
 * ShowMsgBox stored.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System;

/// <summary>
/// spt_upgrade
/// </summary>
[System.Serializable]
public class spt_upgrade : MonoBehaviour {
	//预览大图
	public GUITexture weaponBigPicGUI;
	//弹药
	public GUIText ammoGUI;
	//升级的信息
	public GUIText upgradeInfo;
	//升级的信息
	public string[] upgradeInfoStr;
	//升级的信息2
	public string[] upgradeInfoStr2;
	//自身金钱
	public GUIText moneyGUI;
	//武器小图标
	public GUITexture[] weaponGUI;
	//购买大图标
	public GUITexture buyBigGUI;
	//小图标
	public Texture2D[] GUN_SMALLICON;
	//小图标(选择)
	public Texture2D[] GUN_SMALLICON_SELECT;
	//小图标(未拥有)
	public Texture2D[] GUN_SMALLICON_NOHAVE;
	//大图标
	public Texture2D[] GUN_BIGICON;
	//光效
	public GUITexture GUANG_ICON;
	//选中的武器
	public int gunselect = 1;
	//选中的属性
	public int perkselect = -1;
	//触摸点
	private Vector2 touchPoint;
	//触摸状态
	private TouchPhase touchPhase;
	//	touchPoint初值
	private Vector2 oldPoint;
	// 1为选择武器 2为选择属性
	public int infotype = 1;
	//信息标题
	public string info_name;
	//信息内容
	public string info_text;
	//价格
	public string info_price;
	//信息标题
	public GUIText info_nameGUI;
	//价格
	public GUIText info_priceGUI;
	//武器名
	public string[] weaponName;
	//文本变换信息
	private int i;
	//文本变换信息
	private int j;
	//用到的贴图文件
	public Texture[] UITextures;
	//场景中的物体
	//0大图,1--4属性界面的对象
	public GameObject[] gameObj;
	//属性选择图标
	public GUITexture[] quan;
	//属性选择位置
	public Vector3[] quanPos;  
	//大图位置
	public Rect[] gunRec;
	//商店按钮
	public GUITexture shopBtn;
	//玩按钮
	public GUITexture playBtn;
	//返回按钮
	public GUITexture backBtn;
	//属性升级图标
	public GUITexture[] ShengJi;
	//选过武器
	private int gunOldSelect;
	//关卡图片
	public GUITexture[] levels;
	//关卡数字
	public GUIText[] levelNumbers;
	//模式图片
	public GUITexture gameMode;	
	//换页金钱按钮
	public GUITexture shopMoneyTitleBtn;
	//购买金钱按钮
	public GUITexture[] shopMoneyBtns;
	//金钱图标
	public ChangeImage[] shopMoneyPics;
	//换页礼包按钮
	public GUITexture shopGiftTitleBtn;
	//购买礼包
	public GUITexture[] shopGiftBtns;
	//礼包图标
	public ChangeImage[] shopGiftPics;
	//礼包图标
	public GUIText[] shopGiftText;
	//等待画面
	public GUITexture waitImg;
	//提示信息
	public string[] msgStr;	
	//声音
	public GameObject[] sounds;
	//当前页面
	public static int optionIndex;
	//关卡页面
	public static int pageIndex;
	//失效标记
	private bool lostFocus;
	//蓝马按钮
	public GUITexture lmBtn;
	//确定字符
	private string btnString;
	//确定字符
	private string btnString2;
	//当前弹出框
	private int popupID;

	/// <summary>
	/// Starts this instance.
	/// </summary>
	public virtual void Start () {
		GoogleIABEventListener.receiveGameObject = gameObject;
		//获取所有内购物品的信息
		GoogleIAB.queryInventory (Data.iapStr);		
		// Slots 0 and 1 are replaced by scene objects. SoundPlay uses 1 for button taps, 2 for
		// successful purchases and 3 for weapon and perk selection, and slot 0 is stopped before
		// any level loads.
		sounds[0] = GameObject.Find("music");
		sounds[1] = GameObject.Find("sound");
		//弹出框监听
		PopupManager.SetCallBack (gameObject, "PopupListener");
		//如果配置音乐则播放
		if (Data.musicEnable && !sounds[0].audio.isPlaying) sounds[0].audio.Play();
		//			LmMoney
		//蓝马增加的金额
		int tmpMoney=PlayerPrefs.GetInt("LmMoney");		
		//如果增加金额大于0
		if (tmpMoney>0)
		{
			//赠送玩家资金
			Data.playerMoney+=tmpMoney;
			//赠送玩家资金
			Data.allMoney+=tmpMoney;
			//保存赠送玩家资金
			PlayerPrefSec.SetInt("playerMoney", Data.playerMoney);
			//保存赠送玩家资金
			PlayerPrefSec.SetInt("allMoney", Data.allMoney);
			//保存赠送玩家资金
			PlayerPrefs.SetInt("LmMoney",0);
			// A positive "LmMoney" value from plain PlayerPrefs is added to both playerMoney and
			// allMoney, saved, and then reset to 0, so each grant is applied once. For example,
			// 300 adds 300 to both and shows msgStr[1] + "300" + msgStr[2]. msgStr 0–3 and 4–7
			// hold the title, text prefix, text suffix and button label for the two languages.
			if (Data.isCh)
				//弹出框显示
				PopupManager.CallPopupOneButton (msgStr[0], msgStr[1] + tmpMoney + msgStr[2], msgStr[3]);
			else
				//弹出框显示
				PopupManager.CallPopupOneButton (msgStr[4], msgStr[5] + tmpMoney + msgStr[6], msgStr[7]);
		}
		if (Data.isCh)
		{
			//中文版则更改显示贴图
			lmBtn.texture=UITextures[43];
			shopBtn.texture=UITextures[44];
		}	
		// Gun arrays start at index 1, and index 0 is never drawn. An owned gun gets the SELECT
		// icon if it is gunselect and the normal icon otherwise, and an unowned gun gets the
		// NOHAVE icon. The same block is repeated in DealControl and PopupListener.
		for (i=1; i<Data.gunHave.Length; i+=1) {
			if (Data.gunHave[i])
			{
				if (gunselect==i)
					weaponGUI[i].texture=GUN_SMALLICON_SELECT[i];
				else
					weaponGUI[i].texture=GUN_SMALLICON[i];
			}
			else
				weaponGUI[i].texture=GUN_SMALLICON_NOHAVE[i];
		}
		// infotype must be 1 before changeinfo runs so the panel shows the weapon's info, not a
		// perk's.
		perkselect = -1;
		infotype = 1;
		//更改信息
		changeinfo();
		//界面转换
		StartCoroutine(JieMianZhuanHuan());
		// LoadOption(0) hides the level group gameObj[5] and the store group gameObj[6].
		// LanguageSet runs last, so its texture swaps override what changeinfo set just before.
		optionIndex = 0;
		//读取界面
		LoadOption(optionIndex);
		//中英切换
		LanguageSet();
		AdMobAndroid.createBanner (AdMobAndroidAd.FullBanner, AdMobAdPlacement.BottomCenter);
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public virtual void Update () {
		// Each frame the glow moves halfway toward the selected icon's x. From 0.2 toward 0.6 it
		// goes 0.4, 0.5, 0.55, and so on, so the speed depends on frame rate.
		float tmpx = Mathf.Lerp(GUANG_ICON.transform.position.x,weaponGUI[gunselect].transform.position.x, 0.5f);
		Vector3 temp = GUANG_ICON.transform.position;
		temp.x = tmpx;
		GUANG_ICON.transform.position = temp;

		// Mouse input is mapped to touch phases. The press frame is Began, holding at the same
		// position as last frame is Stationary, holding while moving is Moved, and the release
		// frame is Ended. With no button activity the phase stays Canceled, and DealControl is not
		// started.
		if (Data.runOnPC) {
			//鼠标的位置
			touchPoint = Input.mousePosition;
			//设置状态为无状态
			touchPhase = TouchPhase.Canceled;
			if (Input.GetMouseButtonDown (0))
				//点击着屏幕
				touchPhase = TouchPhase.Began;
			else if (Input.GetMouseButton (0))
				if (touchPoint == oldPoint)
					//保持
					touchPhase = TouchPhase.Stationary;
				else 
				//移动
				touchPhase = TouchPhase.Moved;
			else if (Input.GetMouseButtonUp (0))
				//撤消
				touchPhase = TouchPhase.Ended;
			if (touchPhase != TouchPhase.Canceled)
				StartCoroutine(DealControl());
		}else
		{
			// On devices DealControl starts on every frame that has at least one touch, in
			// whatever phase touch 0 is in.
			if (Input.touchCount>0) {
				touchPoint=Input.touches[0].position;
				touchPhase=Input.touches[0].phase;
				StartCoroutine(DealControl());
			}
		}
		// Stored after dispatch so that the next frame's Stationary/Moved test compares against
		// this frame's position.
		oldPoint = touchPoint;
	}

	/// <summary>
	/// 按下屏幕
	/// </summary>
	public virtual IEnumerator DealControl () {
		// All input is ignored while a popup is open or while the wait image is shown during a
		// purchase.
		if (PopupManager.IsDisplaying () || waitImg.enabled==true)
			yield break;		
		//判断
		if (lmBtn.HitTest (touchPoint) && lmBtn.gameObject.activeSelf && touchPhase==TouchPhase.Began) {
			//播放音乐
			SoundPlay(1);
			//蓝马
			TapjoyPlugin.ShowOffers ();
			// Each handled button ends the coroutine so that a later check cannot act on the same
			// tap. Throughout, Change() runs on any phase while the pointer is over a button, but
			// the action runs only on Ended.
			yield break;
		}					
		if (optionIndex == 0) {			
			// The four perk icons stand for damage (0), ammo (1), crit (2) and the one-time perk
			// (3), matching changeinfo. Icon positions are looked up at
			// quanPos[4*(gunselect-1)+i], so gun 3, icon 2 uses quanPos[10].
			for (i=0; i<quan.Length; i+=1) {
				//判断
				if (quan[i].HitTest(touchPoint) && quan[i].gameObject.activeSelf) {
					//更改贴图
					quan[i].GetComponent<ChangeImage>().Change () ;
					//如果点击结束
					if (touchPhase == TouchPhase.Ended) {
						// Perks of an unowned gun cannot be opened, and message 4 is shown
						// instead.
						if (Data.gunHave[gunselect])
						{
							//播放音乐
							SoundPlay(3);
							// At zoomState 3 the tap zooms the big picture toward the icon. The
							// rect x is 0.5 - 2*pos.x, so pos.x 0.3 gives -0.1. The other icons
							// are hidden, and the panel switches to perk info.
							if (gameObj[0].GetComponent<Zoom>().zoomState == 3) {
								//光效打开
								gameObj[3].active = true;
								for (j=0; j<quan.Length; j+=1)
									if (j!=i)
										//属性图标消失
										quan[j].gameObject.SetActiveRecursively(false) ;
								//大图缩小
								gameObj[0].GetComponent<Zoom>().Minify(new Rect((0.5f - 2 * quanPos[4*(gunselect-1) + i].x),(0.5f - 2 * quanPos[4*(gunselect-1) + i].y),2f,2f)) ;
								//属性选择
								perkselect = i;
								//切换界面
								infotype = 2;
								//信息更新
								changeinfo();
							}
							//如果大图为全屏
							else if(gameObj[0].GetComponent<Zoom>().zoomState == 4){
								//全屏
								gameObj[0].GetComponent<Zoom>().Amplify(new Rect((0.5f - 2 * quanPos[4*(gunselect-1) + i].x),(0.5f - 2 * quanPos[4*(gunselect-1) + i].y),2f,2f));
								//等待动画
								yield return new WaitForSeconds(1.0f / gameObj[0].GetComponent<Zoom>().ratio + 0.05f) ;
								// The wait is 1/ratio + 0.05 seconds, so ratio 2 waits 0.55 s.
								// Icons and glow are restored only if the zoom actually reached
								// state 3.
								if (gameObj[0].GetComponent<Zoom>().zoomState == 3) {
									//光效及大图缩小
									gameObj[3].active = false;
									for (j=0; j<quan.Length; j+=1)
										quan[j].gameObject.SetActiveRecursively(true) ;
								}
								//切换界面
								perkselect = -1;
								infotype = 1;
								//更新信息
								changeinfo();
							}
						}
						else
						{
							//弹出框
							ShowMsgBox(4);
						}
					}
					// Only the first icon under the pointer handles the tap.
					break;
				}
			}						
			// The weapon icon indices 1–7 are fixed here, so weaponGUI, Data.gunHave and the icon
			// arrays need at least 8 entries. Selection happens on Began, not on release.
			for (i=1; i<8; i+=1) {
				//判断
				if (weaponGUI[i].HitTest(touchPoint) && touchPhase==TouchPhase.Began) {
					//播放音乐
					SoundPlay(3);
					//选武器
					gunselect = i;
					//属性
					perkselect = -1;
					for (j=1; j<8; j+=1) {
						if (Data.gunHave[j])
						{
							if (gunselect==j)
								weaponGUI[j].texture=GUN_SMALLICON_SELECT[j];
							else
								weaponGUI[j].texture=GUN_SMALLICON[j];
						}
						else
							weaponGUI[j].texture=GUN_SMALLICON_NOHAVE[j];
					}
					//界面切换
					infotype = 1;
					//信息更新
					changeinfo();
					//界面转换
					StartCoroutine(JieMianZhuanHuan());
					// Picking a weapon resets perkselect to -1 and restarts the transition
					// coroutine for the new picture.
					break;
				}
			}						
			//判断
			if (buyBigGUI.HitTest(touchPoint) && buyBigGUI.gameObject.activeSelf) {
				//更改图片
				buyBigGUI.GetComponent<ChangeImage>().Change() ;
				if (touchPhase == TouchPhase.Ended) {
					// infotype 1 buys the selected weapon, and infotype 2 buys the upgrade chosen
					// by perkselect. changeinfo hides the buy button once the item is owned or
					// maxed, and that hiding stops the button from being used again.
					switch(infotype){
					case 1:											
						// When money is short, a two-button popup with popupID 2 is shown. Its OK
						// opens the money page of the store.
						if (Data.playerMoney>=Data.weaponPrice[gunselect]) {
							//播放音乐
							SoundPlay(2);
							Data.playerMoney-=Data.weaponPrice[gunselect];
							PlayerPrefSec.SetInt("playerMoney", Data.playerMoney);
							Data.gunHave[gunselect]=true;
							PlayerPrefSec.SetBoolean("gunHave"+gunselect,true);
							changeinfo();
							//弹出框
							ShowMsgBox(2);
						}
						else
						{
							//弹出框
							ShowMsgBox(0,2, 2);
						}
						break;
					case 2:
						//属性增加
						switch (perkselect) {
						case 0:
							//伤害增加
							if (Data.playerMoney>=Data.damageUpgradePrice[gunselect, (Data.damagUpgradeLevel[gunselect]+1)]) {
								//播放音乐
								SoundPlay(2);
								// The price is read for the next level, so at level 3 the cost is
								// damageUpgradePrice[gunselect, 4]. The level is saved right after
								// the money.
								Data.playerMoney-=Data.damageUpgradePrice[gunselect, (Data.damagUpgradeLevel[gunselect]+1)];
								PlayerPrefSec.SetInt("playerMoney", Data.playerMoney);
								Data.damagUpgradeLevel[gunselect]+=1;
								PlayerPrefSec.SetInt("damagUpgradeLevel"+gunselect, Data.damagUpgradeLevel[gunselect]);
								changeinfo();
								//满级判断
								if (Data.damagUpgradeLevel[gunselect] >= 9) {
									//弹出框
									ShowMsgBox(2);
								}
							}
							else
							{
								//弹出框
								ShowMsgBox(0,2, 2);
							}
							break;
						case 1:
							//弹药增加
							if (Data.playerMoney>=Data.ammoUpgradePrice[gunselect, (Data.ammoUpgradeLevel[gunselect]+1)]) {
								//播放音乐
								SoundPlay(2);
								Data.playerMoney-=Data.ammoUpgradePrice[gunselect, (Data.ammoUpgradeLevel[gunselect]+1)];
								PlayerPrefSec.SetInt("playerMoney", Data.playerMoney);
								Data.ammoUpgradeLevel[gunselect]+=1;
								// maxAmmo is recomputed from the new level for every gun except 1
								// and 5. Gun 7 ignores ammoMultuple. With a count of 30 and a
								// multiplier of 2, gun 2 gets 60 and gun 7 gets 30, and the cast
								// truncates any fraction.
								PlayerPrefSec.SetInt("ammoUpgradeLevel"+gunselect, Data.ammoUpgradeLevel[gunselect]);
								//火箭炮弹药为10
								if (gunselect != 1 && gunselect != 5) Data.maxAmmo[gunselect]=(int)(Data.ammoUpgradeCount[gunselect, Data.ammoUpgradeLevel[gunselect]]*(gunselect != 7 ? Data.ammoMultuple : 1));
								changeinfo();
								if (Data.ammoUpgradeLevel[gunselect] >= 9) {
									//弹出框
									ShowMsgBox(2);
								}
							}
							else
							{
								//弹出框
								ShowMsgBox(0,2, 2);
							}
							break;
						case 2:
							//暴击增加
							if (Data.playerMoney>=Data.damageUpgradePrice[gunselect, (Data.critUpgradeLevel[gunselect]+1)]/2) {
								//播放音乐
								SoundPlay(2);
								// Crit upgrades reuse the damage price table at half price with
								// integer division, so 1501 costs 750.
								Data.playerMoney-=Data.damageUpgradePrice[gunselect, (Data.critUpgradeLevel[gunselect]+1)]/2;
								PlayerPrefSec.SetInt("playerMoney", Data.playerMoney);
								Data.critUpgradeLevel[gunselect]+=1;
								PlayerPrefSec.SetInt("critUpgradeLevel"+gunselect, Data.critUpgradeLevel[gunselect]);
								changeinfo();
								if (Data.critUpgradeLevel[gunselect] >= 9) {
									//弹出框
									ShowMsgBox(2);
								}
							}
							else
							{
								//弹出框
								ShowMsgBox(0,2, 2);
							}
							break;
						case 3:
							//暴头
							if (Data.playerMoney>=Data.perkPrice[gunselect]) {
								//播放音乐
								SoundPlay(2);
								// The perk is a single purchase stored as a bool, with no levels.
								Data.playerMoney-=Data.perkPrice[gunselect];
								PlayerPrefSec.SetInt("playerMoney", Data.playerMoney);
								Data.havePerk[gunselect]=true;
								PlayerPrefSec.SetBoolean("havePerk"+gunselect, true);
								changeinfo();
								//弹出框
								ShowMsgBox(2);
							}
							else
							{
								//弹出框
								ShowMsgBox(0,2, 2);
							}
							break;
						}
						break;
					}
				}
			}	
			//判断
			if (shopBtn.HitTest (touchPoint) && shopBtn.gameObject.activeSelf) {
				//更换图片
				shopBtn.GetComponent<ChangeImage>().Change() ;
				// The store opens on page 0, the money packs.
				if (touchPhase == TouchPhase.Ended) {
					//播放音乐
					SoundPlay(1);
					//设置界面切换
					optionIndex = 2;
					//读取界面
					LoadOption(optionIndex);
					//读取界面
					LoadStorePage(0);
				}
				yield break;
			}						
			//判断 
			if (playBtn.HitTest (touchPoint) && playBtn.gameObject.activeSelf) {
				//更换图片
				playBtn.GetComponent<ChangeImage>().Change () ;
				// The level select opens on the last viewed pageIndex. Because that value is
				// static, it survives scene reloads.
				if (touchPhase == TouchPhase.Ended) {
					//播放音乐
					SoundPlay(1);
					//设置界面切换
					optionIndex = 1;
					//读取界面
					LoadOption(optionIndex);
					//读取界面
					LoadPage(pageIndex);
				}
				yield break;
			}					
			//判断		
			if (backBtn.HitTest (touchPoint) && backBtn.gameObject.activeSelf) {
				//更换图片
				backBtn.GetComponent<ChangeImage>().Change () ;
				if (touchPhase == TouchPhase.Ended) {
					//光效
					if (gameObj[0].GetComponent<Zoom>().zoomState == 4) {
						//播放音乐
						SoundPlay(3);
						// When zoomed in on a perk (state 4), back zooms out toward the perk icon
						// given by perkselect, just as the icon tap does. In any other state it
						// loads the "mainmenu" scene.
						gameObj[0].GetComponent<Zoom>().Amplify(new Rect((0.5f - 2 * quanPos[4*(gunselect-1) + perkselect].x),(0.5f - 2 * quanPos[4*(gunselect-1) + perkselect].y),2f,2f)) ;
						//动画等待
						yield return new WaitForSeconds (1.0f / gameObj[0].GetComponent<Zoom>().ratio + 0.05f);
						if (gameObj[0].GetComponent<Zoom>().zoomState == 3) {
							//光效及大图缩小
							gameObj[3].active = false;
							for (j=0; j<quan.Length; j+=1)
								quan[j].gameObject.SetActiveRecursively(true) ;
						}
						//切换界面
						perkselect = -1;
						infotype = 1;
						//更新信息
						changeinfo();
					} 
					else {
						//播放音乐
						SoundPlay(1);
						//场景跳转
						Application.LoadLevel ("mainmenu");
					}
				}
				yield break;
			}      
		}
		else if (optionIndex == 1)
		{
			//判断
			if (levels[21].HitTest(touchPoint) && levels[21].gameObject.activeSelf) {
				//更改信息
				levels[21].GetComponent<ChangeImage>().Change () ;
				// levels[21] and levels[22] page backward and forward, and LoadPage wraps between
				// 0 and 5.
				if (touchPhase == TouchPhase.Ended) {
					//播放音乐
					SoundPlay(1);
					//更新关卡界面
					LoadPage(pageIndex-1) ;
				}
				yield break;
			}	
			//判断
			if (levels[22].HitTest(touchPoint) && levels[22].gameObject.activeSelf) {
				//更改信息
				levels[22].GetComponent<ChangeImage>().Change () ;
				if (touchPhase == TouchPhase.Ended) {
					//播放音乐
					SoundPlay(1);
					//更新关卡界面
					LoadPage(pageIndex+1) ;
				}
				yield break;
			}									
			//判断
			for (j=0; j<20; j+=1) {
				// Tiles 0–19 are the levels of the current page. The level number is
				// 20*pageIndex+j+1, so page 1, tile 4 is level 25, and any number above
				// Data.levelNum shows message 3.
				if (levels[j].HitTest(touchPoint) && levels[j].gameObject.activeSelf) {
					//更改信息
					levels[j].GetComponent<ChangeImage>().Change () ;
					if (touchPhase == TouchPhase.Ended) {
						//播放音乐
						SoundPlay(1);
						//判断是否已经解锁
						if(20*pageIndex+j+1 > Data.levelNum){
							ShowMsgBox(3) ;
						}
						else
						{
							//获取当前关卡
							Data.tmpLevel = 20*pageIndex+j+1 ;
							//不是全版
							if (Data.tmpLevel == 21 && !Data.isFullVersion){
								//内购
								perchaseIAP(12);
							}
							else
							{
								//关掉声音
								sounds[0].audio.Stop();
								// Level 21 without the full version starts purchase 12 instead.
								// The success popup for that purchase gets popupID 3, which then
								// loads the level. Preferences are saved before the scene changes.
								PlayerPrefSec.Save();
								// Level 1 sets levelIndex 3 and other levels set 2. Both then go
								// through the "loading" scene.
								if (Data.tmpLevel==1)
									//如果是第0段，使用新手场景
									Data.levelIndex = 3;
								else
									//转到场景界面
									Data.levelIndex = 2;
								Application.LoadLevel("loading");
							}
						}
					}
					yield break;
				}
			}			
			//判断
			if (levels[20].HitTest(touchPoint) && levels[20].gameObject.activeSelf) {
				//更改信息
				levels[20].GetComponent<ChangeImage>().Change () ;
				// Tile 20, shown only on page 5, starts with tmpLevel 0.
				if (touchPhase == TouchPhase.Ended) {
					//播放音乐
					SoundPlay(1);
					//默认为关卡
					Data.tmpLevel = 0;
					//关闭音乐
					sounds[0].audio.Stop();
					PlayerPrefSec.Save();
					Data.levelIndex = 2;
					//场景跳转
					Application.LoadLevel("loading");
				}
				yield break;
			}				
			//判断
			if (backBtn.HitTest (touchPoint) && backBtn.gameObject.activeSelf) {
				//更改图片
				backBtn.GetComponent<ChangeImage>().Change () ;
				if (touchPhase == TouchPhase.Ended) {
					//播放音乐
					SoundPlay(1);
					//保存
					PlayerPrefSec.Save();
					//设置主界面
					optionIndex = 0;
					//更新界面
					LoadOption(optionIndex);
				}
				yield break;
			} 
		}
		else if (optionIndex == 2)
		{
			//判断
			if (shopMoneyTitleBtn.HitTest(touchPoint) && shopMoneyTitleBtn.gameObject.activeSelf) {
				//更改图片
				shopMoneyTitleBtn.GetComponent<ChangeImage>().Change ();
				// The coroutine waits one frame before switching the store page.
				if(touchPhase == TouchPhase.Ended){
					//播放音乐
					SoundPlay(1);
					//延迟
					yield return null;
					//更新界面
					LoadStorePage(0) ;
				}
				yield break;
			}			
			//判断
			for (j=0; j<shopMoneyBtns.Length; j+=1) {
				// Money button j buys product j (0–5). shopMoneyPics must be at least as long as
				// shopMoneyBtns.
				if (shopMoneyBtns[j].HitTest(touchPoint) && shopMoneyBtns[j].gameObject.activeSelf) {
					//更改贴图
					shopMoneyBtns[j].GetComponent<ChangeImage>().Change ();
					shopMoneyPics[j].GetComponent<ChangeImage>().Change ();
					if(touchPhase == TouchPhase.Ended){
						//播放音乐
						SoundPlay(1);
						//内购
						perchaseIAP(j);
					}
					yield break;
				}
			}
			//判断
			if (shopGiftTitleBtn.HitTest(touchPoint) && shopGiftTitleBtn.gameObject.activeSelf) {
				//更改图片
				shopGiftTitleBtn.GetComponent<ChangeImage>().Change ();
				if (touchPhase == TouchPhase.Ended) {
					//播放音乐
					SoundPlay(1);
					//延迟
					yield return null;
					//更新界面
					LoadStorePage(1) ;
				}
				yield break;
			}
			//判断
			for (j=0; j<shopGiftBtns.Length; j+=1) {
				// Gift button j buys product 6+j and stops responding once Data.otherGift[j] is
				// set.
				if (shopGiftBtns[j].HitTest(touchPoint) && shopGiftBtns[j].gameObject.activeSelf && !Data.otherGift[j]) {
					//更改图片
					shopGiftBtns[j].GetComponent<ChangeImage>().Change ();
					shopGiftPics[j].GetComponent<ChangeImage>().Change ();
					if(touchPhase == TouchPhase.Ended){
						//播放音乐
						SoundPlay(1);
						//内购
						perchaseIAP(6+j);
					}
					yield break;
				}
			}
			//判断
			if (backBtn.HitTest (touchPoint) && backBtn.gameObject.activeSelf) {
				//更改图片
				backBtn.GetComponent<ChangeImage>().Change () ;
				if (touchPhase == TouchPhase.Ended) {
					//播放音乐
					SoundPlay(1);
					//保存
					PlayerPrefSec.Save();
					//设置界面切换
					optionIndex = 0;
					//更新界面
					LoadOption(optionIndex);
				}
				yield break;
			} 
		}
		//	延迟
		yield return null;
	}

	/// <summary>
	/// Popups the listener.
	/// </summary>
	/// <param name="par">Par.</param>
	public virtual void PopupListener(string par){
		//播放音乐
		SoundPlay (1);
		Debug.Log (par + "-----------");
		Debug.Log (popupID + "-----------");
		// popupID 1 follows a successful purchase and redraws money, gift buttons, weapon icons
		// and info. popupID 2 follows a money shortfall, where OK in either language opens the
		// store. popupID 3 follows the level unlock and loads the level held in Data.tmpLevel.
		if (popupID == 1) {
			//世界档案中内购成功
			moneyGUI.text = string.Empty + Data.playerMoney;
			//刷新礼包图片
			for (i=0; i<shopGiftBtns.Length; i+=1) {
				// Chinese textures are 32 for not-owned and 33 for owned gifts, and English ones
				// are 34 and 35. The gift picture is hidden once the gift is owned.
				shopGiftBtns[i].texture=UITextures[(Data.isCh)?((!Data.otherGift[i])?32:33):((!Data.otherGift[i])?34:35)];
				shopGiftPics[i].gameObject.guiTexture.enabled = (Data.otherGift[i])?false:true;
			}
			for (i=1; i<Data.gunHave.Length; i+=1) {
				if (Data.gunHave[i])
				{
					if (gunselect==i)
						weaponGUI[i].texture=GUN_SMALLICON_SELECT[i];
					else
						weaponGUI[i].texture=GUN_SMALLICON[i];
				}
				else
					weaponGUI[i].texture=GUN_SMALLICON_NOHAVE[i];
			}
			//更新信息
			changeinfo();
		} else {
			//当前页面为属性界面
			if (popupID == 2) { 
				//点击确定
				if(par=="确定" || par=="OK"){
					//播放音乐
					SoundPlay(1);
					optionIndex = 2;
					//读取界面
					LoadOption(optionIndex);
					//读取界面
					LoadStorePage(0);
				}
			}
			if (popupID == 3) {
				//关掉音乐
				sounds[0].audio.Stop();
				PlayerPrefSec.Save();
				//转到战斗场景中
				Data.levelIndex = 2;
				Application.LoadLevel ("loading");
			}				
		}
		// Reset afterward so that one-button popups from ShowMsgBox(int), which leave popupID
		// alone, fall through with no action.
		popupID=0;
	}

	/// <summary>
	/// Tasks the listener.
	/// </summary>
	/// <param name="par">Par.</param>
	public virtual void TaskListener(int par){
		// Only logs the value it receives.
		Debug.Log (par + "-------------------");
	}

	/// <summary>
	/// Languages the set.
	/// </summary>
	public virtual void LanguageSet(){
		// Chinese swaps upgradeInfoStr and the Data texts to their "2" variants. English uses the
		// "1" variants and copies English textures into shared UITextures slots, so later lookups
		// of slots 15, 16, 19–22, 36 and 38 pick English art. The copies leave their source slots
		// unchanged, so repeating them changes nothing.
		if (Data.isCh) {
			//支持异常的时候提示显示贴图
			waitImg.texture=UITextures[41] ;
			//改变内容
			upgradeInfoStr = upgradeInfoStr2;
			// Data is shared, so these assignments affect every later reader of errorTitle,
			// errorContent and upgradeName.
			Data.errorTitle = Data.errorTitle2;
			Data.errorContent = Data.errorContent2;
			Data.upgradeName = Data.upgradeName2;
			// The labels set here are compared against the popup result in PopupListener, which
			// accepts "确定" or "OK".
			btnString = "确定";
			btnString2 = "取消";
			//更新界面
			for(i=0;i<shopGiftBtns.Length;i+=1){
				shopMoneyBtns[i].texture=UITextures[32];
				shopGiftBtns[i].texture=UITextures[(!Data.otherGift[i])?32:33];
				shopGiftPics[i].gameObject.guiTexture.enabled = (Data.otherGift[i])?false:true;
			}
		} else {
			//支持异常的时候提示显示贴图
			waitImg.texture=UITextures[42] ;
			//改变内容
			Data.errorTitle = Data.errorTitle1;
			Data.errorContent = Data.errorContent1;
			Data.upgradeName = Data.upgradeName1;
			btnString = "OK";
			btnString2 = "Cancel";
			//更改按钮贴图
			playBtn.texture = UITextures[40];
			backBtn.texture = UITextures[31];
			UITextures[15]=UITextures[17];
			UITextures[16]=UITextures[18];
			UITextures[19]=UITextures[25];
			UITextures[20]=UITextures[26];
			UITextures[21]=UITextures[27];
			UITextures[22]=UITextures[28];
			UITextures[36]=UITextures[37];
			UITextures[38]=UITextures[39];
			buyBigGUI.texture=UITextures[36];
			shopMoneyTitleBtn.texture = UITextures[19];
			shopMoneyTitleBtn.GetComponent<ChangeImage>().mouseDownImage = UITextures[19];
			shopGiftTitleBtn.texture = UITextures[22];
			shopGiftTitleBtn.GetComponent<ChangeImage>().mouseDownImage = UITextures[21];
			// The six gift labels follow otherGift indices 0–5, which are products 6–11.
			shopGiftText[0].text="Weapons Unlock";
			shopGiftText[1].text="Insta-reloading";
			shopGiftText[2].text="Weapons Max";
			shopGiftText[3].text="Defence Lv1";
			shopGiftText[4].text="Defence Lv2";
			shopGiftText[5].text="Defence Lv3";
			// The loop bound is shopGiftBtns.Length, so shopMoneyBtns and shopGiftPics must be at
			// least that long.
			for(i=0;i<shopGiftBtns.Length;i+=1){
				shopMoneyBtns[i].texture=UITextures[34];
				shopGiftBtns[i].texture=UITextures[(!Data.otherGift[i])?34:35];
				shopGiftPics[i].gameObject.guiTexture.enabled = (Data.otherGift[i])?false:true;
			}
		}
	}

	/// <summary>
	/// Loads the option.
	/// </summary>
	/// <param name="index">Index.</param>
	public virtual void LoadOption(int index){
		// gameObj[5] holds the level select page and gameObj[6] holds the store. Index 0 hides
		// both, and index 1 also draws the current level page.
		optionIndex = index;
		switch (index) {
		case 0:
			//属性界面
			gameObj[5].SetActiveRecursively(false) ;
			gameObj[6].SetActiveRecursively(false) ;			
			break;
		case 1:
			//关卡选择界面
			gameObj[5].SetActiveRecursively(true) ;
			gameObj[6].SetActiveRecursively(false) ;
			LoadPage(pageIndex) ;			
			break;
		case 2:
			//购物界面
			gameObj[5].SetActiveRecursively(false) ;
			gameObj[6].SetActiveRecursively(true) ;			
			break;
		}
	}

	/// <summary>
	/// Loads the page.
	/// </summary>
	/// <param name="index">Index.</param>
	public virtual void LoadPage(int index){
		//循环
		if (index > 5) {
			// Pages wrap, so 6 becomes 0 and -1 becomes 5. Page 5 is the extra mode page.
			index = 0;
		} else if (index < 0){
			index = 5;
		}
		//每页显示的关卡信息
		pageIndex = index;
		// Page 5 hides the twenty level tiles and their numbers and shows only tile 20.
		if (pageIndex == 5) {
			//隐藏关卡标识
			for (i=0; i<20; i+=1) {
				levels[i].gameObject.active = false;
				levelNumbers[i].gameObject.active = false;
			}
			levels[20].gameObject.active = true;
		}else
		{
			levels[20].gameObject.active = false;
			for (j=0; j<20; j+=1) {
				//启用关卡信息
				levels[j].gameObject.active = true;
				levelNumbers[j].gameObject.active = true;
				//判断
				if (20*pageIndex+j+1 < Data.levelNum) {
					//通过显示
					switch (pageIndex) {
					case 0:
						// Textures follow the pattern 3*page + offset: +2 for levels below
						// levelNum, +0 for the level equal to levelNum, +1 for levels above. For
						// page 2 that is 8, 6 and 7.
						levels[j].texture = UITextures[2];
						break;
					case 1:
						levels[j].texture = UITextures[5];
						break;
					case 2:
						levels[j].texture = UITextures[8];
						break;
					case 3:
						levels[j].texture = UITextures[11];
						break;
					case 4:
						levels[j].texture = UITextures[14];
						break;
					}
				}
				else if (20*pageIndex+j+1 == Data.levelNum) {
					//解除显示
					switch (pageIndex) {
					case 0:
						levels[j].texture = UITextures[0];	
						break;
					case 1:
						levels[j].texture = UITextures[3];
						break;
					case 2:
						levels[j].texture = UITextures[6];
						break;
					case 3:
						levels[j].texture = UITextures[9];
						break;
					case 4:
						levels[j].texture = UITextures[12];
						break;
					}
				}
				else
				{
					switch (pageIndex) {
					case 0:
						levels[j].texture = UITextures[1];
						break;
					case 1:
						levels[j].texture = UITextures[4];
						break;
					case 2:
						levels[j].texture = UITextures[7];
						break;
					case 3:
						levels[j].texture = UITextures[10];
						break;
					case 4:
						levels[j].texture = UITextures[13];
						break;
					}
				}
				//显示关卡数
				levelNumbers[j].text = string.Empty + (20*pageIndex+j+1) ;
			}
		}
		//改变标识
		if (pageIndex == 5)
			gameMode.texture = UITextures[16];
		else
			gameMode.texture = UITextures[15];
	}

	/// <summary>
	/// Loads the store page.
	/// </summary>
	/// <param name="index">Index.</param>
	public virtual void LoadStorePage(int index){
		// Page 0 shows money packs and page 1 shows gifts. Because shopMoneyBtns.Length also
		// indexes shopGiftBtns, the two arrays must match in length.
		switch (index) {
		case 0:
			//显示
			shopMoneyTitleBtn.texture = UITextures[19];
			shopGiftTitleBtn.texture = UITextures[22];
			//切换购买金钱界面
			for (i=0; i<shopMoneyBtns.Length; i+=1) {
				shopMoneyBtns[i].gameObject.SetActiveRecursively(true) ;
				shopGiftBtns[i].gameObject.SetActiveRecursively(false) ;
			}
			break;
		case 1:
			//显示
			shopGiftTitleBtn.texture = UITextures[21];
			shopMoneyTitleBtn.texture = UITextures[20];
			//切换购买礼包界面
			for (i=0; i<shopMoneyBtns.Length; i+=1) {
				shopMoneyBtns[i].gameObject.SetActiveRecursively(false) ;
				shopGiftBtns[i].gameObject.SetActiveRecursively(true) ;
			}
			break;
		}
	}

	/// <summary>
	/// Changeinfo this instance.
	/// </summary>
	public virtual void changeinfo(){
		// infotype 1 shows weapon name, price or bought state, and ammo as maxAmmo/maxAmmo when
		// owned, or 0/maxAmmo otherwise. infotype 2 shows the chosen perk's level, effect and next
		// price.
		switch (infotype) {
		case 1:
			//名字信息
			info_nameGUI.text = weaponName[gunselect];
			if (Data.gunHave[gunselect])
				//信息
				info_priceGUI.text = (Data.isCh)?"已购买":"Already bought" ;
			else
				//信息
				info_priceGUI.text = (Data.isCh)?"价格:"+Data.weaponPrice[gunselect]:"Price:"+Data.weaponPrice[gunselect] ;
			buyBigGUI.texture = (Data.isCh)?UITextures[36]:UITextures[37];
			buyBigGUI.gameObject.active = !Data.gunHave[gunselect];
			//弹药量
			ammoGUI.text = (Data.isCh)?("弹药:"+((Data.gunHave[gunselect])?Data.maxAmmo[gunselect]:0)+"/"+Data.maxAmmo[gunselect]):("Ammo:"+((Data.gunHave[gunselect])?Data.maxAmmo[gunselect]:0)+"/"+Data.maxAmmo[gunselect]) ;
			upgradeInfo.text = string.Empty ;
			break;
		case 2:
			//名字信息
			if (perkselect != -1) info_nameGUI.text = Data.upgradeName[4*(gunselect-1)+perkselect];
			buyBigGUI.texture = (Data.isCh)?UITextures[38]:UITextures[39];
			switch (perkselect) {
			case 0:
				//属性
				buyBigGUI.gameObject.active = !(Data.damagUpgradeLevel[gunselect]>=9);
				//级别
				ammoGUI.text = (Data.isCh)?"级别:"+Data.damagUpgradeLevel[gunselect]+"/9":"Level:"+Data.damagUpgradeLevel[gunselect]+"/9" ;
				//描述
				upgradeInfo.text = (Data.isCh)?"伤害:"+Data.damagUpgradeCount[gunselect, (Data.damagUpgradeLevel[gunselect])]+((Data.damagUpgradeLevel[gunselect]>=9)?string.Empty:"→"+Data.damagUpgradeCount[gunselect, (Data.damagUpgradeLevel[gunselect]+1)]):"Damage:"+Data.damagUpgradeCount[gunselect, (Data.damagUpgradeLevel[gunselect])]+((Data.damagUpgradeLevel[gunselect]>=9)?string.Empty:"→"+Data.damagUpgradeCount[gunselect, (Data.damagUpgradeLevel[gunselect]+1)]) ;
				// At level 9 the panel shows the bought text. Otherwise it shows the price of
				// level+1, and the effect line shows current→next, such as count[g,2]→count[g,3]
				// at level 2.
				info_priceGUI.text = (Data.damagUpgradeLevel[gunselect]>=9)?(Data.isCh)?"已购买":"Already bought":(Data.isCh)?"价格:"+Data.damageUpgradePrice[gunselect, (Data.damagUpgradeLevel[gunselect]+1)]:"Price:"+Data.damageUpgradePrice[gunselect, (Data.damagUpgradeLevel[gunselect]+1)] ;
				break;
			case 1:
				//属性
				buyBigGUI.gameObject.active = !(Data.ammoUpgradeLevel[gunselect]>=9);
				//级别
				ammoGUI.text = (Data.isCh)?"级别:"+Data.ammoUpgradeLevel[gunselect]+"/9":"Level:"+Data.ammoUpgradeLevel[gunselect]+"/9" ;
				//描述
				upgradeInfo.text = (Data.isCh)?"弹夹容量:"+Data.ammoUpgradeCount[gunselect, (Data.ammoUpgradeLevel[gunselect])]+((Data.ammoUpgradeLevel[gunselect]>=9)?string.Empty:"→"+Data.ammoUpgradeCount[gunselect, Data.ammoUpgradeLevel[gunselect]+1]):"Clip Size:"+Data.ammoUpgradeCount[gunselect, (Data.ammoUpgradeLevel[gunselect])]+((Data.ammoUpgradeLevel[gunselect]>=9)?string.Empty:"→"+Data.ammoUpgradeCount[gunselect, Data.ammoUpgradeLevel[gunselect]+1]) ;
				info_priceGUI.text = (Data.ammoUpgradeLevel[gunselect]>=9)?(Data.isCh)?"已购买":"Already bought":(Data.isCh)?"价格:"+Data.ammoUpgradePrice[gunselect, (Data.ammoUpgradeLevel[gunselect]+1)]:"Price:"+Data.ammoUpgradePrice[gunselect, (Data.ammoUpgradeLevel[gunselect]+1)] ;
				break;
			case 2:
				//属性
				buyBigGUI.gameObject.active = !(Data.critUpgradeLevel[gunselect]>=9);
				//级别
				ammoGUI.text = (Data.isCh)?"级别:"+Data.critUpgradeLevel[gunselect]+"/9":"Level:"+Data.critUpgradeLevel[gunselect]+"/9" ;
				//描述
				upgradeInfo.text = (Data.isCh)?"暴击几率:"+(Data.critUpgradeLevel[gunselect]*Data.critAddValue)+((Data.critUpgradeLevel[gunselect]>=9)?string.Empty:"→"+(Data.critUpgradeLevel[gunselect]+1)*Data.critAddValue):"Crit Rate:"+(Data.critUpgradeLevel[gunselect]*Data.critAddValue)+((Data.critUpgradeLevel[gunselect]>=9)?string.Empty:"→"+(Data.critUpgradeLevel[gunselect]+1)*Data.critAddValue) ;
				// The crit rate is level*critAddValue, so level 3 with 5 per level shows "15→20".
				// The price is half the damage price, as in DealControl.
				info_priceGUI.text = (Data.critUpgradeLevel[gunselect]>=9)?(Data.isCh)?"已购买":"Already bought":(Data.isCh)?"价格:"+(Data.damageUpgradePrice[gunselect, (Data.critUpgradeLevel[gunselect]+1)]/2):"Price:"+(Data.damageUpgradePrice[gunselect, (Data.critUpgradeLevel[gunselect]+1)]/2) ;
				break;
			case 3:
				//属性
				buyBigGUI.gameObject.active = !Data.havePerk[gunselect];
				//级别
				ammoGUI.text = (Data.isCh)?"级别:"+((Data.havePerk[gunselect])?"1":"0")+"/1":"Level:"+((Data.havePerk[gunselect])?"1":"0")+"/1" ;
				//描述
				upgradeInfo.text = upgradeInfoStr[gunselect] ;
				//价格
				info_priceGUI.text = (Data.havePerk[gunselect])?(Data.isCh)?"已购买":"Already bought":(Data.isCh)?"价格:"+Data.perkPrice[gunselect]:"Price:"+Data.perkPrice[gunselect] ;
				break;
			}
			break;
		}
		//小圆圈显示
		ShengJi[0].enabled = (Data.damagUpgradeLevel[gunselect]<9);
		// The upgrade markers and the money label are refreshed on every call, whatever infotype
		// is.
		ShengJi[1].enabled = (Data.ammoUpgradeLevel[gunselect]<9);
		ShengJi[2].enabled = (Data.critUpgradeLevel[gunselect]<9);
		ShengJi[3].enabled = !Data.havePerk[gunselect];
		moneyGUI.text = string.Empty + Data.playerMoney;
	}

	/// <summary>
	/// 解锁后的弹出框
	/// </summary>
	/// <param name="msgIndex">Message index.</param>
	public virtual void ShowMsgBox(int msgIndex){
		// Leaves popupID unchanged, so closing this popup triggers no follow-up action.
		PopupManager.CallPopupOneButton (Data.errorTitle [msgIndex], Data.errorContent [msgIndex], btnString);
	}

	/// <summary>
	/// Shows the message box.
	/// </summary>
	/// <param name="btnNum">yes, no button num</param>
	/// <param name="poID">yes button index</param>
	public virtual void ShowMsgBox(int msgIndex, int btnNum, int poID){
		//弹出框显示
		if (btnNum == 1)
			PopupManager.CallPopupOneButton (Data.errorTitle [msgIndex], Data.errorContent [msgIndex], btnString);
		else if (btnNum == 2)
			PopupManager.CallPopupTwoButtons (Data.errorTitle [msgIndex], Data.errorContent [msgIndex], btnString, btnString2);
		// popupID is recorded for PopupListener. A btnNum other than 1 or 2 shows nothing but
		// still sets it.
		popupID = poID;
	}

	/// <summary>
	/// 界面转换
	/// </summary>
	public virtual IEnumerator JieMianZhuanHuan (){
		//隐藏属性文本框
		for (i=0; i<4; i+=1) {
			//属性提升界面图标消除
			quan[i].gameObject.active = false;
			// The transition runs only when the zoom is in state 0, 1 or 3, or the big picture's x
			// scale is 2. If a gun was shown before, it shrinks back to that gun's gunRec slot and
			// the code waits 1/ratio + 0.05 s. It then sets the new big texture and grows it from
			// gunRec[gunselect-1].
			ShengJi[i].gameObject.active = false;
		}
		//当前状态不是转换时候
		if (!(gameObj[0].GetComponent<Zoom>().zoomState != 3 && gameObj[0].GetComponent<Zoom>().zoomState != 0 && gameObj[0].GetComponent<Zoom>().zoomState != 1 && gameObj[0].transform.localScale.x != 2)) {
			//之前选过武器
			if (gunOldSelect!=0) {
				//是全屏状态
				if (gameObj[0].GetComponent<Zoom>().zoomState == 3)
					//光效闭合
					gameObj[3].active = false;
				//大图恢复原状
				if (gameObj[0].transform.localScale.x == 2)
					gameObj[0].GetComponent<Zoom>().Minify(new Rect (gunRec[gunOldSelect-1].x-gameObj[0].transform.position.x, gunRec[gunOldSelect-1].y-gameObj[0].transform.position.y, -1, -1)) ;
				else
					gameObj[0].GetComponent<Zoom>().Minify(gunRec[gunOldSelect-1]) ;
				//背景图片缩小
				gameObj[1].GetComponent<Zoom>().Minify() ;
				//底板恢复
				gameObj[2].GetComponent<Zoom>().Minify() ;
				//设置之前的选武器为当前选中的武器
				gunOldSelect=gunselect;
				//等待动画
				yield return new WaitForSeconds (1.0f / gameObj[0].GetComponent<Zoom>().ratio + 0.05f) ;
			}
			else
				//设置之前的选武器为当前选中的武器
				gunOldSelect=gunselect;
			//显示武器大图
			weaponBigPicGUI.texture = GUN_BIGICON[gunselect] ;
			//大图显示
			gameObj[0].GetComponent<Zoom>().Amplify(gunRec[gunselect-1], true) ;
			//背景图片变大动画
			gameObj[1].GetComponent<Zoom>().Amplify(true) ;
			//属性底板显示
			gameObj[2].GetComponent<Zoom>().Amplify(true);
			//光图消除
			gameObj[3].active = false;
			//等待动画
			yield return new WaitForSeconds (1.0f / gameObj[0].GetComponent<Zoom>().ratio + 0.05f) ;
			//当前大图变到全屏状态时
			if (gameObj[0].transform.localScale.x == 1) { 
				//属性图标显示
				for (i=0; i<4; i+=1) {
					// Perk icons return only if the picture ended at x scale 1. They are placed
					// from quanPos for the current gun.
					quan[i].gameObject.active = true;
					ShengJi[i].gameObject.active = true;
					//设置属性图标的位置
					quan[i].transform.position = quanPos[4*(gunselect-1) + i];
				}
			}
		}
	}

	/// <summary>
	/// Sounds the play.
	/// </summary>
	/// <param name="soundType">Sound type.</param>
	public virtual void SoundPlay(int soundType){
		if (Data.soundEnable) {
			//播放音乐
			sounds[soundType].audio.Stop();
			// Stopping first restarts the clip from the beginning when taps come quickly.
			sounds[soundType].audio.Play() ;
		}
	}

	/// <summary>
	/// 内购监听
	/// </summary>
	public virtual void perchaseIAP(int iapIndex){
		// The wait image blocks DealControl until IAPListener hides it.
		lostFocus=false;
		//等待画面显示出来
		waitImg.enabled = true;
		if (Application.platform == RuntimePlatform.Android) {
			//调用Android内购服务
			GoogleIAB.purchaseProduct (Data.iapStr[iapIndex]);
		} else {
			//直接发钱，测试用
			lostFocus = true;
			// Outside Android no store is called. lostFocus is set so that IAPListener accepts the
			// product id passed straight in.
			IAPListener(Data.iapStr[iapIndex]);
		}
	}

	/// <summary>
	/// Iaps the listener.
	/// </summary>
	/// <param name="strResult">String result.</param>
	public virtual void IAPListener(string strResult){
		//内购之后的临时金钱
		int tmpPlayerMoney = Data.playerMoney;
		//隐藏等待画面
		waitImg.enabled=false;
		//判断是否成功或失败
		if (strResult != "fail" && !lostFocus && PlayerPrefs.GetInt("Restore") == 0 ) {
			// A result is ignored unless it is "fail", focus or pause was seen after the purchase
			// began, or the "Restore" pref is nonzero. The wait image is hidden in every case.
			return;
		}
		// The flag is cleared as soon as a result is accepted, including for "cancel".
		PlayerPrefs.SetInt ("Restore",0);
		//内购成功
		if (strResult == Data.iapStr[0]) {
			//赠送5000金币
			Data.playerMoney+=5000;
		} else if (strResult == Data.iapStr[1]) {
			//赠送22500金币
			Data.playerMoney+=22500;
		} else if (strResult == Data.iapStr[2]) {
			//赠送40000金币
			Data.playerMoney+=40000;
		} else if (strResult == Data.iapStr[3]) {
			//赠送90000金币
			Data.playerMoney+=90000;
		} else if (strResult == Data.iapStr[4]) {
			//赠送200000金币
			Data.playerMoney+=200000;
		} else if (strResult == Data.iapStr[5]) {
			//赠送500000金币
			Data.playerMoney+=500000;
		} else if (strResult == Data.iapStr[6]) {
			//武器全解锁
			Debug.Log("武器全解锁");
			Data.otherGift[0]=true;
			PlayerPrefSec.SetBoolean("otherGift0",true);
			// Unlocks and saves every gun from index 1 up.
			for (i=1; i<Data.gunHave.Length; i+=1){
				Data.gunHave[i] = true;
				PlayerPrefSec.SetBoolean("gunHave"+i,true);
			}
		} else if (strResult == Data.iapStr[7]) {
			//换弹时间取消
			Debug.Log("取消所有武器换弹时间");
			Data.otherGift[1]=true;
			PlayerPrefSec.SetBoolean("otherGift1",true);
		} else if (strResult == Data.iapStr[8]) {
			//武器满级
			Debug.Log("所有武器满级");
			Data.otherGift[2]=true;
			PlayerPrefSec.SetBoolean("otherGift2",true);
			// Maxes every gun: owned, damage, ammo and crit at 9, and perk true. maxAmmo uses the
			// same rule as the ammo upgrade.
			for (i=1; i<Data.gunHave.Length; i+=1){
				Data.gunHave[i] = true;
				PlayerPrefSec.SetBoolean("gunHave"+i,true);
				Data.damagUpgradeLevel[i] = 9;
				PlayerPrefSec.SetInt("damagUpgradeLevel"+i,9) ;
				Data.ammoUpgradeLevel[i] = 9;
				PlayerPrefSec.SetInt("ammoUpgradeLevel"+i,9) ;
				if (i != 1 && i != 5) Data.maxAmmo[i]=(int)(Data.ammoUpgradeCount[i, Data.ammoUpgradeLevel[i]]*(i != 7 ? Data.ammoMultuple : 1));
				Data.critUpgradeLevel[i] = 9;
				PlayerPrefSec.SetInt("critUpgradeLevel"+i,9) ;
				Data.havePerk[i] = true;
				PlayerPrefSec.SetBoolean("havePerk"+i,true);
			}
		} else if (strResult == Data.iapStr[9]) {
			//防御等级1
			Data.otherGift[3]=true;
			PlayerPrefSec.SetBoolean("otherGift3",true);
		} else if (strResult == Data.iapStr[10]) {
			//防御等级2
			Data.otherGift[4]=true;
			PlayerPrefSec.SetBoolean("otherGift4",true);
		} else if (strResult == Data.iapStr[11]) {
			//防御等级3
			Data.otherGift[5]=true;
			PlayerPrefSec.SetBoolean("otherGift5",true);
		} else if (strResult == Data.iapStr[12]) {
			//关卡解锁
			Data.isFullVersion=true;
			PlayerPrefSec.SetBoolean("isFullVersion",true);
			Debug.Log("关卡已开启");
		} else if (strResult == "cancel") {
			//用户取消内购时，不做任何提示
			Debug.Log("取消内购");
			// A cancel returns with no popup and no save.
			return;
		} else if (strResult == "fail") {
			//内购失败
			Debug.Log("内购失败");
			// A failure shows message 1 and returns before the money save.
			ShowMsgBox(1);
			return;
		}
		//购买成功，弹出对话框
		if (strResult == Data.iapStr[12]) ShowMsgBox(2, 1, 3);
		else ShowMsgBox(2, 1, 1);
		//保存内购之后的金钱
		PlayerPrefSec.SetInt("playerMoney", Data.playerMoney);
		// allMoney grows only by what this purchase added. Product 1 adds 22500, and non-money
		// products add 0.
		Data.allMoney += Data.playerMoney - tmpPlayerMoney;
		PlayerPrefSec.SetInt("allMoney", Data.allMoney);
		//保存属性
		PlayerPrefSec.Save();
	}

	/// <summary>
	/// Raises the application focus event.
	/// </summary>
	public virtual void OnApplicationFocus(){
		// Sets lostFocus, which lets a pending purchase result through in IAPListener.
		lostFocus = true;
	}
	
	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	public virtual void OnApplicationPause(){
		// Pausing sets the same flag as losing focus.
		lostFocus = true;
	}
}
