/*
 * Drives the popup manager through the demo scene. Each test taps a demo button by its class name
 * to raise a popup, taps the popup's own buttons, then checks labels, layout positions and the
 * lines the callbacks log. Inti comes first because calls made before it show nothing.
 * Debug.lines, cleared by the base constructor, records each callback's output in order, so the
 * final assertions also prove how many times and in what order callbacks fired.
 */
using UnityEngine;
using Xunit;

/// The popups, driven by the demo scene's buttons and the popups' own buttons.
public class PopupTests : GameTest
{
	/// <summary>
	/// The demo scene starts before every test body, so the buttons Click taps always exist.
	/// </summary>
	public PopupTests() { Host.Start("demo"); }

	/// <summary>
	/// Taps the TestInti demo button and lets one frame run before reading the singleton; some
	/// tests call it twice to show the second call reuses the first setup.
	/// </summary>
	static PopupManager Inti()
	{
		Click<TestInti>();
		Host.Frames(1);
		return PopupManager.singleTon;
	}

	/// The demo button named as its class tapped.
	static T Click<T>() where T : MonoBehaviour
	{
		// Buttons are found by type name, so a TestX class must sit on a scene object named TestX.
		Host.Tap(typeof(T).Name);
		return Find<T>(typeof(T).Name);
	}

	static string Text(string name) { return Find<UILabel>(name).text; }
	static float Y(string name) { return Find<Transform>(name).localPosition.y; }
	/// <summary>
	/// The window's vertical scale stands for its height. Below it takes 100, 200, 260 and 280 as
	/// the title, text and buttons change.
	/// </summary>
	static float WindowY() { return Find<Transform>("Window").localScale.y; }

	[Fact]
	public void IntiLoadsThePopupSceneOnceAndKeepsIt()
	{
		Assert.True(Inti());
		Assert.False(PopupManager.IsDisplaying());
		Inti();
		Assert.Single(Engine.loadedScenes.FindAll(s => s == "PopupPreLoad"));
		// An empty scene registered on the spot, only to leave the popup scene behind.
		Engine.RegisterScene("blank", () => { });
		Application.LoadLevel("blank");
		Host.Frames(1);
		Assert.True(PopupManager.singleTon);
		Assert.Equal(800, PopupManager.singleTon.myRoot.manualHeight);
		Assert.Empty(Debug.lines);
	}

	/// <summary>
	/// The one-button demo queues five popups. Each tap shows the next, and the log gets one line
	/// per tap.
	/// </summary>
	[Fact]
	public void OneButtonPopupsQueueLayOutCallBackAndHide()
	{
		PopupManager m = Inti();
		Click<TestOneButton>();
		Assert.True(PopupManager.IsDisplaying() && m.myCamera.gameObject.activeSelf);
		Assert.Equal("傻逼小明", Text("Title"));
		Assert.Equal("傻逼小明傻逼小明", Text("Text"));
		Assert.Equal("傻逼", Text("Label"));
		// one line of text: six less one lines of room taken out
		Assert.Equal(200, WindowY());
		Assert.Equal(70, Y("Title"));
		Assert.Equal(-70, Y("PopupBut1"));
		Host.Tap("PopupBut1");
		Assert.Equal(280, WindowY());
		Host.Tap("PopupBut1");
		Host.Tap("PopupBut1");
		// no title: text and button move up, window shrinks
		Assert.Equal("傻逼小明", Text("Text"));
		Assert.Equal(30, Y("Text"));
		Assert.Equal(-20, Y("PopupBut1"));
		// Without a title the window drops to 100, and the text and button sit at 30 and -20. With
		// a title they sit at 70 and -70.
		Assert.Equal(100, WindowY());
		Host.Tap("PopupBut1");
		Host.Tap("PopupBut1");
		Assert.Equal(new[] { "傻逼", "傻逼", "傻逼", "傻逼", "傻逼" }, Debug.lines);
		// After the last tap the popup still counts as shown while it animates out. Only after 0.4
		// s are it and its camera off.
		Assert.True(PopupManager.IsDisplaying());
		Host.Wait(0.4f);
		Assert.False(PopupManager.IsDisplaying() || m.myCamera.gameObject.activeSelf);
	}

	/// <summary>
	/// The log gets the label of whichever button was tapped. An empty title moves the second
	/// button from -70 to -60, and a third button makes the window 260 high.
	/// </summary>
	[Fact]
	public void TwoAndThreeButtonPopupsSendTheTappedButtonsText()
	{
		Inti();
		Click<TestTwoButtons>();
		Assert.Equal("谁傻逼？", Text("Title"));
		Assert.Equal("陈小红", Find<ButtonMessageSender>("PopupBut2").myLabel.text);
		Assert.Equal(200, WindowY());
		Assert.Equal(-70, Y("PopupBut2"));
		Host.Tap("PopupBut2");
		Assert.Equal(280, WindowY());
		Host.Tap("PopupBut1");
		Assert.Equal("", Text("Title"));
		Assert.Equal(-60, Y("PopupBut2"));
		Host.Tap("PopupBut2");
		Click<TestThreeButtons>();
		Assert.Equal("小明傻逼吗？", Text("Text"));
		Assert.Equal(260, WindowY());
		Assert.Equal(-100, Y("PopupBut3"));
		Host.Tap("PopupBut3");
		Assert.Equal(new[] { "陈小红", "王小明", "陈小红", "超级大傻逼" }, Debug.lines);
	}

	[Fact]
	public void OneLineInputGivesTypedOrDefaultTextOnConfirmAndEmptyOnCancel()
	{
		Inti();
		Click<TestInput>();
		// Typing before the field is tapped must not reach it.
		Host.Type("typed before the input is tapped");
		Host.Tap("Input");
		Host.Type("abcdefghijklmn");
		// Fourteen letters were typed but ten are kept.
		Assert.Equal("abcdefghij", Text("Text"));
		Host.Tap("PopupBut2");
		Click<TestInput>();
		Host.Tap("Input");
		// Erasing the field and confirming logs the popup's default text.
		Host.Type("\b");
		Host.Tap("PopupBut2");
		Click<TestInput>();
		Host.Tap("Input");
		Host.Type("x");
		Host.Tap("PopupBut1");
		// Opened directly, PopupBut1 confirms the untouched default, left, and PopupBut2 cancels,
		// the reverse of the demo popup.
		PopupManager.CallOneLineInput("t", "left", "OK", "No", 5, false);
		Host.Tap("PopupBut1");
		PopupManager.CallOneLineInput("t", "left", "OK", "No", 5, false);
		Host.Tap("PopupBut2");
		Assert.Equal(new[] { "小明的外号是 abcdefghij", "小明的外号是 傻逼", "玩家取消", "小明的外号是 left", "玩家取消" }, Debug.lines);
	}

	[Fact]
	public void LongTextShowsItsTextAfterItsFramesAtFullSize()
	{
		PopupManager m = Inti();
		// Size 2 is set first, yet the root stays at scale one while the long text is open and
		// takes (2, 2, 1) only once it closes.
		PopupManager.SetSize(2);
		TestLong t = Click<TestLong>();
		Assert.Equal("傻逼小明", Text("Label"));
		Assert.Equal(Vector3.one, m.prefabRoot.localScale);
		Assert.Equal(t.testText, Text("Text"));
		// The text starts fully transparent and is white ten frames later.
		Assert.Equal(0, Find<UILabel>("Text").color.a);
		Host.Frames(10);
		Assert.Equal(Color.white, Find<UILabel>("Text").color);
		Host.Tap("PopupBut1");
		Assert.Equal(new[] { "傻逼小明" }, Debug.lines);
		Assert.Equal(new Vector3(2, 2, 1), m.prefabRoot.localScale);
	}

	[Fact]
	public void SpinnerTurnsOnRealTimeAndCancelsOnlyOnTop()
	{
		Inti();
		// With timeScale at 0 the spinner still turns, so it does not run on scaled time.
		Time.timeScale = 0;
		Click<TestAssHole>();
		Assert.Equal("傻逼小明", Text("Text"));
		Host.Frames(29);
		Assert.InRange(Find<Transform>("Spinner").localEulerAngles.z, -180.01f, -178.99f);
		Time.timeScale = 1;
		Host.Wait(2.5f);
		Assert.False(PopupManager.IsDisplaying());
		PopupManager.CallPopupOneButton("a", "b", "c");
		PopupManager.CallAsshole("wait");
		// CancelAsshole returns false while a one-button popup sits above the queued spinner. It
		// returns true once the spinner is shown, and a second call finds nothing.
		Assert.False(PopupManager.CancelAsshole());
		Host.Tap("PopupBut1");
		Assert.Equal("wait", Text("Text"));
		Assert.True(PopupManager.CancelAsshole());
		Assert.False(PopupManager.CancelAsshole());
		Assert.Equal(new[] { "c" }, Debug.lines);
	}

	[Fact]
	public void PictureShowsStretchedOrNotAndATapClosesIt()
	{
		Inti();
		TestTexture t = Click<TestTexture>();
		UITexture pic = Find<UITexture>("PopupPic");
		Assert.Same(t.tex, pic.material.mainTexture);
		// The first picture is stretched to 800/0.75, about 1066.67, wide. The second keeps 800,
		// and each tap closes one.
		Assert.Equal(800 / 0.75f, pic.transform.localScale.x, 2);
		Assert.Equal(800, pic.transform.localScale.y);
		Host.Tap("PopupPic");
		Assert.Equal(800, Find<Transform>("PopupPic").localScale.x);
		Host.Tap("PopupPic");
		Assert.Equal(new[] { "玩家关闭了图片", "玩家关闭了图片" }, Debug.lines);
		Assert.Empty(PopupManager.singleTon.textureList);
	}

	[Fact]
	public void ShownPopupsTextChangesEachSecondUntilTapped()
	{
		// ChangePopupContent returns false with no popup shown, both before Inti and after the
		// last popup closed.
		Assert.False(PopupManager.ChangePopupContent("a", "b"));
		Inti();
		TestChange t = Click<TestChange>();
		Host.Wait(1.1f);
		// Each second adds one more copy of the base text, so 1.1 s shows two and 2.1 s shows
		// three.
		Assert.Equal("傻逼傻逼", Text("Text"));
		Host.Wait(1);
		Assert.Equal("傻逼傻逼傻逼", Text("Text"));
		// A null text keeps the current text while the title changes.
		Assert.True(PopupManager.ChangePopupContent("T", null));
		Assert.Equal("T", Text("Title"));
		Assert.Equal("傻逼傻逼傻逼", Text("Text"));
		Host.Tap("PopupBut1");
		Assert.False(t.change);
		Host.Wait(1.1f);
		Assert.False(PopupManager.ChangePopupContent("a", "b"));
		Assert.Equal(new[] { "傻逼" }, Debug.lines);
	}

	[Fact]
	public void OffsetAndSizeMoveAndScaleThePopupsAndSurviveARatioChange()
	{
		PopupManager m = Inti();
		Click<TestOffset>();
		Vector2 off = m.offset;
		Assert.NotEqual(Vector2.zero, off);
		// At the starting ratio the x offset is scaled by 800/0.75 and y by 800.
		Assert.Equal(800 * off.x / 0.75f, m.prefabRoot.localPosition.x, 2);
		Assert.Equal(800 * off.y, m.prefabRoot.localPosition.y, 2);
		Screen.SetResolution(768, 1024, true);
		Host.Frames(1);
		// At 768 by 1024 the root height becomes 1066, which is 800/0.75 without its fraction. The
		// x offset is then scaled by 1066 × 0.75.
		Assert.Equal(1066, m.myRoot.manualHeight);
		Assert.Equal(1066 * off.x * 0.75f, m.prefabRoot.localPosition.x, 2);
		Assert.Equal(1066 * off.y, m.prefabRoot.localPosition.y, 2);
		Click<TestSize>();
		Vector3 s = m.prefabRoot.localScale;
		Assert.InRange(s.x, 0.5f, 2f);
		Assert.Equal(new Vector3(s.x, s.x, 1), s);
		Assert.NotEqual(1, s.x);
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
	}

	[Fact]
	public void PopupClipSampledOnCappedRealTimeAndOnlyABackwardTweenHides()
	{
		Inti();
		Time.timeScale = 0;
		PopupManager.CallAsshole("w");
		Animation a = Find<Animation>("AssHole(Clone)");
		Host.Frames(6);
		// Six frames move the clip to 0.1 s at timeScale 0, with speed 0 and six samples. The clip
		// is sampled each frame, not played.
		Assert.Equal(0.1f, a["Popup"].time, 4);
		Assert.Equal(0, a["Popup"].speed);
		Assert.Equal(6, a.sampleCount);
		float step = Engine.frameStep;
		// One 0.2 s frame adds only 0.05 s, so each frame's step is capped. The finally restores
		// the static frame step even if the frame throws.
		Engine.frameStep = 0.2f;
		try { Host.Frames(1); }
		finally { Engine.frameStep = step; }
		Assert.Equal(0.15f, a["Popup"].time, 4);
		Host.Wait(0.5f);
		// The spinner stays shown after opening, and only CancelAsshole hides it and its camera.
		Assert.True(PopupManager.IsDisplaying() && PopupManager.singleTon.myCamera.gameObject.activeSelf);
		PopupManager.CancelAsshole();
		Host.Wait(0.5f);
		Assert.False(PopupManager.IsDisplaying() || PopupManager.singleTon.myCamera.gameObject.activeSelf);
		Assert.Empty(Debug.lines);
	}

	[Fact]
	public void CallbacksReachTheirOwnTargetOnceAndNothingRunsBeforeInti()
	{
		PopupManager.CallPopupOneButton("a", "b", "c");
		PopupManager.SetOffset(new Vector2(1, 1));
		PopupManager.SetSize(2);
		// Offset and size set before Inti are not kept.
		Assert.False(PopupManager.IsDisplaying() || PopupManager.CancelAsshole());
		PopupManager m = Inti();
		Assert.False(PopupManager.IsDisplaying());
		Assert.Equal(Vector3.one, m.prefabRoot.localScale);
		PopupManager.SetCallBack(GameObject.Find("TestInput"), "Tap");
		PopupManager.CallPopupOneButton("1", "", "A");
		PopupManager.SetCallBack(null, null);
		PopupManager.CallPopupOneButton("2", "", "N");
		PopupManager.SetCallBack(GameObject.Find("TestOneButton"), "Tap");
		PopupManager.CallPopupOneButton("3", "", "B");
		GameObject first = GameObject.Find("PopupBut1");
		// Two OnClick messages in one frame close one popup, leaving popup 2 shown.
		first.SendMessage("OnClick");
		first.SendMessage("OnClick");
		Host.Frames(1);
		Assert.Equal("2", Text("Title"));
		Host.Tap("PopupBut1");
		Host.Tap("PopupBut1");
		// Popup 2 has no target and logs nothing. Each of the other two reaches only its own
		// target, once.
		Assert.Equal(new[] { "小明的外号是 A", "B" }, Debug.lines);
	}
}
