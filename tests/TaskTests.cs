/*
 * Drives the task log through the demo scene's test buttons and input fields. Each test starts
 * demo in language 0, loads the task system with Inti and feeds progress through Report. It then
 * reads the result back from TaskManager's three slots, its GUI items and PlayerPrefs. Task IDs,
 * progress and rank are kept in taskSystem_ prefs as strings joined by <int> or <float>, so
 * Restart followed by Inti brings them back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// The task log, driven as the game drives it: the demo scene's buttons and fields, NGUI clicks, frames.
public class TaskTests : GameTest
{
	public TaskTests() { TaskManager.SetLanguage(0); Host.Start("demo"); }

	static TaskManager Tm { get { return TaskManager.singleTon; } }

	static void Inti() { Host.Tap("TaskIntiTest"); }

	/// <summary>
	/// Hides GameTest.Restart, so that calls in these tests also reload demo, whose buttons the
	/// tests tap.
	/// </summary>
	static new void Restart() { GameTest.Restart(); Engine.LoadFirstScene("demo"); }

	/// The demo's four fields tapped and typed over, then its report button.
	static void Report(string key, string sub, string amount, int level)
	{
		// Each field is tapped and then typed into; an empty value is sent as a backspace, and the
		// level is turned into text.
		foreach (string[] f in new[] { new[] { "mainKey", key }, new[] { "subKey", sub }, new[] { "amount", amount }, new[] { "curLevel", "" + level } })
		{
			Host.Tap(f[0]);
			Host.Type(f[1].Length > 0 ? f[1] : "\b");
		}
		Host.Tap("TaskReportTest");
	}

	static string[] Progress() { return new[] { Tm.GetTaskProgress(0), Tm.GetTaskProgress(1), Tm.GetTaskProgress(2) }; }
	static string[] Items() { return Tm.guiItems.Select(i => i.myText.text + "|" + i.myComplete.text).ToArray(); }
	static TaskReporterAutoDestroyer Banner() { return Engine.FindAll<TaskReporterAutoDestroyer>().FirstOrDefault(); }
	static GameObject Button(int item) { return Tm.guiItems[item].myCompleteBut.transform.parent.gameObject; }
	/// <summary>
	/// Sends OnClick the way an NGUI press does, then runs one frame so that the handler's effects
	/// show.
	/// </summary>
	static void Tap(GameObject button) { button.SendMessage("OnClick"); Host.Frames(1); }

	[Fact]
	public void IntiLoadsTheTaskSystemOnceAndDealsOrRestoresTasks()
	{
		Inti();
		// A second Inti must not load TaskSystemPreLoad again.
		Inti();
		Assert.Single(Engine.loadedScenes, s => s == "TaskSystemPreLoad");
		Assert.Equal(new[] { "Killer", "Sharpshooter", "Survivor" }, new[] { 0, 1, 2 }.Select(TaskManager.GetTaskTitle));
		// With stored IDs 3 and 9 and progress 120 and 1, slot 0 comes back as Rich at 120/500, ID
		// 9 gives an empty title and progress, and the missing third slot is dealt Sharpshooter at
		// 0.
		PlayerPrefs.SetString("taskSystem_curTaskID", "3<int>9");
		PlayerPrefs.SetString("taskSystem_curTaskProgress", "120<float>1");
		PlayerPrefs.SetInt("taskSystem_lastTask", 0);
		Restart();
		Inti();
		Assert.Equal(new[] { "Rich", "", "Sharpshooter" }, new[] { 0, 1, 2 }.Select(TaskManager.GetTaskTitle));
		Assert.Equal(new[] { "( 120/500 )", "", "( 0/3 )" }, Progress());
	}

	[Fact]
	public void ReportCountsMatchingTasksAndABannerShowsACompletion()
	{
		Inti();
		// 3.7 kills show as 3, and money moves none of the three tasks. The knife head shot and
		// the level-5 one don't count, so only the level-2 rifle shot does. Survive keeps the best
		// of 1.2 and 0.5.
		Report("kill", "dog", "3.7", 1);
		Report("money", "", "50", 1);
		Report("headshot", "knife", "1", 3);
		Report("headshot", "rifle", "1", 5);
		Report("headshot", "rifle", "1", 2);
		Report("survive", "", "1.2", 1);
		Report("survive", "", "0.5", 1);
		Assert.Equal(new[] { "( 3/10 )", "( 1/3 )", "( Max 1.2/2.5 )" }, Progress());
		Assert.False(Tm.reportCamera.gameObject.active);
		Assert.Null(Banner());

		// 2.7 completes Survivor and shows capped at 2.5; the banner's tween is part way at 0.1 s,
		// full at 0.6 s and running back by 1.5 s, and banner and report camera are gone by 2.0 s.
		Report("survive", "", "2.7", 1);
		Assert.Equal("( Max 2.5/2.5 )", Tm.GetTaskProgress(2));
		Assert.True(Tm.reportCamera.gameObject.active);
		TaskReporterAutoDestroyer banner = Banner();
		UITweener tween = banner.GetComponent<UITweener>();
		Assert.Equal("[ffff00]\"Survivor\"[-] completed.", banner.myText.text);
		Host.Wait(0.1f);
		Assert.InRange(tween.tweenFactor, 0.1f, 0.9f);
		Host.Wait(0.5f);
		Assert.Equal(1f, tween.tweenFactor);
		Host.Wait(0.9f);
		Assert.True(banner && tween.mAmountPerDelta < 0 && tween.tweenFactor < 1);
		Host.Wait(0.5f);
		Assert.False(banner);
		Assert.False(Tm.reportCamera.gameObject.active);

		// A completed task ignores further reports and raises no second banner.
		Report("survive", "", "3", 1);
		Assert.Equal("( Max 2.5/2.5 )", Tm.GetTaskProgress(2));
		Assert.Null(Banner());
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error:"));
	}

	[Fact]
	public void TheLogWindowShowsTasksRankAndMoneyAndClosesWithTheMoney()
	{
		Inti();
		Report("kill", "", "4", 1);
		Host.Tap("TaskDisplayTest");
		Assert.True(Tm.guiCamara.gameObject.active);
		Assert.Equal(new[] { "Task Log", "Close", "Private ( 0/2 )", "1000" }, new[] { Tm.guiTitle.text, Tm.guiClose.text, Tm.guiRankText.text, Tm.guiMoney.text });
		Assert.Equal(0f, Tm.guiRankBar.sliderValue);
		Assert.Equal(new[] { "Killer Kill 10 zombies ( 4/10 )|Incomplete", "Sharpshooter 3 head shots with a pistol or rifle in levels 2-4 ( 0/3 )|Incomplete",
			"Survivor Hold out 2.5 minutes in a day ( Max 0.0/2.5 )|Incomplete" }, Items());
		Assert.Equal("[ffff00]$[-] 100\n[0099ff]XP [-] 3", Tm.guiItems[0].myBonus.text);
		// The wait lets the window finish opening; after Close it stays up for half a second
		// before its camera turns off, and closing logs the money.
		Host.Wait(0.5f);
		Tap(Tm.guiClose.transform.parent.gameObject);
		Assert.True(Tm.guiCamara.gameObject.active);
		Host.Wait(0.5f);
		Assert.False(Tm.guiCamara.gameObject.active);
		Assert.False(Tm.HideArray[0].activeSelf);
		Assert.Contains("Player Money : 1000", Debug.lines);
	}

	[Fact]
	public void ACompletedItemPaysDealsTheNextTaskAndFoldsOpenAgain()
	{
		Inti();
		Report("kill", "", "10", 1);
		Host.Tap("TaskDisplayTest");
		Host.Wait(0.5f);
		TaskItemSet item = Tm.guiItems[0];
		Assert.Equal("wancheng", item.myCompleteBut.spriteName);
		Tap(Button(1));
		Assert.Equal("Private ( 0/2 )", Tm.guiRankText.text);
		Assert.Equal(1f, Tm.guiItems[1].transform.localScale.x);

		// Paying Killer's $100 counts the money up from 1000 toward 1100 while the item folds
		// shut; after a second it reopens, dealt Rich, and the rank shows Sergeant at 1 of 4, a
		// quarter of the bar.
		Tap(Button(0));
		Assert.Equal("Sergeant ( 1/4 )", Tm.guiRankText.text);
		Assert.Equal(0.25f, Tm.guiRankBar.sliderValue);
		Assert.InRange(int.Parse(Tm.guiMoney.text), 1001, 1099);
		Assert.True(item.transform.localScale.x < 1);
		Assert.StartsWith("Killer", item.myText.text);
		Host.Wait(1f);
		Assert.Equal(1f, item.transform.localScale.x);
		Assert.Equal("Rich Earn $500 ( 0/500 )|Incomplete", Items()[0]);
		Assert.Equal("1100", Tm.guiMoney.text);

		// Completing Rich reaches General at Max with a full bar, and the item is left with no
		// bonus and every completion control disabled.
		Report("money", "", "500", 1);
		Host.Tap("TaskDisplayTest");
		Host.Wait(0.5f);
		Tap(Button(0));
		Host.Wait(1f);
		Assert.Equal("General ( Max )", Tm.guiRankText.text);
		Assert.Equal(1f, Tm.guiRankBar.sliderValue);
		Assert.Equal("", item.myBonus.text);
		Assert.False(Button(0).collider.enabled || item.myCompleteBut.enabled || item.myComplete.enabled);
	}

	[Fact]
	public void StateIsSavedOnSaveAndOnEachLoadAndRestoredAfterARestart()
	{
		Inti();
		Report("kill", "", "3", 1);
		Host.Tap("TaskSaveTest");
		Assert.Equal("0<int>1<int>2", PlayerPrefs.GetString("taskSystem_curTaskID"));
		Assert.Equal("3<float>0<float>0", PlayerPrefs.GetString("taskSystem_curTaskProgress"));

		Report("kill", "", "7", 1);
		// After Killer is completed and the other two tasks progress, loading any level saves
		// again: slot 0 now holds task 3 at 0, the last task is 3, and Killer's 3 XP are stored.
		TaskManager.TaskComplete(0);
		Report("headshot", "pistol", "1", 2);
		Report("survive", "", "2.5", 1);
		Engine.RegisterScene("TaskTestLevel", () => { });
		Application.LoadLevel("TaskTestLevel");
		Host.Frames(1);
		Assert.True(GameObject.Find("TaskSystem"));
		Assert.Equal("3<int>1<int>2", PlayerPrefs.GetString("taskSystem_curTaskID"));
		Assert.Equal("0<float>1<float>2.5", PlayerPrefs.GetString("taskSystem_curTaskProgress"));
		Assert.Equal(3, PlayerPrefs.GetInt("taskSystem_lastTask"));
		Assert.Equal(3, PlayerPrefs.GetInt("taskSystem_playerExp"));

		Restart();
		Inti();
		Host.Tap("TaskDisplayTest");
		Assert.Equal("Sergeant ( 1/4 )", Tm.guiRankText.text);
		Assert.Equal(new[] { "( 0/500 )", "( 1/3 )", "( Max 2.5/2.5 )" }, Progress());
		Assert.EndsWith("|Complete", Items()[2]);

		// DeleteAllTest clears the stored state, so the next start deals the opening tasks from
		// zero.
		Host.Tap("DeleteAllTest");
		Restart();
		Inti();
		Assert.Equal(new[] { "( 0/10 )", "( 0/3 )", "( Max 0.0/2.5 )" }, Progress());
	}

	[Fact]
	public void ArrayHelpersRoundTripAndPad()
	{
		// Arrays are joined by <int> or <float>, parsing accepts <INT>, and empty or null text
		// gives a single -1; Expand pads with -1 or null and leaves a longer array as it is.
		Assert.Equal("1<int>-2", TaskManager.IntArrayToString(new[] { 1, -2 }));
		Assert.Equal(new[] { 1, -2 }, TaskManager.StringToIntArray("1<INT>-2"));
		Assert.Equal(new[] { 1.5f, 2f }, TaskManager.StringToFloatArray(TaskManager.FloatArrayToString(new[] { 1.5f, 2f })));
		Assert.Equal("1;2", TaskManager.StringArrayToString(new[] { 1f, 2f }, ";"));
		Assert.Equal(new[] { "a", "b" }, TaskManager.StringToStringArray("a;b", ";"));
		Assert.Equal(new[] { -1 }, TaskManager.StringToIntArray(""));
		Assert.Equal(new[] { -1f }, TaskManager.StringToFloatArray(null));
		Assert.Equal(new[] { 4, -1, -1 }, TaskManager.ExpandIntArray(new[] { 4 }, 3));
		Assert.Equal(new[] { 4f, -1f }, TaskManager.ExpandFloatArray(new[] { 4f }, 2));
		Assert.Equal(new[] { "a", null }, TaskManager.ExpandStringArray(new[] { "a" }, 2));
		Assert.Equal(new[] { 1, 2, 3 }, TaskManager.ExpandIntArray(new[] { 1, 2, 3 }, 2));
	}

	[Fact]
	public void SetLanguageSwitchesEveryTextAndFallsBackToTheFirst()
	{
		Inti();
		// Language 1 turns the banner, title, close, rank and item texts Chinese, but Survivor's
		// title stays in language 0 in both the banner and its item.
		Host.Tap("TaskSetLangTest1");
		Report("survive", "", "3", 1);
		Assert.Equal("任务 [ffff00]\"Survivor\"[-] 完成", Banner().myText.text);
		Host.Tap("TaskDisplayTest");
		Assert.Equal(new[] { "任务列表", "关闭", "列兵 ( 0/2 )" }, new[] { Tm.guiTitle.text, Tm.guiClose.text, Tm.guiRankText.text });
		Assert.Equal("杀手 杀死10个僵尸 ( 0/10 )|尚未完成", Items()[0]);
		Assert.Equal("Survivor 一天内坚持2.5分钟 ( 最高 2.5/2.5 )|任务完成", Items()[2]);
		Host.Wait(0.5f);
		Host.Tap("TaskSetLangTest0");
		Host.Tap("TaskDisplayTest");
		Assert.Equal(new[] { "Task Log", "Close", "Private ( 0/2 )" }, new[] { Tm.guiTitle.text, Tm.guiClose.text, Tm.guiRankText.text });
		Assert.Equal("Survivor Hold out 2.5 minutes in a day ( Max 2.5/2.5 )|Complete", Items()[2]);
	}

	[Fact]
	public void TaskResetZeroesOnlyMatchingIncompleteTasks()
	{
		Inti();
		Report("kill", "", "4", 1);
		Report("headshot", "pistol", "2", 3);
		Report("survive", "", "2.5", 1);
		// Resetting kill zeroes Killer, Sharpshooter is untouched, and Survivor keeps 2.5 because
		// it is already complete.
		TaskManager.TaskReset("kill");
		TaskManager.TaskReset("survive");
		Assert.Equal(new[] { "( 0/10 )", "( 2/3 )", "( Max 2.5/2.5 )" }, Progress());
	}

	[Fact]
	public void TaskListEditsKeepTheListNumbered()
	{
		Inti();
		TaskList list = Tm.myTaskDataList;
		// Traced from kill, headshot, survive and money: the add and the insert give First, kill,
		// headshot, survive, money, Added. The swap moves First to 1. The index-9 swap and delete
		// are ignored. Deleting 1 destroys First. Dup(1) appends a headshot copy, and DupAtPos(0)
		// puts a kill copy beside the first.
		TaskData added = new GameObject("Added").AddComponent<TaskData>();
		list.AddElement(added);
		TaskData first = new GameObject("First").AddComponent<TaskData>();
		list.AddElementAtPos(first, 0);
		Assert.Same(list.transform, first.transform.parent);
		list.SwapListElement(0, 1);
		list.SwapListElement(0, 9);
		list.DeleteElement(1);
		list.DeleteElement(9);
		Assert.False(first);
		list.DupElement(1);
		list.DupElementAtPos(0);
		Assert.Equal(new[] { "kill", "kill", "headshot", "survive", "money", null, "headshot" }, list.allTask.Select(t => t.myKey));
		// After the edits, names run Task0001 upward in list order, and each copy is a new object
		// parented to the list.
		Assert.Equal(Enumerable.Range(1, 7).Select(i => "Task000" + i), list.allTask.Select(t => t.name));
		Assert.NotSame(list.allTask[0], list.allTask[1]);
		Assert.Same(list.transform, list.allTask[6].transform.parent);
		Assert.Same(added, list.allTask[5]);
	}
}
