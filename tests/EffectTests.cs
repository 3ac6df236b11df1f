// Each screen effect or transition component, built on objects here (or on the battle scene's own) and run frame by frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
	/// A new object at a viewport point with a blank GUI texture (or a renderer), and the component T.
	static T Add<T>(float x = .5f, float y = .5f, bool gui = true) where T : Component
	{
		// The object is placed at a viewport point with z 0 and named after the component.
		GameObject g = new GameObject(typeof(T).Name);
		g.transform.position = new Vector3(x, y, 0);
		if (gui) g.AddComponent<GUITexture>(); else g.AddComponent<MeshRenderer>();
		// When T is a component the object already has, such as Transform or GUITexture, that one
		// is returned, not a second.
		return g.GetComponent<T>() ?? g.AddComponent<T>();
	}

	/// <summary>
	/// Runs the factory inside Engine.Build and hands back what it made.
	/// </summary>
	static T Build<T>(Func<T> f) { T r = default(T); Engine.Build(() => r = f()); return r; }
	static float A(Component c) { return c.guiTexture.color.a; }
	static Vector3 P(Component c) { return c.transform.position; }
	static Vector3 S(Component c) { return c.transform.localScale; }
	static Vector2 Off(Component c) { return c.renderer.material.GetTextureOffset("_MainTex"); }
	/// <summary>
	/// Compares only red and green, to three decimals.
	/// </summary>
	static void Rgb(Component c, float r, float g) { Assert.Equal(r, c.guiTexture.color.r, 3); Assert.Equal(g, c.guiTexture.color.g, 3); }
	/// The battle scene, level 1, for pieces that use its objects.
	[Fact]
	public void Zoom_AmplifiesSpringsMinifiesAndTransitsOnRealTime()
	{
		// The start rect is an offset from the .5,.5 spot and a size, so x −.2 puts the piece at
		// .3,.5 with scale .2.
		Zoom Make(bool acce, float spring) { Zoom c = Add<Zoom>(); c.startRect = new Rect(-.2f, 0, .2f, .2f); c.isInit = true; c.isAcce = acce; c.springScale = spring; return c; }
		Zoom[] z = Build(() => new[] { Make(false, 0), Make(true, .2f) });
		Time.timeScale = 0; // the pause screen zooms while the game stands still
		Host.Frames(1);
		Assert.Equal(new Vector3(.3f, .5f, 0), P(z[0]));
		Assert.Equal(new Vector3(.2f, .2f, 1), S(z[0]));
		z[0].Amplify();
		z[1].Amplify(true);
		// zoomState 1 is growing, 3 grown, 2 shrinking and 4 shrunk, as read through this test.
		Assert.Equal(1, z[0].zoomState);
		Host.Wait(1 / z[0].ratio + .05f); // what the shop waits before it reads zoomState 3
		Assert.Equal(3, z[0].zoomState);
		Assert.Equal(new Vector3(.5f, .5f, 0), P(z[0]));
		Assert.Equal(Vector3.one, S(z[0]));
		float top = 0;
		for (int i = 0; i < 100; i++) { Host.Frames(1); top = Mathf.Max(top, S(z[1]).x); }
		Assert.Equal(1.16f, top, 3); // beyond the end rect by springScale, then back
		Assert.Equal(3, z[1].zoomState);
		Assert.Equal(Vector3.one, S(z[1]));
		z[0].Minify();
		Assert.Equal(2, z[0].zoomState);
		Host.Wait(.25f);
		Assert.Equal(4, z[0].zoomState);
		Assert.Equal(new Vector3(.3f, .5f, 0), P(z[0]));
		Assert.Equal(new Vector3(.2f, .2f, 1), S(z[0]));
		// true makes the shrink start from the end rect, so one frame later the scale is just
		// below 1.
		z[0].Minify(true); // starts again from the end rect
		Host.Frames(1);
		Assert.InRange(S(z[0]).x, .9f, .99f);
		z[1].Amplify(true);
		for (int i = 0; i < 100 && S(z[1]).x < 1.159f; i++) Host.Frames(1);
		// Minify during the spring back still ends at the start rect, in state 4.
		z[1].Minify(); // while it springs back from beyond the end rect
		Host.Wait(2);
		Assert.Equal(4, z[1].zoomState);
		Assert.Equal(new Vector3(.2f, .2f, 1), S(z[1]));
		// Transition jumps to the first rect at once and moves to the second, with the rect's
		// width and height as scale.
		z[1].Transition(new Rect(.1f, .1f, .1f, .1f), new Rect(.7f, .6f, .5f, .4f));
		Assert.Equal(new Vector3(.1f, .1f, 0), P(z[1]));
		Host.Wait(1.5f);
		Assert.Equal(3, z[1].zoomState);
		Assert.Equal(new Vector3(.7f, .6f, 0), P(z[1]));
		Assert.Equal(new Vector3(.5f, .4f, 1), S(z[1]));
	}

	[Fact]
	public void ShowTextAndBackGround_DriveTheirZoomsInTurn()
	{
		Data.isCh = false;
		Data.soundEnable = true;
		ShowText s = null;
		BackGround b = null;
		AudioSource[] snd = null;
		Engine.Build(() => {
			s = Add<ShowText>();
			s.target = Add<Transform>();
			s.bg = Add<Zoom>();
			s.renQun = new[] { Add<Zoom>() };
			b = Add<BackGround>();
			// Twelve zoom targets, all started, for the background to drive in its own order.
			b.target = new Transform[12];
			for (int i = 0; i < 12; i++) { Zoom z = Add<Zoom>(); z.isInit = true; b.target[i] = z.transform; }
			snd = new[] { Add<AudioSource>(), Add<AudioSource>() };
			b.sounds = new[] { snd[0].gameObject, snd[1].gameObject };
		});
		// Reads the zoomState of the background's i-th target.
		Func<int, int> st = i => b.target[i].GetComponent<Zoom>().zoomState;
		Host.Wait(.4f);
		Assert.Equal(4 / 3f, S(b).x, 3); // 16:9 art stretched over a 4:3 screen
		Assert.Equal(0, s.bg.zoomState + st(1));
		Host.Wait(.2f);
		Assert.NotEqual(0, s.bg.zoomState);
		Assert.NotEqual(0, st(1));
		// Each step waits for the one before: bg with target 1 first, then the renQun zoom with
		// target 2, each time with the first sound.
		Assert.Equal(0, s.renQun[0].zoomState + st(2));
		Assert.Equal(1, snd[0].playCount);
		Host.Wait(.5f);
		Assert.NotEqual(0, s.renQun[0].zoomState);
		Assert.NotEqual(0, st(2));
		Assert.Equal(2, snd[0].playCount);
		Assert.InRange(S(s).x, .01f, .99f);
		Host.Wait(.45f);
		Assert.NotEqual(0, st(9));
		// Target 9 moves before target 4; all of 4 to 9 have moved 0.55 s later, when the text has
		// shrunk to 0.
		Assert.Equal(0, st(4));
		Host.Wait(.55f);
		for (int i = 4; i < 10; i++) Assert.NotEqual(0, st(i));
		Assert.Equal(0, S(s).x);
		Assert.Equal(0, s.target.localScale.x);
		Assert.Equal(0, st(11) + snd[1].playCount);
		Host.Wait(.6f);
		Assert.NotEqual(0, st(11));
		Assert.Equal(1, snd[1].playCount);
		// Targets 0, 3 and 10 are never started by the background.
		Assert.Equal(0, st(0) + st(3) + st(10));
		// With isCh set, a new ShowText hides its target, moves to .5,0 and sets its height to 2.
		Data.isCh = true;
		s = Build(() => { ShowText t = Add<ShowText>(); t.target = Add<Transform>(); t.renQun = new Zoom[0]; return t; });
		Host.Frames(1);
		Data.isCh = false;
		Assert.False(s.target.gameObject.activeSelf);
		Assert.Equal(new Vector3(.5f, 0, 0), P(s));
		Assert.Equal(2, S(s).y);
	}

	[Fact]
	public void BtnTX_WigglesEveryTwoSecondsAndRestores()
	{
		BtnTX b = Build(() => Add<BtnTX>());
		Host.Frames(1);
		Vector3 p = P(b), s = S(b);
		// The wiggle runs on game time, so each wait is divided by .9 to cover 2 game seconds; the
		// first waits an extra half.
		Time.timeScale = .9f; // on game time
		for (int i = 0; i < 4; i++)
		{
			Host.Wait((i == 0 ? 2.5f : 2) / .9f);
			// During a wiggle the position, scale or alpha is off its rest value; a second later
			// all three are back.
			Assert.True(P(b) != p || S(b) != s || A(b) != .5f);
			Host.Wait(1 / .9f);
			Assert.Equal(p, P(b));
			Assert.Equal(s, S(b));
			Assert.Equal(.5f, A(b));
		}
	}

	[Fact]
	public void ChangeImage_PressesAndReleasesOnRealTime()
	{
		Texture up = new Texture2D("up"), down = new Texture2D("down");
		ChangeImage g = null, c = null, r = null;
		Engine.Build(() => {
			g = Add<ChangeImage>();
			g.guiTexture.texture = up;
			g.mouseDownImage = down;
			c = Add<ChangeImage>();
			c.mouseDownColor = Color.red;
			c.transTime = 0;
			c.amplify = .5f;
			r = Add<ChangeImage>(.5f, .5f, false);
			r.gameObject.AddComponent<MeshFilter>();
			r.renderer.material.mainTexture = up;
			r.mouseDownImage = down;
		});
		// The presses run at time scale 0, so they count real time.
		Time.timeScale = 0; // the pause button is pressed as the game stops
		Host.Frames(1);
		// Each ChangeImage makes a child named "ChangeImage_change" that shows the pressed
		// picture; it starts hidden.
		GameObject gc = g.transform.Find("ChangeImage_change").gameObject, rc = r.transform.Find("ChangeImage_change").gameObject;
		Assert.False(gc.activeSelf);
		g.MouseDown();
		r.MouseDown();
		// c has no pressed picture; Change with transTime 0 turns it red at 1.5 scale, amplify .5,
		// and two frames later back to scale 1, alpha .5.
		c.Change();
		Host.Frames(1);
		Assert.Equal(Color.red, c.guiTexture.color);
		Assert.Equal(1.5f, S(c).x, 4);
		Assert.True(gc.activeSelf);
		Host.Frames(2);
		Assert.Equal(.5f, A(c));
		Assert.Equal(1, S(c).x, 4);
		Assert.InRange(S(g).x, 1.05f, 1.15f);
		Host.Wait(.1f);
		// Held, g grows to 1.2 in a tenth of a second while its own alpha falls to 0 and the child
		// shows the pressed picture at .5.
		Assert.Equal(1.2f, S(g).x, 4);
		Assert.Equal(0, A(g), 4);
		Assert.Equal(.5f, A(gc.guiTexture), 4);
		Assert.Equal(down, gc.guiTexture.texture);
		Material rm = r.renderer.material, cm = rc.renderer.material;
		Assert.Equal(up, rm.mainTexture);
		Assert.Equal(down, cm.mainTexture);
		// On a renderer the change is made through the "_TintColor" alpha of the two materials.
		Assert.Equal(0, rm.GetColor("_TintColor").a, 4);
		Assert.Equal(.5f, cm.GetColor("_TintColor").a, 4);
		g.MouseUp();
		r.MouseUp();
		// After letting go, both children hide within .15 s and the pictures return to their rest
		// alpha and scale.
		Host.Wait(.15f);
		Assert.False(gc.activeSelf || rc.activeSelf);
		Assert.Equal(.5f, A(g), 4);
		Assert.Equal(1, S(g).x, 4);
		Assert.Equal(1, rm.GetColor("_TintColor").a, 4);
	}

	[Fact]
	public void DengGuang_FadesBetweenItsBoundsWithItsIntervals()
	{
		DengGuang g = null, m = null;
		Engine.Build(() => {
			g = Add<DengGuang>();
			m = Add<DengGuang>(.5f, .5f, false);
			foreach (DengGuang d in new[] { g, m }) { d.waitTime = .5f; d.aRange = new Vector2(.2f, .8f); d.addSpeed = 2; }
			g.intervals = new[] { .5f };
		});
		// Alpha stays .5 through the .5 s wait, then reaches .2 by 1.0 s.
		Host.Wait(.45f);
		Assert.Equal(.5f, A(g));
		Host.Wait(.55f);
		Assert.Equal(.2f, A(g), 4);
		Host.Wait(.5f);
		Assert.InRange(A(g), .3f, .7f);
		Host.Wait(.35f);
		// At 2 a second, .2 to .8 takes .3 s; g waits its .5 interval first.
		Assert.Equal(.8f, A(g), 4);
		float lo = 1, hi = 0;
		// m has no intervals and keeps fading; over 120 frames it touches both bounds.
		for (int i = 0; i < 120; i++) { Host.Frames(1); float a = m.renderer.material.color.a; lo = Mathf.Min(lo, a); hi = Mathf.Max(hi, a); }
		Assert.Equal(.2f, lo, 4);
		Assert.Equal(.8f, hi, 4);
	}

	[Fact]
	public void MoveToAround_GoesBackAndForthOrLoops()
	{
		Data.musicEnable = true;
		MoveToAround a = null, b = null;
		Engine.Build(() => {
			a = Add<MoveToAround>(0, 0);
			b = Add<MoveToAround>(0, 0);
			b.needLoop = true;
			foreach (MoveToAround m in new[] { a, b }) { m.endPos = new Vector3(1, 1, 0); m.endSpeed = 2; m.intervals = new[] { .2f }; }
			// a, with targetType 1, goes to the end and comes back, playing its sound once on
			// arrival; b loops.
			a.targetType = 1;
			a.typeSound = Add<AudioSource>().gameObject;
		});
		Host.Wait(.7f);
		Assert.InRange(P(a).x, .3f, .6f);
		Assert.InRange(P(b).x, .5f, .8f);
		Host.Wait(.6f);
		Assert.Equal(new Vector3(1, 1, 0), P(a));
		Assert.Equal(1, a.typeSound.audio.playCount);
		Assert.InRange(P(b).x, .2f, .4f);
		Host.Wait(.45f);
		// a returns to the start by about 2 s in and does not play the sound again.
		Assert.InRange(P(a).x, .2f, .6f);
		Host.Wait(.3f);
		Assert.Equal(Vector3.zero, P(a));
		Assert.Equal(1, a.typeSound.audio.playCount);
	}

	[Fact]
	public void MoveIcon_ShowsAndHidesItsIcons()
	{
		MoveIcon m = Build(() => { MoveIcon c = Add<MoveIcon>(.1f); c.black = new GameObject("black"); c.targetTF = new[] { Add<Transform>(.3f), Add<Transform>(.6f) }; return c; });
		Transform[] t = m.targetTF;
		Time.timeScale = 0; // the weapon box opens as the game stops
		Host.Frames(1);
		// Icons start hidden at the box's own spot.
		Assert.False(m.black.activeSelf || t[1].gameObject.activeSelf);
		Assert.Equal(P(m), P(t[1]));
		m.ShowIcon();
		Host.Frames(1);
		Assert.True(m.black.activeSelf && t[0].gameObject.activeSelf);
		Assert.InRange(P(t[1]).x, .11f, .59f);
		// Fourteen frames after ShowIcon the icons sit at their own places; HideIcon takes them
		// back in the same time and hides them.
		Host.Frames(13);
		Assert.Equal(new Vector3(.3f, .5f, 0), P(t[0]));
		Assert.Equal(new Vector3(.6f, .5f, 0), P(t[1]));
		m.HideIcon();
		Host.Frames(13);
		Assert.Equal(P(m), P(t[1]));
		Assert.False(t[0].gameObject.activeSelf || m.black.activeSelf);
	}

	[Fact]
	public void MoveGasShadowAndGun_DriftOrFollow()
	{
		MoveGas g = null;
		spt_shadow s = null;
		spt_gun gun = null;
		Transform t = null;
		Engine.Build(() => {
			g = Add<MoveGas>(.3f, .3f);
			g.rectRange = new Rect(.2f, .2f, .4f, .4f);
			t = Add<Transform>();
			s = Add<spt_shadow>(0, .1f);
			s.targetTf = t;
			gun = Add<spt_gun>(0, 0);
			gun.targetTransform = t;
		});
		t.position = new Vector3(.7f, .8f, 3);
		// repos copies the target's x and y but keeps z 0, so z 3 becomes 0.
		gun.repos();
		Assert.Equal(new Vector3(.7f, .8f, 0), P(gun));
		t.position = new Vector3(.2f, .6f, 0);
		Host.Frames(1);
		Assert.Equal(new Vector3(.2f, .6f, 0), P(gun));
		// The shadow takes the target's x and keeps its own y of .1.
		Assert.Equal(new Vector3(.2f, .1f, 0), P(s));
		float far = 0;
		// Over 2000 frames the gas stays between .2 and .4 on both axes and must move more than
		// .05 from its start.
		for (int i = 0; i < 2000; i++)
		{
			Host.Frames(1);
			Vector3 p = P(g);
			Assert.InRange(p.x, .2f, .4f);
			Assert.InRange(p.y, .2f, .4f);
			far = Mathf.Max(far, Vector3.Distance(p, new Vector3(.3f, .3f, 0)));
		}
		Assert.True(far > .05f);
	}

	[Fact]
	public void MenuPieces_SlideFadeShakeAndCycle()
	{
		// A shake set before Start is cleared by it, so the first frame shows no offset.
		spt_titlebg.screenshake = 1;
		spt_buts b = null;
		spt_titlesp t = null, f = null;
		spt_titlebg bg = null;
		Engine.Build(() => {
			b = Add<spt_buts>(.5f, .3f);
			t = Add<spt_titlesp>(.2f, .3f);
			t.imtheonlyone = true;
			t.tagetpos = new Rect(.5f, .8f, .3f, .1f);
			f = Add<spt_titlesp>();
			f.xiaoshispeed = 2;
			t.baoliutime = f.baoliutime = .5f;
			bg = Add<spt_titlebg>();
		});
		Host.Frames(1);
		Assert.Equal(0, bg.guiTexture.pixelInset.y); // Start calms the shake
		b.comehere();
		// A shake of .5 moves the background by −5, then about +4.1, then stops within .15 s.
		spt_titlebg.screenshake = .5f;
		Host.Frames(1);
		Assert.Equal(-5, bg.guiTexture.pixelInset.y, 3);
		Host.Frames(1);
		Assert.InRange(bg.guiTexture.pixelInset.y, 4, 4.2f);
		Host.Wait(.15f);
		Assert.Equal(0, bg.guiTexture.pixelInset.y);
		Assert.InRange(P(b).x, -.5f, -.1f);
		Assert.Equal(new Vector3(.2f, .3f, 0), P(t));
		Assert.Equal(.5f, A(f));
		Host.Wait(.2f);
		Assert.Equal(0, P(b).x);
		Host.Wait(.6f);
		// After comehere the buttons stay at x 0; fuckoff moves them past 1.
		Assert.Equal(0, P(b).x);
		// The only one of its kind moves and scales to tagetpos; the other fades and is destroyed.
		Assert.Equal(.5f, P(t).x, 2);
		Assert.Equal(.8f, P(t).y, 2);
		Assert.Equal(.3f, S(t).x, 2);
		Assert.Equal(.1f, S(t).y, 2);
		Assert.False(f);
		b.fuckoff();
		Host.Wait(.3f);
		Assert.True(P(b).x > 1);
		Texture[] pics = { new Texture2D("a"), new Texture2D("b"), new Texture2D("c") };
		spt_switchPic w = null, fade = null;
		Engine.Build(() => { w = Add<spt_switchPic>(); w.pics = pics; fade = Add<spt_switchPic>(); fade.pics = pics; fade.gradualChange = true; });
		List<Texture> seen = new List<Texture>();
		float lo = 1, hi = 0;
		for (int i = 0; i < 40; i++)
		{
			Host.Frames(1);
			if (seen.Count == 0 || w.guiTexture.texture != seen[seen.Count - 1]) seen.Add(w.guiTexture.texture);
			lo = Mathf.Min(lo, A(fade));
			hi = Mathf.Max(hi, A(fade));
		}
		// Without fading, pictures change in turn, first to the second and wrapping after the
		// third.
		Assert.Equal(new[] { pics[1], pics[2], pics[0], pics[1], pics[2] }, seen.GetRange(0, 5));
		// With gradualChange the alpha moves between 0 and .5.
		Assert.Equal(0, lo, 3);
		Assert.Equal(.5f, hi, 3);
	}

	[Fact]
	public void WaveBanners_OpenHoldCloseAndGo()
	{
		spt_spwave w = null;
		spt_spwavesolo l = null, r = null;
		Engine.Build(() => { w = Add<spt_spwave>(); l = Add<spt_spwavesolo>(); l.isleft = true; r = Add<spt_spwavesolo>(); });
		// The banner grows to .4 high and back, the solo pieces meet at .5 from opposite sides,
		// and both leave before it is destroyed.
		Host.Wait(.2f);
		Assert.Equal(.2f, S(w).y, 3);
		Assert.Equal(.7f, P(l).x, 3);
		Assert.Equal(.3f, P(r).x, 3);
		Host.Wait(.8f);
		Assert.Equal(.4f, S(w).y, 3);
		Assert.Equal(.5f, P(l).x, 3);
		Assert.Equal(.5f, P(r).x, 3);
		Host.Wait(1.3f);
		Assert.Equal(.2f, S(w).y, 1);
		Assert.True(P(l).x < -.4f && P(r).x > 1.4f);
		Assert.True(w);
		Host.Wait(.25f);
		Assert.False(w);
	}

	[Fact]
	public void BattleFades_ScreenBloodBlackScreenGameInfoEnemyFrom()
	{
		spt_screenblood sb = null;
		spt_blackscreen bs = null;
		spt_gameinfo gi = null;
		spt_enemyfrom ef = null;
		Engine.Build(() => {
			sb = Add<spt_screenblood>();
			bs = Add<spt_blackscreen>();
			gi = Add<spt_gameinfo>();
			ef = Add<spt_enemyfrom>();
			// Only the screen blood starts at alpha 1; the others start at 0.
			foreach (Component c in new Component[] { sb, bs, ef }) c.guiTexture.color = new Color(1, 0, 0, c == sb ? 1 : 0);
		});
		gi.display();
		ef.needflash(true);
		Host.Frames(6);
		Assert.Equal(.55f, A(sb), 3); // capped at .6, then half a unit a second
		// Six frames are .1 s at 60 frames a second: the black screen's .2 is 2 a second, the
		// info's .18 is 1.8, the flash's .3 is 3.
		Assert.Equal(.2f, A(bs), 3);
		Assert.Equal(.18f, A(gi), 3);
		Assert.Equal(.3f, A(ef), 3);
		float lo = 1, hi = 0;
		// The low point is taken only after the flash has reached .5, so it shows a full swing
		// back to 0.
		for (int i = 0; i < 24; i++) { Host.Frames(1); hi = Mathf.Max(hi, A(ef)); if (hi == .5f) lo = Mathf.Min(lo, A(ef)); }
		Assert.Equal(.5f, hi);
		Assert.Equal(0, lo);
		Assert.Equal(.5f, A(gi));
		Assert.InRange(A(bs), .5f, .54f);
		ef.needflash(false);
		Host.Frames(5);
		Assert.Equal(0, A(ef));
		Host.Wait(1.3f);
		Assert.Equal(0, A(sb));
		Assert.Equal(1, sb.guiTexture.color.r);
		// With time stopped, the info still deactivates between 15 and 17 frames after fuckoff.
		Time.timeScale = 0; // a wave's info leaves while the game stands still
		gi.fuckoff();
		Host.Frames(14);
		Assert.True(gi.gameObject.activeSelf);
		Host.Frames(3);
		Assert.False(gi.gameObject.activeSelf);
	}

	[Fact]
	public void DayClearEyeAndGuiText_Colours()
	{
		spt_dayclear d = null;
		spt_eye e = null;
		Engine.Build(() => {
			d = Add<spt_dayclear>();
			d.guiTexture.pixelInset = new Rect(-50, -20, 100, 40);
			e = Add<spt_eye>();
			e.guiTexture.color = new Color(0, 0, 0, 0);
		});
		Host.Frames(1);
		// After one frame the width is 100 × (3 − 1/3), about 267, and the alpha 5/60; by .2 s
		// they reach 100 and .5.
		Assert.Equal(100 * (3 - 20 / 60f), d.guiTexture.pixelInset.width, 2);
		Assert.Equal(5 / 60f, A(d), 3);
		// Each level given to changeto sets a colour: 3 gives red .36, 7 gives .76 and .6, 12 full
		// red with no green.
		e.changeto(3, false);
		Rgb(e, .36f, 1);
		Host.Wait(.2f);
		Assert.Equal(new Rect(-50, -20, 100, 40), d.guiTexture.pixelInset);
		Assert.Equal(.5f, A(d));
		Host.Wait(.3f);
		e.changeto(7, false);
		Rgb(e, .76f, .6f);
		Assert.Equal(.3f, A(e), 2);
		Host.Wait(.12f);
		// About .62 s in it widens and fades, and it is inactive soon after.
		Assert.True(d.guiTexture.pixelInset.width > 100 && A(d) < .5f);
		Host.Wait(.1f);
		Assert.False(d.gameObject.activeSelf);
		Host.Wait(.3f);
		e.changeto(12, false);
		Rgb(e, 1, 0);
		Assert.InRange(A(e), .1f, .26f); // up to .6 at 1.4 a second, then down again
		// true with level 2 leaves the colour as it was.
		e.changeto(2, true);
		Rgb(e, 1, 0);
		e.changeto(0, false);
		Host.Frames(1);
		// Two calls with 0, one frame apart, take the alpha to 0.
		e.changeto(0, false);
		Assert.Equal(0, A(e));
		spt_guitext g = Build(() => Add<spt_guitext>());
		Host.Frames(1);
		// The text's colour changes every ten frames and its alpha stays .5.
		Rgb(g, .2f, 1);
		Host.Frames(9);
		Rgb(g, 1, .9f);
		Host.Frames(10);
		Rgb(g, .9f, .1f);
		Host.Frames(10);
		Rgb(g, .1f, 1);
		Assert.Equal(.5f, A(g));
	}

	[Fact]
	public void TextureFrames_CloudSolidDoorAndEffect()
	{
		Vector2[] f = { new Vector2(0, .5f), new Vector2(.25f, 0), new Vector2(.5f, 0), new Vector2(.75f, 0) };
		// With 100 max, the door shows frame 0 at 90, 1 at 80, 2 at 40 and 3 at 0.
		Data.doorHPMax = 100;
		Data.ammoUpgradeLevel[5] = 2;
		spt_cloud c = null;
		spt_solidsp s = null, r = null;
		spt_door d = null;
		Engine.Build(() => {
			c = Add<spt_cloud>(0, 0, false);
			c.renderer.material.SetTextureOffset("_MainTex", new Vector2(.995f, .3f));
			s = Add<spt_solidsp>(0, 0, false);
			s.framepos = f;
			s.framemax = 3;
			s.framerate = .05f;
			r = Add<spt_solidsp>(0, 0, false);
			r.framepos = f;
			r.framemin = 1;
			r.framemax = 2;
			r.framerate = .05f;
			d = Add<spt_door>(0, 0, false);
			d.framepos = f;
		});
		Host.Frames(1);
		int[] hp = { 90, 80, 40, 0 };
		Assert.Equal(f[0], Off(d));
		for (int i = 0; i < 4; i++) { d.changeframe(hp[i]); Assert.Equal(f[i], Off(d)); } // whole, then at 80%, 40% and none left
		int n = 0;
		for (int i = 0; i < 60; i++)
		{
			Vector2 last = Off(s);
			Host.Frames(1);
			// A new frame shows exactly when framecurtime returns to 0; at .05 s a tick, 60 frames
			// give 14 to 20 changes.
			Assert.Equal(s.framecurtime == 0, Off(s) != last); // a new frame at each tick
			if (s.framecurtime == 0) { Assert.Contains(Off(s), f); n++; }
			// r uses only frames 1 and 2 once it starts to change.
			Assert.Contains(Off(r), new[] { Vector2.zero, f[1], f[2] }); // only its own range once it turns
		}
		Assert.InRange(n, 14, 20);
		// The cloud's x offset goes past 1 and wraps to near 0, while y stays.
		Assert.InRange(Off(c).x, 0, .01f); // wrapped past 1
		Assert.Equal(.3f, Off(c).y);
		spt_sp p = Build(() => { spt_sp n = Add<spt_sp>(); n.framepos = f; n.framemin = 1; n.framemax = 3; n.framerate = .1f; Scenes.Obj("sp", n.transform).AddComponent<MeshRenderer>(); return n; });
		p.predef();
		Transform sp = p.mysp.transform;
		Assert.Equal(f[1], Off(sp));
		// SetScale reads ammoUpgradeLevel[5] = 2 and gives 1.6; the level is reset after.
		p.SetScale();
		Data.ammoUpgradeLevel[5] = 0;
		Assert.Equal(new Vector3(1.6f, 1.6f, 1), S(sp));
		// The sprite shows frames 1 to 3 in turn, then turns itself off and goes back to frame 1.
		for (int i = 1; i < 4; i++) { Host.Frames(i == 1 ? 9 : 7); Assert.Equal(f[i], Off(sp)); }
		Assert.True(p.gameObject.activeSelf);
		Host.Frames(7);
		Assert.False(p.gameObject.activeSelf || sp.gameObject.activeSelf);
		Assert.Equal(f[1], Off(sp));
	}

	[Fact]
	public void Shell_FliesBouncesSettlesAndGoes()
	{
		Battle(1);
		Data.soundEnable = true;
		// Uses the battle's first two handgun shells from the pool.
		spt_shell[] s = { (spt_shell)spt_test_main.shell_handgun[0], (spt_shell)spt_test_main.shell_handgun[1] };
		float front = GameObject.Find("shellfrontboder").transform.position.x, x = front - .3f;
		foreach (spt_shell c in s) { c.transform.position = new Vector3(x, 1, 0); c.gameObject.SetActiveRecursively(true); }
		// reset(1) throws a shell left and up, reset(-1) right.
		s[0].reset(1);
		s[1].reset(-1);
		Host.Wait(.1f);
		Assert.True(P(s[0]).y > 1 && P(s[0]).x < x && P(s[1]).x > x);
		Assert.NotEqual(0, s[0].transform.localEulerAngles.z);
		Host.Wait(2.2f);
		Assert.Equal(6, spt_test_main.snd_shelldrop.audio.playCount); // five landings, and one for the shell stopped at the border
		Assert.False(s[0].needupdate || s[1].needupdate);
		Assert.InRange(s[0].floor, 0, .15f); // the house's floor, at 0
		Assert.Equal(s[0].floor, P(s[0]).y);
		// The right shell stops at the front border, within .05 of it.
		Assert.InRange(P(s[1]).x, front, front + .05f);
		// changeshell(2) sets the picture to offset .5,0; the shell is gone .3 s later.
		s[0].changeshell(2);
		Assert.Equal(new Vector2(.5f, 0), Off(s[0]));
		Host.Wait(.3f);
		Assert.False(s[0].gameObject.activeSelf);
	}

	[Fact]
	public void TimedPieces_DeadMeatKillTailFastWalkAndCounters()
	{
		spt_deadmeat m = null;
		spt_bt_killtail k = null;
		spt_fast w = null;
		spt_test_obj o = null;
		Engine.Build(() => {
			m = Add<spt_deadmeat>();
			m.gameObject.AddComponent<Animation>().AddClip(new AnimationClip("splash", 1), "splash");
			w = Add<spt_fast>();
			w.gameObject.AddComponent<Animation>().AddClip(new AnimationClip("walk", 1), "walk");
			k = Add<spt_bt_killtail>();
			o = Add<spt_test_obj>();
		});
		Host.Frames(6);
		Assert.True(m.animation.IsPlaying("splash"));
		Assert.Equal(.65f, m.animation["splash"].speed);
		// Once started, the splash runs at .65 speed and the walk at 2.
		Assert.Equal(2, w.animation["walk"].speed);
		Assert.Equal(2, o.rot);
		Assert.Equal(.1f, o.dttime, 4);
		Assert.Equal(.1f, o.curframe, 4);
		Host.Wait(1);
		Assert.Equal(2, o.rot);
		Assert.InRange(o.dttime, .05f, .15f);
		Assert.InRange(o.curframe, 0, .22f);
		Assert.True(k);
		// Setting needkill destroys the tail between .45 and .55 s later; the dead meat goes about
		// half a second after that.
		k.needkill = true;
		Host.Wait(.45f);
		Assert.True(k && m);
		Host.Wait(.1f);
		Assert.False(k);
		Assert.True(m);
		Host.Wait(.5f);
		Assert.False(m);
	}

	[Fact]
	public void GLauncher_ThrowsAGrenadeEveryTwentyOneFrames()
	{
		Battle(1);
		spt_interface ui = Engine.FindAll<spt_interface>()[0];
		// The launcher's grenade reads this aim.
		ui.tempgundir = new Vector2(1, 1); // the player's aim, which a grenade takes once let go
		Transform l = Build(() => Add<spt_glauncher>(.2f, .3f).transform);
		// No grenade in the first 20 frames; one at frame 21, thrown from the launcher's spot, and
		// another 21 frames later.
		Host.Frames(20);
		Assert.Empty(Engine.FindAll<spt_grenade>());
		Host.Frames(1);
		spt_grenade g = Assert.Single(Engine.FindAll<spt_grenade>());
		g.interface_spt = ui; // as the player's throw gives it
		Rigidbody b = g.rigidbody;
		Assert.Equal(P(l), P(b));
		Assert.InRange(b.velocity.x, -10, 10);
		Assert.True(b.velocity.magnitude > 0 && b.angularVelocity.z != 0);
		Host.Frames(21);
		Assert.Equal(2, Engine.FindAll<spt_grenade>().Count);
	}
}
