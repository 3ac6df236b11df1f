/*
 * Test hook. A click registers Tap as the popup callback, shows a short message popup, and the
 * coroutine cancels it after two seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TestAssHole : MonoBehaviour {

	public virtual IEnumerator OnClick(){
		PopupManager.SetCallBack ( gameObject , "Tap" );
		PopupManager.CallAsshole ( "傻逼小明" );
		yield return new WaitForSeconds ( 2 );
		PopupManager.CancelAsshole ();
	}
	
	public virtual void Tap ( string str ){
		Debug.Log ( str );
	}
	
	public virtual void Main (){}
}
