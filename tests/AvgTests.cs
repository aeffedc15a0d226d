/*
 * Drives the visual-novel player, its script decoders and encoder, its script event functions, and
 * the info and log screens against the game's shared static state. Every test starts with NewGame,
 * because GameDatas.Instance, the static AvgDataControl modes and CoreModalControl.Instance carry
 * over from one test to the next. Stage tests build the avgViews objects by hand in Open, register
 * them with the modal host, and wait for the first click wait or choice. From there they press on
 * with Novel.Click or the select handler. Decoder tests write a script with Write or Scenarios and
 * compare the cuts it yields. Screen tests build a modal view through Wire and Make, which fill
 * its component fields by reflection before the screen is opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AvgSystem;
using CoreSystem;
using DG.Tweening;
using RootManagers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>The novel (AvgSystem, AvgEventUser) and the info screens beside it.</summary>
public class AvgTests
{
	#region stage

	/// <summary>A fresh game: new GameDatas, the novel's static modes as a new start leaves them.</summary>
	static void NewGame()
	{
		// The statics reset here live on the types, not on any one stage, so without these lines a
		// previous test's skip, auto or recollection mode would still be on when this one opens.
		Host.Reset();
		// Tweens started by an earlier test's stage are killed so that none of them advances
		// during this test's frames.
		DOTween.KillAll();
		Scene.NewProcess();
		AvgDataControl.ResetAutoSkip();
		AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.stndby);
		AvgDataControl.sceneRecollectionMode = false;
	}

	/// <summary>
	/// Holds what Open built. Waiting and Choosing read AvgDataControl's static stage status, not
	/// anything kept in this instance, so only one novel can be observed at a time.
	/// </summary>
	class Novel
	{
		public AvgDataModel model;
		public AvgUiControl ui;
		public Text text, name;
		public AvgCanvasSelectHandler select;
		public AvgCanvasLogControl2 log;
		public coreListExpander list;
		public AvgBackStageHandler back;
		public AvgCharsStageHandler chars;

		public string Text { get { return text.text; } }
		public string Name { get { return name.text; } }
		public bool Waiting { get { return AvgDataControl.stageStatus == AvgDataControl.StageStatus.clickWaits; } }
		/// <summary>
		/// A choice counts only once the modal host is also on standby, that is, after the choice
		/// panel's opening has settled, so onSelected is never called mid-transition.
		/// </summary>
		public bool Choosing { get { return AvgDataControl.stageStatus == AvgDataControl.StageStatus.execViewSelector && CoreModalControl.Instance.IsStandby; } }

		public static void Frames(Func<bool> until, int max = 1200)
		{
			// The condition is checked before each frame and once more by the assert. A state
			// reached on the last allowed frame still passes, and the default of 1200 frames is 20
			// seconds at the 60 frames a second the auto-mode test assumes.
			for (int i = 0; i < max && !until(); i++) Host.Frame();
			Assert.True(until(), "not reached in " + max + " frames");
		}

		/// <summary>The page button's click, as the inspector wires it, then on to the next wait.</summary>
		public void Click()
		{
			// Any of the three stops is accepted because a click may land on the next line, on a
			// choice cut, or on a QUIT that loads RootManagerEnd (see the last click of the first
			// test).
			ui.OnClickButton();
			Frames(() => Waiting || Choosing || SceneManager.GetActiveScene().name == "RootManagerEnd");
		}
	}

	/// <summary>
	/// The node graph's part (defaultRootClass.SetAvgStarter on a node whose option names the file),
	/// then the avgViews scene: the stage objects AvgDataModel looks up, registered with the
	/// CoreModalControl, whose first open starts the novel.
	/// </summary>
	static Novel Open(string file)
	{
		// Calls the node-graph function by name with the save, a node named avgViews, the Init
		// event type and the file name as its option. This must come before the stage is opened,
		// since the novel's first open reads the file named here.
		new defaultRootClass().callFunction("SetAvgStarter",
			new object[] { GameDatas.Instance.rootManagerSave, new RootManagerDataNode { Name = "avgViews" }, coreEventClassBase.EventType.Init, file, 0 }, null);
		Scene.Modal();
		Host.Frame();

		Novel n = new Novel();
		GameObject root = new GameObject("avgPrefab");
		// The root stays inactive while children are added and fields are set, so Unity defers
		// every component's Awake and OnEnable until it is switched on after all references are in
		// place.
		root.SetActive(false);
		AvgDataControl control = root.AddComponent<AvgDataControl>();
		control.avgDataModel = n.model = Scene.Add<AvgDataModel>(root, "avgPlayer");
		// Private fields are filled by name, the way the prefab's serialized references would be.
		Scene.Set(n.model, "m_fontRawTexture", Scene.Add<RawImage>(root, "Stage/FrontRawImage"));
		Scene.Set(n.model, "m_backRawTexture", Scene.Add<RawImage>(root, "Stage/BackRawImage"));

		control.BackStage = n.back = Scene.Add<AvgBackStageHandler>(root, "BackStageHandler");
		// The child sprites must exist before SetControlComponents runs on the handler, since it
		// is called only after they are made. The tests read background 0 and character sprites 1
		// and 2.
		for (int i = 0; i < 8; i++) Mover(n.back.gameObject, "bg_Sprite" + i);
		n.back.SetControlComponents();
		control.CharsStage = n.chars = Scene.Add<AvgCharsStageHandler>(root, "CharsStageHandler");
		for (int i = 0; i < 10; i++)
		{
			Mover(n.chars.gameObject, "Sprite" + i).gameObject.AddComponent<SpriteBillboard>();
			Mover(n.chars.gameObject, "Sprite" + i + "/subSprite" + i);
		}
		n.chars.SetControlComponents();
		// The camera object gets its MainCamera tag, move handler and image-effect components
		// before AvgMainCameraHandler is added last.
		GameObject cam = Scene.Child(root, "MainCameraHandler");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AvgMoveHandler>();
		cam.AddComponent<Blur>();
		cam.AddComponent<Grayscale>();
		cam.AddComponent<SepiaTone>();
		cam.AddComponent<Bloom>();
		cam.AddComponent<SunShafts>();
		cam.AddComponent<VignetteAndChromaticAberration>();
		control.MainCamera = cam.AddComponent<AvgMainCameraHandler>();

		AvgUiControl ui = control.avgUiBase = n.ui = Scene.Add<AvgUiControl>(root, "UiControl");
		ui.gameObject.AddComponent<GraphicRaycaster>();
		ui.avgDataModel = n.model;
		ui.avgDataControl = control;
		AvgWindowHandler w = Scene.Add<AvgWindowHandler>(ui, "WindowHandler");
		Scene.Set(w, "m_CanvasWindowImage", Scene.Add<Image>(w, "windowImage"));
		Scene.Set(w, "m_CanvasNameSize", Scene.Child(w.gameObject, "windowImage/NameSize"));
		Scene.Set(w, "m_CanvasNameImage", Scene.Add<Image>(w, "windowImage/NameSize/NameImage"));
		n.name = Scene.Add<Text>(w, "windowImage/NameSize/NameImage/Name");
		// The window's name field takes the TextFit, not the Text, and the fit's target is its own
		// RectTransform.
		TextFit fit = n.name.gameObject.AddComponent<TextFit>();
		Scene.Set(fit, "target", fit.rectTransform);
		Scene.Set(w, "m_CanvasName", fit);
		Scene.Set(w, "m_CanvasText", n.text = Scene.Add<Text>(w, "windowImage/Text"));
		Scene.Set(w, "m_markImage", Scene.Add<Image>(w, "windowImage/MarkImage"));
		Scene.Set(w, "m_CanvasFaceImage", Scene.Add<Image>(w, "windowImage/FaceImage"));
		Scene.Add<Image>(ui, "FixImage");
		ui.SetControlComponents();
		Scene.Set(ui, "m_CanvasFixEffect", Scene.Add<RawImage>(ui, "FixEffect"));
		AvgCanvasUIHandler cui = Scene.Add<AvgCanvasUIHandler>(ui, "CanvasUIHandler");
		Scene.Add<CanvasGroup>(cui, "ControlButton");
		Scene.Add<CanvasGroup>(cui, "SystemButton");
		cui.SetControlComponents();
		cui.SkipButton = Scene.Add<Button>(cui, "ControlButton/SkipButton");
		cui.AutoButton = Scene.Add<Button>(cui, "ControlButton/AutoButton");
		cui.SkipImage = Scene.Child(cui.gameObject, "ControlButton/SkipImage");
		cui.AutoImage = Scene.Child(cui.gameObject, "ControlButton/AutoImage");
		// Each name gives both a child path and a field, for example SaveButton becomes
		// SystemButton/SaveButton stored in m_SaveButton.
		foreach (string b in new[] { "SaveButton", "LoadButton", "QSaveButton", "QLoadButton" })
		{
			Scene.Set(cui, "m_" + b, Scene.Add<Button>(cui, "SystemButton/" + b));
		}
		Scene.Set(ui, "m_CanvasUi", cui);
		Scene.Set(ui, "m_autoBar", Scene.Add<Image>(ui, "AutoBar"));
		// The page button sits under the canvas UI's SystemButton group; Novel.Click calls the
		// handler this button would call.
		Scene.Set(ui, "m_PageButton", Scene.Child(cui.gameObject, "SystemButton/PageButton"));
		Scene.Set(ui, "m_WindowOnButton", Scene.Child(ui.gameObject, "WindowOnButton"));
		ui.sceneSkipPanel = Scene.Child(ui.gameObject, "SkipImage");
		ui.sceneSkipInfo = Scene.Add<Text>(ui, "SkipImage/TextInfo");

		n.select = Scene.Add<AvgCanvasSelectHandler>(root, "SelectHandler");
		n.select.gameObject.AddComponent<GraphicRaycaster>();
		Scene.Set(n.select, "m_BackPanel", Scene.Add<Image>(n.select, "BackPanel").gameObject);
		// Seven toggle slots, each with a Text child. The choice tests read the texts of slots 0
		// and 1 after the panel fills them.
		for (int i = 0; i < 7; i++)
		{
			Scene.Add<Toggle>(n.select, "Panel/selectButton" + i);
			Scene.Add<Text>(n.select, "Panel/selectButton" + i + "/Text");
		}
		n.select.SetControlComponents();
		n.select.avgDataModel = n.model;
		Scene.Set(ui, "m_CanvasSelect", n.select);

		n.log = Scene.Add<AvgCanvasLogControl2>(root, "CanvasLogControl2");
		n.log.gameObject.AddComponent<GraphicRaycaster>();
		Scene.Set(n.log, "m_logObject", Scene.Child(n.log.gameObject, "logObject"));
		RectTransform view = Scene.Child(n.log.gameObject, "logObject/View").GetComponent<RectTransform>();
		// The view is 300 high and each row 100, so the view is three rows tall.
		view.sizeDelta = new Vector2(1000, 300);
		GameObject row = Scene.Child(root, "Prefabs/LogRow");
		// Switching off the Prefabs parent keeps the row template inactive in the hierarchy, so
		// only the list expander's copies of it are seen.
		row.transform.parent.gameObject.SetActive(false);
		row.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 100);
		AvgLogPanelHandler rh = row.AddComponent<AvgLogPanelHandler>();
		Scene.Set(rh, "m_panelButton", row.AddComponent<Button>());
		Scene.Set(rh, "_panel", Scene.Child(row, "panel"));
		Scene.Set(rh, "nametext", Scene.Add<Text>(row, "panel/NameText"));
		Scene.Set(rh, "logtext", Scene.Add<Text>(row, "panel/Text"));
		Scene.Set(rh, "VoiceImage", Scene.Child(row, "panel/VoiceImage"));
		n.list = Scene.Add<coreListExpander>(n.log, "ListPanel");
		Scene.Set(n.list, "_targetRect", view);
		Scene.Set(n.list, "_targetList", Scene.Child(view.gameObject, "List").GetComponent<RectTransform>());
		Scene.Set(n.list, "_Prefb", row);
		Scene.Set(n.log, "_coreListExpander", n.list);
		Scene.Set(ui, "m_AvgCanvasLogHandler", n.log);

		// Activation runs the deferred Awake and OnEnable of everything at once; only after that
		// are the three canvases registered as modals.
		root.SetActive(true);
		CoreModalControl.Instance.addModal(n.select.gameObject);
		CoreModalControl.Instance.addModal(n.log.gameObject);
		// The UI canvas is registered last; per Open's summary its first open is what starts the
		// novel, after the select and log canvases are already known to the host.
		CoreModalControl.Instance.addModal(ui.gameObject);
		// Waits until the model has a stage and the first cut is waiting for a click or showing a
		// choice.
		Novel.Frames(() => n.model.stage != null && (n.Waiting || n.Choosing));
		return n;
	}

	static AvgMoveHandler Mover(GameObject parent, string path)
	{
		// The renderer is put at the path first, then the move handler is added to that same
		// child.
		Scene.Add<SpriteRenderer>(parent, path);
		return Scene.Child(parent, path).AddComponent<AvgMoveHandler>();
	}

	#endregion

	[Fact]
	public void ShippedScenarioPlaysCutByCutThroughChoiceFlagAndSubroutineToTheNodeGraph()
	{
		NewGame();
		Novel n = Open("S_demo01");

		// The first cut is already on screen when Open returns: its speaker, its two-line text,
		// background 0 and character sprite 1.
		Assert.Equal("ヴァーリ", n.Name);
		Assert.Equal("ここは作戦室だ。\n少し話をしよう。", n.Text);
		Assert.True(n.back.bgSprites[0].spriteRenderer.enabled);
		Assert.True(n.chars.Sprites[1].spriteRenderer.enabled);

		n.Click();	// GOSUB sub_talk
		Assert.Equal("ヒルデ", n.Name);
		Assert.Equal("隊長、報告があります。", n.Text);
		Assert.True(n.chars.Sprites[2].spriteRenderer.enabled);

		n.Click();	// RETURN
		Assert.Equal("ヴァーリ", n.Name);
		Assert.Equal("本題に入ろう。\nどうする？", n.Text);

		n.Click();	// the choice
		Assert.True(n.Choosing);
		Assert.Equal("出撃する", n.select.transform.Find("Panel/selectButton0/Text").GetComponent<Text>().text);
		Assert.Equal("休む", n.select.transform.Find("Panel/selectButton1/Text").GetComponent<Text>().text);
		n.ui.OnLogShow(null);	// the log opens over the choice, before any choice is on, and closes back to it
		Novel.Frames(() => n.log.isShow && CoreModalControl.Instance.IsStandby);
		n.log.OnCloseClick();
		Novel.Frames(() => !n.log.isShow && n.Choosing);
		// Picks option 0; the flag it sets and the next line are checked once the stage waits
		// again.
		n.select.onSelected(0);
		Novel.Frames(() => n.Waiting);
		Assert.Equal(1, GameDatas.Instance.userData.Flags[180]);
		Assert.Equal("よし、出撃だ！", n.Text);

		n.Click();	// save point, QUIT next
		// The QUIT ends the novel in RootManagerEnd, the save's over field takes the QUIT option
		// next, and the scene is marked in the system scene log.
		Assert.Equal("RootManagerEnd", SceneManager.GetActiveScene().name);
		Assert.Equal("next", GameDatas.Instance.rootManagerSave.over);
		Assert.True(GameDatas.Instance.systemData.avgDataControl.GetSceneLogCheck("S_demo01"));
	}

	/// <summary>Chapter 1's novel sets the next mission flag (Flags[80] 1: q002, condition 12, opens
	/// in the next mission select).</summary>
	[Fact]
	public void TheChapterNovelOpensTheNextMission()
	{
		NewGame();
		Novel n = Open("S_demo02");
		// A fresh game starts with this flag at 0, so the 1 read after the click comes from the
		// script.
		Assert.Equal(0, GameDatas.Instance.userData.Flags[80]);
		n.Click();	// EXEC setInterMissionPos 1
		Assert.Equal("次の作戦を選ぼう。", n.Text);
		Assert.Equal(1, GameDatas.Instance.userData.Flags[80]);
		n.Click();	// QUIT next
		Assert.Equal("next", GameDatas.Instance.rootManagerSave.over);
	}

	/// <summary>
	/// The last line before S_demo01's choice; the auto, skip and scene-skip tests use it as their
	/// stopping point.
	/// </summary>
	static readonly string c02 = "本題に入ろう。\nどうする？";

	[Fact]
	public void ChoiceWithoutLabelGoesOnToTheNextCut()
	{
		NewGame();
		// The select cut's Select lines end after the option text with no label, so picking option
		// 1 runs on into cut b and shows its text.
		Scenarios(("t02", "Cut new a\n\tText 一\nCutend\nCut select q\n\tSelect 0 True はい\n\tSelect 1 True いいえ\nCutend\nCut new b\n\tText 二\nCutend\n"));
		Novel n = Open("t02");

		n.Click();
		n.select.onSelected(1);
		Novel.Frames(() => n.Waiting);
		Assert.Equal("二", n.Text);
	}

	[Fact]
	public void AGotoIntoAnotherFileLandsOnItsLabelThere()
	{
		NewGame();
		// GOTO b_l t04 loads t04 and lands on its label, skipping cut x; the text shown after the
		// click must therefore come from cut b, not cut x.
		Scenarios(("t03", "Cut new a\n\tText 一\nCutend\nGOTO b_l t04\n"), ("t04", "Cut new x\n\tText 零\nCutend\n:b_l\nCut new b\n\tText 二\nCutend\n"));
		Novel n = Open("t03");

		n.Click();
		Assert.Equal("二", n.Text);
	}

	/// <summary>Writes scenario scripts, decodes them as the game reads them and points the novel at their folder.</summary>
	static void Scenarios(params (string name, string text)[] files)
	{
		// Each .txt is decoded with the same decoder the game uses and saved as a zipped .bytes
		// beside it. loadDataDir is then made relative to streamingAssetsPath, which may take ..
		// segments since the folder is under Env.Persistent.
		string dir = Path.Combine(Env.Persistent, "scenario2");
		Directory.CreateDirectory(dir);
		foreach (var (name, text) in files)
		{
			File.WriteAllText(Path.Combine(dir, name + ".txt"), text);
			BinaryLoad.SaveToBinaryFileZip(new AvgTxtDecoder().getDecodeExec(Path.Combine(dir, name + ".txt")), Path.Combine(dir, name + ".bytes"));
		}
		GameDatas.Instance.optionData.avgOption.loadDataDir = Path.GetRelativePath(Application.streamingAssetsPath, dir);
	}

	[Fact]
	public void ScriptEventsSetAndCheckFlagsExchangeTextAndEnableChoices()
	{
		NewGame();
		int[] flags = GameDatas.Instance.userData.Flags;
		AvgEventUser ev = new AvgEventUser();
		avgViewControlRoot file = new avgViewControlRoot();
		avgViewControlData cut = new avgViewControlData();
		file.cuts.Add(cut);
		// Builds the argument array every event function takes: the file, the cut, -1, the
		// comma-split options and the event type.
		Func<string, string, coreEventClassBase.EventType, int> call = (f, opt, tp) =>
			ev.callFunction(f, new object[] { file, cut, -1, new List<string>(opt.Split(',')), tp }, null);

		// Traced: =,3 sets flag 20 to 3, +=,2 makes it 5, and the Post-type =,9 leaves it at 5, so
		// only the Pre calls change flags here.
		Assert.Equal(AvgEventUser.NEXT, call("setAdvFlags", "=,3,20", coreEventClassBase.EventType.Pre));
		call("setAdvFlags", "+=,2,20", coreEventClassBase.EventType.Pre);
		call("setAdvFlags", "=,9,20", coreEventClassBase.EventType.Post);
		Assert.Equal(5, flags[20]);
		// PASS comes back when the comparison holds (5 >= 5) and NEXT when it fails (5 == 4).
		Assert.Equal(AvgEventUser.PASS, call("checkAdvFlags", ">=,5,20", coreEventClassBase.EventType.Pre));
		Assert.Equal(AvgEventUser.NEXT, call("checkAdvFlags", "==,4,20", coreEventClassBase.EventType.Pre));
		// flags 41-50 and 61-65 are closed to scripts while flag 150 is set without flag 152
		flags[150] = 1;
		call("setAdvFlags", "=,1,45", coreEventClassBase.EventType.Pre);
		Assert.Equal(0, flags[45]);

		cut.window.text = "隊長、報告があります。";
		// The option holds the old and new text; only the part that matches is replaced, while
		// ExchangeText below replaces the whole window text.
		call("ReplaceText", "隊長,大尉", coreEventClassBase.EventType.Pre);
		Assert.Equal("大尉、報告があります。", cut.window.text);
		call("ExchangeText", "よし、出撃だ！", coreEventClassBase.EventType.Pre);
		Assert.Equal("よし、出撃だ！", cut.window.text);

		cut.select.Add(new avgViewSelectData { id = 0, enable = false, text = "出撃する" });
		cut.select.Add(new avgViewSelectData { id = 1, enable = true, text = "休む" });
		// The first call leaves option 0 disabled because the named scene is not yet in the scene
		// log; after SetSceneLog the same call enables it.
		call("enableSelect", "S_demo01,true,none", coreEventClassBase.EventType.Pre);
		Assert.False(cut.select[0].enable);
		GameDatas.Instance.avgDataUser.SetSceneLog("S_demo01");
		call("enableSelect", "S_demo01,true,none", coreEventClassBase.EventType.Pre);
		Assert.True(cut.select[0].enable);
		Assert.True(cut.select[1].enable);

		// Resources 4 (medical supplies) and 5 (troops); a fall below 0 stops at 0.
		call("setMedicCalc", "+=,30", coreEventClassBase.EventType.Pre);
		call("setArmyCalc", "-=,5", coreEventClassBase.EventType.Pre);
		Assert.Equal((30, 0), (GameDatas.Instance.userData.forceData.resource[4].now, GameDatas.Instance.userData.forceData.resource[5].now));
	}

	[Fact]
	public void AutoModeAdvancesAfterItsTime()
	{
		NewGame();
		Novel n = Open("S_demo01");

		// By the time the auto wait starts, the stage has already moved to the second speaker's
		// line.
		n.ui.OnAutoMode();
		Novel.Frames(() => AvgDataControl.stageStatus == AvgDataControl.StageStatus.autoWaits);
		Assert.Equal("ヒルデ", n.Name);
		// Runs two frames short of the auto time, so the line must still be showing. For an auto
		// time of 2 seconds that is 118 frames, after which the next 60 frames must bring c02.
		Host.Frames((int)(GameDatas.Instance.optionData.avgOption.autoModeTime * 60) - 2);
		Assert.Equal("隊長、報告があります。", n.Text);
		Novel.Frames(() => n.Text == c02, 60);
		Assert.Equal(AvgDataControl.skipModeStatus.auting, AvgDataControl.skipModes);
	}

	[Fact]
	public void SkipPassesReadTextAndStopsAtUnreadText()
	{
		NewGame();
		Novel n = Open("S_demo01");
		n.Click();	// the first two lines are read now
		// Only the host and tweens are reset, not the rest of NewGame, so the read marks from the
		// first run carry into the second open.
		Host.Reset();
		DOTween.KillAll();
		n = Open("S_demo01");

		// Skip passes the lines read before and stops at c02, which was never shown, dropping back
		// to standby.
		n.ui.OnSkipMode();
		Novel.Frames(() => n.Waiting && n.Text == c02);
		Assert.Equal(AvgDataControl.skipModeStatus.stndby, AvgDataControl.skipModes);
	}

	[Fact]
	public void SeenSceneIsSkippedUpToItsChoiceUnderSceneSkip()
	{
		NewGame();
		AvgOptionDataSet op = GameDatas.Instance.optionData.avgOption;
		// Marks S_demo01 as seen, and with sceneSkipS at 1 the open goes straight to the choice.
		// Read mark 0 stays false, so the skipped cuts are not recorded as read.
		GameDatas.Instance.systemData.avgDataControl.sceneSkipSave("saveTagControl;S_demo01", op);
		op.sceneSkipS = 1;
		Novel n = Open("S_demo01");

		Assert.True(n.Choosing);
		Assert.Equal(c02, n.Text);
		Assert.False(GameDatas.Instance.systemData.avgDataControl.GetReadLog("S_demo01", 0));
	}

	[Fact]
	public void SceneSkipRuleReadsTheSceneLogAndTheThreeOptions()
	{
		NewGame();
		avgDataControlSystem sys = GameDatas.Instance.systemData.avgDataControl;
		AvgOptionDataSet op = new AvgOptionDataSet();
		// Traced rules: a seen S_ scene skips only with sceneSkipS on, and an unseen S_ scene
		// never does. An unseen H_ scene stays unskipped with sceneSkipH at 1 and skips only once
		// sceneSkipT is true.
		sys.sceneSkipSave("saveTagControl;S_seen", op);
		Assert.True(GameDatas.Instance.avgDataUser.CheckSceneLog("S_seen"));
		Assert.False(sys.sceneSkipCheck("S_seen", op));
		op.sceneSkipS = 1;
		Assert.True(sys.sceneSkipCheck("S_seen", op));
		Assert.False(sys.sceneSkipCheck("S_new", op));
		Assert.False(sys.sceneSkipCheck("H_new", op));
		op.sceneSkipH = 1;
		Assert.False(sys.sceneSkipCheck("H_new", op));
		op.sceneSkipT = true;
		Assert.True(sys.sceneSkipCheck("H_new", op));
	}

	[Fact]
	public void ShownLinesGoIntoTheBacklogWithTheirVoice()
	{
		NewGame();
		Novel n = Open("S_demo01");
		// After one click two lines are logged; buff[0] holds the newer line and buff[1] the older
		// one.
		n.Click();

		n.ui.OnLogShow(null);
		Novel.Frames(() => n.log.isShow && CoreModalControl.Instance.IsStandby);
		Transform r0 = n.list.buff[0].transform, r1 = n.list.buff[1].transform;
		// Names are shown in corner brackets, and only the line that carries a voice shows its
		// voice icon; pressing it sets the voice manager's file.
		Assert.Equal("【ヒルデ】", r0.Find("panel/NameText").GetComponent<Text>().text);
		Assert.Equal("隊長、報告があります。", r0.Find("panel/Text").GetComponent<Text>().text);
		Assert.False(r0.Find("panel/VoiceImage").gameObject.activeSelf);
		Assert.Equal("【ヴァーリ】", r1.Find("panel/NameText").GetComponent<Text>().text);
		Assert.Equal("ここは作戦室だ。\n少し話をしよう。", r1.Find("panel/Text").GetComponent<Text>().text);
		Assert.True(r1.Find("panel/VoiceImage").gameObject.activeSelf);
		r1.GetComponent<AvgLogPanelHandler>().OnPlayVoice();
		Assert.Equal("voice/demo01_001", SoundManager5.Instance.voice.file);
	}

	/// <summary>
	/// The text dialect of one short script: a cut, a choice cut, then a label, IF, EXEC, GOSUB,
	/// QUIT, a second label and RETURN. The XML dialect below holds the same script.
	/// </summary>
	const string Script = @"FILETAG t01
Cut new a
	BgSprite 0 bg/room01
	Sprite 1 chars/hero_a 0x-2x0 * 1x1x1 1x1x1x1
	Name ヴァーリ
	Text 一行目;二行目
Cutend
Cut select q
	Select 0 True はい yes_l
	Select 1 False いいえ
Cutend
:yes_l
IF checkAdvFlags ==,1,10 no_l
EXEC setAdvFlags =,1,10
GOSUB sub
QUIT next
:sub
RETURN
";

	const string Xml = @"<?FILETAG t01?>
<Scenario event=""OnFileTest"">
<Cut type=""new"" mode=""a"">
<BgSprite_0 file=""bg/room01""/>
<Name>ヴァーリ</Name>
<Text>一行目;二行目</Text>
</Cut>
<Cut type=""select"" mode=""q"">
<Select_0 label=""yes_l"">はい</Select_0>
<Select_1 enable=""false"">いいえ</Select_1>
</Cut>
<?LABEL yes_l?>
<?IF checkAdvFlags ==,1,10 no_l?>
<?EXEC setAdvFlags =,1,10?>
<?GOSUB sub?>
<?QUIT next?>
<?LABEL sub?>
<?RETURN?>
</Scenario>
";

	static string Write(string name, string text)
	{
		string path = Path.Combine(Env.Persistent, name);
		File.WriteAllText(path, text);
		return path;
	}

	/// <summary>The cuts both dialects make of the same short script.</summary>
	static void AssertCuts(avgViewControlRoot r, string text)
	{
		Assert.Equal(9, r.cuts.Count);
		Assert.Equal("ヴァーリ", r.cuts[0].window.name);
		Assert.Equal(text, r.cuts[0].window.text);
		Assert.Equal("bg/room01", r.cuts[0].bgimage[0].image);
		Assert.True(r.cuts[1].select_enable);
		// The choice cut carries the previous cut's text, so the question stays on screen with the
		// options.
		Assert.Equal(text, r.cuts[1].window.text);
		Assert.Equal(new[] { "はい", "いいえ" }, r.cuts[1].select.ConvertAll(a => a.text));
		Assert.Equal("yes_l", r.cuts[1].select[0].jumplabel);
		Assert.False(r.cuts[1].select[1].enable);
		Assert.Equal("yes_l", r.cuts[2].labelname);
		Assert.Equal("checkAdvFlags", r.cuts[3].preEvent.func);
		Assert.Equal(new[] { "==", "1", "10" }, r.cuts[3].preEvent.option);
		Assert.Equal(new[] { "no_l" }, r.cuts[3].preEvent.label);
		Assert.True(r.cuts[3].preEvent.returnType);
		Assert.Equal("setAdvFlags", r.cuts[4].preEvent.func);
		Assert.False(r.cuts[4].preEvent.returnType);
		Assert.Equal(1, r.cuts[5].controlCall);
		Assert.Equal("sub", r.cuts[5].jumplabel);
		Assert.Equal("QUIT", r.cuts[6].jumplabel);
		Assert.Equal("next", r.cuts[6].jumpOtption);
		Assert.Equal("sub", r.cuts[7].labelname);
		Assert.Equal(2, r.cuts[8].controlCall);
		Assert.Equal("t01", r.cuts[1].fileTag);
		Assert.True(r.cuts.GetRange(2, 7).TrueForAll(c => c.controlCut));
	}

	[Fact]
	public void TxtDecoderMakesTheCutsOfAScript()
	{
		NewGame();
		// The text decoder turns the semicolon into a line break, while the XML decoder keeps it
		// as written.
		AssertCuts(new AvgTxtDecoder().getDecodeExec(Write("t01.txt", Script)), "一行目\n二行目");
	}

	[Fact]
	public void XmlDecoderMakesTheCutsOfAScript()
	{
		NewGame();
		avgViewControlRoot r = new AvgXmlDecoder().getDecodeExec(Write("t01.xml", Xml));
		AssertCuts(r, "一行目;二行目");
		Assert.Equal("OnFileTest", r.fileEvent);
	}

	[Fact]
	public void AnXmlExpCutChangesTheStoredCutAndTheCutsAfterIt()
	{
		NewGame();
		// The exp cut makes no cut of its own; its background goes into the stored cut and carries
		// on. The over cut becomes the second cut with the same background, without the first
		// cut's controlCall.
		avgViewControlRoot r = new AvgXmlDecoder().getDecodeExec(Write("t02.xml", @"<Scenario event="""">
<Cut type=""new""><ControlCall type=""1""/><Text>一行目</Text></Cut>
<Cut type=""exp""><BgSprite_0 file=""bg/room02""/></Cut>
<Cut type=""over""><Text>二行目</Text></Cut>
</Scenario>"));

		Assert.Equal(2, r.cuts.Count);
		Assert.Equal(new[] { "bg/room02", "bg/room02" }, r.cuts.ConvertAll(c => c.bgimage[0].image));
		Assert.Equal(new[] { 1, 0 }, r.cuts.ConvertAll(c => c.controlCall));
		Assert.Equal("一行目", r.cuts[0].window.text);
	}

	[Fact]
	public void TxtEncoderWritesAScriptBack()
	{
		NewGame();
		string bin = Path.Combine(Env.Persistent, "t01.bin");
		// Round trip: decode the text, save it as binary, encode the binary back to text, then
		// decode that text again.
		BinaryLoad.SaveToBinaryFile(new AvgTxtDecoder().getDecodeExec(Write("t01.txt", Script)), bin);
		string back = Path.Combine(Env.Persistent, "t01_back.txt");
		new AvgTxtDecoder().setEcodeExec(bin, back, true, true, true);

		List<string> lines = new List<string>(File.ReadAllLines(back));
		// The encoder writes every one of the nine cuts as Cut new, control cuts included, and a
		// Select line gains a trailing null for its empty field.
		Assert.Equal(9, lines.FindAll(l => l.StartsWith("Cut new")).Count);
		Assert.Contains("\tName ヴァーリ", lines);
		Assert.Contains("\tText 一行目;二行目", lines);
		Assert.Contains(lines, l => l.StartsWith("\tBgSprite 0 bg/room01 "));
		Assert.Contains(lines, l => l.StartsWith("\tSprite 1 chars/hero_a 0x-2x"));
		Assert.Contains("\tSelect 0 True はい yes_l null", lines);
		Assert.Contains("\tLabelName yes_l", lines);
		Assert.Contains("\tJumpLabel QUIT", lines);
		avgViewControlRoot again = new AvgTxtDecoder().getDecodeExec(back);
		Assert.Equal("一行目\n二行目", again.cuts[0].window.text);
		Assert.Equal("chars/hero_a", again.cuts[0].mainimage[0].image);
	}

	/// <summary>Light lines that give only an intensity keep the rest as it was; a spot light's range
	/// and angle are its own; a cut's waits written back by the encoder read again.</summary>
	[Fact]
	public void TxtLightsAndWaitsReadAsWritten()
	{
		NewGame();
		// Each star keeps that field as it was, so SpotLightRight sets only intensity 1, range 12
		// and angle 30. The point light's range differing from 12 shows each light keeps its own
		// values.
		avgViewControlRoot r = new AvgTxtDecoder().getDecodeExec(Write("t03.txt", @"Cut new a
	DirectLight 0.5
	PointLight 0.75
	SpotLightLeft 0.25
	SpotLightRight 1 * * 12 * 30
	PreWait 1.5
	Text x
Cutend
"));
		avgViewLightData lights = r.cuts[0].lights;
		Assert.Equal(new[] { 0.5f, 0.75f, 0.25f, 1f }, new[] { lights.direct.intensity, lights.point.intensity, lights.spotL.intensity, lights.spotR.intensity });
		Assert.Equal((12f, 30f), (lights.spotR.range, lights.spotR.angle));
		Assert.NotEqual(12f, lights.point.range);

		string bin = Path.Combine(Env.Persistent, "t03.bin");
		BinaryLoad.SaveToBinaryFile(r, bin);
		string back = Path.Combine(Env.Persistent, "t03_back.txt");
		new AvgTxtDecoder().setEcodeExec(bin, back, true, true, true);
		// The pre-wait survives the binary and encoder round trip unchanged.
		Assert.Equal(1.5f, new AvgTxtDecoder().getDecodeExec(back).cuts[0].preWait);
	}

	/// <summary>
	/// Fills the serialized component fields of a screen as its prefab does: each at its
	/// [SetComponent] path (arrays with the attribute's count, others with n), else under the field's
	/// name, and the game's own components inside them alike.
	/// </summary>
	static void Wire(Component c, int n)
	{
		// Walks from the concrete type up to, but not including, MonoBehaviour. DeclaredOnly takes
		// each class's own fields once. Fields with neither SetComponent nor SerializeField, and
		// fields whose type is not a Component, are skipped.
		for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				SetComponentAttribute sc = f.GetCustomAttribute<SetComponentAttribute>();
				if (sc == null && f.GetCustomAttribute<SerializeField>() == null) continue;
				string path = sc != null ? sc.path : f.Name;
				Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				if (!typeof(Component).IsAssignableFrom(e)) continue;
				if (f.FieldType.IsArray)
				{
					Array a = Array.CreateInstance(e, sc != null && sc.count > 0 ? sc.count : n);
					// A path without {0} gets the index appended: a field logText with three
					// elements gives logText0, logText1 and logText2.
					for (int i = 0; i < a.Length; i++) a.SetValue(Make(c, string.Format(path.Contains("{0}") ? path : path + "{0}", i), e, n), i);
					f.SetValue(c, a);
				}
				else if ((Component)f.GetValue(c) == null)
				{
					// A single field is filled only while it is still null, so a reference set
					// before Wire runs is kept.
					f.SetValue(c, Make(c, path, e, n));
				}
			}
		}
	}

	static Component Make(Component parent, string path, Type t, int n)
	{
		// The path this means the parent's own object; anything else is a child made or found by
		// path.
		GameObject g = path == "this" ? parent.gameObject : Scene.Child(parent.gameObject, path);
		Component k = g.GetComponent(t) ?? g.AddComponent(t);
		// Only components from the game's own assembly are wired in turn, so nested game views get
		// their fields while Unity's built-in ones are left as they are.
		if (t.Assembly == typeof(GameDatas).Assembly) Wire(k, n);
		return k;
	}

	/// <summary>A modal screen T with its view, beside a new modal host: built, woken, registered by
	/// its own Start, opened.</summary>
	static T Screen<T>(int n) where T : ControlBase
	{
		Scene.Modal();
		Host.Frame();
		GameObject g = new GameObject(typeof(T).Name);
		// As in Open, the object stays inactive until wiring is done. CanvasGroups go on every
		// ViewObjectData found, inactive ones included, before activation.
		g.SetActive(false);
		g.AddComponent<GraphicRaycaster>();
		T c = g.AddComponent<T>();
		Wire(c, n);
		foreach (ViewObjectData d in g.GetComponentsInChildren<ViewObjectData>(true)) d.gameObject.AddComponent<CanvasGroup>();
		g.SetActive(true);
		// One frame after activation lets the screen's Start run and register it before
		// activeModal opens it.
		Host.Frame();
		CoreModalControl.Instance.activeModal(g);
		Novel.Frames(() => c.isShow && CoreModalControl.Instance.IsStandby);
		return c;
	}

	[Fact]
	public void InfoScreenShowsClearedMissionsAndRankings()
	{
		NewGame();
		userDataSet u = GameDatas.Instance.userData;
		u.forceData.missions.Add(new DataSet.MissionInfo { name = "第1話", rank = "S", score = "1200", rate = 0.5f, difficulty = 1, difficulty2 = 2 });
		u.UnitData.player.Add(new DataSet.UnitData { unique = "ヒルデ", job = 2, ranking = { attack = 300, kill = 1 } });
		u.UnitData.player.Add(new DataSet.UnitData { unique = "ヴァーリ", job = 1, ranking = { attack = 500, strike = 40 } });
		u.gameData.missionData = new DataSet.MissionDataSet { name = "第1話", winConditions = "敵の全滅" };

		// Three slots per array. With one cleared mission only BlockList0 is filled: rate 0.5
		// shows as 0.500, difficulty 1 as NORMAL and difficulty2 2 as two stars.
		ViewInfoControl v = Screen<ViewInfoControl>(3);

		Transform clear = v.transform.Find("Panel/clear/List/list");
		Assert.Equal("第1話", clear.Find("BlockList0/name").GetComponent<valueControl>().text);
		Assert.Equal("0.500", clear.Find("BlockList0/rate").GetComponent<valueControl>().text);
		Assert.Equal("NORMAL", clear.Find("BlockList0/def").GetComponent<valueControl>().text);
		Assert.Equal("★★", clear.Find("BlockList0/def2").GetComponent<valueControl>().text);
		Assert.False(clear.Find("BlockList1").gameObject.activeSelf);
		Transform rank = v.transform.Find("Panel/ranking");
		// The first ranking puts the unit with attack 500 above the one with 300, and its third
		// slot is hidden because only two units exist.
		valueControl top = rank.Find("RankText0/Text0").GetComponent<valueControl>();
		Assert.Equal("ヴァーリ", top.TextTarget2.text);
		Assert.Equal(500, top.value1);
		Assert.Equal("ヒルデ", rank.Find("RankText0/Text1").GetComponent<valueControl>().TextTarget2.text);
		Assert.False(rank.Find("RankText0/Text2").gameObject.activeSelf);
		Assert.Equal("ヒルデ", rank.Find("RankText2/Text0").GetComponent<valueControl>().TextTarget2.text);
		Assert.Equal("敵の全滅", v.transform.Find("Panel/infomini/winText").GetComponent<valueControl>().text);
	}

	[Fact]
	public void LogScreenShowsTheActiveLog()
	{
		NewGame();
		ActiveLogControl log = GameDatas.Instance.userData.activeLogControl;
		GameDatas.Instance.userData.gameData.turn = 3;
		log.AddActiveLog("第1話 開始");
		log.AddActiveLog("第1話 勝利");

		ViewLogControl v = Screen<ViewLogControl>(1);

		Transform lines = v.transform.Find("Panel/log");
		// The newest entry comes first, each one prefixed with the current turn (3) and a
		// greater-than sign; the third row is hidden since only two entries were added.
		Assert.Equal("3>第1話 勝利", lines.Find("logText0/Text").GetComponent<Text>().text);
		Assert.Equal("3>第1話 開始", lines.Find("logText1/Text").GetComponent<Text>().text);
		Assert.False(lines.Find("logText2/Text").gameObject.activeSelf);
	}
}
