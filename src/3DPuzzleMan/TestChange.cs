/*
 * Test hook for live popup content changes. A click opens a one-button popup and then appends text
 * every second, pushing it with ChangePopupContent. The loop runs until Tap, the registered
 * callback, clears change.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TestChange : MonoBehaviour {

	public bool change;
	
	public virtual IEnumerator OnClick(){
		PopupManager.SetCallBack ( gameObject , "Tap" );
		PopupManager.CallPopupOneButton ( "王小明" , "傻逼" , "傻逼" );
		string str = "傻逼";
		change = true;
		while(change){
			str += "傻逼";
			yield return new WaitForSeconds (1);
			PopupManager.ChangePopupContent ( string.Empty , str );
		}
	}
	
	public virtual void Tap ( string str ){
		change = false;
		Debug.Log ( str );
	}
	
	public virtual void Main (){}
}
