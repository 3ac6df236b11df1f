/*
 * Test hook that calls CallPopupOneButton five times in one click. The calls use short, long and
 * very long message text, some with a title and some with an empty one. Tap, registered as the
 * callback, logs whatever string it receives.
 */
using UnityEngine;

[System.Serializable]
public class TestOneButton : MonoBehaviour {

	public virtual void OnClick (){
		PopupManager.SetCallBack ( gameObject , "Tap" );
		PopupManager.CallPopupOneButton ( "傻逼小明" , "傻逼小明傻逼小明" , "傻逼" );
		PopupManager.CallPopupOneButton ( "傻逼小明" , "傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明" , "傻逼" );
		PopupManager.CallPopupOneButton ( "傻逼小明" , "傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明" , "傻逼" );
		
		PopupManager.CallPopupOneButton ( string.Empty , "傻逼小明" , "傻逼" );
		PopupManager.CallPopupOneButton ( string.Empty , "傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明傻逼小明" , "傻逼" );
	}
	
	public virtual void Tap ( string str ){
		Debug.Log (str);
	}	
	
	public virtual void Main (){}
}
