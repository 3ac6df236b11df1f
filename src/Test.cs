/*
 * Button click handlers that each wipe saved prefs or call one TaskManager static entry point.
 * TaskDisplayTest opens the log with 1000 money and gets the closing total in Meow.
 */
using UnityEngine;
using Boo.Lang.Runtime;

public class DeleteAllTest : MonoBehaviour
{
	public void OnClick () 
	{
		// This also erases the task slots, progress and experience that TaskManager saves.
		PlayerPrefs.DeleteAll();
	}
}

public class TaskDisplayTest : MonoBehaviour
{
	public void OnClick () 
	{
		TaskManager.DisplayTaskLisk(1000, this.gameObject, "Meow");
	}

	public void Meow (int money)
	{
		Debug.Log("Player Money : " + money);
	}
}
public class TaskIntiTest : MonoBehaviour
{
	public void OnClick () 
	{
		TaskManager.Inti();
	}
}
public class TaskReportTest : MonoBehaviour
{
	public  UILabel mainKey;
	public  UILabel subKey;
	public  UILabel amount;
	public  UILabel curLevel;
	
	public void OnClick () 
	{
		// Parsing throws if the amount or level text is not a number.
		TaskManager.Report(mainKey.text, subKey.text, float.Parse(amount.text), int.Parse (curLevel.text));
	}
}
public class TaskSaveTest : MonoBehaviour
{
	public void OnClick () 
	{
		TaskManager.Save ();
	}
}
public class TaskSetLangTest : MonoBehaviour
{
	public int lang = 0;
	public void OnClick () 
	{
		TaskManager.SetLanguage (lang);
	}
}
