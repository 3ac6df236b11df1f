/*
 * Pulses an object's alpha up and down between aRange.x and aRange.y. It uses the object's
 * GUITexture if it has one and otherwise its renderer's material. Start waits waitTime seconds
 * before Update may act. Update then fades in the current direction; on reaching a bound it clamps
 * alpha to that bound, flips bianLiang and pauses for the next entry of intervals, cycling through
 * them.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class DengGuang : MonoBehaviour {

	public float[] intervals = new float[]{};//范围间隔时间
	public float minSpeed = 1;
	public float addSpeed = 1;
	float GloTime;
	
	public Vector2 aRange = new Vector2(0,1);
	
	//变亮还是变暗
	public bool bianLiang;
	int index = 0;
	bool isGUITexture = false;
	
	public float waitTime;
	bool canControl = false;
	
	IEnumerator Start () {
		if(gameObject.guiTexture != null){
			isGUITexture = true;
		}
		
		yield return new WaitForSeconds(waitTime);
		canControl = true;
	}
	
	void Update () {
		if(!canControl)
			return;
		
		if(GloTime > 0){
			GloTime -= Time.deltaTime;
		}else{
			// Fades up at addSpeed alpha per second, so going from 0 to 1 at addSpeed 1 takes
			// about one second. Alpha may pass the bound by up to one frame's step before it is
			// clamped.
			if(bianLiang){//变亮
				if(isGUITexture){
					float al = gameObject.guiTexture.color.a + Time.deltaTime * addSpeed;
					Color col1 = gameObject.guiTexture.color;
					col1.a = al;
					gameObject.guiTexture.color = col1;
					if(gameObject.guiTexture.color.a >= aRange.y){//变化完成
						float al2 = aRange.y;
						Color col2 = gameObject.guiTexture.color;
						col2.a = al2;
						gameObject.guiTexture.color = col2;
						
						bianLiang = false;
						// With no intervals there is no pause. Otherwise the pauses follow
						// intervals in order and wrap around, so {1, 2} gives waits of 1, 2, 1, 2
						// seconds at successive bounds.
						if(intervals.Length == 0)
							GloTime = 0;
						else
							GloTime = intervals[index];
						index++;
						if(index >= intervals.Length)
							index = 0;
					}
				}else{
					// Reading renderer.material gives this renderer its own material instance, so
					// only this object fades.
					float al = gameObject.renderer.material.color.a + Time.deltaTime * addSpeed;
					Color col1 = gameObject.renderer.material.color;
					col1.a = al;
					gameObject.renderer.material.color = col1;
					if(gameObject.renderer.material.color.a >= aRange.y){//变化完成
						float al2 = aRange.y;
						Color col2 = gameObject.renderer.material.color;
						col2.a = al2;
						gameObject.renderer.material.color = col2;
						
						bianLiang = false;
						if(intervals.Length == 0)
							GloTime = 0;
						else
							GloTime = intervals[index];
						index++;
						if(index >= intervals.Length)
							index = 0;
					}
				}
			}else{//变暗
				// Fades down at minSpeed toward aRange.x, mirroring the fade-up branch.
				if(isGUITexture){
					float al = gameObject.guiTexture.color.a - Time.deltaTime * minSpeed;
					
					Color col1 = gameObject.guiTexture.color;
					col1.a = al;
					gameObject.guiTexture.color = col1;
					if(gameObject.guiTexture.color.a <= aRange.x){//变化完成
						float al2 = aRange.x;
						Color col2 = gameObject.guiTexture.color;
						col2.a = al2;
						gameObject.guiTexture.color = col2;
						
						bianLiang = true;
						if(intervals.Length == 0)
							GloTime = 0;
						else
							GloTime = intervals[index];
						index++;
						if(index >= intervals.Length)
							index = 0;
					}
				}else{
					float al = gameObject.renderer.material.color.a - Time.deltaTime * minSpeed;
					
					Color col1 = gameObject.renderer.material.color;
					col1.a = al;
					gameObject.renderer.material.color = col1;
					if(gameObject.renderer.material.color.a <= aRange.x){//变化完成
						float al2 = aRange.x;
						Color col2 = gameObject.renderer.material.color;
						col2.a = al2;
						gameObject.renderer.material.color = col2;
						
						bianLiang = true;
						if(intervals.Length == 0)
							GloTime = 0;
						else
							GloTime = intervals[index];
						index++;
						if(index >= intervals.Length)
							index = 0;
					}
				}
			}
		}
		
	}
}
