using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AvgSystem;
using DataSet;
using DG.Tweening;
using RootManagers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The start: RootManager walking the shipped node graph (data/nodesystem, data/root,
/// data/chapter1) from player/'s RootManagerStart, and the splash, title, option, extra and trophy
/// scenes through their controls' own handlers inside it.</summary>
public class StartTests
{
	// ---- the game's statics, the node scenes and the frame loop

	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>The scenes loaded since NewProcess, in order.</summary>
	static readonly List<string> Loaded = new List<string>();

	static StartTests()
	{
		SceneManager.sceneLoaded += (s, m) => Loaded.Add(s.name);
	}

	/// <summary>A new start of the program: no objects or tweens, the game's statics as at process
	/// start (no GameDatas yet, no node tables read, the splash's defaults), RootManagerStart and
	/// RootManagerEnd registered by player/'s builders.</summary>
	static void NewProcess()
	{
		Host.Reset();
		DOTween.KillAll();
		Scene.SetStatic(typeof(GameDatas), "m_instance", null);
		GameDatas.isLoaded = false;
		Scene.SetStatic(typeof(RootManager), "m_nodesystemdatas", null);
		Scene.SetStatic(typeof(RootManager), "m_nodedatas", null);
		Scene.SetStatic(typeof(RootManager), "backupFile", "none");
		AvgDataControl.sceneRecollectionMode = false;
		SplashSceneControl.duration = 3.0f;
		SplashSceneControl.imageFile = string.Empty;
		SplashSceneControl.soundFile = string.Empty;
		Host.RegisterScene("RootManagerStart", Program.BuildRootManagerStart);
		Host.RegisterScene("RootManagerEnd", Program.BuildRootManagerEnd);
		Loaded.Clear();
	}

	/// <summary>NewProcess, then RootManagerStart runs the start node up to the scene it asks for
	/// (the splash).</summary>
	static void StartGame()
	{
		NewProcess();
		SceneManager.LoadScene("RootManagerStart");
		if (!RunUntil("SplashScene")) throw new InvalidOperationException("the start node never asked for SplashScene");
	}

	/// <summary>Runs frames until the scene is active, at most max frames.</summary>
	static bool RunUntil(string scene, int max = 600)
	{
		for (int i = 0; i < max; i++)
		{
			Host.Frame();
			if (SceneManager.GetActiveScene().name == scene) return true;
		}
		return false;
	}

	/// <summary>What CoreModalControl.Awake does for each control of its scene.</summary>
	static void Register(ControlBase control)
	{
		CoreModalControl.Instance.addModal(control.gameObject);
	}

	/// <summary>A control's object, inactive so that its fields can be set before Awake: a
	/// GraphicRaycaster and a CanvasGroup beside T, and its null serialized fields of the given types
	/// filled with child objects (see Fill). Activate it with SetActive(true).</summary>
	static T Control<T>(string name, params Type[] fill) where T : ControlBase
	{
		T c = Scene.Control<T>(name);
		Fill(c, fill);
		return c;
	}

	/// <summary>Sets each null serialized field of c whose type is one of types to a new child object
	/// (named as the field's SetComponent/CheckComponent path ends, else as the field) holding that
	/// component, and fills the child's own fields the same way.</summary>
	static void Fill(Component c, params Type[] types)
	{
		for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(Any | BindingFlags.DeclaredOnly))
			{
				if (f.IsStatic || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
				if (!types.Contains(f.FieldType) || (f.GetValue(c) as UnityEngine.Object) != null) continue;
				string path = f.GetCustomAttribute<SetComponentAttribute>()?.path ?? f.GetCustomAttribute<CheckComponentAttribute>()?.path ?? f.Name;
				var child = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
				child.transform.SetParent(c.transform, false);
				if (f.FieldType == typeof(GameObject))
				{
					f.SetValue(c, child);
					continue;
				}
				Component added = child.AddComponent(f.FieldType);
				if (f.FieldType == typeof(ViewObjectData)) child.AddComponent<CanvasGroup>();
				f.SetValue(c, added);
				Fill(added, types);
			}
		}
	}

	static RootManagerSaveSet Save { get { return GameDatas.Instance.rootManagerSave; } }

	// ---- the node graph

	[Fact]
	public void StartRunsTheStartNodeAndHandsBackThroughRootManagerEnd()
	{
		StartGame();

		Assert.Equal("1.00 net", GameDatas.Instance.gameVersion);
		Assert.Equal("root", Save.currentNode.file);
		Assert.Equal(0, Save.currentNode.id);
		Assert.Equal(1, Save.nextNode.id);

		// The splash scene's control hands back as SplashSceneControl does.
		RootManager.GoRootNode();
		Assert.True(RunUntil("TitleScene"));

		Assert.Equal(new[] { "RootManagerStart", "SplashScene", "RootManagerEnd", "RootManagerStart", "TitleScene" }, Loaded);
		Assert.Equal(new[] { 0, 1 }, Save.isNodes.Select(n => n.id));
	}

	/// <summary>A node's scene hands back as its screen does (GoRootNode with the screen's branch
	/// name), and RootManager runs the graph up to the next scene.</summary>
	static void Go(string branch, string scene)
	{
		if (branch == null) RootManager.GoRootNode(); else RootManager.GoRootNode(branch);
		Assert.True(RunUntil(scene));
	}

	/// <summary>RootManager sent to node id of the root file, run up to the scene it asks for.</summary>
	static void GoTo(int id, string scene)
	{
		RootManager.GoToRootNode(id, "root");
		Assert.True(RunUntil(scene));
	}

	[Fact]
	public void ANewGameGoesThroughTheMissionTheHomeTurnsAndTheClearAsTheScreensAsk()
	{
		StartGame();
		GameDatas.Instance.loadProcessStart();
		Assert.True(RunUntil("avgViews"));
		userDataSet u = GameDatas.Instance.userData;
		// the prologue ends (AvgDataModel), the mission select starts q001 (MissionControl.OnClose)
		Go(null, "MissionScene");
		MissionMapTests.StartMission(u, "q001");
		Go(null, "MainScene");
		// occupying a base and a map battle's end come back home
		Go("base", "MainScene");
		Go("battle", "Battle");
		Go(null, "MainScene");
		// two turns end with the mission going on (MenuHandler: TurnEnd, then "win")
		for (int turn = 2; turn <= 3; turn++)
		{
			u.fieldMap.TurnEnd();
			Go("win", "MainScene");
			Assert.Equal(3, Save.currentNode.id);
			Assert.Equal(turn, u.gameData.missions);
		}
		// a battle won at the enemy HQ (as BattleCalc leaves it) takes it at the turn's end, which
		// clears the mission; the clear screen goes on
		MapBaseDataSet hq = u.fieldMap.GetMapBase(3);
		var won = new GameData.BattleSettingData { baseName = hq.name, mapBase = hq.id };
		won.battling[0] = 0;
		won.battling[1] = hq.corps[0];
		won.result[0] = -1;
		u.gameData.battleSettingData.Add(won);
		u.fieldMap.TurnEnd();
		Assert.Equal(1, hq.dominion);
		Go("win", "MissionClearScene");
		Go(null, "avgViews");
		// the chapter is a sub-file: its novel ends through its QUIT branch (AvgDataModel.cutsEnd) and
		// the graph goes on at the node after the call, the next mission select
		Assert.Equal("chapter1", Save.currentNode.file);
		Assert.Equal(12, Assert.Single(Save.stackList).id);
		RootManager.nextRootNode("next");
		Go(null, "MissionScene");
		Assert.Equal("root", Save.currentNode.file);
		Assert.Equal(12, Save.currentNode.id);
		Assert.Empty(Save.stackList);
		// "end" leaves for the title
		GoTo(3, "MainScene");
		Go("end", "TitleScene");
	}

	[Fact]
	public void RunningOutOfTurnsTakesTheMissionsFailedRoute()
	{
		StartGame();
		userDataSet u = Scene.NewGame().userData;
		MissionMapTests.StartMission(u, "q001");
		u.gameData.missions = u.gameData.missionData.provision;
		GoTo(3, "MainScene");
		u.fieldMap.TurnEnd();
		Go("win", "TitleScene");
		Assert.Contains(Save.isNodes, n => n.id == 11);
	}

	[Fact]
	public void AnEventBattleWonAndLostGoesDifferentWays()
	{
		StartGame();
		userDataSet u = Scene.NewGame().userData;
		// q002's map: base 0 (selected when none is, EventBattleControl.OnAddModal) holds an enemy
		MissionMapTests.StartMission(u, "q002");
		Assert.NotEmpty(u.Divisions.GetEnemys(u.fieldMap.GetMapBase(0).corps));
		foreach (bool win in new[] { true, false })
		{
			GoTo(12, "MissionScene");
			Go(null, "EventBattleScene");
			// MapSelectorControl.onDone, then BattleCalc.CheckResult and BattleControl's end
			Go("battle", "Battle");
			defaultNodeEventClass.EventBattleRes = win;
			Save.isNodes.Clear();
			Go(null, win ? "avgViews" : "TitleScene");
			Assert.Equal(win ? "epilogue" : "title", Save.NodeName);
			Assert.Equal(!win, Save.isNodes.Exists(n => n.id == 11));
		}
		// surrender (MapSelectorControl.OnRightClick) loses too
		GoTo(13, "EventBattleScene");
		Save.isNodes.Clear();
		Go("lose", "TitleScene");
		Assert.Contains(Save.isNodes, n => n.id == 11);
	}

	[Fact]
	public void SetAvgStarterSetsTheScenarioAndKeepsTheReadPlaceOnlyForALoadedSave()
	{
		StartGame();
		avgDataControlUser avg = GameDatas.Instance.avgDataUser;
		avg.indexNum = 7;
		GoTo(2, "avgViews");

		Assert.Equal("S_demo01", avg.filename);
		Assert.Equal(0, avg.indexNum);
		Assert.False(avg.onLoaded);

		avg.indexNum = 7;
		GameDatas.isLoaded = true;
		GoTo(2, "avgViews");

		Assert.Equal(7, avg.indexNum);
		Assert.True(avg.onLoaded);
		Assert.False(GameDatas.isLoaded);
	}

	[Fact]
	public void TheEndNodeReturnsToTheTitleAtTheStartNode()
	{
		StartGame();
		GoTo(5, "avgViews");
		GameDatas.Instance.userData.Flags[3] = 1;

		RootManager.GoRootNode();
		Assert.True(RunUntil("TitleScene"));

		Assert.Equal("root", Save.currentNode.file);
		Assert.Equal(0, Save.currentNode.id);
		Assert.Equal(2, Save.status);
		Assert.Equal(0, GameDatas.Instance.userData.Flags[3]);
	}

	// ---- splash, title, options, extras, trophies

	[Fact]
	public void TheSplashEndsInTheNextNode()
	{
		NewProcess();
		Host.RegisterScene("SplashScene", () =>
		{
			Scene.Modal();
			var splash = Control<SplashSceneControl>("SplashCanvas", typeof(Image));
			splash.gameObject.SetActive(true);
			Register(splash);
		});
		SceneManager.LoadScene("RootManagerStart");

		Assert.True(RunUntil("TitleScene"));

		// node 0's sceneOption "logo;1.5;" through SetSplashSceneStarter
		Assert.Equal("logo", SplashSceneControl.imageFile);
		Assert.Equal(1.5f, SplashSceneControl.duration);
		Assert.InRange(Time.time, 3.0f, 3.2f);
		Assert.Equal(new[] { "RootManagerStart", "SplashScene", "RootManagerEnd", "RootManagerStart", "TitleScene" }, Loaded);
	}

	[Fact]
	public void TheBootSplashShowsTheCautionText()
	{
		NewProcess();
		Scene.Modal();
		var splash = Control<SplashControl2>("SplashCanvas", typeof(Image), typeof(Text));
		splash.gameObject.SetActive(true);
		Host.Frame();

		Assert.Equal("ご注意", Scene.Get<Text>(splash, "Warning_title").text);
		Assert.Equal("この物語はフィクションです。\n登場する人物・団体は実在のものと関係ありません。", Scene.Get<Text>(splash, "Warning_text").text);
	}

	[Fact]
	public void TheTitlesNewGameStartsTheGraphAtTheStartBranch()
	{
		TitleControl title = null;
		StartGame();
		Host.RegisterScene("TitleScene", () =>
		{
			Scene.Modal();
			title = Control<TitleControl>("TitleCanvas", typeof(GameObject), typeof(TitleView), typeof(ViewObjectData));
			title.gameObject.SetActive(true);
		});
		RootManager.GoRootNode();
		Assert.True(RunUntil("TitleScene"));
		userDataSet before = GameDatas.Instance.userData;

		title.onInitStart();
		Assert.True(RunUntil("avgViews"));

		Assert.NotSame(before, GameDatas.Instance.userData);
		Assert.Equal("root", Save.currentNode.file);
		Assert.Equal(2, Save.currentNode.id);
		Assert.Equal("S_demo01", GameDatas.Instance.avgDataUser.filename);
		Assert.Equal(new[] { "RootManagerEnd", "RootManagerStart", "avgViews" }, Loaded.Skip(Loaded.Count - 3));
	}

	/// <summary>The option window with its ADV page, as the title's OptionScene holds them; the
	/// text speed slider is wired as its inspector wires it (slider → SliderSelector → OnSetParam).</summary>
	static Slider OptionWindow(out OptionControl option, out OptionAdvControl adv)
	{
		Scene.Modal();
		option = Control<OptionControl>("OptionScene", typeof(RectTransform), typeof(CoreSystem.valueControl));
		adv = Control<OptionAdvControl>("OptionAdv", typeof(GameObject), typeof(SliderSelector), typeof(Slider), typeof(SideSelector), typeof(Text), typeof(Image));
		Scene.Set(adv, "m_OptionControl", option);
		var speed = Scene.Get<SliderSelector>(adv, "m_TextSpeed");
		var slider = Scene.Get<Slider>(speed, "_slider");
		slider.maxValue = 10;
		slider.onValueChanged.AddListener(speed.OnChanged);
		Scene.Get<ButtonSelectorEvent>(speed, "_OnChanged").AddListener(adv.OnSetParam);
		option.gameObject.SetActive(true);
		adv.gameObject.SetActive(true);
		OptionControl.IsMode = 1;
		return slider;
	}

	[Fact]
	public void AnOptionChangeIsSavedWhenTheWindowClosesAndReadBack()
	{
		NewProcess();
		System.IO.File.Delete(Application.persistentDataPath + "/system.dat");
		Slider speed = OptionWindow(out OptionControl option, out OptionAdvControl adv);
		Host.Frames(2);
		option.Show();
		Host.Frames(60);
		Assert.Equal(5f, speed.value);

		speed.value = 8;
		option.Hide();
		Host.Frames(60);

		Scene.NewProcess();
		Assert.Equal(8f, GameDatas.Instance.optionData.avgOption.textSpeeds);
	}

	/// <summary>The display (1920x1080) is larger than the window: the system page's window size
	/// steps right to 1600x900 and is kept, applied to the window, saved on close and read back.</summary>
	[Fact]
	public void TheSystemPageKeepsALargerWindowSizeSavedAndReadBack()
	{
		NewProcess();
		System.IO.File.Delete(Application.persistentDataPath + "/system.dat");
		Scene.Modal();
		var option = Control<OptionControl>("OptionScene", typeof(RectTransform), typeof(CoreSystem.valueControl));
		var system = Control<OptionSystemControl>("OptionSystem", typeof(GameObject), typeof(SideSelector), typeof(SliderSelector), typeof(Slider), typeof(ToggleSelector));
		var toggles = Scene.Get<ToggleSelector>(system, "m_Toggle");
		toggles.select = new bool[5];
		Scene.Set(toggles, "_toggleButton", Enumerable.Range(0, 5).Select(i => new GameObject("Toggle" + i).AddComponent<Toggle>()).ToArray());
		var size = Scene.Get<SideSelector>(system, "m_windowSize");
		Scene.Set(size, "_TextSelect", new[] { "1280x720", "1600x900", "1920x1080" });
		Scene.Get<ButtonSelectorEvent>(size, "_OnChanged").AddListener(system.OnSetParam);
		option.gameObject.SetActive(true);
		system.gameObject.SetActive(true);
		OptionControl.IsMode = 0;
		Host.Frames(2);
		option.Show();
		Host.Frames(60);

		size.OnRight();
		option.Hide();
		Host.Frames(60);

		Assert.Equal(1, size.select);
		Assert.Equal((1600, 900), (Screen.width, Screen.height));
		Scene.NewProcess();
		Assert.Equal(1, GameDatas.Instance.optionData.defaultOption.windowSize);
	}

	[Fact]
	public void ResetPutsThePagesValuesBackToTheDefaults()
	{
		NewProcess();
		Slider speed = OptionWindow(out OptionControl option, out OptionAdvControl adv);
		Host.Frames(2);
		option.Show();
		Host.Frames(60);
		speed.value = 8;
		GameDatas.Instance.optionData.defaultOption.movespeed = 3;

		option.OnResetSettingCallback(true);

		Assert.Equal(5f, GameDatas.Instance.optionData.avgOption.textSpeeds);
		Assert.Equal(5f, speed.value);
		Assert.Equal(1f, GameDatas.Instance.optionData.defaultOption.movespeed);
	}

	[Fact]
	public void ACgPictureTheNovelShowedCountsItsGalleryEntryAsSeen()
	{
		NewProcess();
		Scene.Modal();
		var cg = Control<ExtraCgControl>("ExtraCgCanvas", typeof(ExtraCgDataHandler), typeof(CoreSystem.valueControl), typeof(ViewObjectData), typeof(Selectable));
		var cells = new ExtraCgButtonHandler[36];
		for (int i = 0; i < cells.Length; i++)
		{
			var cell = new GameObject("CgPrefab (" + i + ")");
			cell.transform.SetParent(cg.transform, false);
			cell.AddComponent<Button>();
			cell.AddComponent<CoreSystem.coreExpanderEventBase>();
			cells[i] = cell.AddComponent<ExtraCgButtonHandler>();
			Fill(cells[i], typeof(Image), typeof(Text));
		}
		Scene.Set(cg, "_Cell", cells);
		Scene.Set(cg, "_Pages", Enumerable.Range(0, 10).Select(i => new GameObject("Toggle" + i)).ToArray());
		cg.gameObject.SetActive(true);
		// The novel logs the pictures it shows (AvgDataModel: avgDataControl.SetImageLog).
		GameDatas.Instance.systemData.avgDataControl.SetImageLog("ev01a");

		Register(cg);
		Host.Frames(30);

		// ExtraCgData: ev01 = ev01a;ev01b, ev02 = ev02a
		Assert.Equal("ev01", cells[0].dataName);
		Assert.Equal("1/2", Scene.Get<Text>(cells[0], "_Count").text);
		Assert.Equal(string.Empty, cells[1].dataName);
		Assert.False(cells[2].gameObject.activeSelf);
		Assert.Equal(33.0, Scene.Get<CoreSystem.valueControl>(cg, "_ParText").value1);
	}

	[Fact]
	public void ASceneReplayPlaysTheChosenScenario()
	{
		StartGame();
		Scene.Modal();
		var replay = Control<ExtraSceneControl>("ExtraSceneCanvas", typeof(ExtraSceneDataHandler), typeof(CoreSystem.valueControl), typeof(ViewObjectData));
		Scene.Set(replay, "_csvfile", "ExtraSceneData");
		Scene.Set(replay, "_GotoNode", 400);
		replay.gameObject.SetActive(true);
		Host.Frame();

		replay.OnViewShow(new CoreSystem.coreButtonEventData(null, 0));
		Assert.True(RunUntil("avgViews"));

		Assert.Equal(400, Save.currentNode.id);
		Assert.Equal("S_demo01", GameDatas.Instance.avgDataUser.filename);
	}

	[Fact]
	public void TrophyChecksRaiseTheLevelsTheTrophySceneShows()
	{
		NewProcess();
		Scene.Modal();
		var trophy = Control<TrophyControl>("TrophyCanvas", typeof(ViewObjectData));
		var blocks = new TroBlock[2];
		for (int i = 0; i < blocks.Length; i++)
		{
			var block = new GameObject("Trophy" + i);
			block.transform.SetParent(trophy.transform, false);
			blocks[i] = block.AddComponent<TroBlock>();
			Fill(blocks[i], typeof(Image), typeof(Text));
			Scene.Set(blocks[i], "resTitle", "trophy_0" + i);
			Scene.Set(blocks[i], "resText", new[] { "level_1", "level_2", "level_3", "level_4" });
		}
		Scene.Set(trophy, "_blocks", blocks);
		trophy.gameObject.SetActive(true);
		Host.Frames(2);
		systemDataSet system = GameDatas.Instance.systemData;
		system.Flags[9] = 1;
		system.avgDataControl.SetImageLog("ev01a");
		system.avgDataControl.SetImageLog("ev01b");
		system.avgDataControl.SetBgmLog("bgm/bgm01");

		trophy.OnTestCheckClear();
		trophy.OnTestCheck();
		Register(trophy);
		Host.Frames(30);

		Assert.Equal(1, system.achievements[0]);
		Assert.Equal(2, system.achievements[6]);
		// ExtraBgmData: one of its two tracks heard
		Assert.Equal(2, system.achievements[7]);
		Assert.Equal("トロフィー 1", Scene.Get<Text>(blocks[0], "toTitle").text);
		Assert.Equal("ブロンズ", Scene.Get<Text>(blocks[0], "toText").text);
		Assert.False(Scene.Get<Text>(blocks[1], "toText").enabled);
	}
}
