/*
 * Keeps three active task slots, saved in PlayerPrefs, and drives their progress, rewards and
 * on-screen log. Awake restores the slot ids, progress, last issued task index and experience. It
 * then fills empty slots from the task list in order and marks slots already at their goal. Game
 * code calls the static Report to add progress, which shows a completion popup, and TaskComplete
 * pays out money and experience and issues the next task. DisplayTaskLisk opens the log with a
 * money total, and Hide closes it and sends the final money to a method the caller named.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using System.Text.RegularExpressions;

public class TaskManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; every static entry point returns early while it is unset.
	/// </summary>
	public static TaskManager singleTon;
	public  GameObject taskSystemRoot;
	public  TaskList myTaskDataList;
	
	/// <summary>
	/// Slot count; Awake sizes or pads every per-slot array to it.
	/// </summary>
	private int maxTaskCount = 3;
	private int[] curTaskID = new int[3];
	private float[] curTaskProgress = new float[3];
	/// <summary>
	/// Index in myTaskDataList.allTask of the most recently issued task; tasks are issued in list
	/// order, and -1 means none issued yet.
	/// </summary>
	private int lastTask = -1;
	private TaskData[] curTask;
	private bool[] taskComplete;
	public  Camera reportCamera;
	/// <summary>
	/// Number of completion popups still on screen; the report camera is turned off when it drops
	/// back to zero.
	/// </summary>
	private int curReportItemCount = 0;
	public  TaskReporterAutoDestroyer reportItem;
	
	
	private GameObject callTarget;
	private string callFunction;
	private int playerExp = 0;
	
	public PlayerRank[] rankDatas;
	
	public  Camera guiCamara;
	private bool guiAniming = false;
	public  UILabel guiTitle;
	public  UILabel guiMoney;
	public  UILabel guiRankText;
	public  UILabel guiClose;
	public  UISlider guiRankBar;
	public  TaskItemSet[] guiItems;
	/// <summary>
	/// realMoney is the true total; displayMoney is what the label shows, and it is eased toward
	/// realMoney each frame.
	/// </summary>
	private int realMoney = 0;
	private int displayMoney = 0;
	public  GameObject[] DisplayArray;
	public  float[] DisplayYield;
	public  GameObject[] HideArray;
	public  float[] HideYield;
	/// <summary>
	/// Unscaled frame time taken from realtimeSinceStartup in Update. Display and Hide wait on it,
	/// so their pauses still run out when Time.timeScale is zero.
	/// </summary>
	public 	double lastRealDeltaTime = 0;
	public  double curRealDeltaTime = 0;
	
	/// <summary>
	/// Picks the entry of every two-entry text table below; an index past the end falls back to the
	/// first entry through GetStringFromArray.
	/// </summary>
	public static int langIndex = 0;
	public static string[] strBonus = new string[2] {"Bonus","奖金"}; 
	public static string[] strMax   = new string[2] {  "Max",  "最高"}; 
	public static string[] strClose = new string[2] {"Close","关闭"}; 
	public static string[] strTaskCom    = new string[2] {"[ffff00]\"<name>\"[-] completed.",      "任务 [ffff00]\"<name>\"[-] 完成"}; 
	public static string[] strTaskTitle  = new string[2] {           "Task Log",                       "任务列表"}; 
	public static string[] strLevel      = new string[2] {        "Player Rank",                        "玩家等级"}; 
	public static string[] strTaskComBut = new string[2] {            "Complete",                       "任务完成"}; 
	public static string[] strTaskNotComBut = new string[2] {          "Incomplete",                       "尚未完成"}; 

	
	public void Awake ()
	{
		singleTon = this;
		// Keeps the task system root alive across scene loads, so slot state survives.
		DontDestroyOnLoad (taskSystemRoot);
		// Saved ids are joined with "<int>". With no saved value this gives {-1}, which
		// ExpandIntArray pads to {-1,-1,-1}, three empty slots.
		curTaskID 		= StringToIntArray(PlayerPrefs.GetString("taskSystem_curTaskID"));
		curTaskID 		= ExpandIntArray(curTaskID, maxTaskCount);
		curTaskProgress = StringToFloatArray(PlayerPrefs.GetString("taskSystem_curTaskProgress"));
		// Missing progress entries are padded with -1 too; GetNewTask resets progress to 0 for
		// each empty slot it fills below.
		curTaskProgress = ExpandFloatArray(curTaskProgress, maxTaskCount);
		lastTask = PlayerPrefs.GetInt("taskSystem_lastTask", -1);
		curTask = new TaskData[maxTaskCount];
		taskComplete  = new bool[maxTaskCount];
		playerExp = PlayerPrefs.GetInt("taskSystem_playerExp", 0);
		
		// Without a saved lastTask, issuing resumes after the highest saved slot id, so tasks
		// already held are not issued again.
		if (lastTask == -1)
			for (int i=0; i<maxTaskCount; i++)
				if (curTaskID[i]>lastTask)
					lastTask = curTaskID[i];
		
		// Fills each empty slot with the next task in list order; once the list is used up, the
		// slot stays -1.
		for (int i=0; i<maxTaskCount; i++)
			if (curTaskID[i]==-1)
				GetNewTask(i);
			
		// Saved ids past the end of the list are cleared. The rest get their task data and
		// completed flag back.
		for (int i=0; i<maxTaskCount; i++)
		{
			if (curTaskID[i]==-1)continue;
			if (curTaskID[i]>=myTaskDataList.allTask.Count) 
				curTaskID[i]=-1;
			else
			{
				curTask[i]=myTaskDataList.allTask[curTaskID[i]];
				if (curTaskProgress[i]>=curTask[i].myGoal)
					taskComplete [i] = true;
			}
		}
	}
	
	public void Update ()
	{
		RefleshMoney ();
		curRealDeltaTime = Time.realtimeSinceStartup - lastRealDeltaTime;
		lastRealDeltaTime = Time.realtimeSinceStartup;
	}
	
	public void RefleshMoney ()
	{
		// Moves displayMoney a tenth of the remaining gap per frame, but at least 1, so it reaches
		// realMoney exactly. Example: from 995 toward 1000, Lerp gives 995.5, the minimum step
		// gives 996, and 996 is kept.
		if (displayMoney < realMoney)
			displayMoney = (int) Mathf.Max (displayMoney+1, Mathf.Lerp(displayMoney, realMoney, 0.1f));
		else if (displayMoney > realMoney)
			displayMoney = (int) Mathf.Min (displayMoney-1, Mathf.Lerp(displayMoney, realMoney, 0.1f));
		guiMoney.text = "" + displayMoney;
	}
	
	public void RefleshRank ()
	{
		// Walks the ranks, subtracting each rank's expNeed until the remainder is less than the
		// next need. The rank where it stops is current, and the remainder is progress within it.
		// Example with needs 100, 200, 300 and 250 experience: 250-100=150, and 150<200, so rank 1
		// shows 150/200 and the bar is 0.75.
		int curRank = 0;
		int curPlayerExp = playerExp;
		for (curRank=0; curRank<rankDatas.Length; curRank++) {
			if (curPlayerExp < rankDatas[curRank].expNeed) break;
			curPlayerExp -= rankDatas[curRank].expNeed;
		}
		if (curRank >= rankDatas.Length) curRank = rankDatas.Length-1;
		string finalText = GetLocalLangFromArray(rankDatas[curRank].rankName);
		// The last rank always shows the Max text and a full bar, whatever experience remains.
		if (curRank == rankDatas.Length-1)
		{
			finalText += " ( " + GetLocalLangFromArray(strMax) + " )";
			guiRankBar.sliderValue = 1;
		}
		else
		{
			finalText += " ( " + curPlayerExp + "/" + rankDatas[curRank].expNeed + " )";
			guiRankBar.sliderValue = (float) curPlayerExp/ (float) rankDatas[curRank].expNeed;
		}
		guiRankText.text = finalText;
	}
		
	public static void Save ()
	{
		// Does nothing before Awake has run.
		if (!singleTon) return;
		singleTon.SaveAll();
	}
	
	public void OnLevelWasLoaded ()
	{
		// Saves whenever a new scene loads.
		SaveAll ();
	}
	
	public void SaveAll ()
	{
		// Writes under the same four keys Awake reads, with the same "<int>" and "<float>" joins.
		PlayerPrefs.SetString("taskSystem_curTaskID", IntArrayToString(curTaskID));
		PlayerPrefs.SetString("taskSystem_curTaskProgress", FloatArrayToString(curTaskProgress));
		PlayerPrefs.SetInt("taskSystem_lastTask", lastTask);
		PlayerPrefs.SetInt("taskSystem_playerExp", playerExp);
	}
	
	/// <summary>
	/// Replaces the slot with the next unissued task and zeroes its progress and completed flag.
	/// When the list is used up, lastTask is held at the list count and the slot is left empty, so
	/// every later call also leaves slots empty.
	/// </summary>
	public void GetNewTask (int index)
	{
		curTaskID[index] = -1;
		curTask[index] = null;
		lastTask ++;
		if (lastTask >= myTaskDataList.allTask.Count)
		{
			lastTask = myTaskDataList.allTask.Count;
			curTaskID[index] = -1;
			curTask[index] = null;
		}
		else
		{
			curTaskID[index] = lastTask;
			curTask[index] = myTaskDataList.allTask[lastTask];
		}
		curTaskProgress[index] = 0;
		taskComplete[index] = false;
	}
	
	public void PlayerClickHide (GameObject temp)
	{
		StartCoroutine( Hide() );
	}
	
	
	public static void Inti ()
	{
		if (!singleTon)
			Application.LoadLevelAdditive("TaskSystemPreLoad");
	}
	
	public static void SetLanguage (int lang)
	{
		langIndex = lang;
	}
	public static void Report ( string mainKey, string subKey, float amount, int curLevel )
	{
		if (!singleTon) return;
		// Applies one event to every slot whose task is filled, not complete and keyed to mainKey.
		// Its myMask must list subKey, though an empty mask accepts any subKey. For level-bound
		// tasks, curLevel must lie between myMinLevel and myMaxLevel inclusive.
		for (int i=0; i<singleTon.curTask.Length; i++)
		{
			if (!singleTon.curTask[i])continue;
			if (singleTon.taskComplete[i]) continue;
			if (mainKey != singleTon.curTask[i].myKey) continue;
			if (singleTon.curTask[i].myMask.Count > 0 && !singleTon.curTask[i].myMask.Contains(subKey)) continue;
			if (singleTon.curTask[i].imInLevels && (curLevel<singleTon.curTask[i].myMinLevel || curLevel>singleTon.curTask[i].myMaxLevel)) continue;
			// Whole-number tasks drop the fraction first, so 2.7 counts as 2.
			float taskAmount = singleTon.curTask[i].imAllowFloat ? amount : Mathf.Floor (amount);
			// Addable tasks sum the amounts; the others keep the best single amount, so reports of
			// 3 then 2 leave 3.
			if (singleTon.curTask[i].imAddable) singleTon.curTaskProgress[i] += taskAmount;
			else if (singleTon.curTaskProgress[i]<taskAmount) singleTon.curTaskProgress[i] = taskAmount;
			if (singleTon.curTaskProgress[i]>=singleTon.curTask[i].myGoal)
			{
				// Progress is capped at the goal, and the completed flag makes later reports skip
				// this slot.
				singleTon.curTaskProgress[i] = singleTon.curTask[i].myGoal;
				singleTon.taskComplete[i] = true;
				singleTon.reportCamera.gameObject.active = true;
				// The template label gets this task's text before it is cloned, so the clone shows
				// it; the clone is placed under the template's parent at the same scale.
				singleTon.reportItem.Inti (GetLocalLangFromArray(strTaskCom).Replace("<name>",GetTaskTitle(i)));
				// Counted here and counted down by TaskReportFinished when a popup goes away.
				singleTon.curReportItemCount ++;
				
				Transform temp = null;
				temp = (Transform) Instantiate (singleTon.reportItem.transform);
				temp.parent = singleTon.reportItem.transform.parent;
				temp.localScale = singleTon.reportItem.transform.localScale;
			}
		}
	}
	
	
	public static void DisplayTaskLisk (int money, GameObject callBack, string callBackFunc)
	{
		if (!singleTon) return;
		// Both money values are set, so the label starts at the given amount with no easing; the
		// callback is kept for Hide.
		singleTon.realMoney = money;
		singleTon.displayMoney = money;
		singleTon.callTarget = callBack;
		singleTon.callFunction = callBackFunc;
		singleTon.StartCoroutine( singleTon.Display() );
	}
	
	public IEnumerator Display ()
	{
		// Does nothing while an open or close animation runs. Otherwise it fills the title, close
		// text, rank and every row. It then activates and plays each DisplayArray entry in turn,
		// waiting DisplayYield[i] unscaled seconds after each, so DisplayYield must be at least as
		// long as DisplayArray.
		if (guiAniming) yield break;
		
		guiCamara.gameObject.active = true;
		guiAniming = true;
		guiTitle.text = GetLocalLangFromArray(strTaskTitle);
		guiClose.text =  GetLocalLangFromArray(strClose);
		RefleshRank ();
		for (int i=0; i<guiItems.Length; i++)
			ItemReflesh (i);
		
		
		for (int i=0; i<DisplayArray.Length; i++)
		{
			DisplayArray[i].SetActiveRecursively(true);
			DisplayArray[i].SendMessage("Play", true, SendMessageOptions.DontRequireReceiver);
			float waitLeft = DisplayYield[i];
			while (waitLeft>0)
			{
				waitLeft = (float) (waitLeft - curRealDeltaTime);
				yield return null;
			}
		}
		singleTon.guiAniming = false;
	}
	
	public static void ItemRequestReflesh (int index)
	{
		// Indexes at or past the slot count are ignored. An empty slot's row is blanked, then
		// ItemReflesh runs anyway, and its getters also return empty text for that slot.
		if (!singleTon)return;
		if (singleTon.curTask.Length <= index) return;
		if (!singleTon.curTask[index])
			singleTon.guiItems[index].Reflesh (string.Empty, string.Empty, false);
		singleTon.ItemReflesh(index);
	}
	
	public void ItemReflesh (int index)
	{
		// Row text is the name, description and progress joined by spaces, passed with the slot's
		// completed flag.
		guiItems[index].Reflesh (GetTaskName(index) + " " + GetTaskInfo(index) + " " + GetTaskProgress(index), 
							GetTaskBonusText(index), taskComplete[index]);
	}
	
	
	public IEnumerator Hide ()
	{
		// Sends Play with false to each HideArray entry, waiting HideYield[i] unscaled seconds
		// after each. It then turns off the GUI camera and, if a callback was given, sends it
		// realMoney, which includes any bonuses TaskComplete paid while the log was open.
		if (guiAniming) yield break;
		guiAniming = true;
		for (int i=0; i<HideArray.Length; i++)
		{
			HideArray[i].SendMessage("Play", false, SendMessageOptions.DontRequireReceiver);
			float waitLeft = HideYield[i];
			while (waitLeft>0)
			{
				waitLeft = (float) (waitLeft - curRealDeltaTime);
				yield return null;
			}
		}
		guiCamara.gameObject.active = false;
		guiAniming = false;
		if (callTarget && !string.IsNullOrEmpty(callFunction))
			callTarget.SendMessage (callFunction, realMoney, SendMessageOptions.DontRequireReceiver);
	}
	
	public string GetTaskName (int index)
	{
		if (index >= curTask.Length) return string.Empty;
		if (!curTask[index])return string.Empty;
		return GetLocalLangFromArray(curTask[index].myTitle);
	}
	public string GetTaskInfo (int index)
	{
		if (index >= curTask.Length) return string.Empty;
		if (!curTask[index])return string.Empty;
		return GetLocalLangFromArray(curTask[index].myDiscript);
	}
	public string GetTaskProgress (int index)
	{
		if (index >= curTask.Length) return string.Empty;
		if (!curTask[index])return string.Empty;
		// Formats "( current/goal )", with the Max text first for tasks that keep their best
		// value. Float tasks use one decimal, as in "( 2.5/10.0 )"; the others floor the progress,
		// as in "( 3/10 )".
		string progress = "( ";
		if (!curTask[index].imAddable)
			progress += GetLocalLangFromArray(strMax)+" ";
		if (curTask[index].imAllowFloat)
			progress += curTaskProgress[index].ToString("f1") + "/" + curTask[index].myGoal.ToString("f1");
		else
			progress += Mathf.Floor (curTaskProgress[index]) + "/" + curTask[index].myGoal;
		progress += " )";
		return progress;
	}
	
	public string GetTaskBonusText (int index)
	{
		if (index >= curTask.Length) return string.Empty;
		if (!curTask[index])return string.Empty;
		// Two lines: the money bonus after a yellow $ tag, then the experience after a blue XP
		// tag, in the same [rrggbb]...[-] colour markup the text tables use.
		string progress = "[ffff00]$[-] ";
		progress += curTask[index].myBonus;
		progress += "\n";
		progress += "[0099ff]XP [-] ";
		progress += curTask[index].myStar;
		return progress;
	}
	
	public static void TaskReset (string mainKey)
	{
		if (!singleTon) return;
		// Zeroes the progress of every unfinished slot whose task uses mainKey; completed slots
		// keep theirs.
		for (int i=0; i<singleTon.curTask.Length; i++)
		{
			if (!singleTon.curTask[i])continue;
			if (singleTon.taskComplete[i]) continue;
			if (mainKey != singleTon.curTask[i].myKey) continue;
			singleTon.curTaskProgress[i] = 0;
		}
	}
	
	public static void TaskComplete (int index)
	{
		if (!singleTon) return;
		if (index >= singleTon.curTask.Length) return;
		if(!singleTon.curTask[index]) return;
		
		// The task is held before GetNewTask replaces it. Its bonus then goes to realMoney, which
		// the label eases up to, and its myStar goes to experience. This acts on any filled slot,
		// whether or not its completed flag is set.
		TaskData finishedTask = singleTon.curTask[index];
		singleTon.GetNewTask(index);
		singleTon.realMoney += finishedTask.myBonus;
		singleTon.playerExp += finishedTask.myStar;
		singleTon.RefleshRank();
	}
	
	public static string GetTaskTitle (int index)
	{
		if (!singleTon) return string.Empty;
		if (singleTon.curTask.Length <= index) return string.Empty;
		if (!singleTon.curTask[index]) return string.Empty;
		return TaskManager.GetLocalLangFromArray(singleTon.curTask[index].myTitle);
	}
	public static string GetTaskDiscript (int index)
	{
		if (!singleTon) return string.Empty;
		if (singleTon.curTask.Length <= index) return string.Empty;
		if (!singleTon.curTask[index]) return string.Empty;
		return TaskManager.GetLocalLangFromArray(singleTon.curTask[index].myDiscript);
	}
	
	public static void TaskReportFinished ()
	{
		if (!singleTon) return;
		singleTon.curReportItemCount --;
		// Keeps the count at zero or above and turns the report camera off once no popups remain.
		if (singleTon.curReportItemCount <= 0)
		{
			singleTon.curReportItemCount = 0;
			singleTon.reportCamera.gameObject.active = false;
		}
	}
	
	public static string IntArrayToString (int[] intArray)
	{
		return IntArrayToString (intArray, "<int>");
	}
	public static string IntArrayToString (int[] intArray, string cut)
	{
		// Joins the values with cut between them, so {3,4,5} gives "3<int>4<int>5"; an empty array
		// gives null.
		string intString = null;
		for (int loop=0; loop<intArray.Length; loop++)
		{
			intString += intArray[loop];
			if (loop != intArray.Length - 1)
				intString += cut;
		}
		return intString;
	}
	public static string FloatArrayToString (float[] floatArray)
	{
		return FloatArrayToString (floatArray, "<float>");
	}
	public static string FloatArrayToString (float[] floatArray, string cut)
	{
		string floatString = null;
		for (int loop=0; loop<floatArray.Length; loop++)
		{
			floatString += floatArray[loop];
			if (loop != floatArray.Length - 1)
				floatString += cut;
		}
		return floatString;
	}
	public static string StringArrayToString (float[] stringArray, string cut)
	{
		string strString = null;
		for (int loop=0; loop<stringArray.Length; loop++)
		{
			strString += stringArray[loop];
			if (loop != stringArray.Length - 1)
				strString += cut;
		}
		return strString;
	}
	public static int[] StringToIntArray (string str)
	{
		return StringToIntArray (str, "<int>");
	}
	public static int[] StringToIntArray (string str, string cut)
	{
		// Splits on cut as a case-insensitive regular expression; null or empty input gives {-1},
		// one empty slot.
		int[] intArray = {-1};
		if (!string.IsNullOrEmpty (str))
		{
			string[] strArray = Regex.Split (str, cut, RegexOptions.IgnoreCase);
			intArray = new int[strArray.Length];
			try
			{
				for (int loop=0; loop<intArray.Length; loop++)
					intArray[loop] = int.Parse (strArray [loop]);
			}
			catch {}
		}
		return intArray;
	}
	public static float[] StringToFloatArray (string str)
	{
		return StringToFloatArray (str, "<float>");
	}
	public static float[] StringToFloatArray (string str, string cut)
	{
		float[] floatArray = {-1};
		if (!string.IsNullOrEmpty (str))
		{
			string[] strArray = Regex.Split (str, cut, RegexOptions.IgnoreCase);
			floatArray = new float[strArray.Length];
			try
			{
				for (int loop=0; loop<floatArray.Length; loop++)
					floatArray[loop] = float.Parse (strArray [loop]);
			}
			catch {}
		}
		return floatArray;
	}
	public static string[] StringToStringArray (string str, string cut)
	{
		// Null or empty input gives a one-element array holding null.
		string[] strArray = new string[1];
		if (!string.IsNullOrEmpty (str))
		{
			strArray = Regex.Split (str, cut, RegexOptions.IgnoreCase);
		}
		return strArray;
	}
	public static int[] ExpandIntArray (int[] ints, int targetLength)
	{
		// Returns the same array when it is already long enough. Otherwise it copies into a new
		// array of targetLength padded with -1, so {7} padded to 3 gives {7,-1,-1}.
		if (ints.Length >= targetLength) return ints;
		int[] temp = ints;
		ints = new int[targetLength];
		for (int loop=0; loop<temp.Length; loop++)
			ints[loop] = temp[loop];
		for (int loop=temp.Length; loop<ints.Length; loop++)
			ints[loop] = -1;
		return ints;
	}
	
	public static float[] ExpandFloatArray (float[] floats, int targetLength)
	{
		if (floats.Length >= targetLength) return floats;
		float[] temp = floats;
		floats = new float[targetLength];
		for (int loop=0; loop<temp.Length; loop++)
			floats[loop] = temp[loop];
		for (int loop=temp.Length; loop<floats.Length; loop++)
			floats[loop] = -1;
		return floats;
	}
	
	public static string[] ExpandStringArray (string[] strs, int targetLength)
	{
		// Added entries in the string version are left null.
		if (strs.Length >= targetLength) return strs;
		string[] temp = strs;
		strs = new string[targetLength];
		for (int loop=0; loop<temp.Length; loop++)
			strs[loop] = temp[loop];
		return strs;
	}
	
	
	public static string GetLocalLangFromArray (string[] array)
	{
		return GetStringFromArray (array, langIndex);
	}
	public static string GetStringFromArray (string[] array, int index)
	{
		// Falls back to the first entry when index is past the end, and to empty text for an empty
		// array; index 2 on a two-entry table gives entry 0.
		if (array.Length > index)
			return array[index];
		
		if (array.Length >= 1)
			return array[0];
		
		return string.Empty;
	}
}
