/*
 * Runs the title and main menu screen. Start credits any pending "LmMoney" balance to the saved
 * money totals, starts the music and sets every label texture for the current language. Update
 * turns mouse or first-touch input into a touch point and phase each frame, and starts DealControl
 * on them. DealControl acts only on a new press: the first tap reveals the menu, and later taps
 * hit-test the menu, options and statistics buttons in a fixed order. Options are toggled in Data
 * and saved through PlayerPrefSec, and button textures are chosen from gameTexture by language.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System.Collections;

[Serializable]
public class spt_mainmenu : MonoBehaviour
{
    /// <summary>
    /// Indexed by convention: 0/1 are the Chinese off/on toggle images and 16/17 the English ones.
    /// 2/3 are used for the language button in Start. In LanguageSet, 4 to 23 come in pairs, with
    /// the even index for Chinese and the odd index for English.
    /// </summary>
    public Texture[] gameTexture;
    /// <summary>
    /// True until the first qualifying tap. That tap is spent on revealing the menu, so no button
    /// can fire before the menu has been brought in.
    /// </summary>
    private bool canStart = true;
    public GameObject tapwenzi;
    public spt_buts buts1_spt;
    public spt_buts buts3_spt;
    public spt_buts buts4_spt;
    public spt_titlesp titlesp;
    public GUITexture lmBtn;
    public GUITexture lmStu;
    public GUITexture lmShow;
    public GUITexture NEWGAME_RECT;
    public GUITexture OPTION_RECT;
    public GUITexture STAT_RECT;
    public GUITexture optionPanel;
    public GUITexture soundSetBtn;
    public GUITexture musicSetBtn;
    public GUITexture introSetBtn;
    public GUITexture languageBtn;
    public GUITexture OPTIONRETURN_RECT;
    public GUITexture statrPanel;
    public GUITexture STATRETURN_RECT;
    public GUIText[] wpfit;
    public GUIText totalkill;
    public GUIText killrate;
    public GUIText moneyearn;
    public GUIText moneyspent;
    public string[] msgStr;
    /// <summary>
    /// Compared against 1 in PopupListener and reset to 0 after every popup answer.
    /// </summary>
    private int popupID = 0;
    private Vector2 touchPoint;
    private TouchPhase touchPhase;
    /// <summary>
    /// Touch point from the previous frame, used on PC to tell a held-still mouse (Stationary) from
    /// a dragging one (Moved).
    /// </summary>
    private Vector2 oldPoint;
    private bool lostFocus;
    private string btnString;
    /// <summary>
    /// Slots 0 and 1 are filled in Start from the "music" and "sound" objects, and the rest come
    /// from the inspector. SoundPlay indexes this array directly, so the slot numbers used there (2
    /// and 3) must exist.
    /// </summary>
    public GameObject[] sounds;
    /// <summary>
    /// Loop counter for StatisticsInfo.
    /// </summary>
    private int i;
    private int j;

    public virtual void Start()
    {
        // Removes any banner left over from a previous screen. The options and statistics panels
        // create one again when they open.
        AdMobAndroid.destroyBanner();
        sounds[0] = GameObject.Find("music");
        sounds[1] = GameObject.Find("sound");
        // The music is only started when it is not already playing, so a track that carries over
        // into this scene does not restart.
        if (Data.musicEnable && !sounds[0].audio.isPlaying)
        {
            sounds[0].audio.Play();
        }
        PopupManager.SetCallBack(this.gameObject, "PopupListener");
        var _lmMoney = PlayerPrefs.GetInt("LmMoney");
        // A positive "LmMoney" balance is added to both the spendable and lifetime totals, saved,
        // and then zeroed, so it is credited only once. For example, 300 pending adds 300 to
        // playerMoney and allMoney, and the next Start sees 0.
        if (_lmMoney > 0)
        {
            Data.playerMoney += _lmMoney;
            Data.allMoney += _lmMoney;
            PlayerPrefSec.SetInt("playerMoney", Data.playerMoney);
            PlayerPrefSec.SetInt("allMoney", Data.allMoney);
            PlayerPrefs.SetInt("LmMoney", 0);
            if (Data.isCh)
            {
                // The popup body is msgStr[1], then the amount, then msgStr[2]; for example "…" +
                // 300 + "…". Indices 4 to 7 hold the same four strings for English.
                PopupManager.CallPopupOneButton(msgStr[0], RuntimeServices.op_Addition(RuntimeServices.op_Addition(msgStr[1], _lmMoney), msgStr[2]), msgStr[3]);
            }
            else
            {
                PopupManager.CallPopupOneButton(msgStr[4], RuntimeServices.op_Addition(RuntimeServices.op_Addition(msgStr[5], _lmMoney), msgStr[6]), msgStr[7]);
            }
        }
        // These use only the 0/1/2/3 indices. LanguageSet just below overwrites them with the
        // correct language-specific images anyway.
        soundSetBtn.texture = gameTexture[(!Data.soundEnable ? 0 : 1)];
        musicSetBtn.texture = gameTexture[(!Data.musicEnable ? 0 : 1)];
        languageBtn.texture = gameTexture[(!Data.isCh ? 2 : 3)];
        // Resets the shared level index to 2 while the menu is showing. The New Game button sets
        // it again before loading.
        Data.levelIndex = 2;
        LanguageSet();
    }

    /// <summary>
    /// On PC the mouse simulates a single touch. Canceled is used as a "no input this frame"
    /// marker, and DealControl is only started for any other phase. On a device only the first
    /// touch is read.
    /// </summary>
    public virtual void Update()
    {
        if (Data.runOnPC)
        {
            touchPoint = Input.mousePosition;
            touchPhase = TouchPhase.Canceled;
            if (Input.GetMouseButtonDown(0))
            {
                touchPhase = TouchPhase.Began;
            }
            else if (Input.GetMouseButton(0))
            {
                // A held button counts as Stationary when the mouse position equals the previous
                // frame's. This depends on oldPoint being stored at the end of every Update.
                if (touchPoint == oldPoint)
                {
                    touchPhase = TouchPhase.Stationary;
                }
                else
                {
                    touchPhase = TouchPhase.Moved;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                touchPhase = TouchPhase.Ended;
            }
            // A coroutine is started on every frame with input, including held and released
            // frames. DealControl ignores every phase except Began.
            if (touchPhase != TouchPhase.Canceled)
            {
                StartCoroutine(DealControl());
            }
        }
        else if (Input.touchCount > 0)
        {
            touchPoint = Input.touches[0].position;
            touchPhase = Input.touches[0].phase;
            StartCoroutine(DealControl());
        }
        // Saved after handling, so the next frame compares against this frame's point.
        oldPoint = touchPoint;
        if (Data.runOnPC)
        {
            // On PC, F1–F3 switch to fullscreen at three fixed sizes, and the number keys 1–3
            // switch to windowed mode at the same sizes.
            if (Input.GetKeyDown(KeyCode.F1))
            {
                Screen.SetResolution(960, 640, true);
            }
            else if (Input.GetKeyDown(KeyCode.F2))
            {
                Screen.SetResolution(1024, 768, true);
            }
            else if (Input.GetKeyDown(KeyCode.F3))
            {
                Screen.SetResolution(1136, 640, true);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                Screen.SetResolution(960, 640, false);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                Screen.SetResolution(1024, 768, false);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                Screen.SetResolution(1136, 640, false);
            }
        }
    }

    /// <summary>
    /// Does nothing while a popup is open or unless a press has just begun. The branches are
    /// checked in order and the first match ends the coroutine. While lmStu is active, only its
    /// lmShow area responds. Before the menu has been revealed, any tap that misses lmBtn reveals
    /// it. After that, the buttons are hit-tested in turn, and a tap that hits nothing plays sound
    /// 3 and shakes the background.
    /// </summary>
    public virtual IEnumerator DealControl()
    {
        if (PopupManager.IsDisplaying())
        {
            yield break;
        }
        else if (touchPhase == TouchPhase.Began)
        {
            if (lmStu.gameObject.active)
            {
                if (lmShow.HitTest(touchPoint))
                {
                    SoundPlay(2);
                    creatsp(1, touchPoint);
                    TapjoyPlugin.ShowOffers();
                    // Waits one second after opening the offers screen, then hides lmStu and
                    // re-enables lmBtn. During that second, further presses still land in this
                    // branch because lmStu is still active.
                    yield return new WaitForSeconds(1);
                    lmStu.gameObject.active = false;
                    lmBtn.enabled = true;
                }
                yield break;
            }
            else if (lmBtn.HitTest(touchPoint) && lmBtn.gameObject.active && lmBtn.enabled)
            {
                SoundPlay(2);
                creatsp(1, touchPoint);
                if (PlayerPrefs.GetInt("liMei") == 0)
                {
                    TapjoyPlugin.ShowOffers();
                }
                else
                {
                    TapjoyPlugin.ShowOffers();
                }
                yield break;
            }
            else if (canStart)
            {
                SoundPlay(2);
                // Hides the tap prompt, brings in buts1_spt and zeroes titlesp.baoliutime, so the
                // title starts moving or fading on its next frame instead of waiting.
                tapwenzi.active = false;
                creatsp(1, touchPoint);
                buts1_spt.comehere();
                titlesp.baoliutime = 0f;
                canStart = false;
                yield break;
            }
            else if (NEWGAME_RECT.HitTest(touchPoint))
            {
                SoundPlay(2);
                creatsp(1, touchPoint);
                // The first game loads with level index 3, and later games with 1. Both go through
                // the "loading" scene.
                if (Data.firstGame)
                {
                    Data.levelIndex = 3;
                }
                else
                {
                    Data.levelIndex = 1;
                }
                Application.LoadLevel("loading");
                yield break;
            }
            else if (OPTION_RECT.HitTest(touchPoint))
            {
                SoundPlay(2);
                creatsp(1, touchPoint);
                // Calls fuckoff on buts1_spt and comehere on buts3_spt, and shows a bottom-left
                // banner for as long as the options panel is open.
                buts1_spt.fuckoff();
                buts3_spt.comehere();
                AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50, AdMobAdPlacement.BottomLeft);
                yield break;
            }
            else if (soundSetBtn.HitTest(touchPoint))
            {
                creatsp(1, touchPoint);
                Data.soundEnable = !Data.soundEnable;
                PlayerPrefSec.SetBoolean("soundEnable", Data.soundEnable);
                // Adds 16 for English, so that language's off/on pair is used. For example, sound
                // turned on in English gives 1 + 16 = 17.
                soundSetBtn.texture = gameTexture[((!Data.soundEnable ? 0 : 1)) + ((!Data.isCh ? 16 : 0))];
                SoundPlay(2);
                yield break;
            }
            else if (musicSetBtn.HitTest(touchPoint))
            {
                creatsp(1, touchPoint);
                // The music is stopped or started based on the old value, before it is flipped and
                // saved.
                if (Data.musicEnable)
                {
                    sounds[0].audio.Stop();
                }
                else
                {
                    sounds[0].audio.Play();
                }
                Data.musicEnable = !Data.musicEnable;
                PlayerPrefSec.SetBoolean("musicEnable", Data.musicEnable);
                musicSetBtn.texture = gameTexture[((!Data.musicEnable ? 0 : 1)) + ((!Data.isCh ? 16 : 0))];
                SoundPlay(2);
                yield break;
            }
            else if (introSetBtn.HitTest(touchPoint))
            {
                SoundPlay(2);
                creatsp(1, touchPoint);
                if (Data.showInfo)
                {
                    Data.showInfo = false;
                    PlayerPrefSec.SetBoolean("showInfo", false);
                    // The intro toggle uses the same off/on texture pairs as the sound and music
                    // buttons: 0/1 for Chinese and 16/17 for English.
                    introSetBtn.texture = gameTexture[(!Data.isCh ? 16 : 0)];
                }
                else
                {
                    Data.showInfo = true;
                    PlayerPrefSec.SetBoolean("showInfo", true);
                    introSetBtn.texture = gameTexture[(!Data.isCh ? 17 : 1)];
                }
                yield break;
            }
            else if (languageBtn.HitTest(touchPoint))
            {
                SoundPlay(2);
                creatsp(1, touchPoint);
                // Flips and saves the language, then lets LanguageSet re-texture every label and
                // toggle.
                Data.isCh = !Data.isCh;
                PlayerPrefSec.SetBoolean("isCh", Data.isCh);
                LanguageSet();
                yield break;
            }
            else if (OPTIONRETURN_RECT.HitTest(touchPoint))
            {
                SoundPlay(2);
                creatsp(1, touchPoint);
                buts3_spt.fuckoff();
                buts1_spt.comehere();
                AdMobAndroid.destroyBanner();
                yield break;
            }
            else if (STAT_RECT.HitTest(touchPoint))
            {
                SoundPlay(2);
                creatsp(1, touchPoint);
                buts1_spt.fuckoff();
                buts4_spt.comehere();
                // Fills in the statistics text when the panel opens, so the values shown are read
                // at that moment.
                StatisticsInfo();
                AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50, AdMobAdPlacement.BottomLeft);
                yield break;
            }
            else if (STATRETURN_RECT.HitTest(touchPoint))
            {
                SoundPlay(2);
                creatsp(1, touchPoint);
                buts4_spt.fuckoff();
                buts1_spt.comehere();
                AdMobAndroid.destroyBanner();
                yield break;
            }
            else
            {
                // A tap that hits nothing plays a different sound, spawns the type-2 effect, and
                // sets the shared shake amount read by spt_titlebg.
                SoundPlay(3);
                creatsp(2, touchPoint);
                spt_titlebg.screenshake = 0.5f;
            }
        }
    }

    /// <summary>
    /// Runs for any popup answer. It plays the click, sets Data.PingFen to true, and opens the
    /// review page only when the answer matches one of the two OK labels and popupID is 1. popupID
    /// is always reset afterwards.
    /// </summary>
    public virtual void PopupListener(string par)
    {
        SoundPlay(2);
        Debug.Log(RuntimeServices.op_Addition(par, "-----------"));
        Data.PingFen = true;
        if (par == "确定" || par == "OK")
        {
            if (popupID == 1)
            {
                PlayerPrefSec.SetBoolean("PingFen", true);
                Application.OpenURL(RuntimeServices.op_Addition("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=", Data.appleID));
                Debug.Log("网页已打开");
            }
        }
        popupID = 0;
    }

    /// <summary>
    /// Sets the error text, the OK label and every menu texture for the current language. For the
    /// toggles, the Chinese set uses 0/1 and the English set uses 16/17, so this must be called
    /// again after any change to isCh.
    /// </summary>
    public virtual void LanguageSet()
    {
        if (Data.isCh)
        {
            Data.errorTitle = Data.errorTitle2;
            Data.errorContent = Data.errorContent2;
            btnString = "确定";
            lmBtn.texture = gameTexture[22];
            titlesp.guiTexture.texture = gameTexture[4];
            tapwenzi.guiTexture.texture = gameTexture[6];
            NEWGAME_RECT.texture = gameTexture[8];
            OPTION_RECT.texture = gameTexture[10];
            STAT_RECT.texture = gameTexture[12];
            optionPanel.texture = gameTexture[14];
            soundSetBtn.texture = gameTexture[(!Data.soundEnable ? 0 : 1)];
            musicSetBtn.texture = gameTexture[(!Data.musicEnable ? 0 : 1)];
            introSetBtn.texture = gameTexture[(!Data.showInfo ? 0 : 1)];
            languageBtn.texture = gameTexture[18];
            statrPanel.texture = gameTexture[20];
        }
        else
        {
            Data.errorTitle = Data.errorTitle1;
            Data.errorContent = Data.errorContent1;
            btnString = "OK";
            lmBtn.texture = gameTexture[23];
            titlesp.guiTexture.texture = gameTexture[5];
            tapwenzi.guiTexture.texture = gameTexture[7];
            NEWGAME_RECT.texture = gameTexture[9];
            OPTION_RECT.texture = gameTexture[11];
            STAT_RECT.texture = gameTexture[13];
            optionPanel.texture = gameTexture[15];
            soundSetBtn.texture = gameTexture[(!Data.soundEnable ? 16 : 17)];
            musicSetBtn.texture = gameTexture[(!Data.musicEnable ? 16 : 17)];
            introSetBtn.texture = gameTexture[(!Data.showInfo ? 16 : 17)];
            languageBtn.texture = gameTexture[19];
            statrPanel.texture = gameTexture[21];
        }
    }

    public virtual void StatisticsInfo()
    {
        // Every value shown here is read fresh from saved data when this method is called.
        totalkill.text = RuntimeServices.op_Addition(PlayerPrefSec.GetInt("totalkill"), String.Empty);
        // With zero kills the division is skipped, and killrate keeps whatever text it already
        // had.
        if (PlayerPrefSec.GetInt("totalkill") != 0)
        {
            // Integer percentage that rounds down. For example, 37 headshots out of 120 kills
            // gives 3700 / 120 = 30, shown as "30%".
            killrate.text = RuntimeServices.op_Addition(100 * PlayerPrefSec.GetInt("totalheadshot") / PlayerPrefSec.GetInt("totalkill"), "%");
        }
        moneyearn.text = RuntimeServices.op_Addition(Data.allMoney, String.Empty);
        // Money spent is derived as lifetime earnings minus current money. For example, 5000
        // earned with 1200 left gives 3800.
        moneyspent.text = RuntimeServices.op_Addition(Data.allMoney - Data.playerMoney, String.Empty);
        // Starts at 1, so wpfit[0] is never written. Each entry i reads the saved key "gunexp" +
        // i.
        i = 1;
        while (i < wpfit.Length)
        {
            var _gun_exps = PlayerPrefSec.GetInt(RuntimeServices.op_Addition("gunexp", i));
            // The thresholds are checked from the highest down. For example, 2600 exp fails 10000
            // and 5000 but passes 2500, so it shows the third rank.
            if (_gun_exps >= 10000)
            {
                wpfit[i].text = (!Data.isCh ? "Master" : "一代宗师");
            }
            else if (_gun_exps >= 5000)
            {
                wpfit[i].text = (!Data.isCh ? "Expert" : "已有大成");
            }
            else if (_gun_exps >= 2500)
            {
                wpfit[i].text = (!Data.isCh ? "Regular" : "驾轻就熟");
            }
            else if (_gun_exps >= 1000)
            {
                wpfit[i].text = (!Data.isCh ? "Apprentice" : "略知一二");
            }
            else
            {
                wpfit[i].text = (!Data.isCh ? "Novice" : "初出茅庐");
            }
            i++;
        }
    }

    /// <summary>
    /// Only types 1 and 2 spawn anything; any other value does nothing. The pixel touch point is
    /// divided by the screen size to get the 0–1 screen position used by GUI elements. For example,
    /// (480, 320) on a 960×640 screen becomes (0.5, 0.5). Z is kept from the prefab.
    /// </summary>
    public virtual void creatsp(int sptype, Vector2 sppos)
    {
        if (sptype == 1)
        {
            GameObject tick = null;
            tick = (GameObject) Resources.Load("Prefabs/titleblood", typeof(GameObject));
            tick = (GameObject) Instantiate(tick);
            var posX = sppos.x / Screen.width;
            var tickPos = tick.transform.position;
            tickPos.x = posX;
            tick.transform.position = tickPos;
            var posY = sppos.y / Screen.height;
            var tickPos2 = tick.transform.position;
            tickPos2.y = posY;
            tick.transform.position = tickPos2;
        }
        if (sptype == 2)
        {
            GameObject push = null;
            push = (GameObject) Resources.Load("Prefabs/titlepush", typeof(GameObject));
            push = (GameObject) Instantiate(push);
            var pushX = sppos.x / Screen.width;
            var pushPos = push.transform.position;
            pushPos.x = pushX;
            push.transform.position = pushPos;
            var pushY = sppos.y / Screen.height;
            var pushPos2 = push.transform.position;
            pushPos2.y = pushY;
            push.transform.position = pushPos2;
        }
    }

    /// <summary>
    /// Sound effects obey only soundEnable. Calling Stop before Play makes a rapid repeat restart
    /// the clip from its beginning.
    /// </summary>
    public virtual void SoundPlay(int soundType)
    {
        if (Data.soundEnable)
        {
            sounds[soundType].audio.Stop();
            sounds[soundType].audio.Play();
        }
    }

    public virtual void Main()
    {
    }
}
