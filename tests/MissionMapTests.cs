using System.Linq;
using CoreSystem;
using DataSet;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Home menu, mission select, field map and base selector, mission clear.</summary>
public class MissionMapTests
{
	// A ViewStandardBase view as its layout holds it: a target, two sliding parts and a front cover.
	static T StandardView<T>(GameObject root) where T : ViewStandardBase
	{
		T v = Scene.Add<T>(root, "View");
		Scene.Set(v, "_Target", Scene.Add<ViewObjectData>(root, "View/Target"));
		Scene.Set(v, "_Datas", new[] { Scene.Add<ViewObjectData>(root, "View/Left"), Scene.Add<ViewObjectData>(root, "View/Right") });
		Scene.Set(v, "_Front", Scene.Add<Image>(root, "View/Front"));
		return v;
	}

	static MissionControl MissionScreen()
	{
		MissionControl mc = Scene.Control<MissionControl>("Mission");
		GameObject g = mc.gameObject;
		Scene.Set(mc, "m_ViewBase", StandardView<MissionView>(g));
		Scene.Set(mc, "_backImage", new[] { Scene.Child(g, "backImage0"), Scene.Child(g, "backImage1") });
		// The list: a frame two rows high and the row prefab (a button with its text).
		coreListExpander list = Scene.Add<coreListExpander>(g, "list");
		list.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 100);
		var prefab = new GameObject("row");
		prefab.SetActive(false);
		prefab.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 50);
		prefab.AddComponent<Button>();
		prefab.AddComponent<coreButtonExpander>();
		valueControl text = prefab.AddComponent<valueControl>();
		Scene.Set(text, "m_TextTarget", Scene.Add<Text>(prefab, "Text"));
		Scene.Set(text, "m_targetImage", Scene.Add<Image>(prefab, "Icon"));
		Scene.Set(list, "_targetRect", list.GetComponent<RectTransform>());
		Scene.Set(list, "_targetList", Scene.Add<RectTransform>(g, "list/content"));
		Scene.Set(list, "_Prefb", prefab);
		Scene.Set(mc, "_coreListExpander", list);
		// The mission's terms.
		MissionInfoHandler info = Scene.Add<MissionInfoHandler>(g, "info");
		foreach (string f in new[] { "limit", "goal", "provision", "winText", "loseText", "ssText", "itemText" })
		{
			Scene.Set(info, f, Scene.Add<valueControl>(g, "info/" + f));
		}
		Scene.Set(info, "resource", Enumerable.Range(0, 4).Select(i => Scene.Add<valueControl>(g, "info/resource" + i)).ToArray());
		Scene.Set(info, "_r18mode", Scene.Add<Image>(g, "info/r18"));
		Scene.Set(info, "_masks", Scene.Add<Image>(g, "info/masks"));
		mc.missionInfoHandler = info;
		g.SetActive(true);
		return mc;
	}

	// What MissionControl.MissionSetting does when mission id starts.
	internal static void StartMission(userDataSet u, string id)
	{
		u.gameData.SetMissionDataSet(id);
		u.UnitData.enemy.Clear();
		u.fieldMap.SetMapBase(u.gameData.missionData.mapdataset, u.gameData.difficulty, "", u.Divisions.enemy);
		u.Divisions.CreateEnemyUnits(u.Divisions.enemy, u.UnitData.enemy);
	}

	// The menu bar (MenuPanelPrefab): 15 buttons.
	static MenuHandler Menu()
	{
		var g = new GameObject("MenuPanelPrefab");
		g.SetActive(false);
		MenuHandler menu = g.AddComponent<MenuHandler>();
		Scene.Clips(menu);
		Scene.Set(menu, "_menus", Enumerable.Range(0, 15).Select(i => (Selectable)Scene.Add<Button>(g, "panel/Button" + i)).ToArray());
		g.SetActive(true);
		return menu;
	}

	// One side of the selector: 10 division groups in a toggle group.
	static MapListPlayerHandler DivisionList(GameObject g, string path)
	{
		MapListPlayerHandler list = Scene.Add<MapListPlayerHandler>(g, path);
		Scene.Add<CanvasGroup>(g, path);
		Scene.Set(list, "_Lists", Scene.Add<ToggleGroup>(g, path + "/List"));
		var groups = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			string p = path + "/List/Group" + i;
			Toggle t = Scene.Add<Toggle>(g, p);
			coreToggleExpander e = Scene.Add<coreToggleExpander>(g, p);
			Scene.Set(e, "m_ButtonTarget", t);
			UnitGroupHandler h = Scene.Add<UnitGroupHandler>(g, p);
			valueControl life = Scene.Add<valueControl>(g, p + "/Background/Panel/Life");
			Scene.Set(life, "m_TextTarget", Scene.Add<Text>(g, p + "/Background/Panel/Life"));
			Scene.Set(h, "_Life", life);
			Scene.Set(h, "_LeaderImage", Scene.Add<RectTransform>(g, p + "/Background/Panel/UnitIcon/icon_leader"));
			Scene.Set(h, "_Icons", Enumerable.Range(0, 6).Select(n => Scene.Add<Image>(g, p + "/Background/Panel/UnitIcon/icon_unit" + n).gameObject).ToArray());
			Scene.Set(h, "_Background", Scene.Add<RectTransform>(g, p + "/Background"));
			Scene.Set(h, "_coreToggleExpander", e);
			Toggle skill = Scene.Add<Toggle>(g, p + "/Background/Panel/Toggle");
			Scene.Set(Scene.Add<coreToggleExpander>(g, p + "/Background/Panel/Toggle"), "m_ButtonTarget", skill);
			Scene.Set(h, "_ToggleSkill", skill);
			groups[i] = t.gameObject;
		}
		Scene.Set(list, "_List", groups);
		return list;
	}

	// The "MapSelector" modal over the field map, opened on base id as MapControl.OnTarget leaves it.
	static MapSelectorControl Selector(userDataSet u, int id)
	{
		MapSelectorControl.battleMode = false;	// as MapControl.Start leaves it
		u.fieldMap.selectID = id;
		MapSelectorControl.mapBaseData = u.fieldMap.GetMapBase(id);
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
		new GameObject("lookObject");

		MapSelectorControl sc = Scene.Control<MapSelectorControl>("MapSelector");
		GameObject g = sc.gameObject;
		MapSelectorView v = g.AddComponent<MapSelectorView>();
		Scene.Set(sc, "m_ViewBase", v);
		Scene.Set(v, "m_Panel", Scene.Add<RectTransform>(g, "Panel"));
		Scene.Set(v, "m_Info", Scene.Add<RectTransform>(g, "Panel/InfoUnitMini"));
		Scene.Set(v, "m_Command", Scene.Add<CanvasGroup>(g, "Panel/Command").GetComponent<RectTransform>());
		Scene.Add<CanvasGroup>(g, "Panel/InfoUnitMini");
		Scene.Set(sc, "m_InfoUnitMini", Scene.Add<InfoSink>(g, "Panel/InfoUnitMini").gameObject);
		Scene.Set(sc, "_PlayerList", DivisionList(g, "Panel/Player"));
		Scene.Set(sc, "_EnemyList", DivisionList(g, "Panel/Enemy"));
		Scene.Set(v, "m_Player", Scene.Add<RectTransform>(g, "Panel/Player"));
		Scene.Set(v, "m_Enemy", Scene.Add<RectTransform>(g, "Panel/Enemy"));
		Scene.Set(sc, "m_Button", Enumerable.Range(0, 3).Select(i =>
		{
			Button b = Scene.Add<Button>(g, "Panel/Command/Button" + i);
			b.targetGraphic = Scene.Add<Image>(g, "Panel/Command/Button" + i);
			Scene.Set(Scene.Add<coreButtonExpander>(g, "Panel/Command/Button" + i), "m_ButtonTarget", b);
			Scene.Add<valueControl>(g, "Panel/Command/Button" + i);
			return b.gameObject;
		}).ToArray());
		g.SetActive(true);
		return sc;
	}

	// A fresh host (no objects or tweens) and a new game on q001.
	static userDataSet NewMission()
	{
		Host.Reset();
		DOTween.KillAll();
		userDataSet u = Scene.NewGame().userData;
		StartMission(u, "q001");
		return u;
	}

	// Runs frames until the scene is the active one.
	static bool Reached(string scene)
	{
		return Scene.Until(() => SceneManager.GetActiveScene().name == scene);
	}

	// A new game on q001 with the selector opened on base id.
	static MapSelectorControl OpenSelector(int id, out userDataSet u)
	{
		u = NewMission();
		CoreModalControl modal = Scene.Modal();
		MapSelectorControl sc = Selector(u, id);
		Host.Frame();
		modal.activeModal("MapSelector");
		Assert.True(Scene.Opened(sc.gameObject));
		return sc;
	}

	static coreButtonExpander Command(MapSelectorControl sc, int i)
	{
		return Scene.Get<GameObject[]>(sc, "m_Button")[i].GetComponent<coreButtonExpander>();
	}

	[Fact]
	public void SelectorBattleWritesTheBattleSettingsForTheChosenDivisions()
	{
		MapSelectorControl sc = OpenSelector(2, out userDataSet u);

		// 関所 is held by two enemy divisions and touches 王都: battle and charge are on.
		Assert.Equal(new[] { 0, 0 }, new[] { sc.selectPlayer, sc.selectEnemy });
		Assert.True(Command(sc, 0).enableClick && Command(sc, 1).enableClick);
		Assert.Equal(0, Command(sc, 0).buttonIndex);
		Assert.Equal("開戦", Command(sc, 0).GetComponent<valueControl>().text);

		sc.OnSelectDivisionPlayer(new coreButtonEventData(null, 3));
		sc.OnSelectDivisionEnemy(new coreButtonEventData(null, 1));
		sc.onDone(new coreButtonEventData(Command(sc, 0).gameObject, 0));
		Assert.True(Reached("RootManagerEnd"));

		Assert.Equal("battle", GameDatas.Instance.rootManagerSave.over);
		GameData.BattleSettingData bs = Assert.Single(u.gameData.battleSettingData);
		Assert.Equal(new[] { 3, 1 }, bs.battling);
		Assert.Equal(new[] { 0, 0 }, bs.result);
		Assert.Equal(new[] { 0, 30 }, bs.wall);
		Assert.Equal(("関所", 0, 2), (bs.baseName, bs.battleField, bs.mapBase));
	}

	[Fact]
	public void SelectorChargeSetsResult1()
	{
		MapSelectorControl sc = OpenSelector(2, out userDataSet u);

		sc.onDoneEnc(new coreButtonEventData(Command(sc, 1).gameObject, Command(sc, 1).buttonIndex));
		Assert.True(Reached("RootManagerEnd"));
		Assert.Equal("battle", GameDatas.Instance.rootManagerSave.over);
		Assert.Equal(new[] { 0, 1 }, Assert.Single(u.gameData.battleSettingData).result);
	}

	[Fact]
	public void SelectorOccupiesAnUndefendedBaseThroughBase()
	{
		MapSelectorControl sc = OpenSelector(1, out userDataSet u);

		// 森の村 has no defenders: the first button occupies, charge is off.
		Assert.Equal((1, true, "占領"), (Command(sc, 0).buttonIndex, Command(sc, 0).enableClick, Command(sc, 0).GetComponent<valueControl>().text));
		Assert.False(Command(sc, 1).enableClick);

		sc.onDone(new coreButtonEventData(Command(sc, 0).gameObject, Command(sc, 0).buttonIndex));
		Assert.True(Reached("RootManagerEnd"));
		Assert.Equal("base", GameDatas.Instance.rootManagerSave.over);
		Assert.Equal(1, u.fieldMap.GetMapBase(1).dominion);
		Assert.True(u.Divisions.player[0].IsStandby());
		Assert.Empty(u.gameData.battleSettingData);
	}

	[Fact]
	public void SelectorStateTogglesSetOneDivisionOrEveryFormedOne()
	{
		MapSelectorControl sc = OpenSelector(2, out userDataSet u);

		Toggle skill = Scene.Get<MapListPlayerHandler>(sc, "_PlayerList").List[2].transform.Find("Background/Panel/Toggle").GetComponent<Toggle>();
		skill.isOn = false;
		sc.OnSetDivisionState(new coreButtonEventData(skill.gameObject, 2));
		Assert.Equal(3, u.Divisions.player[2].state);

		// All on: the six formed divisions, not the empty slots 6-9; the toggles are redrawn.
		sc.OnSetDivisionAllState(new coreButtonEventData(null, 2));
		Assert.Equal(new[] { 2, 2, 2, 2, 2, 2, 0, 0, 0, 0 }, u.Divisions.player.Select(d => d.state));
		Assert.True(skill.isOn);
	}

	[Fact]
	public void MapSummaryCountsAttackedBasesFreeDivisionsAndRaidersAfterTheEnemyMoves()
	{
		userDataSet u = NewMission();
		TextResource.Initialize("jp");
		var g = new GameObject("Map");
		g.SetActive(false);
		MapControl map = g.AddComponent<MapControl>();

		map.OnDrawMemText();
		Assert.Equal("ターン1。攻められている拠点はありません。出撃できる隊が6隊あります。", StatusHandler.memoText);

		// The turn ends: 関所 holds two divisions, so its last one moves into 王都 next to it.
		u.fieldMap.TurnEnd();
		u.fieldMap.SetOccupation(u.fieldMap.GetMapBase(1), u.Divisions.player[0]);
		map.OnDrawMemText();
		Assert.Equal("ターン2。反撃できる拠点が1か所あります。出撃できる隊が5隊あります。拠点を襲う敵が1隊います。", StatusHandler.memoText);
		Assert.Equal(new[] { 1 }, u.fieldMap.GetMapBase(0).corps.Where(c => c != -1));

		// The next turn end: 王都 falls to the raider. The log has the turns' bases, newest first.
		u.fieldMap.TurnEnd();
		Assert.Equal(new[] { "2>王都が陥落", "2>森の村を占領" }, u.activeLogControl.ActiveLog);
	}

	// The battle MapSelectorControl.onDone set up (player division 0), ended with BattleCalc's result r (< 0 won).
	static void Fought(userDataSet u, int enemy, int mapBase, int r)
	{
		var bs = new GameData.BattleSettingData { mapBase = mapBase };
		bs.battling[0] = 0;
		bs.battling[1] = enemy;
		bs.result[0] = r;
		u.gameData.battleSettingData.Clear();
		u.gameData.battleSettingData.Add(bs);
	}

	[Fact]
	public void BattleResultsOnTheMapTakeAnEmptiedBaseAndCountTheKillOnce()
	{
		userDataSet u = NewMission();
		TextResource.Initialize("jp");
		MapBaseDataSet pass = u.fieldMap.GetMapBase(2);

		// 敵先遣隊 beaten but alive: it leaves the map, 敵遊撃隊 still holds 関所.
		Fought(u, 0, 2, -2);
		u.fieldMap.SetBattleResult();
		Assert.Equal((2, -1, 1, 0), (pass.dominion, u.Divisions.enemy[0].position, u.forceData.resultNow[0], u.forceData.killing));
		Assert.Equal(new[] { 1 }, pass.corps.Where(c => c != -1));

		// 敵遊撃隊 wiped out: 関所 is ours and the kill counts, once though the map reads the result again.
		foreach (UnitData x in u.Divisions.enemy[1].unit.Where(x => x != null)) x.hp.now = 0;
		Fought(u, 1, 2, -1);
		u.fieldMap.SetBattleResult();
		u.fieldMap.SetBattleResult();
		Assert.Equal((1, 2, 1), (pass.dominion, u.forceData.resultNow[0], u.forceData.killing));
		Assert.Equal("1>関所を占領", u.activeLogControl.ActiveLog[0]);
	}

	/// <summary>A battle set up on the selector at 関所 (held by two divisions), fought, and back on the
	/// map: each unit of the player's first division gains the battle's exp (u001's row adds 50%) and,
	/// for the win, as much valor, and the result shows the totals; the report does not say 占領, as
	/// 関所 stays enemy-held with 敵遊撃隊; the log has the battle.</summary>
	[Fact]
	public void ABattleFromTheSelectorGivesExpAndValorAndItsReportAgreesWithTheMapAndTheLog()
	{
		MapSelectorControl sc = OpenSelector(2, out userDataSet u);
		TextResource.Initialize("jp");
		u.UnitDataSet[0].addExpRate = 50;
		UnitData[] units = u.Divisions.player[0].unit;
		int[] exp = units.Select(x => x.exp).ToArray(), valor = units.Select(x => x.valor).ToArray();
		sc.onDone(new coreButtonEventData(Command(sc, 0).gameObject, 0));
		Assert.True(Reached("RootManagerEnd"));
		Host.Reset();
		BattleScene.Load();
		Text report = BattleScene.final.resultLog.GetComponent<Text>();
		BattleTests.RunToEnd(u, true);

		int a = BattleScene.calc.attack;
		Assert.True(a > 0);
		Assert.Equal(new[] { a * 3 / 2, a, a, a, a, a }, units.Select((x, i) => x.exp - exp[i]));
		Assert.All(units.Select((x, i) => x.valor - valor[i]), v => Assert.Equal(a, v));
		Assert.Equal(((a * 3 / 2) + 5 * a, 6 * a), (BattleScene.result.V2, BattleScene.result.V10));
		Assert.Contains("関所", report.text);
		Assert.DoesNotContain("占領", report.text);

		u.fieldMap.SetBattleResult();	// as MapControl.Start does back on the map
		Assert.Equal(2, u.fieldMap.GetMapBase(2).dominion);
		Assert.Equal("1>関所で第000てすと師団が敵先遣隊と交戦：完勝", Assert.Single(u.activeLogControl.ActiveLog));
	}

	// The mission clear screen's layout.
	static MissionClearControl ClearScreen()
	{
		MissionClearControl mc = Scene.Control<MissionClearControl>("MissionClear");
		GameObject g = mc.gameObject;
		MissionClearView v = StandardView<MissionClearView>(g);
		Scene.Set(v, "_mainPanel", Scene.Child(g, "View/Main"));
		Scene.Set(mc, "m_ViewBase", v);
		Scene.Set(mc, "_back", Scene.Add<Image>(g, "Back").gameObject);
		Scene.Set(mc, "_name", Scene.Add<Text>(g, "name").gameObject);
		Scene.Add<Text>(g, "difficulty/value1");
		Scene.Set(mc, "_difficulty", Scene.Add<Text>(g, "difficulty/value2").transform.parent.gameObject);
		foreach (string f in new[] { "clearTurn", "clash", "occupation", "wins", "lose", "score", "rate", "evaluation" })
		{
			Scene.Set(mc, "_" + f, Scene.Add<Text>(g, f + "/value").transform.parent.gameObject);
		}
		Scene.Set(mc, "_reward", Enumerable.Range(0, 4).Select(i => Scene.Add<Text>(g, "reward" + i + "/value").transform.parent.gameObject).ToList());
		Scene.Set(mc, "_goals", Enumerable.Range(0, 3).Select(i =>
		{
			Scene.Add<Text>(g, "goal" + i + "/Label");
			return Scene.Add<Toggle>(g, "goal" + i).gameObject;
		}).ToList());
		Scene.Set(mc, "_getItem", Scene.Child(g, "getItem"));
		var row = new GameObject("getItemRow");
		row.SetActive(false);
		row.AddComponent<Image>();
		Scene.Add<Text>(row, "Name");
		Scene.Add<Text>(row, "valueText");
		Scene.Set(mc, "_getItemPrefab", row);
		Scene.Set(mc, "MR", g.AddComponent<MissionReward>());
		g.SetActive(true);
		return mc;
	}

	[Fact]
	public void MissionClearRanksGrantsRewardsRecordsAndCountsTheTurnOnce()
	{
		userDataSet u = NewMission();
		// Won at the end of turn 5 (the counter is on 6) with 2 kills (the goal) and every base taken.
		u.gameData.missions = 6;
		u.forceData.killing = 2;
		foreach (MapBaseDataSet b in u.fieldMap.mapBase)
		{
			b.dominion = 1;
			b.corps = Enumerable.Repeat(-1, 10).ToArray();
		}
		u.forceData.domestic.UpdateDatas(u.fieldMap);
		int[] resource = u.forceData.resource.Select(r => r.now).ToArray();
		int ore = u.itemDatas.Find(a => a.id == "E11-01").max;
		CoreModalControl modal = Scene.Modal();
		MissionClearControl mc = ClearScreen();
		Host.Frame();
		modal.addModal(mc.gameObject);
		Assert.True(Scene.Opened(mc.gameObject));

		// 5 turns against a goal of 10 gives A (REMBORDER 5), kills and fields add "+" each.
		MissionInfo mi = Assert.Single(u.forceData.missions);
		Assert.Equal((1, "初陣", "A++", 6, 2), (mi.index, mi.name, mi.rank, mi.log, mi.killed));
		Assert.Equal(1, u.gameData.missionClear);
		// Reward + (materials of the bases held + their cities' output 20, 20, 10, 40) x (turns to spare + 1, at most 5).
		Assert.Equal(new[] { 100 + 45 * 5, 100 + 55 * 5, 50 + 35 * 5, 200 + 90 * 5 }, u.forceData.resource.Take(4).Select((r, i) => r.now - resource[i]));
		// Rank A gives one ore (REMSTONE 3 + difficulty 0 - 2).
		Assert.Equal(ore + 1, u.itemDatas.Find(a => a.id == "E11-01").max);
		Assert.Equal("鉄鉱石", Scene.Get<GameObject>(mc, "_getItem").transform.GetChild(0).Find("Name").GetComponent<Text>().text);

		int turn = u.gameData.turn;
		mc.OnClick();
		Assert.True(Reached("RootManagerEnd"));
		Assert.Equal(turn + 5, u.gameData.turn);
		Assert.Equal(0, u.gameData.missions);
		Assert.Equal("", GameDatas.Instance.rootManagerSave.over);
	}

	[Fact]
	public void MissionClearStocksAllOfAFirstGrantOfSeveral()
	{
		userDataSet u = NewMission();
		// On Easy the clear gives two salves; none was held before.
		u.gameData.difficulty = 1;
		u.itemDatas.Find(a => a.id == "E12-03").max = -1;
		CoreModalControl modal = Scene.Modal();
		MissionClearControl mc = ClearScreen();
		Host.Frame();
		modal.addModal(mc.gameObject);
		Assert.Equal(2, u.itemDatas.Find(a => a.id == "E12-03").max);
	}

	[Fact]
	public void ADebugStartWithoutTheNodeGraphBuildsTheTestMapAndLoadsTheDebugScene()
	{
		Host.Reset();
		userDataSet u = Scene.NewProcess().userData;
		RootManagers.RootManager.isStart = false;
		Scene.SetStatic(typeof(DebugRootManagerStart), "IsStart", false);
		var go = new GameObject("DebugStart");
		go.AddComponent<TestMapLOader>().mission = "q001";
		go.AddComponent<DebugRootManagerStart>();

		Assert.True(Reached("DebugInitGameScene"));
		Assert.Equal("q001", u.gameData.mission);
		Assert.NotEmpty(u.Divisions.enemy);
		Assert.NotEmpty(u.UnitData.enemy);
	}

	[Fact]
	public void TheDebugUnitPageListsEachUnitsSkillsWithTheirPower()
	{
		Host.Reset();
		userDataSet u = Scene.NewGame().userData;
		var page = new GameObject("DebugMapDiv").AddComponent<DebugMapDivHander>();
		foreach (string f in new[] { "_text0", "_text1", "_text2", "_infotext" }) Scene.Set(page, f, Scene.Add<Text>(page, f));
		u.UnitData.player[1].trick.Add(new SkillData { id = "R007", power = 3 });
		Host.Frame();

		page.OnSetPage(3);

		// a line a unit in a division (36) below the heading; the trick is the last pair the page reads
		string[] lines = Scene.Get<Text>(page, "_text0").text.Split('\n');
		Assert.Equal(38, lines.Length);
		Assert.EndsWith("攻撃増減[3] ", lines[2]);
		Assert.EndsWith(" 0", lines[1]);
	}

	[Fact]
	public void HomeMenuButtonsAskForTheirScenesAndModals()
	{
		var scenes = new (int button, bool battleMode, string scene)[]
		{
			(0, false, "MapScene"), (0, true, "EventBattleScene"), (1, false, "TreatmentScene"), (2, false, "FormationScene"),
			(3, false, "EquipmentScene"), (4, false, "BarrackScene"), (5, false, "ResearchScene"),
		};
		foreach (var c in scenes)
		{
			Host.Reset();
			Scene.NewGame();
			Scene.Modal();
			MenuHandler menu = Menu();
			MapSelectorControl.battleMode = c.battleMode;
			Host.Frame();
			menu.OnManuScene(new coreButtonEventData(null, c.button));
			Assert.True(Reached(c.scene), c.scene);
		}
		MapSelectorControl.battleMode = false;

		Host.Reset();
		Scene.NewGame();
		CoreModalControl modal = Scene.Modal();
		MenuHandler m = Menu();
		Probe info = Scene.Control<Probe>("InfoSub"), option = Scene.Control<Probe>("OptionScene");
		info.gameObject.SetActive(true);
		option.gameObject.SetActive(true);
		Host.Frame();
		modal.addModal(info.gameObject);
		modal.addModal(option.gameObject);
		m.OnManuScene(new coreButtonEventData(null, 6));
		Assert.True(Scene.Opened(info.gameObject));
		modal.restorModal(info.gameObject);
		m.OnManuScene(new coreButtonEventData(null, 13));
		Assert.True(Scene.Opened(option.gameObject));
	}

	[Fact]
	public void HomeMenuEndTurnAsksThenEndsTheTurnWithIncomeThroughWin()
	{
		userDataSet u = NewMission();
		// 王都 (city 0) and 森の村 (city 1) held; city 1 at rank 2, city 2 at rank 1; resource 1 10 under its limit.
		u.fieldMap.GetMapBase(1).dominion = 1;
		u.forceData.domestic.city[1].rank = 2;
		u.forceData.domestic.city[2].rank = 1;
		u.forceData.resource[1].now = 990;
		CoreModalControl modal = Scene.Modal();
		DialogControl dialog = Scene.Dialog();
		MenuHandler menu = Menu();
		Host.Frame();

		menu.OnManuScene(new coreButtonEventData(null, 7));
		Assert.True(Scene.Opened(dialog.gameObject));
		Assert.Equal("ターンを終了しますか？", dialog.execQueue.text);
		Assert.Equal(1, u.gameData.missions);

		dialog.onButtonEvent(true);
		Assert.True(Reached("RootManagerEnd"));
		Assert.Equal("win", GameDatas.Instance.rootManagerSave.over);
		Assert.Equal(2, u.gameData.missions);
		// Income: (bases held + rank) x output (20, 20, 10, 40), stopped at the limit (1000).
		Assert.Equal(new[] { 20, 1000, 10, 0 }, u.forceData.resource.Take(4).Select(r => r.now));
	}

	[Fact]
	public void MissionSelectListsTheOpenMissionsAndStartingOneBuildsTheEnemyMap()
	{
		Host.Reset();
		DOTween.KillAll();
		userDataSet u = Scene.NewGame().userData;
		CoreModalControl modal = Scene.Modal();
		Scene.Dialog();
		MissionControl mc = MissionScreen();
		Host.Frame();
		modal.addModal(mc.gameObject);
		Assert.True(Scene.Opened(mc.gameObject));

		// Flags[80] == 0 in a new game: only q001 (condition 11) is open, q002 (condition 12) is not.
		coreListExpander list = Scene.Get<coreListExpander>(mc, "_coreListExpander");
		Assert.Equal(new[] { "初陣" }, list.buff.Where(b => b.name.StartsWith("mission")).Select(b => b.GetComponent<valueControl>().text));

		int moved = u.gameData.moved;
		mc.OnMissionSelect(new coreButtonEventData(list.buff[0], 0));
		mc.OnMissionDone(new coreButtonEventData(list.buff[0], 0));
		Assert.True(Reached("RootManagerEnd"));

		Assert.Equal("q001", u.gameData.mission);
		Assert.Equal(1, u.gameData.missions);
		Assert.Equal(moved - 1, u.gameData.moved);
		Assert.Equal("", GameDatas.Instance.rootManagerSave.over);
		// The enemy divisions of difficulty 0 stand at their bases with their units made.
		Assert.Equal(new[] { "王都", "森の村", "関所", "敵本拠" }, u.fieldMap.mapBase.Select(b => b.name));
		Assert.Equal("森", u.fieldMap.GetGeographData(3).name);
		Assert.Equal(new[] { "敵先遣隊", "敵遊撃隊", "敵本隊" }, u.Divisions.enemy.Select(d => d.unique));
		Assert.Equal(new[] { 0, 1 }, u.fieldMap.GetMapBase(2).corps.Where(c => c != -1));
		Assert.Equal(new[] { "u039", "u040", "u036" }, u.Divisions.enemy[2].unit.Where(x => x != null).Select(x => x.id));
		Assert.Equal(6, u.UnitData.enemy.Count);
	}
}
