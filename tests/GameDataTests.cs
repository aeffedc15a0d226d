using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CoreSystem;
using DataSet;
using RootManagers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>New game, save, load, options and system data, the save-load screen.</summary>
public class GameDataTests
{
	/// <summary>
	/// Reaches private and static members as well as public ones; Fill adds DeclaredOnly to it so
	/// each class level is read on its own.
	/// </summary>
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	static void NoSaves()
	{
		// Every .dat file goes, system.dat among the save slots, so slot lists and options start
		// from their defaults.
		foreach (string f in Directory.GetFiles(Env.Persistent, "*.dat")) File.Delete(f);
	}

	// The title is reached through the node graph, so RootManager.Start has read nodesystem.dat by
	// then; this stands in for that read (startNode "root") and puts the static back afterwards.
	static void WithNodeSystem(Action a)
	{
		FieldInfo f = typeof(RootManager).GetField("m_nodesystemdatas", Any);
		// Kept so the finally block can put the old value back even when the action throws.
		object before = f.GetValue(null);
		f.SetValue(null, new NodeEditSystemData { startNode = "root" });
		try { a(); }
		finally { f.SetValue(null, before); }
	}

	// ---- building the objects a prefab would hold (those layouts are not written)

	// The component of this type at path under root (made if missing, with the parts Unity's menu adds).
	static object Add(GameObject root, string path, Type type)
	{
		GameObject go = Scene.Child(root, path);
		// For a GameObject field the child object itself is the value, with no component.
		if (type == typeof(GameObject)) return go;
		// A component already on that object is reused, so a second Add for the same path and type
		// gives no duplicate.
		Component c = go.GetComponent(type) ?? go.AddComponent(type);
		// A Selectable gets an Image as its target graphic, reusing one that is already there.
		if (c is Selectable s && s.targetGraphic == null) s.targetGraphic = go.GetComponent<Image>() ?? go.AddComponent<Image>();
		// Only components from the game's own assembly are filled, so the walk recurses through
		// nested layouts and leaves Unity's own components alone.
		if (c.GetType().Assembly == typeof(ComponentsBase).Assembly) Fill(c);
		return c;
	}

	// Does the layout's part, as the prefab would: every unset object or component field gets an
	// object at the path its [SetComponent]/[CheckComponent] names (else at the field's name).
	static void Fill(Component c)
	{
		// Walks from the concrete type up to MonoBehaviour, which is left out, so inherited layout
		// fields are filled as well.
		for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(Any | BindingFlags.DeclaredOnly))
			{
				// Only fields Unity would serialize are filled: non-static fields that are public
				// or marked [SerializeField].
				if (f.IsStatic || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
				// An array is judged by its element type.
				Type ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				// AddComponent cannot make an abstract type, and other field types have no object
				// to make.
				if (!(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) || ft.IsAbstract) continue;
				object v = f.GetValue(c);
				// Wiring set before Fill is kept. For example, m_pageButton is set before
				// Fill(view), so its ToggleGroup stays; an empty array counts as unset.
				if (v != null && !(v is Array a0 && a0.Length == 0)) continue;
				SetComponentAttribute sc = f.GetCustomAttribute<SetComponentAttribute>();
				// The path comes from SetComponent first, then from CheckComponent, then from the
				// field's own name.
				string path = sc?.path ?? f.GetCustomAttribute<CheckComponentAttribute>()?.path ?? f.Name;
				// A path of "this" gets no child object.
				if (path == "this") continue;
				if (f.FieldType.IsArray)
				{
					// An array is filled only when SetComponent gives a count; with no attribute
					// or a count of 0 it stays as it is.
					if (sc == null || sc.count == 0) continue;
					Array a = Array.CreateInstance(ft, sc.count);
					// The path is a format string on the index, so a path of "a{0}" with count 3
					// yields children a0, a1 and a2.
					for (int i = 0; i < sc.count; i++) a.SetValue(Add(c.gameObject, string.Format(path, i), ft), i);
					f.SetValue(c, a);
				}
				else
				{
					f.SetValue(c, Add(c.gameObject, path, ft));
				}
			}
		}
	}

	// Once the yes/no dialog asking this is open, answers yes, then lets the follow-up info dialog
	// run its callback.
	static void Yes(DialogControl dialog, string ask)
	{
		CoreModalControl core = CoreModalControl.Instance;
		// Waits up to 60 frames until the host is standing by and this dialog is on its stack; if
		// that never happens, the asserts below fail.
		for (int i = 0; i < 60 && !(core.IsStandby && core.modalStack.Contains(dialog.gameObject)); i++) Host.Frame();
		// Mode and text are checked before answering, so a different dialog fails the test instead
		// of being confirmed.
		Assert.Equal(DialogControl.Mode.YesNo, dialog.execQueue.mode);
		Assert.Equal(ask, Scene.Get<Text>(dialog, "m_Text").text);
		// True is the yes button.
		dialog.onButtonEvent(true);
		// Twenty frames let the follow-up info dialog open and run its callback.
		Host.Frames(20);
	}

	// The modal host and the dialog (given back), then the "SaveLoad" modal as its layout holds it:
	// control and view on one object, eleven slot buttons (quick save first) and eleven page tabs.
	// The view reads the tabs while its panel is still hidden, so they sit beside the panel.
	static DialogControl SaveLoadScreen(out SaveLoadControl control)
	{
		Scene.Modal();
		DialogControl dialog = Scene.Dialog();
		var go = new GameObject("SaveLoad", typeof(Canvas), typeof(CanvasGroup), typeof(GraphicRaycaster));
		// Kept inactive while components are added and wired, so they do not wake up before their
		// layout exists; SetActive(true) below wakes them.
		go.SetActive(false);
		SaveLoadView view = go.AddComponent<SaveLoadView>();
		control = go.AddComponent<SaveLoadControl>();
		Scene.Set(control, "m_ViewBase", view);
		// Indexes 0 to 10: each slot child carries both a Button and a SaveloadButtonHandler, and
		// each page toggle sits under Tab.
		for (int i = 0; i < 11; i++)
		{
			Add(go, "Panel/ListPanel/saveload_" + i, typeof(Button));
			Add(go, "Panel/ListPanel/saveload_" + i, typeof(SaveloadButtonHandler));
			Add(go, "Tab/page" + i, typeof(Toggle));
		}
		// Set before Fill(view), so Fill keeps this ToggleGroup.
		Scene.Set(view, "m_pageButton", Add(go, "Tab", typeof(ToggleGroup)));
		Add(go, "Panel/ButtonPanel/ButtonExec/Text", typeof(Text));
		Add(go, "Panel/ButtonPanel/TitleTextImage/TitleText", typeof(Text));
		Add(go, "Panel/ButtonPanel/ButtonExec", typeof(Button));
		Add(go, "Panel/ButtonPanel/ButtonDel", typeof(Button));
		Fill(view);
		Fill(control);
		go.SetActive(true);
		// One frame lets the new components run Start.
		Host.Frame();
		return dialog;
	}

	// As the menu and the title open it: the mode, then the modal.
	static void Open(SaveLoadControl control, SaveLoadControl.ModeType mode)
	{
		// The mode is set before the modal opens, so it draws in that mode.
		control.setMode(mode);
		CoreModalControl.Instance.activeModal(control.gameObject);
		// Sixty frames for the opening to finish; the host must then be standing by.
		Host.Frames(60);
		Assert.True(CoreModalControl.Instance.IsStandby);
	}

	// A new game under way, as play reaches the menu: its scene load done.
	static GameDatas NewGame()
	{
		Host.Reset();
		// Tweens left over from an earlier test would otherwise keep running into this one.
		DG.Tweening.DOTween.KillAll();
		NoSaves();
		GameDatas gd = Scene.NewProcess();
		WithNodeSystem(() => gd.loadProcessStart());
		// One frame finishes the scene load that loadProcessStart starts.
		Host.Frame();
		return gd;
	}

	[Fact]
	public void NewGameBuildsUserDataFromMasterDataAndEntersTheNodeGraph()
	{
		Host.Reset();
		NoSaves();
		GameDatas gd = Scene.NewProcess();
		// Non-default values are set first so that the reset of each one can be seen.
		gd.userData.gameData.turn = 7;
		gd.rootManagerSave.currentNode.Set(12, "other");
		gd.gamePlayTimes = 12345;
		GameDatas.isLoaded = true;

		WithNodeSystem(() => gd.loadProcessStart());

		var units = BinaryLoad.ReadDataSet<UnitDataSet>();
		Assert.Equal(units.Select(u => u.name), gd.userData.UnitData.player.Select(u => u.unique));
		Assert.Equal(0, gd.userData.gameData.turn);
		// Division i holds six consecutive units; division 2, for example, holds units 12 to 17.
		for (int i = 0; i < 6; i++)
		{
			DivisionData dd = gd.userData.Divisions.player[i];
			Assert.Equal("第" + i.ToString("000") + "てすと師団", dd.unique);
			Assert.Equal(gd.userData.UnitData.player.Skip(i * 6).Take(6), dd.unit);
		}
		// The 36 placed units stand at 0, and the rest at -1.
		Assert.All(gd.userData.UnitData.player.Take(36), u => Assert.Equal(0, u.standby));
		Assert.All(gd.userData.UnitData.player.Skip(36), u => Assert.Equal(-1, u.standby));
		var items = BinaryLoad.ReadDataSet<ItemDataSet>();
		// Both rarity cases must exist for the next assert to test anything: rare up to 2 starts
		// at max 0, higher rares keep the master's max.
		Assert.Contains(items, d => d.rare <= 2 && d.max > 0);
		Assert.Contains(items, d => d.rare > 2 && d.max > 0);
		Assert.Equal(items.Select(d => d.rare <= 2 ? 0 : d.max), gd.userData.itemDatas.Select(d => d.max));

		Assert.False(GameDatas.isLoaded);
		Assert.Equal(0, gd.gamePlayTimes);
		Assert.Equal(0, gd.rootManagerSave.currentNode.id);
		Assert.Equal("root", gd.rootManagerSave.currentNode.file);
		Assert.Equal("start", gd.rootManagerSave.over);
		Host.Frame();
		// The single frame finishes loading the RootManagerEnd scene.
		Assert.Equal("RootManagerEnd", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void SaveWritesASlotThatIsListedWithItsSummaryAndDeleteRemovesIt()
	{
		GameDatas gd = NewGame();
		gd.rootManagerSave.SaveName = "第一章";
		gd.rootManagerSave.SaveSubName = "出陣";
		gd.userData.gameData.turn = 3;
		gd.userData.gameData.missions = 2;
		gd.userData.forceData.resource[2].now = 750;

		gd.saveUserDatas(7, new Texture2D(320, 180, TextureFormat.RGB24, false));

		// A fresh process reads the slots back from disk: of the 111 scanned, only slot 7 is
		// present.
		gd = Scene.NewProcess();
		Assert.Equal(new[] { 7 }, Enumerable.Range(0, 111).Where(i => gd.savedataList[i] != null));
		GameDatas.SaveLoadAttach slot = gd.savedataList[7];
		// The slot name is SaveName and SaveSubName joined by a space.
		Assert.Equal("第一章 出陣", slot.datas.name);
		Assert.Equal(5, slot.datas.values[1]);
		Assert.Equal(750, slot.datas.values[8]);
		Assert.NotEmpty(slot.image);

		// Deleting clears the list entry and the file, so a new process also finds nothing.
		gd.deleteSaveUserDatas(7);
		Assert.Null(gd.savedataList[7]);
		Assert.Null(Scene.NewProcess().savedataList[7]);
	}

	[Fact]
	public void LoadBringsBackTheSavedGameAndResumesItsNode()
	{
		GameDatas gd = NewGame();
		gd.userData.gameData.turn = 3;
		gd.userData.UnitData.player[2].unique = "改名";
		gd.userData.Flags[5] = 9;
		gd.rootManagerSave.currentNode.Set(4, "root");
		gd.avgDataUser.filename = "ch01";
		gd.avgDataUser.indexNum = 17;
		// A save made when there were four resources.
		gd.userData.forceData.resource.RemoveRange(4, 2);
		// And before the item master gained its last entry.
		gd.userData.itemDatas.RemoveAt(gd.userData.itemDatas.Count - 1);
		gd.saveUserDatas(2, null);

		// Changed after saving, so each assert below shows the saved value coming back.
		gd.userData.gameData.turn = 8;
		gd.userData.UnitData.player[2].unique = "別名";
		gd.userData.Flags[5] = 0;
		gd.rootManagerSave.currentNode.Set(9, "root");
		gd.avgDataUser.indexNum = 40;
		gd.loadProcess(2);

		Assert.True(GameDatas.isLoaded);
		Assert.Equal(3, gd.userData.gameData.turn);
		Assert.Equal("改名", gd.userData.UnitData.player[2].unique);
		// The division holds the same unit object as the unit list, not a copy of it.
		Assert.Same(gd.userData.UnitData.player[2], gd.userData.Divisions.player[0].unit[2]);
		Assert.Equal(9, gd.userData.Flags[5]);
		Assert.Equal(4, gd.rootManagerSave.currentNode.id);
		Assert.Equal("ch01", gd.avgDataUser.filename);
		Assert.Equal(17, gd.avgDataUser.indexNum);
		// The four saved resources are padded back to six, and the items follow the master's ids
		// again.
		Assert.Equal(6, gd.userData.forceData.resource.Count);
		Assert.Equal(BinaryLoad.ReadDataSet<ItemDataSet>().Select(d => d.id), gd.userData.itemDatas.Select(d => d.id));
		Host.Frame();
		// A load goes to RootManagerStart, where a new game goes to RootManagerEnd.
		Assert.Equal("RootManagerStart", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void SystemDataAndOptionsComeBackInTheNextProcess()
	{
		Host.Reset();
		NoSaves();
		GameDatas gd = Scene.NewProcess();
		gd.optionData.defaultOption.windowSize = 2;
		gd.optionData.defaultOption.quickSaveDialog = false;
		gd.optionData.avgOption.textSpeeds = 9f;
		gd.optionData.audioOption.BgmVolume = 0.25f;
		gd.optionData.audioOption.subVoiceVolume[19] = 0.5f;
		gd.optionData.battleOption.script = 2;
		gd.systemData.Flags[99] = 3;
		gd.systemData.Flags8[255] = 1;
		gd.systemData.avgDataControl.SetSceneLog("ch01");
		gd.systemData.currentUserPage = 4;
		gd.systemData.fullScreen = true;

		gd.saveSystemDatas();
		// Cleared before the restart, so a true value afterwards can only come from system data.
		Screen.fullScreen = false;
		gd = Scene.NewProcess();

		Assert.Equal(2, gd.optionData.defaultOption.windowSize);
		Assert.False(gd.optionData.defaultOption.quickSaveDialog);
		Assert.Equal(9f, gd.optionData.avgOption.textSpeeds);
		Assert.Equal(0.25f, gd.optionData.audioOption.BgmVolume);
		Assert.Equal(0.5f, gd.optionData.audioOption.subVoiceVolume[19]);
		Assert.Equal(2, gd.optionData.battleOption.script);
		Assert.Equal(3, gd.systemData.Flags[99]);
		Assert.Equal(1, gd.systemData.Flags8[255]);
		Assert.True(gd.systemData.avgDataControl.CheckSceneLog2("ch01"));
		Assert.Equal(4, gd.systemData.currentUserPage);
		Assert.True(Screen.fullScreen);
		// Put back so later tests start windowed.
		Screen.fullScreen = false;
	}

	[Fact]
	public void SaveLoadScreenSavesToTheChosenSlotAndQuickSavesToSlotZero()
	{
		GameDatas gd = NewGame();
		gd.userData.gameData.turn = 6;
		gd.rootManagerSave.SaveName = "第一章";
		DialogControl dialog = SaveLoadScreen(out SaveLoadControl control);

		gd.systemData.currentUserPage = 1;
		Open(control, SaveLoadControl.ModeType.Save);
		// Page 1 with button 3 gives slot 13, which is written as save013.dat and shown as "No.
		// 13".
		control.OnSaveLoad(new coreButtonEventData(control.gameObject, 3));
		Yes(dialog, "このスロットにセーブしますか？");

		Assert.True(File.Exists(Path.Combine(Env.Persistent, "save013.dat")));
		Assert.True(File.Exists(Path.Combine(Env.Persistent, "system.dat")));
		var slot = control.GetComponent<SaveLoadView>().pageButtons[3].GetComponent<SaveloadButtonHandler>();
		Assert.Equal("No. 13", Scene.Get<valueControl>(slot, "_TextIndex").text);
		// The trailing space is the separator before an empty SaveSubName.
		Assert.Equal("第一章 ", Scene.Get<valueControl>(slot, "_TextTitle").text);
		Assert.Equal(6, Scene.Get<valueControl>(slot, "_Turn").value1);
		Assert.True(Scene.Get<Image>(slot, "_NewImage").enabled);
		Assert.Equal(Color.white, Scene.Get<Image>(slot, "_SnapImage").color);

		// The modal closes before the quick save, which is called without it.
		control.Hide();
		Host.Frames(30);

		// A quick save goes to slot 0.
		control.OnQuickSaveCall();
		Yes(dialog, "クイックセーブしますか？");

		Assert.True(File.Exists(Path.Combine(Env.Persistent, "save000.dat")));
		Assert.Equal(6, gd.savedataList[0].datas.values[1]);
		Assert.NotEmpty(gd.savedataList[0].image);
	}

	[Fact]
	public void SaveLoadScreenLoadsTheChosenSlot()
	{
		GameDatas gd = NewGame();
		gd.userData.gameData.turn = 6;
		gd.saveUserDatas(13, null);
		gd.saveloadUserCheckAdd(13);
		// Changed after saving, so turn 6 after the load proves the slot was read.
		gd.userData.gameData.turn = 9;
		DialogControl dialog = SaveLoadScreen(out SaveLoadControl control);

		gd.systemData.currentUserPage = 1;
		Open(control, SaveLoadControl.ModeType.Load);
		control.OnSaveLoad(new coreButtonEventData(control.gameObject, 3));
		Yes(dialog, "このデータをロードしますか？");

		Assert.True(GameDatas.isLoaded);
		Assert.Equal(6, gd.userData.gameData.turn);
		Assert.Equal("RootManagerStart", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LoadRefreshesMasterDataButKeepsWhatThePlayerOwns()
	{
		GameDatas gd = NewGame();
		ItemDataSet item = gd.userData.itemDatas.First(d => d.rare > 2);
		int k = gd.userData.itemDatas.IndexOf(item);
		// Name and price are reloaded from the master, while max and equips stay as the player
		// left them.
		item.max = 5;
		item.equips = 1;
		item.name = "古い名前";
		item.price = 1;
		gd.saveUserDatas(1, null);

		gd.loadProcess(1);

		ItemDataSet master = BinaryLoad.ReadDataSet<ItemDataSet>()[k];
		item = gd.userData.itemDatas[k];
		Assert.Equal(master.name, item.name);
		Assert.Equal(master.price, item.price);
		Assert.Equal(5, item.max);
		Assert.Equal(1, item.equips);
		UnitData unit = gd.userData.UnitData.player[0];
		// After loading, the unit points at the same entry as the unit data set, not a copy.
		Assert.Same(gd.userData.UnitDataSet.Find(u => u.id == unit.id), unit.unitDatas);
	}

	[Fact]
	public void LoadPadsTheTacticsOfAUnitSavedWithFewer()
	{
		GameDatas gd = NewGame();
		// One tactic is left on unit 0 and none on unit 1; the load pads both with empty ids up to
		// the full count.
		gd.userData.UnitData.player[0].tactics.RemoveRange(1, 4);
		gd.userData.UnitData.player[1].tactics.Clear();
		gd.saveUserDatas(1, null);

		gd.loadProcess(1);

		Assert.Equal(new[] { "TA01", "", "", "", "" }, gd.userData.UnitData.player[0].tactics.Select(t => t.id));
		Assert.Equal(HDDataSetDef.UNITDATASET_TACTICS, gd.userData.UnitData.player[1].tactics.Count);
	}

	[Fact]
	public void SlotSummaryAddsThisSessionToThePlayTimeAndCarriesWhatTheSlotShows()
	{
		GameDatas gd = NewGame();
		// Two saved hours plus a session begun 30 minutes ago make 150 minutes; the range up to
		// 151 allows for the time the test takes.
		gd.gamePlayTimes = TimeSpan.FromHours(2).Ticks;
		gd.startPlayTimes = DateTime.Now - TimeSpan.FromMinutes(30);
		gd.userData.gameData.difficulty = 2;
		gd.userData.gameData.weekTime.time = 1;
		gd.userData.gameData.unitmasks[3] = true;
		gd.saveUserDatas(4, null);

		userSavedataAttach sum = Scene.NewProcess().savedataList[4].datas;
		Assert.InRange(sum.playTime, TimeSpan.FromMinutes(150).Ticks, TimeSpan.FromMinutes(151).Ticks);
		// Difficulty 2 is shown as "HARD".
		Assert.Equal("HARD", sum.values[4]);
		Assert.Equal(false, sum.values[2]);
		Assert.Equal(4, sum.values[16]);

		GameDatas.Instance.loadProcess(4);
		// Loading takes up the summed play time as the new base.
		Assert.Equal(sum.playTime, GameDatas.Instance.gamePlayTimes);
	}
}
