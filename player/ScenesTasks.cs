// The task log's scene "TaskSystemPreLoad", loaded additively by TaskManager.Inti(): the kept root
// with the TaskManager and its TaskList of tasks, the player ranks, the report camera and the report
// banner (a prefab asset that Report fills in and clones; each clone's tween plays it, SendOnce waits,
// plays it back and destroys it), and the log window: title, rank text and bar, money, three task
// items with their complete buttons, the close button, and the tween that Display/Hide play.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterTasks()
	{
		Engine.RegisterScene("TaskSystemPreLoad", BuildTaskSystem);
	}

	static void BuildTaskSystem()
	{
		GameObject root = Obj("TaskSystem", null);
		TaskManager tm = root.AddComponent<TaskManager>();
		tm.taskSystemRoot = root;

		// The tasks, dealt in this order. Texts are "English|Chinese"; levels 0,0: any level.
		TaskList list = tm.myTaskDataList = Obj("TaskList", root.transform).AddComponent<TaskList>();
		AddTask(list, "kill", "", 0, 0, true, false, 10, 100, 3, "Killer|杀手", "Kill 10 zombies|杀死10个僵尸");
		AddTask(list, "headshot", "pistol,rifle", 2, 4, true, false, 3, 150, 1, "Sharpshooter|神枪手", "3 head shots with a pistol or rifle in levels 2-4|第2-4关用手枪或步枪爆头3次");
		AddTask(list, "survive", "", 0, 0, false, true, 2.5f, 200, 1, "Survivor", "Hold out 2.5 minutes in a day|一天内坚持2.5分钟");
		AddTask(list, "money", "", 0, 0, true, false, 500, 300, 3, "Rich|富翁", "Earn $500|赚取500金币");

		tm.rankDatas = new PlayerRank[] { TaskRank("Private|列兵", 2), TaskRank("Sergeant|中士", 4), TaskRank("General|将军", 0) };

		tm.reportCamera = Obj("TaskReportCamera", root.transform).AddComponent<Camera>();
		tm.reportCamera.gameObject.active = false;
		tm.reportItem = Engine.BuildTemplate(TaskReportItem).GetComponent<TaskReporterAutoDestroyer>();

		// The log window, hidden until DisplayTaskLisk; its tween plays it in and out.
		tm.guiCamara = Obj("TaskLogCamera", root.transform).AddComponent<Camera>();
		Transform win = Obj("TaskLogWindow", tm.guiCamara.transform).transform;
		UITweener winTween = win.gameObject.AddComponent<UITweener>();
		winTween.duration = 0.3f;
		winTween.eventReceiver = win.gameObject;
		winTween.callWhenFinished = "Hide";
		win.gameObject.AddComponent<NGUIHideThisGroup1>();
		tm.DisplayArray = tm.HideArray = new GameObject[] { win.gameObject };
		tm.DisplayYield = tm.HideYield = new float[] { 0.3f };
		tm.guiTitle = TaskLabel("TaskLogTitle", win);
		tm.guiRankText = TaskLabel("TaskRankText", win);
		tm.guiRankBar = Obj("TaskRankBar", win).AddComponent<UISlider>();
		tm.guiMoney = TaskLabel("TaskMoney", win);
		tm.guiClose = TaskLabel("Label", TaskButton("TaskCloseButton", win, root, "PlayerClickHide"));
		tm.guiItems = new TaskItemSet[3];
		for (int i = 0; i < tm.guiItems.Length; i++)
		{
			TaskItemSet item = tm.guiItems[i] = Obj("TaskItem" + i, win).AddComponent<TaskItemSet>();
			item.myIndex = i;
			item.myText = TaskLabel("Text", item.transform);
			item.myBonus = TaskLabel("Bonus", item.transform);
			Transform button = TaskButton("TaskComplete" + i, item.transform, item.gameObject, "CompleteButtonClicked");
			item.myCompleteButColor = button.gameObject.AddComponent<UIButtonColor>();
			item.myCompleteBut = Obj("Sprite", button).AddComponent<UISprite>();
			item.myComplete = TaskLabel("Label", button);
		}
		tm.guiCamara.gameObject.active = false;
	}

	static void AddTask(TaskList list, string key, string mask, int minLevel, int maxLevel, bool addable, bool fractional,
		float goal, int bonus, int xp, string title, string about)
	{
		TaskData t = Obj("Task" + (list.allTask.Count + 1).ToString("d4"), list.transform).AddComponent<TaskData>();
		t.myKey = key;
		if (mask != "") t.myMask.AddRange(mask.Split(','));
		t.imInLevels = maxLevel > 0;
		if (t.imInLevels) { t.myMinLevel = minLevel; t.myMaxLevel = maxLevel; }
		t.imAddable = addable;
		t.imAllowFloat = fractional;
		t.myGoal = goal;
		t.myBonus = bonus;
		t.myStar = xp;
		t.myTitle = title.Split('|');
		t.myDiscript = about.Split('|');
		list.allTask.Add(t);
	}

	static PlayerRank TaskRank(string name, int expNeed)
	{
		PlayerRank r = new PlayerRank();
		r.rankName = name.Split('|');
		r.expNeed = expNeed;
		return r;
	}

	/// The report banner prefab: its text, and the tween that plays it and calls SendOnce at each end.
	static GameObject TaskReportItem()
	{
		GameObject item = Obj("TaskReportItem", null);
		item.AddComponent<TaskReporterAutoDestroyer>().myText = TaskLabel("Text", item.transform);
		UITweener tween = item.AddComponent<UITweener>();
		tween.duration = 0.3f;
		tween.eventReceiver = item;
		tween.callWhenFinished = "SendOnce";
		return item;
	}

	static UILabel TaskLabel(string name, Transform parent) { return Obj(name, parent).AddComponent<UILabel>(); }

	/// An NGUI button: a collider, and the message it sends to its target when clicked.
	static Transform TaskButton(string name, Transform parent, GameObject target, string function)
	{
		GameObject b = Obj(name, parent);
		b.AddComponent<BoxCollider>();
		UIButtonMessage m = b.AddComponent<UIButtonMessage>();
		m.target = target;
		m.functionName = function;
		return b.transform;
	}
}
