/*
 * Builds a battle scene out of game components and plain widgets for the tests, then steps it
 * frame by frame. Load registers "Battle" with Build and "RootManagerEnd" with a callback that
 * sets rootNodeAsked, queues the battle load and runs one frame. Build creates the components
 * under an inactive root, wires their references by field name, lets Fill's reflection put widgets
 * into the serialized fields still empty, then activates the root and hands four canvases to the
 * CoreModalControl. The built components stay in the static fields for tests to inspect, and
 * RunUntil drives frames while pressing the wait button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BattleSystem;
using CoreSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds what the battle scene holds, as its layout would: CanvasUi with BattleView and BattleCalc,
/// the twelve unit sprites and the panels BattleView drives, BattleUiHandler, BattleControl and the
/// wait-button modal, beside a CoreModalControl (as player/Program.cs builds RootManagerStart) and
/// a SoundManager5. Inspector fields left empty by the layout code are filled with plain widgets.
/// </summary>
static class BattleScene
{
	/// <summary>
	/// DeclaredOnly makes each GetFields call return only that class's own fields, so Fill's walk
	/// up the base types visits every field once, private ones of base classes included.
	/// </summary>
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	public static BattleControl control;
	public static BattleView view;
	public static BattleCalc calc;
	public static BattleUiHandler ui;
	public static WaitButtonControl waitButton;
	public static ResultControl result;
	public static FinalResultControl final;
	/// <summary>
	/// Set true by the callback registered for the "RootManagerEnd" scene; Load clears it.
	/// </summary>
	public static bool rootNodeAsked;

	/// <summary>A UI object that answers the lookups the panels make.</summary>
	public static GameObject Widget(string name, Transform parent)
	{
		// Each widget carries one of each of these components, so a panel's GetComponent of any of
		// these types on it finds one.
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.AddComponent<Image>();
		go.AddComponent<Text>();
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<CanvasGroup>();
		go.AddComponent<Canvas>();
		go.AddComponent<ParticleSystem>();
		return go;
	}

	static Component Part(Type t, string name, Transform parent)
	{
		GameObject go = Widget(name, parent);
		// Reuses the widget's own component when the type is one Widget already adds (Image, Text,
		// Canvas…), otherwise adds one of type t.
		return go.GetComponent(t) ?? go.AddComponent(t);
	}

	/// <summary>Fills each empty inspector field (GameObject, component, or a list of them, with count
	/// entries or the size given) with widgets under c, leaving the game's own components to the caller.</summary>
	public static void Fill(Component c, int count = 2, params (string, int)[] sizes)
	{
		// Stops before MonoBehaviour, so only fields of the game's classes are looked at.
		for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(Fields))
			{
				object v = f.GetValue(c);
				// A field is skipped when static, [NonSerialized], or already holding a value; an
				// empty list counts as unset and is replaced, while a list holding one entry is
				// kept as it is.
				if (f.IsStatic || f.IsNotSerialized || (v != null && !(v is IList l && l.Count == 0))) continue;
				// Only what Unity would serialize: public fields or fields marked
				// [SerializeField].
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				// The entry count comes from sizes by field name, else count; for example
				// ("paramTexts", 13) gives that list 13 widgets and every other list count.
				int n = sizes.Where(s => s.Item1 == f.Name).Select(s => s.Item2).DefaultIfEmpty(count).First();
				// e is the element type of a List<T> field, else null.
				Type e = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0] : null;
				if (Fillable(f.FieldType))
				{
					f.SetValue(c, Make(f.FieldType, f.Name, c.transform));
				}
				else if (e != null && Fillable(e))
				{
					IList list = (IList)Activator.CreateInstance(f.FieldType);
					// Entries are named after the field plus their index, e.g. "buttons0" to
					// "buttons6".
					for (int i = 0; i < n; i++) list.Add(Make(e, f.Name + i, c.transform));
					f.SetValue(c, list);
				}
			}
		}
	}

	static bool Fillable(Type t)
	{
		// GameObject, or a component whose namespace starts with "UnityEngine" (UnityEngine.UI
		// too); the game's own component types fail this and are set by Build.
		return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"));
	}

	static object Make(Type t, string name, Transform parent)
	{
		return t == typeof(GameObject) ? (object)Widget(name, parent) : Part(t, name, parent);
	}

	static T Panel<T>(Transform parent, string name, int count = 2, params (string, int)[] sizes) where T : Component
	{
		// The component sits on a fresh widget under parent; count and sizes go on to Fill for its
		// empty fields.
		T p = (T)Part(typeof(T), name, parent);
		Fill(p, count, sizes);
		return p;
	}

	/// <summary>Registers the scenes and loads "Battle" (the scene the node "battle" opens).</summary>
	public static void Load()
	{
		// Reset before each load, since these statics outlive a test.
		rootNodeAsked = false;
		SoundManager5.Instance = null;
		Host.RegisterScene("Battle", Build);
		Host.RegisterScene("RootManagerEnd", () => rootNodeAsked = true);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Battle");
		// LoadScene only calls Host.QueueLoad; this frame lets the queued load take effect before
		// Load returns.
		Host.Frame();
	}

	static void Build()
	{
		// RootManagerStart's CoreModalControl and sound manager, as player/Program.cs builds them
		CoreModalControl core = Scene.Modal();

		var root = new GameObject("BattleScene");
		// Kept inactive while references are wired; activated at the end of Build, once every
		// field is set.
		root.SetActive(false);
		var canvas = new GameObject("CanvasUi");
		canvas.transform.SetParent(root.transform, false);
		view = canvas.AddComponent<BattleView>();
		calc = canvas.AddComponent<BattleCalc>();
		Fill(calc);

		ui = new GameObject("BattleUiHandler").AddComponent<BattleUiHandler>();
		ui.transform.SetParent(root.transform, false);
		control = new GameObject("CanvasBattle").AddComponent<BattleControl>();
		control.transform.SetParent(root.transform, false);
		control.gameObject.AddComponent<GraphicRaycaster>();
		Scene.Set(control, "bc", calc);
		Scene.Set(control, "m_battleUiHandler", ui);
		Scene.Set(control, "m_ViewBase", view);
		Scene.Set(ui, "m_battleController", control);
		Scene.Set(ui, "bc", calc);
		// Seven entries per empty list, so "buttons" gets seven widgets, each given a Button on
		// the next line, since widgets carry none.
		Fill(ui, 7);
		Scene.Get<List<GameObject>>(ui, "buttons").ForEach(b => b.AddComponent<Button>());

		waitButton = new GameObject("CanvasWaitButton").AddComponent<WaitButtonControl>();
		waitButton.transform.SetParent(root.transform, false);
		waitButton.gameObject.AddComponent<GraphicRaycaster>();
		Scene.Set(waitButton, "m_ViewBase", view);
		Fill(waitButton);

		Transform t = canvas.transform;
		var uiPanel = new GameObject("UiPanel");
		uiPanel.transform.SetParent(t, false);
		DivisionText names = Panel<DivisionText>(uiPanel.transform, "DivisionText");
		names.bc = calc;
		names.config.AddComponent<Button>();
		names.tacticsPlayer.AddComponent<Button>();
		Scene.Set(view, "m_battleUiHandler", ui);
		Scene.Set(view, "calc", calc);
		Scene.Set(view, "MainCamera", Panel<Camera>(t, "Main Camera").gameObject);
		Scene.Set(view, "stage", Panel<StageData>(t, "stage").gameObject);
		Scene.Set(view, "round", Panel<RoundControl>(t, "round").gameObject);
		FieldValueControl field = Panel<FieldValueControl>(t, "field");
		Scene.Set(view, "field", field.gameObject);
		Scene.Set(view, "difference", Panel<DifferenceControl>(t, "difference").gameObject);
		Scene.Set(view, "cutin", Panel<CutinControl>(t, "cutin").gameObject);
		Scene.Set(view, "skillField", Panel<SkillField>(t, "skillField").gameObject);
		// "paramTexts" gets 13 widgets, the other lists two.
		result = Panel<ResultControl>(t, "ResultPanel", 2, ("paramTexts", 13));
		Scene.Set(view, "ResultPanel", result.gameObject);
		// Made with Part rather than Panel so diviPrefab can be set first; the later Fill then
		// skips that field because it is no longer null.
		final = (FinalResultControl)Part(typeof(FinalResultControl), "FinalResult", t);
		UnitListControl row = Panel<UnitListControl>(final.transform, "diviPrefab", 6);
		Widget("HP", row.gauges.transform);
		Widget("gaug_hp", row.gauges.transform);
		final.diviPrefab = row.gameObject;
		// Lists get four entries, "totals" two.
		Fill(final, 4, ("totals", 2));
		final.getItemText.AddComponent<TypefaceAnimator>();
		final.resultLog.AddComponent<TypefaceAnimator>();
		Scene.Set(view, "FinalResultPanel", final.gameObject);
		ScriptControl script = Panel<ScriptControl>(t, "CanvasBattleScript");
		Scene.Set(script, "m_ViewBase", view);
		script.gameObject.AddComponent<GraphicRaycaster>();
		Scene.Set(view, "battleScript", script.gameObject);
		SkillCheckControl info = Panel<SkillCheckControl>(t, "CanvasDivisionInfo");
		Scene.Set(info, "m_ViewBase", view);
		info.gameObject.AddComponent<GraphicRaycaster>();
		Scene.Set(view, "divisionInfo", info.gameObject);

		var status = new List<GameObject>();
		for (int side = 0; side < 2; side++)
		{
			// Each side's "param" list gets four widgets; the panel is then deactivated and both
			// go into one list.
			StatusControl s = Panel<StatusControl>(t, "statusPrefab" + side, 2, ("param", 4));
			s.button.AddComponent<Button>();
			s.gameObject.SetActive(false);
			status.Add(s.gameObject);
		}
		Scene.Set(view, "unitStatus", status);
		// prefabs (left active, as prefab assets are, so that their copies wake)
		var prefabs = new GameObject("prefabs").transform;
		// Parented under the canvas, so it becomes active with the root.
		prefabs.SetParent(t, false);
		GameObject font = Panel<DamageView>(prefabs, "fontPrefab").gameObject;
		GameObject plate = Panel<PlateView>(prefabs, "platePrefab").gameObject;
		Widget("Text", plate.transform);
		field.platePrefab = plate;
		GameObject speech = Panel<AttackScript>(prefabs, "scriptPrefab").gameObject;

		EffectData effects = Panel<EffectData>(t, "effectData", 1, ("unit", 12));
		// Appends 63 null entries after whatever the list already holds.
		effects.effects.AddRange(new GameObject[63]);
		var sprites = new List<GameObject>();
		for (int i = 0; i < 12; i++)
		{
			var u = (UnitControl)Part(typeof(UnitControl), "unit" + i, t);
			u.divi = i / 6;
			// Index i is split into side and slot: i = 8 gives divi 1 and unit 2.
			u.unit = i % 6;
			u.effectData = effects.gameObject;
			u.fontPrefab = font;
			// All three entries are the same plate prefab.
			u.platePrefab = new List<GameObject> { plate, plate, plate };
			u.scriptPrefab = speech;
			// Runs after the fields above are set, so those are kept; it also fills u.image, which
			// the next line needs.
			Fill(u);
			Fill(u.image.AddComponent<UnitMotionControl>(), 12);
			sprites.Add(u.gameObject);
		}
		Scene.Set(view, "m_sprite", sprites);
		var encount = (EncountControl)Part(typeof(EncountControl), "encountPanel", t);
		// The same list instance as view's m_sprite.
		encount.units = sprites;
		encount.fontPrefab = font;
		Fill(encount, 4);
		Scene.Set(view, "encountPanel", encount.gameObject);
		// Last, so only the view's fields not set above get widgets.
		Fill(view);

		root.SetActive(true);
		// Called only after the root is active.
		core.addModal(control.gameObject);
		core.addModal(waitButton.gameObject);
		core.addModal(script.gameObject);
		core.addModal(info.gameObject);
	}

	/// <summary>Runs frames, pressing the wait button whenever the battle is paused on it with
	/// everything shown, until done() or the frame limit.</summary>
	public static void RunUntil(Func<bool> done, int frames = 20000)
	{
		// Stops when done() returns true or after frames frames, whichever comes first; reaching
		// the limit just returns.
		for (int i = 0; i < frames && !done(); i++)
		{
			Host.Frame();
			// Presses only while the wait button is shown, m_waitCounter is exactly -1 and
			// m_callCounter is zero or less.
			if (waitButton.isShow && Scene.Get<float>(view, "m_waitCounter") == -1 && Scene.Get<int>(view, "m_callCounter") <= 0) waitButton.OnNext();
		}
	}
}
