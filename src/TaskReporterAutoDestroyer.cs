/*
 * Runs one completion popup: Inti sets its text. The first SendOnce call waits waitTime, then
 * sends Play false to the tweener; the next call destroys the popup and tells TaskManager.
 */
using UnityEngine;
using System.Collections;

public class TaskReporterAutoDestroyer : MonoBehaviour 
{
	public  UILabel myText;
	public float waitTime = 1;
	public bool isDisplaying = true;
	
	public void Inti (string str)
	{
		myText.text = str;
	}
	public IEnumerator SendOnce (UITweener tweener)
	{
		if (isDisplaying)
		{
			isDisplaying = false;
			yield return new WaitForSeconds (waitTime);
			tweener.gameObject.SendMessage ("Play",false);
		}
		else { Destroy (gameObject); TaskManager.TaskReportFinished (); }
	}
}
