// Stand-in for Unity 4's static services: Time, Input (set by the host each frame), Screen,
// Application (scene loading through the host's scene table), Resources (the host's prefab table),
// Debug (prints lines) and PlayerPrefs (kept in a prefs file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Alpha1, Alpha2, Alpha3, F1, F2, F3 }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }
	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1;
		internal static void BeginFrame(float step) { deltaTime = step * timeScale; realtimeSinceStartup += step; }
		internal static void Reset() { deltaTime = 0; realtimeSinceStartup = 0; timeScale = 1; }
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly List<Touch> next = new List<Touch>();
		static Touch[] current = new Touch[0];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		/// The text typed this frame, read by NGUI's UIInput.
		public static string inputString = "";

		public static Vector3 mousePosition;
		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

		/// Host: a touch for the next frame.
		public static void SetTouch(Vector2 position, TouchPhase phase)
		{
			Touch t = new Touch();
			t.position = position;
			t.phase = phase;
			next.Add(t);
			current = next.ToArray();
		}
		/// Host: the mouse for the next frame.
		public static void SetMouse(Vector2 position, bool held, bool down, bool up)
		{
			mousePosition = position;
			mouse[0] = held; mouseDown[0] = down; mouseUp[0] = up;
		}
		/// Host: a key pressed in the next frame.
		public static void PressKey(KeyCode key) { keys.Add(key); }

		internal static void EndFrame()
		{
			next.Clear();
			current = new Touch[0];
			keys.Clear();
			inputString = "";
			mouseDown[0] = mouseUp[0] = false;
		}
		internal static void Reset() { EndFrame(); mouse[0] = false; mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool fullScreen;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
	}

	public class AsyncOperation
	{
		internal string level;
		internal int frames;
		public bool isDone;
		public float progress { get { return isDone ? 1 : Math.Min(0.9f, frames * 0.1f); } }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
		/// Every address given to OpenURL.
		public static readonly List<string> openedURLs = new List<string>();
		static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			op.level = name;
			loading.Add(op);
			return op;
		}
		/// Called by the engine once a frame: async loads rise to 0.9 over frames, then load.
		internal static void StepLoads()
		{
			foreach (AsyncOperation op in loading.ToArray())
			{
				op.frames++;
				if (op.frames < 10) continue;
				loading.Remove(op);
				op.isDone = true;
				LoadLevel(op.level);
			}
		}
		public static void OpenURL(string url) { openedURLs.Add(url); Console.WriteLine("OpenURL: " + url); }
		internal static void Reset()
		{
			platform = RuntimePlatform.Android;
			targetFrameRate = -1;
			backgroundLoadingPriority = ThreadPriority.Normal;
			openedURLs.Clear();
			loading.Clear();
		}
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Engine.LoadPrefab(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	public static class Debug
	{
		/// Every line logged, errors included.
		public static readonly List<string> lines = new List<string>();
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("Error: " + message); }
		static void Write(string line) { lines.Add(line); Console.WriteLine(line); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		/// Where the prefs file is kept (the working folder unless the host sets it).
		public static string path = "playerprefs.txt";

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		/// Writes the prefs file: one line a key, "kind key value" with key and value in base64.
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string kind = kv.Value is int ? "i" : "s";
				sb.Append(kind).Append(' ').Append(B64(kv.Key)).Append(' ').Append(B64(kv.Value.ToString())).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
		}

		/// Reads the prefs file again, as the player does at start.
		public static void Load()
		{
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split(' ');
				if (p.Length != 3) continue;
				string key = UnB64(p[1]), text = UnB64(p[2]);
				if (p[0] == "i") values[key] = int.Parse(text);
				else values[key] = text;
			}
		}
		static string B64(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }
		static string UnB64(string s) { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }
	}
}
