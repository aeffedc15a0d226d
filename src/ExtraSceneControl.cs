/*
 * Drives the scene recollection gallery. Rows from a CSV are split by mode into two page groups of
 * 36 cells; unlocked scenes show a thumbnail, and a hovered cell shows its title. Selecting a
 * scene stores it as the album flag, sets the mode, and jumps to a fixed root node after the modal
 * closes. Page numbers live in a static array, so a page survives leaving and re-entering the
 * gallery until ResetPages is called.
 */
using System.Linq;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using AvgSystem;
using UnityEngine.SceneManagement;
using RootManagers;
using System;

public class ExtraSceneControl : ControlBase
{
    public int selectIndex = 0;
    [SerializeField]
    ExtraSceneDataHandler _Data;
    
    [SerializeField, SetComponent("this")]
    CanvasGroup _canvs;
    [SerializeField, SetComponent("Panel/ParText")]
    valueControl _ParText;
    [SerializeField, SetComponent("Panel/TitleText")]
    valueControl _TitleText;
    [SerializeField, SetComponent("Panel/Select/CgPrefab ({0})", 36)]
    ExtraCgButtonHandler[] _Cell;
    [SerializeField]
    GameObject[] _Pages;
    [SerializeField]
    GameObject[] _Pages1;
    [SerializeField, SetComponent("Front")]
    ViewObjectData _Front;
    [SerializeField]
    Selectable _down;
    [SerializeField]
    int _GotoNode;
    [SerializeField]
    int _pageStackNo = 0;
    [SerializeField]
    string _csvfile;
    [SerializeField]
    List<GameObject> _r18mode;
    [SerializeField]
    GameObject _r18modepanel;
    [SerializeField]
    bool _r18modeover = false;
    /// <summary>
    /// Holds one saved page per gallery instance, chosen by _pageStackNo, which must be 0, 1 or 2.
    /// </summary>
    public static int[] pagess = new int[3];
    int pages { 
        get { return pagess[_pageStackNo]; }
        set { pagess[_pageStackNo] = value; }
    }
    public static void ResetPages()
    {
        pagess = new int[3];
    }
    public bool testAllTrack = false;
    void Awake()
    {
        _Front.SetAnchoredPositionZero();
        _TitleText.text = string.Empty;
    }
    void Start()
    {
        _Data.DataLoads(_csvfile,1);

        HDDataSetDef.OnEventViewShowInit(GameDatas.Instance);
    }
    public void OnSens(int n)
    {
        // Changing the mode returns to the first page and turns on only the first page toggle.
        GameDatas.Instance.userData.r18mode = n;
        pages = 0;
        SetButtons();
        for (int i = 0; i < _Pages.Length; i ++)
        {
            _Pages[i].GetComponent<Toggle>().isOn = (i == 0);
        }
        checkScene();
        _TitleText.text = string.Empty;
    }
    void Update()
    {
    }
    public void SetPages(coreButtonEventData e)
    {
        pages = e.buttonIndex;
        checkScene();
    }
    public void SetPages(int n)
    {
        pages = n;
        checkScene();
    }
    public void Init()
    {
        // The completion percentage is rounded to four decimals, so 3 seen of 7 gives 42.8571.
        var rat = System.Math.Round((double)_Data.nowCount / _Data.maxCount*100,4);
        Debug.Log("nowCount= " + _Data.nowCount + " maxCount=" + _Data.maxCount + "=" + rat);
        _ParText.Set(rat);
        checkScene();
        SetButtons();
        Toggle t = null;

        // Pages below _Pages.Length belong to the first toggle row and later pages to _Pages1 at
        // an offset; for example, page 13 with 12 first-row toggles is _Pages1[1].
        if (pages < _Pages.Length)
            t = _Pages[pages].GetComponent<Toggle>();
        else
            t = _Pages1[pages - _Pages.Length].GetComponent<Toggle>();
        if (t != null)
            t.isOn = true;
    }
    public void checkScene()
    {//このシーンは自身で調べるのでスクリプトのデータを使用
        List<Selectable> a = new List<Selectable>();
        List<ExtraSceneDataHandler.SDATA> list;
        // With _r18modeover, all scenes run in source order. Otherwise mode-0 scenes come first,
        // padded with null to 432 slots, and mode-1 scenes start at slot 432, the first cell of
        // page 12.
        if (_r18modeover)
            list = _Data.GetData2();
        else
            list = _Data.GetData3(432);
        for (int i = 0; i < 36; i++)
        {
            int n = (36 * pages) + i;
            var c = _Cell[i];
            c.SetData(string.Empty, -1, 0, -1, string.Empty);
            // Null padding slots are hidden just like slots past the end.
            if (n < list.Count && list[n] != null)
            {
                var ncheck = GameDatas.Instance.systemData.avgDataControl.CheckSceneLog2(list[n].scneData);
                if (ncheck || testAllTrack)
                    c.SetData(list[n].scneData, -1, 0, list[n].idx, "_m" + list[n].smode);
                _Cell[i].gameObject.SetActive(true);
                a.Add(_Cell[i].GetComponent<Selectable>());
            }
            else
            {
                _Cell[i].gameObject.SetActive(false);
            }
        }

        NavigationSetters.SetterSelectable(a.ToArray(), 6);
        NavigationSetters.SideSetterSelectable(a.ToArray(), _down, PositionSide.Down, 6);
    }
    
    public void SetButtons0()
    {
        int dc = _Data.scneData.Count;
        int c = _Data.scneData.Count / 36;
        Debug.Log("dc= " + dc + "c= " + c);
        for (int i = 0; i < _Pages.Length; i++)
        {
            _Pages[i].SetActive(i < (c + 1));
        }
        NavigationSetters.HorizontalSetter(_Pages);
    }
    public void SetButtons()
    {

        // Counts scenes per mode; the override merges the mode-1 count into the first row and
        // empties the second.
        var dic = _Data.GetData3c();
        if(_r18modeover)
        {
            dic[0] += dic[1];
            dic[1] = 0;
        }

        for (int i = 0; i < _Pages.Length; i++)
        {
            // 50 mode-0 scenes give 50 / 36 + 1 = 2 active toggles.
            _Pages[i].SetActive(i < (dic[0] / 36 + 1));
        }

        for(var i = 0; i < _Pages1.Length;i++)
        {
            // With no mode-1 scenes, the whole second toggle row is hidden.
            if (dic[1] == 0)
                _Pages1[i].SetActive(false);
            else
                _Pages1[i].SetActive(i < (dic[1] / 36 + 1));
        }
        NavigationSetters.HorizontalSetter(_Pages);
        NavigationSetters.HorizontalSetter(_Pages1);
    }
    public void OnViewShow(coreButtonEventData ev)
    {
        if (ev.buttonIndex == -1)
            return;

        selectIndex = ev.buttonIndex;
        // The chosen scene id and its mode are stored in shared state before the root-node jump is
        // queued.
        defaultNodeEventClass.AlbumSceneFlag = _Data.scneData[selectIndex];
        GameDatas.Instance.userData.r18mode = _Data.smode[selectIndex];
        HDDataSetDef.OnEventViewShow(GameDatas.Instance);

        CoreModalControl.Instance.restorModalEvent(
            () =>
            {
                RootManager.GoToRootNode(_GotoNode, string.Empty);
            }
            );
    }

    public void OnViewTitle(coreButtonEventData ev)
    {
        _TitleText.text = string.Empty;
        if (ev.buttonIndex == -1)
            return;

        // An index of -1 leaves the title blank, since it was cleared above.
        _TitleText.text = _Data.scneTitle[ev.buttonIndex];
    }
    public override void OnOpen()
    {
        // Reopening while already shown only restores input; otherwise Init refreshes the
        // percentage, cells and page toggles before the fade-in.
        if (isShow)
        {
            OnUnlockInput();
            EndModelEvent();
        }
        else
        {
            isShow = true;
            Init();
            checkScene();
            SetButtons();
            OnlockInput();
            StartCoroutine(ShowMotion());
        }
    }
    public override void OnClose()
    {
        isShow = false;
        OnlockInput();
        StartCoroutine(CloseMotion());
    }
    public override void OnKeyUpdate() { }

    public override void OnAddModal()
    {
        CoreModalControl.Instance.activeModal(this.gameObject);
    }
    public override void OnRightClick()
    {
        CoreModalControl.ExecuteEventClick("ExtraMainPrefab/Pages/Toggle4");
    }
    IEnumerator ShowMotion()
    {
        _Front.FrontFadeIn(0.3f, 0);
        yield return new WaitForSeconds(0.3f);

        OnUnlockInputFirst();
        EndModelEvent();
    }
    IEnumerator CloseMotion()
    {

        SoundManager5.Instance.SetFadeOutPlayBgm(0.2f);

        _Front.FrontFadeOut(0.2f, 0);
        yield return new WaitForSeconds(0.2f);
        EndModelEvent();
    }
}
