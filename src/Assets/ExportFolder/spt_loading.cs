/*
 * Loading screen that starts an asynchronous load of the scene chosen by Data.levelIndex and
 * lights progress indicators as it advances.
 */
using UnityEngine;

public class spt_loading : MonoBehaviour {
	
	public GUITexture[] progress;
	AsyncOperation async;
	int i;

	void Start () {
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		TapjoyPlugin.GetTapPoints();
		if(Data.levelIndex == 0)
			async = Application.LoadLevelAsync("mainmenu");
		else if(Data.levelIndex == 1)
			async = Application.LoadLevelAsync("upgrade");
		else if(Data.levelIndex == 2)
			async = Application.LoadLevelAsync("thegame");
		else if(Data.levelIndex == 3)
			async = Application.LoadLevelAsync("picroom");
        PlayerPrefSec.Save();
	}
	
	void Update () {
		// progress runs from 0 to 1, so 0.35 enables entries 0 to 3; a complete load needs ten
		// entries.
		for(i = 0; i < async.progress * 10; i++)
			progress[i].enabled = true;
	}
}
