/*
 * Drives one task row in a list. Reflesh fills the row's labels and sets its complete button.
 * Clicking a completable row reports completion to TaskManager, then plays a two-phase horizontal
 * squash-and-restore animation. At the midpoint, while the row has no width, it asks TaskManager
 * to refresh the row. scaleZoomPhase is 0 when idle, 1 while shrinking and 2 while growing back,
 * and clicks are ignored unless it is 0.
 */
using UnityEngine;

[System.Serializable]
public class TaskItemSet : MonoBehaviour {
	
	public int myIndex;
	public UILabel myText;
	public UILabel myBonus;
	public UILabel myComplete;
	public UISprite myCompleteBut;
	public UIButtonColor myCompleteButColor;
	public bool canComplete;
	
	private Transform myTF;
	
	private int scaleZoomPhase;
	private float zoomSpeed = 3.3f;
	
	public virtual void Start (){
		myTF = transform;
	}
	
	public virtual void Update (){
		if(scaleZoomPhase==1){
			if(Time.timeScale!=0){
				// Dividing deltaTime by timeScale makes the animation run in real time whatever
				// the game speed; at zoomSpeed 3.3 a full shrink from 1 to 0 takes about 0.3 s.
				float newWidth =  myTF.localScale.x - Time.deltaTime/Time.timeScale*zoomSpeed;
				Vector3 newS = myTF.localScale;
				newS.x = newWidth;
				myTF.localScale = newS;
			}else{
				// When time is paused, deltaTime is unusable, so a fixed step of 0.066 per frame
				// is used instead, which is about 16 frames per phase.
				float newWidth =  myTF.localScale.x - 0.02f*zoomSpeed;
				Vector3 newS = myTF.localScale;
				newS.x = newWidth;
				myTF.localScale = newS;
			}
			
			if(myTF.localScale.x <= 0){
				int newWidth = 0;
				Vector3 newS = myTF.localScale;
				newS.x = newWidth;
				myTF.localScale = newS;
				// The refresh is requested while the row is at zero width, so the new content
				// appears as it grows back.
				TaskManager.ItemRequestReflesh ( myIndex );
				scaleZoomPhase = 2;
			}
		}else if(scaleZoomPhase==2){
			if(Time.timeScale!=0){
				float newWidth =  myTF.localScale.x + Time.deltaTime/Time.timeScale*zoomSpeed;
				Vector3 newS = myTF.localScale;
				newS.x = newWidth;
				myTF.localScale = newS;
			}else{
				float newWidth =  myTF.localScale.x + 0.02f*zoomSpeed;
				Vector3 newS = myTF.localScale;
				newS.x = newWidth;
				myTF.localScale = newS;
			}
			
			if(myTF.localScale.x >= 1){
				int newWidth = 1;
				Vector3 newS = myTF.localScale;
				newS.x = newWidth;
				myTF.localScale = newS;
				scaleZoomPhase = 0;
			}
		}
	}
	
	public virtual void Reflesh ( string text , string bonus , bool complete){
		
		myText.text = text;
		myBonus.text = bonus;
		
		// An empty text or bonus means the slot holds no task, so the button's collider, sprite
		// and label are all disabled.
		if(myText.text == string.Empty || myBonus.text == string.Empty ){
			myCompleteBut.transform.parent.gameObject.collider.enabled = false ;
			myCompleteBut.enabled = false;
			myComplete.enabled = false;
		}else{
			myCompleteBut.transform.parent.gameObject.collider.enabled = true ;
			myCompleteBut.enabled = true;
			myComplete.enabled = true;
			if(complete){
				myCompleteBut.spriteName = "wancheng";
				myComplete.text = TaskManager.GetLocalLangFromArray ( TaskManager.strTaskComBut );
			}else{
				myCompleteBut.spriteName = "wanchengNO";
				myComplete.text = TaskManager.GetLocalLangFromArray ( TaskManager.strTaskNotComBut );
			}
		}
		
		// canComplete gates CompleteButtonClicked, so a row shown as not complete ignores clicks.
		canComplete = complete;
	}
	
	public virtual void CompleteButtonClicked (){
		if(!canComplete)return;
		if(scaleZoomPhase!=0){
			return;
		}
		TaskManager.TaskComplete ( myIndex );
		scaleZoomPhase = 1;
	}
	
	public virtual void Main (){}
}
