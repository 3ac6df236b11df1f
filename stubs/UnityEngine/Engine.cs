// Stand-in for the Unity 4 player's runtime: the host-side entry that keeps the scene's objects,
// steps frames (physics, Start, Update, coroutines, LateUpdate, end-of-frame destroys and loads),
// and holds the scene and prefab tables that the host fills in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		internal static bool buildingTemplate;
		static bool buildingScene;
		internal static readonly object NoArg = new object();

		/// Fixed length of one frame, in seconds.
		public static float frameStep = 1f / 60f;
		public static int frameCount;
		internal static float gameTime;
		/// Every scene loaded, in order.
		public static readonly List<string> loadedScenes = new List<string>();
		public static string loadedLevelName = "";
		/// Called with each scene name that is loaded.
		public static Action<string> onSceneLoaded;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

		/// Builds an inactive template outside the scene, as a prefab asset is.
		public static GameObject BuildTemplate(Func<GameObject> build)
		{
			bool was = buildingTemplate;
			buildingTemplate = true;
			try { return build(); }
			finally { buildingTemplate = was; }
		}

		internal static GameObject LoadPrefab(string path)
		{
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab)) return prefab;
			Func<GameObject> build;
			if (!prefabBuilders.TryGetValue(path, out build)) return null;
			prefab = BuildTemplate(build);
			prefabs[path] = prefab;
			return prefab;
		}

		/// Forgets every object, time, input, pending work and the plugins' counts; the scene and prefab tables stay.
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.m_Destroyed = true; foreach (Component c in g.m_Components) c.m_Destroyed = true; }
			objects.Clear();
			prefabs.Clear();
			pendingDestroys.Clear();
			pendingLoads.Clear();
			loadedScenes.Clear();
			loadedLevelName = "";
			frameCount = 0;
			gameTime = 0;
			Time.Reset();
			Input.Reset();
			// The screen always starts at 1024 by 768 here, while Unity reports the device's own
			// size.
			Screen.width = 1024;
			Screen.height = 768;
			Application.Reset();
			// Each reset reseeds the generator with 1, so every run draws the same numbers, unlike
			// Unity, which seeds its Random differently at each start.
			Random.rng = new System.Random(1);
			Physics.Reset();
			AdMobAndroid.bannerShown = false;
			TapjoyPlugin.offersShown = 0;
			GoogleIAB.Reset();
			PlayerPrefs.Load();
		}

		/// Builds the first scene at once, as the player does at start.
		public static void LoadFirstScene(string name) { BuildScene(name, false); }

		internal static void Register(GameObject g) { if (!g.m_Template) objects.Add(g); }
		internal static IEnumerable<GameObject> AllObjects() { return objects.ToArray(); }
		internal static IEnumerable<GameObject> Roots() { return objects.FindAll(g => g.transform.parent == null); }

		internal static void ParentChanged(GameObject g)
		{
			bool template = g.transform.parent != null ? g.transform.parent.gameObject.m_Template : g.m_Template;
			if (template == g.m_Template) return;
			foreach (GameObject o in Tree(g)) { o.m_Template = template; if (template) objects.Remove(o); else if (!objects.Contains(o)) objects.Add(o); }
			if (!template) ActivationChanged(g);
		}

		static List<GameObject> Tree(GameObject g)
		{
			List<GameObject> list = new List<GameObject>();
			list.Add(g);
			foreach (Transform c in g.transform.children) list.AddRange(Tree(c.gameObject));
			return list;
		}

		internal static void ActivationChanged(GameObject g)
		{
			foreach (GameObject o in Tree(g))
			{
				if (!o.activeInHierarchy)
				{
					foreach (Component c in o.m_Components) if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
					continue;
				}
				foreach (Component c in o.m_Components.ToArray()) AwakeComponent(c);
			}
		}

		internal static void AwakeComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || buildingScene || mb.m_Awoken || mb.m_Destroyed || !c.gameObject.activeInHierarchy) return;
			mb.m_Awoken = true;
			Invoke(mb, "Awake", NoArg);
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == (withArg ? 1 : 0)) return m;
			return null;
		}

		/// Calls a method by name (public or not); an IEnumerator result is started as a coroutine.
		internal static bool Invoke(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = arg != NoArg ? FindMethod(mb.GetType(), name, true) : null;
			object[] args = null;
			if (m != null) args = new object[] { arg };
			else m = FindMethod(mb.GetType(), name, false);
			if (m == null) return false;
			object result;
			// An exception from the called method leaves Invoke and stops the rest of the frame in
			// this stub, unlike Unity, which logs it and goes on calling the other behaviours.
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
			return true;
		}

		// ---- coroutines ----

		internal static void StepCoroutine(Coroutine co)
		{
			while (!co.done && co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext()) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine) { co.waitFor = (Coroutine)y; return; }
				// Any other yield, WaitForEndOfFrame included, resumes at the next frame's
				// coroutine pass here, unlike Unity, which resumes WaitForEndOfFrame at the end of
				// the same frame.
				co.resumeAt = y is WaitForSeconds ? gameTime + ((WaitForSeconds)y).seconds : -1;
				co.waitFor = null;
				return;
			}
			co.done = true;
		}

		static void RunCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in mb.m_Coroutines.ToArray())
			{
				if (co.done || mb.m_Destroyed || !mb.gameObject.activeInHierarchy) continue;
				if (co.waitFor != null && !co.waitFor.done) continue;
				if (co.resumeAt >= 0 && gameTime < co.resumeAt - 1e-6f) continue;
				StepCoroutine(co);
			}
			mb.m_Coroutines.RemoveAll(c => c.done);
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj, float t) { pendingDestroys.Add(new KeyValuePair<Object, float>(obj, gameTime + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject g = obj as GameObject;
			if (g == null && obj is Transform) g = ((Transform)obj).gameObject;
			if (g != null)
			{
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in g.m_Components) { c.m_Destroyed = true; if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines(); }
				g.m_Destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				objects.Remove(g);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				comp.m_Destroyed = true;
				comp.gameObject.m_Components.Remove(comp);
				if (comp is MonoBehaviour) ((MonoBehaviour)comp).StopAllCoroutines();
				return;
			}
			obj.m_Destroyed = true;
		}

		// ---- instantiate ----

		internal static Object Clone(Object original)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null) { Object o = original.ShallowCopy(); o.name = original.name + "(Clone)"; return o; }
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.m_ActiveSelf = source.m_ActiveSelf;
			foreach (Object o in map.Values) if (o is Component) RemapFields(o, map);
			Vector3 p = source.transform.position;
			Quaternion r = source.transform.rotation;
			copy.transform.localPosition = p;
			copy.transform.localRotation = r;
			copy.transform.localScale = source.transform.lossyScale;
			foreach (GameObject o in Tree(copy)) { o.m_Template = false; objects.Add(o); }
			ActivationChanged(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			Transform t = source.transform.CopyUnder(parent);
			GameObject g = new GameObject(source.name, t);
			g.m_ActiveSelf = source.m_ActiveSelf;
			g.layer = source.layer;
			g.m_Template = true;
			map[source] = g;
			map[source.transform] = t;
			g.m_Components.Add(t);
			foreach (Component c in source.m_Components)
			{
				if (c is Transform) continue;
				Component cc = (Component)c.ShallowCopy();
				cc.m_GameObject = g;
				cc.OnCloned();
				MonoBehaviour mb = cc as MonoBehaviour;
				if (mb != null) { mb.m_Awoken = false; mb.m_Started = false; mb.m_Coroutines = new List<Coroutine>(); }
				g.m_Components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, t, map);
			return g;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(type, out fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.Name.StartsWith("m_") || t.Assembly != typeof(Engine).Assembly) list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static void RemapFields(Object target, Dictionary<Object, Object> map)
		{
			if (target is Transform) return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (f.IsInitOnly) continue;
				object value = f.GetValue(target);
				if (value != null) f.SetValue(target, Remap(value, map));
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : value; }
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				if (array.Rank == 1 && !array.GetType().GetElementType().IsPrimitive)
					for (int i = 0; i < copy.Length; i++) { object e = copy.GetValue(i); if (e != null) copy.SetValue(Remap(e, map), i); }
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)value) list.Add(e == null ? null : Remap(e, map));
				return list;
			}
			return value;
		}

		// ---- scenes ----

		internal static void RequestLoad(string name, bool additive) { pendingLoads.Add(new KeyValuePair<string, bool>(name, additive)); }

		static void BuildScene(string name, bool additive)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive)
			{
				foreach (GameObject g in Roots()) if (!g.m_Kept) DestroyNow(g);
				loadedLevelName = name;
			}
			loadedScenes.Add(name);
			if (onSceneLoaded != null) onSceneLoaded(name);
			Build(build);
			if (!additive)
				foreach (GameObject g in objects.ToArray())
					if (g.m_Kept && g.activeInHierarchy)
						foreach (Component c in g.m_Components.ToArray())
							if (c is MonoBehaviour && !c.m_Destroyed) Invoke((MonoBehaviour)c, "OnLevelWasLoaded", 0);
		}

		/// Builds objects as a scene is loaded: every object's Awake comes after all are built and wired.
		public static void Build(Action build)
		{
			int first = objects.Count;
			bool was = buildingScene;
			buildingScene = true;
			try { build(); }
			finally { buildingScene = was; }
			if (was) return;
			foreach (GameObject g in objects.GetRange(first, objects.Count - first).ToArray())
				foreach (Component c in g.m_Components.ToArray()) AwakeComponent(c);
		}

		// ---- the frame ----

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (!g.m_Destroyed && g.activeInHierarchy)
					foreach (Component c in g.m_Components.ToArray())
						if (c is MonoBehaviour && !c.m_Destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Live(MonoBehaviour mb) { return !mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		/// Steps one frame.
		public static void Step()
		{
			frameCount++;
			Time.BeginFrame(frameStep);
			gameTime += Time.deltaTime;
			Application.StepLoads();
			// as in Unity, a behaviour's Start comes before the physics step of its first frame
			foreach (MonoBehaviour mb in Behaviours()) if (Live(mb) && !mb.m_Started) { mb.m_Started = true; Invoke(mb, "Start", NoArg); }
			Physics.Step(Time.deltaTime);
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour mb in list)
			{
				if (!Live(mb)) continue;
				if (!mb.m_Started) { mb.m_Started = true; Invoke(mb, "Start", NoArg); }
				if (Live(mb)) Invoke(mb, "Update", NoArg);
			}
			foreach (MonoBehaviour mb in Behaviours()) RunCoroutines(mb);
			foreach (MonoBehaviour mb in Behaviours()) if (Live(mb) && mb.m_Started) Invoke(mb, "LateUpdate", NoArg);
			// Animation is stepped after LateUpdate in this stub, unlike Unity, which applies it
			// between Update and LateUpdate so LateUpdate sees the animated pose.
			Animation.StepAll(Time.deltaTime);
			Input.EndFrame();
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in pendingDestroys.ToArray())
				if (d.Value <= gameTime + 1e-6f) { pendingDestroys.Remove(d); DestroyNow(d.Key); }
			while (pendingLoads.Count > 0)
			{
				KeyValuePair<string, bool> load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				BuildScene(load.Key, load.Value);
			}
		}

		/// Steps frames for the given seconds of unscaled time.
		public static void Run(float seconds) { for (int n = (int)Math.Round(seconds / frameStep); n > 0; n--) Step(); }

		/// Sends OnApplicationPause/OnApplicationFocus to every active object, as the device does.
		public static void SendToAll(string message, object arg)
		{
			foreach (MonoBehaviour mb in Behaviours()) Invoke(mb, message, arg);
		}

		/// Every active object's components of a type.
		public static List<T> FindAll<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy) foreach (Component c in g.m_Components) if (c is T && !c.m_Destroyed) list.Add((T)c);
			return list;
		}
	}
}
