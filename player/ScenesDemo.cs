// The demo scene "demo" of the popup and task-log systems: one NGUI button per demo script, named as
// its class (TaskSetLangTest twice, for each language), and the four input fields whose labels
// TaskReportTest reports. Tap TestInti and TaskIntiTest first, as the demo buttons are made to be used.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterDemo()
	{
		Engine.RegisterScene("demo", () =>
		{
			DemoButton<TestInti>();
			DemoButton<TestOneButton>();
			DemoButton<TestTwoButtons>();
			DemoButton<TestThreeButtons>();
			DemoButton<TestInput>();
			DemoButton<TestLong>().testText = "The first paragraph of a long text, long enough to wrap over several lines of the popup.\n"
				+ "A second paragraph, which comes after the first.\nAnd a third and last one.";
			DemoButton<TestAssHole>();
			DemoButton<TestTexture>().tex = new Texture2D("demo");
			DemoButton<TestChange>();
			DemoButton<TestOffset>();
			DemoButton<TestSize>();

			DemoButton<TaskIntiTest>();
			TaskReportTest report = DemoButton<TaskReportTest>();
			report.mainKey = DemoField("mainKey", "kill");
			report.subKey = DemoField("subKey", "");
			report.amount = DemoField("amount", "1");
			report.curLevel = DemoField("curLevel", "1");
			DemoButton<TaskDisplayTest>();
			DemoButton<TaskSaveTest>();
			DemoButton<TaskSetLangTest>().name = "TaskSetLangTest0";
			TaskSetLangTest lang = DemoButton<TaskSetLangTest>();
			lang.name = "TaskSetLangTest1";
			lang.lang = 1;
			DemoButton<DeleteAllTest>();
		});
	}

	static T DemoButton<T>() where T : MonoBehaviour { return Obj(typeof(T).Name, null).AddComponent<T>(); }

	/// An NGUI input field: its label shows the text, typed in while the field is selected.
	static UILabel DemoField(string name, string text)
	{
		GameObject g = Obj(name, null);
		UILabel label = g.AddComponent<UILabel>();
		label.text = text;
		g.AddComponent<UIInput>().label = label;
		return label;
	}
}
