using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts with a clean engine, every scene registered, and its own empty prefs file.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// A new file name for each test instance keeps one test from reading prefs that another left
	/// behind.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		// The path is set before booting so the first prefs load reads this test's file.
		PlayerPrefs.path = prefs;
		// The scripts' static fields start as in a new process.
		foreach (Type t in typeof(Data).Assembly.GetTypes())
			if (t.TypeInitializer != null && !t.IsGenericTypeDefinition) t.TypeInitializer.Invoke(null, null);
		Host.Boot();
		Debug.lines.Clear();
	}

	public void Dispose()
	{
		// Some tests stop time, and this static is not reset by the constructor.
		Time.timeScale = 1;
		if (File.Exists(prefs)) File.Delete(prefs);
	}

	/// Quits and starts again on the same prefs file, as a player restarting the game.
	protected static void Restart()
	{
		PlayerPrefs.Save();
		Host.Boot();
	}

	/// The battle scene of a level, built at once.
	protected static spt_test_main Battle(int level)
	{
		Data.tmpLevel = level;
		Engine.LoadFirstScene("thegame");
		return Engine.FindAll<spt_test_main>()[0];
	}

	protected static T Find<T>(string name) where T : Component
	{
		GameObject g = GameObject.Find(name);
		Assert.True(g, name + " is not in the scene");
		return g.GetComponent<T>();
	}
}
