// The stand-in's host: what the Unity player does around the game's scripts. It keeps every live
// object, calls the life-cycle messages, runs coroutines, end-of-frame destroys and scene loads, one
// frame at a time with a fixed deltaTime, and logs an exception thrown by a callback while the frame
// goes on. The player program and the tests register scenes and step frames through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Scene.Data> s_Loads = new List<Scene.Data>();
		static readonly List<KeyValuePair<string, Action>> s_Registered = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static readonly List<Scene.Data> s_Scenes = new List<Scene.Data>();
		internal static Scene.Data ActiveScene;
		internal static Scene.Data LoadingScene;
		internal static readonly Scene.Data DontDestroyScene = new Scene.Data("DontDestroyOnLoad", -1);

		/// <summary>Runs in each frame after the coroutines and before LateUpdate (the tweens' turn).</summary>
		public static event Action TweenPhase;

		/// <summary>Set by Application.Quit: the player's loop ends.</summary>
		public static bool QuitRequested { get; internal set; }

		static Host() { Reset(); }

		/// <summary>Makes a scene loadable by name (and by its build index, the order of registration):
		/// loading it runs build, and the objects that build makes belong to it.</summary>
		public static void RegisterScene(string name, Action build)
		{
			s_Registered.RemoveAll(p => p.Key == name);
			s_Registered.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>Destroys every object and scene, forgets the registered scenes and starts the clock again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.transform.parent == null) DestroyNow(go);
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Destroys.Clear();
			s_Loads.Clear();
			s_Registered.Clear();
			s_Scenes.Clear();
			ActiveScene = new Scene.Data("Untitled", -1) { isLoaded = true };
			s_Scenes.Add(ActiveScene);
			LoadingScene = null;
			QuitRequested = false;
			Time.Reset();
		}

		/// <summary>Runs frames until Application.Quit or maxFrames (0: no limit).</summary>
		public static int Run(int maxFrames)
		{
			int n = 0;
			while (!QuitRequested && (maxFrames <= 0 || n < maxFrames))
			{
				Frame();
				++n;
			}
			return n;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; ++i) Frame();
		}

		/// <summary>One frame: Start for new behaviours, Update, coroutines, tweens, LateUpdate, end of
		/// frame, destroys, scene loads.</summary>
		public static void Frame()
		{
			Time.Advance();
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed)
				{
					mb.m_Started = true;
					object r = Invoke(mb, "Start", null);
					if (r is System.Collections.IEnumerator e) mb.StartCoroutine(e);
				}
			}
			// FixedUpdate runs exactly once per frame here, just before Update, whereas Unity
			// calls it zero or more times a frame depending on its fixed timestep.
			Call("FixedUpdate");
			Call("Update");
			StepCoroutines(false);
			Safe(() => TweenPhase?.Invoke());
			Call("LateUpdate");
			StepCoroutines(true);
			foreach (var d in s_Destroys.ToArray())
			{
				if (d.Value <= Time.time)
				{
					s_Destroys.Remove(d);
					DestroyNow(d.Key);
				}
			}
			Scene.Data[] loads = s_Loads.ToArray();
			s_Loads.Clear();
			foreach (Scene.Data s in loads) LoadNow(s);
			if (QuitRequested) Call("OnApplicationQuit");
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Started && mb.isActiveAndEnabled && !mb.m_Destroyed) Invoke(mb, message, null);
			}
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				foreach (Coroutine co in mb.m_Coroutines.ToArray())
				{
					if (!mb.m_Destroyed && co.Ready(endOfFrame)) co.Step();
				}
			}
		}

		internal static void Safe(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
		}

		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= argc && !m.IsGenericMethodDefinition);
				if (found != null) break;
			}
			s_Methods[key] = found;
			return found;
		}

		/// <summary>Calls a message method if the script has one; an exception is logged.</summary>
		internal static object Invoke(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 1);
			if (m == null) return null;
			object r = null;
			Safe(() => r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }));
			return r;
		}

		internal static Scene.Data CreationScene { get { return LoadingScene ?? ActiveScene; } }

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		internal static IEnumerable<GameObject> AllGameObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToArray(); }

		internal static void ComponentAdded(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			s_Behaviours.Add(mb);
			if (mb.gameObject.activeInHierarchy) Activate(mb);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Invoke(mb, "Awake", null);
			}
			if (mb.enabled && !mb.m_EnabledCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_EnabledCalled = true;
				Invoke(mb, "OnEnable", null);
			}
		}

		static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
		{
			if (stopCoroutines) mb.StopAllCoroutines();
			if (mb.m_EnabledCalled)
			{
				mb.m_EnabledCalled = false;
				Invoke(mb, "OnDisable", null);
			}
		}

		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.m_Children.ToArray())
			{
				foreach (GameObject g in Subtree(c.gameObject)) yield return g;
			}
		}

		internal static void HierarchyActiveChanged(GameObject go, bool active)
		{
			foreach (GameObject g in Subtree(go).ToArray())
			{
				if (g.activeSelf == false && g != go) continue;
				foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>().ToArray())
				{
					if (active && g.activeInHierarchy) Activate(mb);
					else if (!active) Deactivate(mb, true);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) Activate(mb);
			else Deactivate(mb, false);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (obj.m_DestroyQueued) return;
			obj.m_DestroyQueued = true;
			s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go)
			{
				GameObject[] all = Subtree(go).ToArray();
				foreach (GameObject g in all)
				{
					foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>().ToArray()) Deactivate(mb, true);
				}
				foreach (GameObject g in all)
				{
					foreach (Component c in g.m_Components.ToArray()) DestroyComponent(c);
					g.m_Destroyed = true;
					s_Objects.Remove(g);
				}
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
			}
			else if (obj is Component c)
			{
				// Destroying a Transform throws an exception here, whereas Unity logs this message
				// as an error and carries on.
				if (c is Transform) throw new InvalidOperationException("Can't destroy Transform component of '" + c.name + "'.");
				if (c is MonoBehaviour mb) Deactivate(mb, true);
				DestroyComponent(c);
				c.gameObject.m_Components.Remove(c);
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				if (mb.m_Awoken) Invoke(mb, "OnDestroy", null);
				s_Behaviours.Remove(mb);
			}
			c.m_Destroyed = true;
		}

		internal static Scene.Data QueueLoad(string name, int index, bool additive)
		{
			if (name == null)
			{
				name = index >= 0 && index < s_Registered.Count ? s_Registered[index].Key : "#" + index;
			}
			int buildIndex = s_Registered.FindIndex(p => p.Key == name);
			var data = new Scene.Data(name, buildIndex) { additive = additive };
			s_Loads.Add(data);
			return data;
		}

		static void LoadNow(Scene.Data data)
		{
			if (!data.additive)
			{
				foreach (Scene.Data s in s_Scenes.ToArray()) UnloadNow(s);
			}
			s_Scenes.Add(data);
			if (!data.additive) ActiveScene = data;
			Debug.Log("LoadScene(" + data.name + (data.additive ? ", Additive" : "") + ")");
			Action build = s_Registered.FirstOrDefault(p => p.Key == data.name).Value;
			if (build == null) Debug.Log("scene '" + data.name + "' holds nothing here: its layout is not written");
			Scene.Data before = LoadingScene;
			LoadingScene = data;
			try { if (build != null) Safe(build); }
			finally { LoadingScene = before; }
			data.isLoaded = true;
			Safe(() => SceneManager.RaiseLoaded(new Scene(data), data.additive ? LoadSceneMode.Additive : LoadSceneMode.Single));
		}

		internal static void UnloadNow(Scene.Data data)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.transform.m_Parent == null && go.m_Scene == data) DestroyNow(go);
			}
			data.isLoaded = false;
			s_Scenes.Remove(data);
			if (ActiveScene == data) ActiveScene = s_Scenes.FirstOrDefault() ?? new Scene.Data("Untitled", -1) { isLoaded = true };
		}

		internal static GameObject[] Roots(Scene.Data data)
		{
			return s_Objects.Where(g => !g.m_Destroyed && g.transform.m_Parent == null && g.m_Scene == data).ToArray();
		}
	}
}
