using System;
using System.Reflection;
using CoreSystem;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>What the tests share: a fresh game, as the game itself starts one; and what a test builds
/// in place of the engine's scene loader: the objects a control looks up, and its inspector fields
/// set as Unity would.</summary>
static class Scene
{
	const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	static FieldInfo Field(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, All | BindingFlags.DeclaredOnly);
			if (f != null) return f;
		}
		throw new MissingFieldException(name);
	}

	/// <summary>Sets a (private, serialized) field, as the scene loader does.</summary>
	public static void Set(object o, string name, object value) { Field(o.GetType(), name).SetValue(o, value); }

	public static T Get<T>(object o, string name) { return (T)Field(o.GetType(), name).GetValue(o); }

	/// <summary>Gives the inspector's sound clips (any AudioClip field left empty) to c.</summary>
	public static void Clips(Component c)
	{
		for (Type t = c.GetType(); t != null; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
			{
				if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null) f.SetValue(c, Resources.Load<AudioClip>("se/" + f.Name));
			}
		}
	}

	/// <summary>The object at path under root (made when missing), with a T on it.</summary>
	public static T Add<T>(GameObject root, string path) where T : Component
	{
		Transform t = root.transform;
		foreach (string n in path.Split('/'))
		{
			Transform c = t.Find(n);
			if (c == null)
			{
				c = new GameObject(n).transform;
				c.SetParent(t);
			}
			t = c;
		}
		T got = t.GetComponent<T>();
		return got != null ? got : t.gameObject.AddComponent<T>();
	}

	public static GameObject Child(GameObject root, string path) { return Add<RectTransform>(root, path).gameObject; }

	public static T Add<T>(Component root, string path) where T : Component { return Add<T>(root.gameObject, path); }

	public static void SetStatic(Type t, string name, object value) { Field(t, name).SetValue(null, value); }

	/// <summary>GameDatas as at a new start of the program: its singleton field cleared and no save
	/// read, then GetInstance (as CoreModalControl.Awake calls it).</summary>
	public static GameDatas NewProcess()
	{
		SetStatic(typeof(GameDatas), "m_instance", null);
		GameDatas.isLoaded = false;
		GameDatas.GetInstance();
		return GameDatas.Instance;
	}

	/// <summary>A fresh GameDatas (NewProcess) holding a new game's user data, as
	/// GameDatas.loadProcessStart makes it.</summary>
	public static GameDatas NewGame()
	{
		GameDatas gd = NewProcess();
		gd.userData.OnExternalLoad(gd);
		gd.userData.OnInitialization();
		gd.userData.OnPostInitialization();
		return gd;
	}

	/// <summary>What RootManagerStart holds besides the RootManager: an EventSystem, the sound
	/// manager and the CoreModalControl (its Awake logs the missing dialog prefab).</summary>
	public static CoreModalControl Modal()
	{
		EventSystem es = new GameObject("EventSystem").AddComponent<EventSystem>();
		var sound = new GameObject("SoundManager");
		sound.SetActive(false);
		sound.AddComponent<SoundManager5>().audioMixer = new AudioMixer("Mixer", "Master", "Master/Bgm", "Master/System", "Master/Fx", "Master/Voice", "Master/test", "Master/test/child");
		sound.SetActive(true);
		var go = new GameObject("CoreModalControl");
		go.SetActive(false);
		CoreModalControl modal = go.AddComponent<CoreModalControl>();
		Set(modal, "m_EventSystemTarget", es);
		modal.addSceneList = new string[0];
		go.SetActive(true);
		return modal;
	}

	/// <summary>A control's root as a modal needs it (a raycaster), inactive until the test has
	/// set its fields.</summary>
	public static T Control<T>(string name) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<UnityEngine.UI.GraphicRaycaster>();
		go.AddComponent<CanvasGroup>();
		T c = go.AddComponent<T>();
		Clips(c);
		return c;
	}

	/// <summary>The "Dialog" modal (the DefaultDialogPrefab layout), each button's click wired to
	/// onButtonEvent as in the prefab (yes and ok true, no false).</summary>
	public static DialogControl Dialog()
	{
		DialogControl d = Control<DialogControl>("Dialog");
		GameObject g = d.gameObject;
		Set(d, "m_Panel", Child(g, "Panel"));
		Set(d, "m_Back", Child(g, "Back"));
		Set(d, "m_Text", Add<UnityEngine.UI.Text>(g, "Back/Panel/Text"));
		Set(d, "m_Text2", Add<UnityEngine.UI.Text>(g, "Back/Panel/Text2"));
		foreach (string b in new[] { "yes", "no", "ok" })
		{
			var button = Add<UnityEngine.UI.Button>(g, "Back/Panel/" + b + "Button");
			button.targetGraphic = Add<UnityEngine.UI.Image>(g, "Back/Panel/" + b + "Button");
			bool answer = b != "no";
			button.onClick.AddListener(() => d.onButtonEvent(answer));
			Set(d, "m_" + b + "Button", button);
		}
		d.callback = new UnityEventDialog();
		g.SetActive(true);
		return d;
	}

	/// <summary>Runs frames until go is the open modal and the modal queue waits for input.</summary>
	public static bool Opened(GameObject go)
	{
		return Until(() => CoreModalControl.Instance.avtiveGameObject == go && CoreModalControl.Instance.IsStandby);
	}

	/// <summary>Runs frames until the condition holds (at most n frames).</summary>
	public static bool Until(Func<bool> done, int n = 600)
	{
		for (int i = 0; i < n && !done(); i++) Host.Frame();
		return done();
	}

	/// <summary>A GameObject named name holding T, with every [SetComponent]/[CheckComponent]
	/// reference made under it (recursively), as the scene's serialized references give them, every
	/// AudioClip set, then setup, then activated.</summary>
	public static T Build<T>(string name, Action<T> setup = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		if (c is ControlBase)
		{
			go.AddComponent<GraphicRaycaster>();
			go.AddComponent<CanvasGroup>();
		}
		Wire(c, 0);
		setup?.Invoke(c);
		go.SetActive(true);
		return c;
	}

	/// <summary>Adds T to go with its references made (before activation, when go is inactive).</summary>
	public static T Wire<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		Wire(c, 0);
		return c;
	}

	/// <summary>A GameObject holding T with data set, e.g. the block a list hands to a handler as
	/// its event's selectTarget.</summary>
	public static GameObject Block<T>(Action<T> set) where T : Component
	{
		T c = Build<T>(typeof(T).Name);
		set(c);
		return c.gameObject;
	}

	/// <summary>Gives screen its view: a TView with the slide parts its open and close cues move.
	/// The screen is not made the active modal, so its lists (prefab rows, not written) are not
	/// redrawn.</summary>
	public static void View<TView>(ControlBase screen, int parts) where TView : ViewStandardBase
	{
		TView view = Build<TView>(screen.name + "View", v =>
		{
			Set(v, "_Target", new GameObject("Target").AddComponent<ViewObjectData>());
			Set(v, "_Front", new GameObject("Front").AddComponent<Image>());
			ViewObjectData[] datas = new ViewObjectData[parts];
			for (int i = 0; i < parts; i++) datas[i] = new GameObject("Part" + i).AddComponent<ViewObjectData>();
			Set(v, "_Datas", datas);
		});
		view.transform.SetParent(screen.transform, false);
		Set(screen, "m_ViewBase", view);
	}

	/// <summary>Runs frames until the queued dialog shows, answers it (yes / OK when yes) and lets it
	/// close; gives its mode and text, or null when no dialog came.</summary>
	public static (DialogControl.Mode mode, string text)? Answer(bool yes = true)
	{
		DialogControl d = CoreModalControl.Instance.GetModal("Dialog").GetComponent<DialogControl>();
		CoreModalControl modal = CoreModalControl.Instance;
		for (int i = 0; i < 10 && !(d.execQueue != null && Array.IndexOf(modal.modalStack, d.gameObject) >= 0 && modal.IsStandby); i++) Host.Frame();
		if (d.execQueue == null) return null;
		var shown = (d.execQueue.mode, Get<Text>(d, "m_Text").text);
		d.onButtonEvent(yes);
		for (int i = 0; i < 10 && d.isShow; i++) Host.Frame();
		Host.Frame();
		return shown;
	}

	const BindingFlags Own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	static void Wire(Component c, int depth)
	{
		if (c is Selectable s && s.targetGraphic == null)
		{
			s.targetGraphic = c.GetComponent<Image>() ?? c.gameObject.AddComponent<Image>();
		}
		if (c is valueControl v)
		{
			// A value widget draws into its text and image, as its prefab gives them.
			if (!Get<Text>(v, "m_TextTarget")) Set(v, "m_TextTarget", Resolve(c.gameObject, "Text", typeof(Text), depth));
			if (!Get<Text>(v, "m_TextTarget2")) Set(v, "m_TextTarget2", Resolve(c.gameObject, "Text2", typeof(Text), depth));
			if (!Get<Image>(v, "m_targetImage")) Set(v, "m_targetImage", c.GetComponent<Image>() ?? c.gameObject.AddComponent<Image>());
		}
		Clips(c);
		for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(Own))
			{
				SetComponentAttribute sc = f.GetCustomAttribute<SetComponentAttribute>();
				CheckComponentAttribute cc = f.GetCustomAttribute<CheckComponentAttribute>();
				string path = sc != null ? sc.path : cc?.path;
				if (path == null)
				{
					// Unity's serializer gives a serialized array that the scene leaves unset as empty.
					if (f.FieldType.IsArray && f.GetValue(c) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
						f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					continue;
				}
				int count = sc != null ? sc.count : 0;
				if (count > 0)
				{
					Type et = f.FieldType.GetElementType();
					Array a = Array.CreateInstance(et, count);
					for (int i = 0; i < count; i++) a.SetValue(Resolve(c.gameObject, string.Format(path, i), et, depth), i);
					f.SetValue(c, a);
				}
				else if (!(f.GetValue(c) is UnityEngine.Object o && o))
				{
					f.SetValue(c, Resolve(c.gameObject, path, f.FieldType, depth));
				}
			}
		}
	}

	static object Resolve(GameObject root, string path, Type type, int depth)
	{
		GameObject g = path == "this" ? root : Child(root, path.StartsWith("./") ? path.Substring(2) : path);
		if (type == typeof(GameObject)) return g;
		if (!typeof(Component).IsAssignableFrom(type)) return null;
		Component comp = g.GetComponent(type);
		if (comp == null && !type.IsAbstract && !type.IsInterface)
		{
			comp = g.AddComponent(type);
			if (depth < 8) Wire(comp, depth + 1);
		}
		return comp;
	}
}

/// <summary>A modal whose layout is not the test's concern (InfoSub, OptionScene ...): it opens
/// and closes at once, as a screen does when its cues end.</summary>
class Probe : ControlBase
{
	public override void OnOpen() { isShow = true; EndModelEvent(); }
	public override void OnClose() { isShow = false; EndModelEvent(); }
	public override void OnKeyUpdate() { }
}

/// <summary>The unit mini panel: keeps the unit it was asked to show.</summary>
class InfoSink : MonoBehaviour, IShowInfo
{
	public object shown;
	public void InfomationDrawData(object o) { shown = o; }
	public void InfomationDrawData() { }
}
