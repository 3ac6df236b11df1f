// The console player: starts the game from its first scene (or the scene named as its argument), then
// reads one input line at a time (see README) and steps frames of 1/60 s; an exception out of a script is
// printed as one line and the player goes on; at the end of input it quits, saving PlayerPrefs.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Engine.onSceneLoaded = name => Console.WriteLine("[scene] " + name);
		Host.Start(args.Length > 0 ? args[0] : Scenes.First);
		Host.Frames(1);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			string[] w = line.Split(new char[] { ' ' }, 2);
			string rest = w.Length > 1 ? w[1] : "";
			float x, y;
			try
			{
				switch (w[0])
				{
					case "tap":
						string[] xy = rest.Split(' ');
						if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) Host.Tap(x, y);
						else if (!Host.Tap(rest)) Console.WriteLine("no such object: " + rest);
						break;
					case "hold":
						int cut = rest.LastIndexOf(' ');
						if (cut < 0 || !Host.Hold(rest.Substring(0, cut), float.Parse(rest.Substring(cut + 1), CultureInfo.InvariantCulture))) Console.WriteLine("no such object: " + rest);
						break;
					case "type": Host.Type(rest); break;
					case "wait": Host.Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
					case "look": foreach (string l in Host.Look()) Console.WriteLine("  " + l); break;
					default: Console.WriteLine("unknown input: " + line); break;
				}
			}
			catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
		}
		Engine.SendToAll("OnApplicationQuit", null);
		PlayerPrefs.Save();
		return 0;
	}
}
