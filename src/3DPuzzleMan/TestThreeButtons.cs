/*
 * Test hook that opens the three-button popup with a title, a message and three button labels, and
 * logs the string Tap receives.
 */
using UnityEngine;

[System.Serializable]
public class TestThreeButtons : MonoBehaviour {
	
	public virtual void OnClick (){
		PopupManager.SetCallBack ( gameObject , "Tap" );
		PopupManager.CallPopupThreeButtons ( "小明傻逼吗？" , "小明傻逼吗？" , "傻逼" , "大傻逼" , "超级大傻逼");
	}
	
	public virtual void Tap ( string str ){
		Debug.Log (str);
	}
	
	public virtual void Main (){}
}
