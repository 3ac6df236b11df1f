/*
 * Test hook that sets a random popup size factor between 0.5 and 2 and logs it.
 */
using UnityEngine;

[System.Serializable]
public class TestSize : MonoBehaviour {

	public virtual void OnClick (){
		float newZoom = Random.Range(0.5f , 2);
		Debug.Log ( "设置缩放为 " +newZoom);
		PopupManager.SetSize ( newZoom );
	}
	
	public virtual void Main (){}
}
