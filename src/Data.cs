/*
 * Holds the game's global state in static fields and loads it. LoadData fills the per-weapon
 * upgrade price and value tables from fixed formulas, then reads settings, money, level progress,
 * owned weapons, upgrade levels and perks through PlayerPrefSec. Weapon slots 1 to 7 index the
 * per-weapon arrays, and LoadData never writes slot 0. The upgrade tables stay all zero until
 * LoadData runs, and it also overwrites maxAmmo for slots 2, 3, 4, 6 and 7 from the stored clip
 * level. The string arrays hold English and Chinese variants of the upgrade names and message
 * texts side by side.
 */
using System;
using UnityEngine;

[Serializable]
public class Data : MonoBehaviour {

	[NonSerialized]
	public static string appleID = "APPLE_APP_ID";

	[NonSerialized]
	public static bool isCh;
	[NonSerialized]
	public static bool runOnPC = true;
	
	[NonSerialized]
	public static bool PingFen;
	[NonSerialized]
	public static bool firstRun;
	[NonSerialized]
	public static bool firstGame;
	[NonSerialized]
	public static bool gameOver;
	
	[NonSerialized]
	public static bool runOnIPad;
	[NonSerialized]
	public static int levelIndex;
	
	[NonSerialized]
	public static bool isFullVersion;

	
	
	[NonSerialized]
	public static string MAC = "None";
	
	public static void LoadData(){		
		

		
	
	//=================================升级武器的价格和数量
		for(int i = 0; i < 10; i++){	
			damageUpgradePrice[1,i] = 180 * i;
			
			damagUpgradeCount[1,i] = 10 + i;
			
			ammoUpgradePrice[1,i] = 120 * i;
			
			ammoUpgradeCount[1,i] = 7 + i;
		}
		
		for(int i = 0; i < 10; i++){
			damageUpgradePrice[2,i] = 360 * i;
			
			damagUpgradeCount[2,i] = 12 + 2 * i;
			
			ammoUpgradePrice[2,i] = 300 * i;
			
			ammoUpgradeCount[2,i] = 30 + 3 * i;
		}
		
		
		for(int i = 0; i < 10; i++){
			damageUpgradePrice[3, i] = 1800 * i;
			
			damagUpgradeCount[3,i] = 25 + 3 * i;
			
			ammoUpgradePrice[3, i] = 900 * i;
			
			ammoUpgradeCount[3, i] = 30 + 3 * i;
		}
		
		for(int i = 0; i < 10; i++){
			damageUpgradePrice[4, i] = 2250 * i;
			
			damagUpgradeCount[4, i] = 180 + 18 * i;
			
			ammoUpgradePrice[4, i] = 1200 * i;
			
			ammoUpgradeCount[4, i] = 10 + i;
		}
		
		for(int i = 0; i < 10; i++){
			damageUpgradePrice[5, i] = 600 * i;
			
			damagUpgradeCount[5, i] =150 + 15 * i;
			
			ammoUpgradePrice[5, i] = 900 * i;
			
			// Slot 5 stores fractions here, starting at 0.7 at level 0 and rising by 0.1 per level
			// to 1.6 at level 9. The maxAmmo formula below skips slot 5, so nothing in this file
			// turns these values into a count.
			ammoUpgradeCount[5, i] = 0.7f + 0.1f * i;
		}
		
		for(int i = 0; i < 10; i++){
			damageUpgradePrice[6, i] = 1050 * i;
			
			damagUpgradeCount[6, i] = 30 + 3 * i;
			
			ammoUpgradePrice[6, i] = 300 * i;
			
			ammoUpgradeCount[6, i] = 8 + i;
		}
		
		for(int i = 0; i < 10; i++){
			damageUpgradePrice[7, i] = 1500 * i;
			
			damagUpgradeCount[7, i] = 50 + 5 * i;
			
			ammoUpgradePrice[7, i] = 1200 * i;
			
			ammoUpgradeCount[7, i] = 50 + 5 * i;
		}
		
		isCh = PlayerPrefSec.GetBoolean("isCh");
		
		// The stored flag is read only while the value is still false, so a true value set earlier
		// in the session is kept on a reload.
		if(!isFullVersion){
			isFullVersion = PlayerPrefSec.GetBoolean("isFullVersion");
		}
		
			PingFen = PlayerPrefSec.GetBoolean("PingFen");
			
		
		// The flag is read with a default of true and false is then stored, so firstRun is true
		// only during the first launch's session; later loads read false.
		firstRun = PlayerPrefSec.GetBoolean("firstRun", true);
		if (firstRun) {
			PlayerPrefSec.SetBoolean("firstRun", false);
		}
		
		// Nothing here writes firstGame, so while the stored value is missing or true, every load
		// forces PingFen to true and overrides the value just read.
		firstGame = PlayerPrefSec.GetBoolean("firstGame", true);
		if (firstGame) {
			PingFen = true;
		}
		
		soundEnable = PlayerPrefSec.GetBoolean("soundEnable", true);
		musicEnable = PlayerPrefSec.GetBoolean("musicEnable", true);
		showInfo = PlayerPrefSec.GetBoolean("showInfo", true);
		
		playerMoney = PlayerPrefSec.GetInt("playerMoney");
		
		allMoney = PlayerPrefSec.GetInt("allMoney");

	//加载关卡数据===============
		levelNum = PlayerPrefSec.GetInt("levelNum",1);
		if(levelNum == 0){
			levelNum = 1;
		}
	
	
	//加载武器数据====================
		
		
		for(int i = 1; i < gunHave.Length; i++){
			// Slots 1 and 5 are marked owned whatever was stored, which matches their weaponPrice
			// of 0.
			gunHave[i] = PlayerPrefSec.GetBoolean("gunHave" + i);
			gunHave[1] = gunHave[5] = true;
			
			damagUpgradeLevel[i] = PlayerPrefSec.GetInt("damagUpgradeLevel" + i);		
			ammoUpgradeLevel[i] = PlayerPrefSec.GetInt("ammoUpgradeLevel" + i);
			switch(i){
				case 1 :
				case 5 :
					break;
				default :
					//这个公式设置最大数量
					maxAmmo[i] = (int)(ammoUpgradeCount[i ,ammoUpgradeLevel[i]] * (i != 7 ? ammoMultuple : 1));
					break;
			}
			
			critUpgradeLevel[i] = PlayerPrefSec.GetInt("critUpgradeLevel" + i);
			
			havePerk[i] = PlayerPrefSec.GetBoolean("havePerk" + i);
		}
		
		
		for(int i = 0; i < otherGift.Length; i++){
			otherGift[i] = PlayerPrefSec.GetBoolean("otherGift" + i);
		}
		
		
		
		
	}
	
	
	
	
//_=============以上是升级项目地数量和价格	
		

	[NonSerialized]
    public static float playerHP; 
    [NonSerialized]
    public static float playerHPMax = 250;
    [NonSerialized]
    public static float frontDoorHP;
    [NonSerialized]
    public static float backDoorHP;
    [NonSerialized]
    public static float doorHPMax = 100;
    
    
    //无尽模式的临时关卡
    [NonSerialized]
    public static float pushTime = 15;
    [NonSerialized]
    public static int tmpLevel = 1;
    [NonSerialized]
    public static int maxLevel = 100;
    
//以下是大玩家目前的数据
    
    [NonSerialized]
    public static int levelNum;
    
    [NonSerialized]
    public static int playerMoney;//已有金钱
    [NonSerialized]		
	public static int allMoney;//总金钱
	
	[NonSerialized]
    public static string[] upgradeName = new string[28];
    
    
    //是否音效打开，是否音乐打开，
    [NonSerialized]
    public static bool soundEnable;
    [NonSerialized]
    public static bool musicEnable;
    
    [NonSerialized]
    public static bool showInfo;
	
    //已有枪械
	[NonSerialized]
    public static bool[] gunHave = new bool[8];
	//已有技能
    [NonSerialized]
    public static bool[] havePerk = new bool[8];
    
    [NonSerialized]
    public static bool[] otherGift = new bool[6];
    
    /// <summary>
    /// The names form seven rows of four: damage, clip or a similar stat, crit, and a special
    /// upgrade. upgradeName2 keeps the same order in Chinese.
    /// </summary>
    [NonSerialized]
    public static string[] upgradeName1 = new string[]{
    	"Damage Upgrade","Clip Upgrade","Crit Upgrade","Handgun Scope",
    	"Damage Upgrade","Clip Upgrade","Crit Upgrade","Quick Reload",
    	"Damage Upgrade","Clip Upgrade","Crit Upgrade","Laser Sight",
    	"Damage Upgrade","Clip Upgrade","Crit Upgrade","AP Bullet",
    	"Damage Upgrade","Radius Upgrade","Crit Upgrade","Healing Grenade",
    	"Damage Upgrade","Clip Upgrade","Crit Upgrade","Full-Auto Conv",
    	"Damage Upgrade","Capacity Upgrade","Crit Upgrade","Blood Heal"
    };
    
    [NonSerialized]
    public static string[] upgradeName2 = new string[]{
    	"伤害提升","弹夹提升","暴击提升","手枪瞄准镜",
    	"伤害提升","弹夹提升","暴击提升","快速装弹",
    	"伤害提升","弹夹提升","暴击提升","激光瞄准",
    	"伤害提升","弹夹提升","暴击提升","穿甲子弹",
    	"伤害提升","爆炸范围提升","暴击提升","医疗手雷",
    	"伤害提升","弹夹提升","暴击提升","全自动改造",
    	"伤害提升","容量提升","暴击提升","血腥治疗"
    };
    
    /// <summary>
    /// The array is indexed by weapon slot. The zero prices at 1 and 5 go with the two slots that
    /// LoadData always marks as owned.
    /// </summary>
    [NonSerialized]
    public static int[] weaponPrice = new int[]{0,0,1350,6000,10000,0,2500,6000};
    [NonSerialized]
    public static int[] perkPrice = new int[]{0,1500,750,1200,4500,1500,2400,3600};

	[NonSerialized]
    public static int[] maxAmmo = new int[]{0,999,480,360,80,3,120,50};
	/// <summary>
	/// Rows are weapon slots 0 to 7 and columns are upgrade levels 0 to 9; row 0 stays zero.
	/// </summary>
	[NonSerialized]
    public static int[,] damageUpgradePrice = new int[8,10];
	[NonSerialized]
    public static float[,] damagUpgradeCount = new float[8,10];
	[NonSerialized]
    public static int[,] ammoUpgradePrice = new int[8,10];
	[NonSerialized]
    public static float[,] ammoUpgradeCount = new float[8,10];
	
	[NonSerialized]
	public static int[] damagUpgradeLevel = new int[8];
	[NonSerialized]
	public static int[] ammoUpgradeLevel = new int[8];
	
	[NonSerialized]
	public static int[] critUpgradeLevel = new int[8];
	[NonSerialized]
	public static float critAddValue = 0.05f;
	
	[NonSerialized]
	public static float ammoMultuple = 3;
	
	
	
    [NonSerialized]
    public static string[] errorTitle = new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};//升级错误
    /// <summary>
    /// errorTitle1 and errorContent1 are English, and errorTitle2 and errorContent2 are Chinese.
    /// Each has five entries in the same order, so one index picks a matching title and text.
    /// </summary>
    [NonSerialized]
    public static string[] errorTitle1 = new string[]{"Insufficient gold","Purchasing failed","Purchasing successful","This level is locked","No weapon"};
    [NonSerialized]
    public static string[] errorTitle2 = new string[]{"金币不足","购买失败","购买成功","关卡未开启","请购买武器"};
    [NonSerialized]
   	public static string[] errorContent = new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
    [NonSerialized]
    	public static string[] errorContent1 = new string[]{"Please purchase more gold","Please purchase.","Thank you for this purchasing and please enjoy our game","To play this level, you needs to beat every levels before.","You should do this after the weapon been purchased"};
   	[NonSerialized]
    	public static string[] errorContent2 = new string[]{"金币不足，请购买金币","请重新购买","感谢购买，请您享受您的游戏","需要解锁前面所有关卡才能进行游戏","您应该购买武器才能进行此操作"};
    
    [NonSerialized]
    public static string[] iapStr = new string[]{
    	"dz_iab_cash_0" , "dz_iab_cash_1" , "dz_iab_cash_2" , "dz_iab_cash_3" , "dz_iab_cash_4" , "dz_iab_cash_5" , "dz_iab_package_0" , "dz_iab_package_1" , "dz_iab_package_2" , "dz_iab_def_0" , "dz_iab_def_1" , "dz_iab_def_2" , "dz_iab_fullgame"
    };
    
}
