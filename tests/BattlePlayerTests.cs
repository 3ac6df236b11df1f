using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// The battle's player (issue 7): HUD, moving, the seven weapons, reloads, weapon box, push, pause, life and money.
public class BattlePlayerTests : GameTest
{
	spt_test_main gm;
	spt_interface ui;

	public BattlePlayerTests()
	{
		Data.LoadData();
		Data.runOnPC = false;
		Data.showInfo = false;
	}

	void Battle()
	{
		Data.tmpLevel = 1;
		Engine.LoadFirstScene("thegame");
		gm = Engine.FindAll<spt_test_main>()[0];
		ui = gm.interyourface_spt;
		Host.Frames(15);
	}

	[Fact]
	public void HudStartsInTheLanguageWithOwnedWeaponsAndTheHandgun()
	{
		Data.gunHave[3] = true;
		Battle();
		Assert.Equal("pausescreen_en", ui.pauseScreen.texture.name);
		Assert.Equal("quitbtn_en", ui.quitGUI.texture.name);
		Assert.Equal(ui.leftBut.guiTexture.GetScreenRect(), ui.LEFT_RECT);
		Assert.Equal("wp3", ui.weaponIcons[3].texture.name);
		Assert.Equal("wp_none2", ui.weaponIcons[2].texture.name);
		Assert.Equal(1, ui.guntype);
		Assert.True(gm.playergun.transform.Find("handgun").gameObject.activeSelf);
		Assert.False(gm.playergun.transform.Find("shotgun").gameObject.activeSelf);
		Assert.Equal("7/999", ui.guninfo.text);
		Assert.Equal("wp_glow1", ui.weaponIcons[0].texture.name);
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error:"));
	}
	[Fact]
	public void ScratchFire()
	{
		Battle();
		gm.createzombie(1, new[] { 1 });
		spt_zombie z = gm.zombie_spt;
		Host.Frames(2);
		z.transform.position = new Vector3(-2.5f, 0, z.transform.position.z);
		z.changeorder(5);
		Vector3 arm = gm.maincamera.camera.WorldToScreenPoint(ui.armpoint.position);
		Console.WriteLine("arm " + arm + " hp " + z.hp + " gun " + gm.playergun.transform.position);
		int money = Data.playerMoney;
		for (int i = 0; i < 12 && z.needreportdead; i++)
		{
			Host.Tap(5, arm.y);
			Host.Frames(10);
			Console.WriteLine("hp " + z.hp + " clip " + ui.guninfo.text + " z " + z.transform.position + " fp " + ui.firepoint.position);
		}
		Console.WriteLine("money " + money + " -> " + Data.playerMoney);
		foreach (string l in Debug.lines) Console.WriteLine(l);
	}
}
