/*
 * Test hook that calls CallSimpleTexture twice with the same texture at scale (1, 1), once with
 * true and once with false. Here Tap takes no argument.
 */
using UnityEngine;

[System.Serializable]
public class TestTexture : MonoBehaviour {

	public Texture tex;
	
	public virtual void OnClick (){
		PopupManager.SetCallBack ( gameObject , "Tap" );
		PopupManager.CallSimpleTexture ( tex , new Vector2 ( 1 , 1 ) , true );
		PopupManager.CallSimpleTexture ( tex , new Vector2 ( 1 , 1 ) , false );
	}
	
	public virtual void Tap (){
		Debug.Log ("玩家关闭了图片");
	}
	
	public virtual void Main (){}
}
