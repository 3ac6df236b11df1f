/*
 * Sets up app-wide state once at launch, then plays a timed splash sequence frame by frame. Start
 * initializes the managers and services, keeps the listed objects alive across scene loads,
 * records platform and aspect flags in Data, stores a version value if none exists, and loads
 * saved data. Update then steps through changeState to fade the first texture in, hold it, fade it
 * out, fade the second texture in, and load the main menu.
 */
using UnityEngine;

public class AppStart : MonoBehaviour {
	
	public	GameObject[]	dontDestroyObj		;
	public	GUITexture[]	bgSwitch			;
	public	float			changeTime	= 1		;
	public	float			logoTime	= 1		;
	
	private	int				changeState			;
	
	
	// Use this for initialization
	public void Start () {
		Application.targetFrameRate	=	60					;
        TaskManager.Inti()                                  ;
        PopupManager.Inti()                                 ;
		GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
		 
		// These objects survive the scene change that Update requests at the end of the splash.
		for (int i = 0; i < dontDestroyObj.Length; i++) DontDestroyOnLoad(dontDestroyObj[i]);
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			Data.runOnPC = false;
		}
		// A 16:9 screen (about 1.78) takes the first branch, while a 4:3 screen (about 1.33) sets
		// runOnIPad.
		if (Screen.width * 1f / Screen.height >= 1.4f) {
			// iPhone
		} else {
			// iPad
			Data.runOnIPad	=	true;
		}
		
		// The version is written only when no value is stored, so an existing value is kept.
		if (!PlayerPrefSec.HasKey("version")) PlayerPrefSec.SetFloat("version", 1);
		
		Data.LoadData();
		
		Data.isCh	=	false;
	}
	
	// Update is called once per frame
	public void Update () {
		// changeState only ever moves forward, from 0 through 3.
		if		(changeState == 0) {
			if (bgSwitch[0].color.a < 0.5f) {
				// Alpha rises by 0.5 over changeTime seconds, so with changeTime 1 the fade from 0
				// to 0.5 takes about one second.
				bgSwitch[0].color = new Color(bgSwitch[0].color.r, bgSwitch[0].color.g, bgSwitch[0].color.b, bgSwitch[0].color.a + Time.deltaTime * 0.5f / changeTime);
			} else {
				changeState	=	1;
			}
		}
		else if	(changeState == 1) {
			if (logoTime > 0) {
				logoTime -= Time.deltaTime;
			} else {
				changeState	=	2;
			}
		}
		else if	(changeState == 2) {
			if (bgSwitch[0].color.a > 0) {
				bgSwitch[0].color = new Color(bgSwitch[0].color.r, bgSwitch[0].color.g, bgSwitch[0].color.b, bgSwitch[0].color.a - Time.deltaTime * 0.5f / changeTime);
			} else {
				changeState	=	3;
			}
		}
		else if	(changeState == 3) {
			if (bgSwitch[1].color.a < 0.5f) {
				bgSwitch[1].color = new Color(bgSwitch[1].color.r, bgSwitch[1].color.g, bgSwitch[1].color.b, bgSwitch[1].color.a + Time.deltaTime * 0.5f / changeTime);
			} else {
				// This is the last state: the scene change happens once the second texture reaches
				// half alpha.
				Application.LoadLevel("mainmenu");
			}
		}
	}
}
