/*
 * Slides a set of icons out from this object's position to their scene positions and back, and
 * shows a black object while they are out. Start records the end points, stacks the icons at the
 * start and hides them. ShowIcon and HideIcon only set the direction, and Update does the
 * movement.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveIcon : MonoBehaviour {

	public GameObject black;

	public Transform[] targetTF;
	
	Vector3 startPosition;
	Vector3[] endPosition;
	
	bool canMove = false;//是否可以移动
	bool isOpen = false;//是打开 还是 隐藏
	
	float moveSpeed = 0.08f;
	
	void Start () {
		startPosition = transform.position;
		
		endPosition = new Vector3[targetTF.Length];
		
		black.active = false;
		for(int i = 0; i < endPosition.Length; i++){
			endPosition[i] = targetTF[i].position;
			
			targetTF[i].position = startPosition;
			targetTF[i].gameObject.SetActiveRecursively(false);
		}
		
	}
	
	void Update () {
		
		if(canMove){
			int i;
			if(isOpen){
				for(i = 0; i < endPosition.Length; i++){
					
					// Each frame adds 8% of the full offset, not scaled by time, so every icon
					// arrives on the same frame after about 13 frames. Arrival is tested on x
					// only, so targets must lie at a larger x than the start.
					targetTF[i].position += moveSpeed  * (endPosition[i] - startPosition);
					
					if(targetTF[i].position.x >= endPosition[i].x){
						targetTF[i].position = endPosition[i];
						
						if(i == endPosition.Length -1){
							canMove = false;
						}
					}
				}
			}else{
				for(i = 0; i < endPosition.Length; i++){
					
					targetTF[i].position += moveSpeed  * (startPosition - endPosition[i]);
					
					if(targetTF[i].position.x <= startPosition.x){
					
						targetTF[i].position = startPosition;
						targetTF[i].gameObject.SetActiveRecursively(false);
						
						if(i == endPosition.Length -1){
							canMove = false;
							black.active = false;
						}
					}
				}
			}
		}
		
	}
	
	public void ShowIcon(){
		black.active = true;
		for(int i = 0; i < endPosition.Length; i++){
			targetTF[i].gameObject.SetActiveRecursively(true);
		}
		canMove= true;
		isOpen = true;
	}
	
	public void HideIcon(){
		canMove= true;
		isOpen = false;
	}
	
}
