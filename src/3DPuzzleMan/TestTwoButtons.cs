/*
 * Test hook that opens the two-button popup three times: with a short message, a long one, and a
 * long one under an empty title. It logs the string Tap receives.
 */
using UnityEngine;

[System.Serializable]
public class TestTwoButtons : MonoBehaviour {
	
	public virtual void OnClick (){
		PopupManager.SetCallBack ( gameObject , "Tap" );
		PopupManager.CallPopupTwoButtons ( "谁傻逼？" , "傻逼 傻逼 " , "王小明" , "陈小红" );
		PopupManager.CallPopupTwoButtons ( "谁傻逼？" , "傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 " , "王小明" , "陈小红" );
		PopupManager.CallPopupTwoButtons ( string.Empty , "傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼 傻逼" , "王小明" , "陈小红" );
	}
	
	public virtual void Tap ( string str ){
		Debug.Log (str);
	}
	
	public virtual void Main (){}
}
