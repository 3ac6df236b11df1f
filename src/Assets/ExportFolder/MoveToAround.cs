/*
 * Slides the object along the startPos–endPos segment once waitTime has passed. With needLoop it
 * sweeps from start to end and jumps back to start; otherwise it goes back and forth, pausing
 * after each leg for the next duration taken from intervals.
 */
using UnityEngine;
using System.Collections;

public class MoveToAround : MonoBehaviour
{
	public int targetType;
	public float[] intervals;
	public float startSpeed = 1;
	public float endSpeed = 1;
	public Vector3 startPos;
	public Vector3 endPos;
	public float waitTime;
	public bool needLoop;
	
	public GameObject typeSound;
	
	private float GloTime;
	private int index = 0;
	private bool bianDa = false;
	private Transform myTF;
	private bool canControl;
	
	IEnumerator Start()
	{
		myTF = transform;
		yield return new WaitForSeconds(waitTime);
		canControl = true;
	}

	void Update()
	{
		if (!canControl)
			return;
		if (GloTime > 0)
			GloTime -= Time.deltaTime;
		else
		{
			if (needLoop)
			{
				// Speed scales the whole segment, so a leg takes 1/startSpeed seconds whatever its
				// length; startSpeed 2 crosses in 0.5 s.
				myTF.position += Time.deltaTime * startSpeed * (endPos - startPos);
				// A non-negative dot product means endPos has been reached or passed along the
				// travel direction, which also catches a large frame step overshooting it.
				if (Vector3.Dot(myTF.position - endPos, endPos - startPos) >= 0)
				{
					myTF.position = startPos;
				}
				
			}
			else
			{
				if (bianDa)
				{
					myTF.position += Time.deltaTime * startSpeed * (endPos - startPos);
					if (Vector3.Dot(myTF.position - endPos, endPos - startPos) >= 0)
	                {
						if (targetType == 1 && Data.musicEnable)
							typeSound.audio.Play();
						myTF.position = endPos;
						bianDa = false;
						// Pauses cycle through intervals: {1, 3} gives 1 s, 3 s, 1 s and so on as
						// index wraps to 0; an empty array gives no pause.
						if (intervals.Length == 0)
							GloTime = 0;
						else
							GloTime = intervals[index];
						index++;
						if (index >= intervals.Length)
							index = 0;
					}
				}
				else
				{
					myTF.position -= Time.deltaTime * endSpeed * (endPos - startPos);
					if (Vector3.Dot(myTF.position - startPos, endPos - startPos) <= 0)
	                {
						myTF.position = startPos;
						bianDa = true;
						if (intervals.Length == 0)
							GloTime = 0;
						else
							GloTime = intervals[index];
						index++;
						if (index >= intervals.Length)
							index = 0;
					}
				}
			}
		}
		
	}
}
