/*
 * Test hook whose click calls PopupManager.Inti.
 */
using UnityEngine;

[System.Serializable]
public class TestInti : MonoBehaviour {
	
	public virtual void OnClick (){
		PopupManager.Inti ();
	}
	
	public virtual void Main (){}
}
