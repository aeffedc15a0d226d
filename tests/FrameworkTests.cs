using System;
using System.Collections.Generic;
using System.Linq;
using CoreSystem;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The UI framework: modal screens through CoreModalControl, dialogs, cue playback,
/// value widgets and lists, on objects built here as the game's prefabs would hold them.</summary>
public class FrameworkTests
{
	// ---- building the objects a prefab would hold

	/// <summary>A screen object: inactive while its fields are set, then woken as a loaded scene is.</summary>
	static T Control<T>(string name, Action<T, GameObject> wire) where T : Component
	{
		T c = Scene.Control<T>(name);
		wire(c, c.gameObject);
		c.gameObject.SetActive(true);
		return c;
	}

	/// <summary>The help screen: Stage (Image + ViewObjectData, hidden) with its page counter Stage/panel/Text
	/// (valueSetControl "{0}/{1}"), given its pages.</summary>
	static HelpControl Help(string pages)
	{
		HelpControl made = Control<HelpControl>("HelpScene", (help, g) =>
		{
			GameObject stage = Scene.Child(g, "Stage");
			Scene.Set(help, "_Panel", stage.AddComponent<Image>());
			Scene.Set(help, "_Target", stage.AddComponent<ViewObjectData>());
			GameObject text = Scene.Child(stage, "panel/Text");
			var counter = text.AddComponent<valueSetControl>();
			Scene.Set(counter, "m_TextTarget", text.AddComponent<Text>());
			counter.fix = "{0}/{1}";
			Scene.Set(help, "_Text", counter);
			stage.SetActive(false);
		});
		made.SetData(pages);
		return made;
	}

	/// <summary>A fresh host with the modal control, woken.</summary>
	static CoreModalControl Modal()
	{
		Host.Reset();
		DOTween.KillAll();
		CoreModalControl modal = Scene.Modal();
		Host.Frame();
		return modal;
	}

	static string Page(HelpControl help)
	{
		return help.transform.Find("Stage/panel/Text").GetComponent<Text>().text;
	}

	/// <summary>The picture viewer (fades in and out over 0.5 s before it ends its modal step).</summary>
	static ImageViewerControl Viewer()
	{
		return Control<ImageViewerControl>("ImageViewer", (viewer, g) =>
		{
			GameObject panel = Scene.Child(g, "Panel");
			Scene.Set(viewer, "_Panel", panel);
			Scene.Set(viewer, "_Image", Scene.Child(panel, "Button").AddComponent<Image>());
			panel.SetActive(false);
			viewer.Set(new[] { "ev001" });
		});
	}

	static GameObject Find(Component c, string path)
	{
		return c.transform.Find(path).gameObject;
	}

	static void Click(GameObject g)
	{
		ExecuteEvents.Execute(g, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
	}

	/// <summary>The test screen's view: Panel with Text and the blocks its "test" cue slides.</summary>
	static TestView View()
	{
		return Control<TestView>("TestView", (view, g) =>
		{
			Scene.Set(view, "m_Panel", Scene.Child(g, "Panel"));
			Scene.Set(view, "m_Text", Scene.Child(g, "Panel/Text").AddComponent<Text>());
			for (int i = 1; i <= 3; ++i) Scene.Set(view, "m_Block" + i, Scene.Child(g, "Panel/Block" + i));
		});
	}

	static float X(Component c, string path)
	{
		return c.transform.Find(path).GetComponent<RectTransform>().anchoredPosition.x;
	}

	/// <summary>The mission screen with its list: ListPanel (coreListExpander) showing a 300x200 viewport of
	/// 60-high mission bars (Button, coreButtonExpander, valueTextControl with its Text and icon).</summary>
	static MissionControl Missions(int count, out coreListExpander list)
	{
		coreListExpander made = null;
		MissionControl screen = Control<MissionControl>("MissionScene", (mission, g) =>
		{
			GameObject prefabs = Scene.Child(g, "prefabs");
			prefabs.SetActive(false);
			GameObject bar = Scene.Child(prefabs, "MissionBar");
			bar.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 60);
			var button = bar.AddComponent<Button>();
			button.targetGraphic = bar.AddComponent<Image>();
			bar.AddComponent<coreButtonExpander>();
			var label = bar.AddComponent<valueTextControl>();
			Scene.Set(label, "m_TextTarget", Scene.Child(bar, "Text").AddComponent<Text>());
			Scene.Set(label, "m_targetImage", button.targetGraphic);

			GameObject panel = Scene.Child(g, "ListPanel");
			panel.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 200);
			made = panel.AddComponent<coreListExpander>();
			Scene.Set(made, "_targetRect", panel.GetComponent<RectTransform>());
			Scene.Set(made, "_targetList", Scene.Child(panel, "List").GetComponent<RectTransform>());
			Scene.Set(made, "_Prefb", bar);
			Scene.Set(mission, "_coreListExpander", made);
			Scene.Set(mission, "_backImage", new[] { Scene.Child(g, "backImage0"), Scene.Child(g, "backImage1") });
			Scene.Set(mission, "missionLists", Enumerable.Range(0, count)
				.Select(i => new DataSet.MissionDataSet { name = "M" + i, category = i % 2 }).ToList());
		});
		list = made;
		return screen;
	}

	/// <summary>An item info panel (EquiplistInfoHandler over its "panel", shown).</summary>
	static GameObject InfoPanel(GameObject parent, string path)
	{
		GameObject g = Scene.Child(parent, path);
		g.SetActive(false);
		Scene.Set(g.AddComponent<EquiplistInfoHandler>(), "_panel", Scene.Child(g, "panel"));
		g.SetActive(true);
		return g.transform.Find("panel").gameObject;
	}

	// ---- jobs

	[Fact]
	public void ModalScreensOpenAndCloseInQueueOrder()
	{
		CoreModalControl modal = Modal();
		HelpControl help = Help("p1;p2;p3;");
		ImageViewerControl viewer = Viewer();
		GameObject viewerPanel = viewer.transform.Find("Panel").gameObject;
		Host.Frame();                       // HelpControl.Start registers it
		modal.addModal(viewer.gameObject);  // as a scene's control is registered
		Assert.Equal(2, modal.controlList.Length);
		Assert.False(help.GetComponent<GraphicRaycaster>().enabled);

		modal.activeModal(viewer.gameObject);
		Assert.False(modal.isLockInput);    // locked when queued
		Assert.False(viewer.isShow);        // opened by the next LateUpdate
		Host.Frame();
		Assert.True(viewer.isShow);
		Assert.True(viewerPanel.activeSelf);
		Host.Frames(40);                    // its show motion ends with EndModelEvent
		Assert.True(modal.IsStandby);
		Assert.True(modal.isLockInput);
		Assert.True(viewer.GetComponent<GraphicRaycaster>().enabled);

		modal.restorModal(viewer.gameObject);
		modal.activeModal(help.gameObject);
		Host.Frame();
		Assert.False(viewer.isShow);        // closing: fades for 0.5 s
		Assert.False(modal.isLockInput);
		Host.Frames(20);
		Assert.False(help.isShow);          // the help waits for the viewer's EndModelEvent
		Assert.True(viewerPanel.activeSelf);
		Host.Frames(20);
		Assert.False(viewerPanel.activeSelf);
		Assert.True(help.isShow);
		Assert.Equal("1/3", Page(help));
		Assert.Equal(new[] { help.gameObject }, modal.modalStack);
		Assert.Same(help, modal.GetAvtiveControl());
		Assert.True(modal.isLockInput);

		modal.restorModal(help.gameObject);
		Host.Frame();
		Assert.False(help.isShow);
		Assert.False(help.transform.Find("Stage").gameObject.activeSelf);
		Assert.Empty(modal.modalStack);
		Assert.Null(modal.GetAvtiveControl());   // keys reach no closed screen
		Assert.False(modal.isLockInput);
		Assert.True(modal.IsStandby);

		modal.activeModal(help.gameObject);
		Host.Frames(20);
		modal.restorModal(help.gameObject);
		modal.activeModal(help.gameObject);   // asked again before its close has run
		Host.Frames(20);
		Assert.True(help.isShow);
		Assert.Equal(new[] { help.gameObject }, modal.modalStack);
	}

	[Fact]
	public void DialogAsksAndCallsBackWithTheAnswer()
	{
		CoreModalControl modal = Modal();
		DialogControl dialog = Scene.Dialog();
		Host.Frame();                       // DialogControl.Start registers it
		var answers = new List<bool>();

		dialog.QueueDialogSwitch("Sell?;3 items", answers.Add, DialogControl.Mode.YesNo, true);
		Assert.True(DialogControl.isDialog);
		Host.Frames(2);
		Assert.True(dialog.isShow);
		Assert.Equal("Sell?", Find(dialog, "Back/Panel/Text").GetComponent<Text>().text);
		Assert.Equal("3 items\n", Find(dialog, "Back/Panel/Text2").GetComponent<Text>().text);
		Assert.False(Find(dialog, "Back/Panel/okButton").activeSelf);
		Assert.Same(Find(dialog, "Back/Panel/noButton"), modal.GetSelect());   // focus on "no"
		Assert.True(modal.isLockInput);
		Assert.Empty(answers);

		Click(Find(dialog, "Back/Panel/yesButton"));
		Assert.Equal(new[] { true }, answers);
		Host.Frame();
		Assert.False(dialog.isShow);
		Assert.False(DialogControl.isDialog);
		Assert.Empty(modal.modalStack);

		dialog.QueueDialog("Quit?", answers.Add, DialogControl.Mode.YesNo);
		Host.Frames(2);
		modal.GetAvtiveControl().OnRightClick();   // cancel presses "no"
		Assert.Equal(new[] { true, false }, answers);
		Host.Frame();
		Assert.False(dialog.isShow);
	}

	[Fact]
	public void DialogFunctionShowsTheErrorOrAsksBeforeItRuns()
	{
		CoreModalControl modal = Modal();
		DialogControl dialog = Scene.Dialog();
		HelpControl screen = Help("p1");
		Host.Frame();
		var done = new List<object>();

		screen.DialogFunction("Not enough gold", 7, done.Add, "Buy?");   // an error is only shown
		Host.Frames(2);
		Assert.Equal("Not enough gold", Find(dialog, "Back/Panel/Text").GetComponent<Text>().text);
		Assert.True(Find(dialog, "Back/Panel/okButton").activeSelf);
		Assert.False(Find(dialog, "Back/Panel/yesButton").activeSelf);
		Click(Find(dialog, "Back/Panel/okButton"));
		Host.Frame();
		Assert.Empty(done);

		screen.DialogFunction("", 7, done.Add, "Buy?");                  // asked, then run on yes
		Host.Frames(2);
		Assert.Equal("Buy?", Find(dialog, "Back/Panel/Text").GetComponent<Text>().text);
		Assert.Empty(done);
		Click(Find(dialog, "Back/Panel/yesButton"));
		Assert.Equal(new object[] { 7 }, done);
		Host.Frame();

		screen.DialogFunction("", 8, done.Add, screen);                  // no message: run at once, caller reopened
		Assert.Equal(new object[] { 7, 8 }, done);
		Assert.True(screen.isShow);
		Assert.False(dialog.CheckDialog());
	}

	[Fact]
	public void ViewRunsItsCueListToTheCallback()
	{
		Host.Reset();
		DOTween.KillAll();
		TestView view = View();
		int called = 0;
		view.ResetCue();
		view.AddCue(new[] { "test block1 -300 0.5", "wait 0.5", "waitunlock pause", "test block3 300 0.5", "wait" });
		view.ExecCue(() => ++called);

		Host.Frames(45);                    // the slide (0.5 s), then the wait (0.5 s) still running
		Assert.Equal(-300f, X(view, "Panel/Block1"));
		Assert.Equal(ViewBase.ViewStatus.Wait, view.isState);
		Host.Frames(60);                    // paused at waitunlock
		Assert.Equal(0f, X(view, "Panel/Block3"));
		Assert.Equal(0, called);
		Assert.True(view.isCueExec);

		view.WaitReleaser();
		Host.Frames(40);
		Assert.Equal(300f, X(view, "Panel/Block3"));
		Assert.Equal(1, called);
		Assert.False(view.isCueExec);
		Assert.Equal(ViewBase.ViewStatus.StandBy, view.isState);
	}

	[Fact]
	public void ValueWidgetShowsTheHelpPageAndItsCount()
	{
		CoreModalControl modal = Modal();
		HelpControl help = Help("p1;p2;p3;");
		Host.Frame();
		modal.activeModal(help.gameObject);
		Host.Frame();
		Assert.Equal("1/3", Page(help));

		help.OnNextDone(null);              // the page buttons set value1 and max1 of the shown counter
		Assert.Equal("2/3", Page(help));
		help.OnRevDone(null);
		Assert.Equal("1/3", Page(help));
	}

	[Fact]
	public void ListAsksItsOwnerToDrawEachVisibleRow()
	{
		Host.Reset();
		DOTween.KillAll();
		GameDatas.GetInstance();
		MissionControl mission = Missions(6, out coreListExpander list);
		Host.Frame();
		list.SetInit(mission);              // as MissionControl.OnAddModal
		list.SetDataCount(6);               // as MissionControl.OnOpen

		Func<string[]> shown = () => list.buff
			.OrderBy(g => -g.GetComponent<RectTransform>().anchoredPosition.y)
			.Select(g => g.transform.Find("Text"))
			.Select(t => t.gameObject.activeSelf ? t.parent.name + ":" + t.GetComponent<Text>().text : "-")
			.ToArray();
		Assert.Equal(5, list.buff.Count);   // 200 / 60 rounded up, and one more
		Assert.Equal(new[] { "mission0:M0", "mission1:M1", "mission2:M2", "mission3:M3", "mission4:M4" }, shown());
		Assert.Equal(3, list.buff[3].GetComponent<coreButtonExpander>().buttonIndex);
		Assert.Same(list.buff[0].GetComponent<Selectable>(), list.SelectSelectable);

		list.SetDataUpperEvent(coreListExpander.SelectDirect.down);
		list.SetDataUpperEvent(coreListExpander.SelectDirect.down);
		list.SetDataUpperEvent(coreListExpander.SelectDirect.down);   // stops at the end of the list
		Assert.True(list.IsDownerExtend);
		Assert.Equal(new[] { "mission2:M2", "mission3:M3", "mission4:M4", "mission5:M5", "-" }, shown());
		Assert.Equal(-120f, list.buff[2].GetComponent<RectTransform>().anchoredPosition.y);
	}

	[Fact]
	public void UpdateDrawReachesEveryHandlerUnderTheActiveScreen()
	{
		CoreModalControl modal = Modal();
		HelpControl help = Help("p1");
		GameObject near = InfoPanel(help.gameObject, "info");
		GameObject deep = InfoPanel(help.gameObject, "Stage/panel/info");
		GameObject elsewhere = InfoPanel(new GameObject("Other"), "info");
		Host.Frame();
		modal.activeModal(help.gameObject);
		Host.Frame();

		modal.CallUpdateDrawEvent();        // each redraws its last item: none, so it hides
		Assert.False(near.activeSelf);
		Assert.False(deep.activeSelf);
		Assert.True(elsewhere.activeSelf);
	}

	// ---- rules beneath

	[Fact]
	public void ModalQueueIgnoresADoubleOpenAndReopensTheScreenBeneath()
	{
		CoreModalControl modal = Modal();
		HelpControl help = Help("p1");
		ImageViewerControl viewer = Viewer();
		GameObject picture = viewer.transform.Find("Panel/Button").gameObject;
		Host.Frame();
		modal.addModal(viewer.gameObject);
		modal.activeModal(viewer.gameObject);
		Host.Frames(40);

		modal.activeModal(help.gameObject, picture);   // opened from the picture
		modal.activeModal(help.gameObject, picture);   // a double press
		Host.Frames(3);
		Assert.Equal(new[] { help.gameObject, viewer.gameObject }, modal.modalStack);

		modal.ClearSelect();
		modal.restorModal(help.gameObject);
		Host.Frames(2);                     // help closed, then the viewer opened again
		Assert.False(help.isShow);
		Assert.Same(viewer, modal.GetAvtiveControl());
		Assert.Same(picture, modal.GetSelect());       // focus back where the help was opened from
		Assert.Equal(new[] { viewer.gameObject }, modal.modalStack);

		bool left = false;
		Host.Frames(40);                    // the viewer's show motion again
		modal.restorModalEvent(() => left = true);   // close all, then leave
		Host.Frames(20);
		Assert.False(viewer.isShow);
		Assert.False(left);                 // waits for the viewer's close motion
		Host.Frames(20);
		Assert.True(left);
		Assert.Empty(modal.modalStack);
	}

	[Fact]
	public void QueuedQuestionsFollowEachOtherOverTheScreenBeneath()
	{
		CoreModalControl modal = Modal();
		DialogControl dialog = Scene.Dialog();
		HelpControl help = Help("p1");
		Host.Frame();
		modal.activeModal(help.gameObject);
		Host.Frame();
		var answers = new List<bool>();
		dialog.QueueDialog("First?", answers.Add, DialogControl.Mode.YesNo);
		dialog.QueueDialog("Second?", answers.Add, DialogControl.Mode.YesNo);
		Host.Frames(2);
		Assert.Equal("First?", Find(dialog, "Back/Panel/Text").GetComponent<Text>().text);

		Click(Find(dialog, "Back/Panel/yesButton"));   // one more waits: the help's reopening unlock is skipped
		Host.Frames(4);
		Assert.Equal("Second?", Find(dialog, "Back/Panel/Text").GetComponent<Text>().text);
		Assert.Equal(new[] { dialog.gameObject, help.gameObject }, modal.modalStack);
		Assert.True(modal.isLockInput);     // the second question takes input
		Assert.Same(Find(dialog, "Back/Panel/noButton"), modal.GetSelect());
		Assert.False(help.GetComponent<GraphicRaycaster>().enabled);   // not unlocked between the two

		Click(Find(dialog, "Back/Panel/noButton"));
		Host.Frames(3);
		Assert.Equal(new[] { true, false }, answers);
		Assert.Equal(new[] { help.gameObject }, modal.modalStack);
		Assert.True(modal.isLockInput);     // the last one closed: the help takes input again
		Assert.True(help.GetComponent<GraphicRaycaster>().enabled);
	}

	/// <summary>The option chosen in a toggle group takes no events until it is switched off, on the
	/// key-driven toggle too (its own Update runs the plain toggle's group guard).</summary>
	[Fact]
	public void AChosenToggleInAGroupTakesNoMoreEvents()
	{
		Modal();
		ToggleGroup group = new GameObject("Tab").AddComponent<ToggleGroup>();
		group.allowSwitchOff = true;
		coreToggleKeyExpander keyed = Scene.Build<coreToggleKeyExpander>("Key", e =>
		{
			Toggle toggle = Scene.Wire<Toggle>(e.gameObject);
			toggle.group = group;
			Scene.Set(e, "m_ButtonTarget", toggle);
		});
		keyed.isOn = true;
		Host.Frame();
		Assert.False(keyed.enabledEvent);
		keyed.isOn = false;
		Host.Frame();
		Assert.True(keyed.enabledEvent);
	}

	[Fact]
	public void WaitReleaserFreesOnlyAWaitunlockAndStopEndsTheList()
	{
		Host.Reset();
		DOTween.KillAll();
		TestView view = View();
		int called = 0;
		view.ResetCue();
		view.AddCue(new[] { "waitunlock 0.1", "wait 1", "stop", "test block1 -300 0.1" });
		view.ExecCue(() => ++called);
		Host.Frames(20);                    // the waitunlock ran out; now in the plain wait

		view.WaitReleaser();
		Host.Frames(10);
		Assert.Equal(0, called);
		Host.Frames(60);
		Assert.Equal(1, called);            // "stop": the callback, the rest dropped
		Assert.False(view.isCueExec);
		Host.Frames(10);
		Assert.Equal(0f, X(view, "Panel/Block1"));
	}
}
