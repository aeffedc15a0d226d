/*
 * Drives the CG gallery screen. Pages of 36 cells are filled from the gallery data handler:
 * unlocked entries show their artwork and seen-image count, and a completion percentage is
 * displayed. Start loads rows of mode 1 or lower. Opening resets to page 0, recounts, refreshes
 * the cells and page toggles, then fades in before unlocking input. Clicking an unlocked cell
 * collects its already-seen images and hands them to the ViewCanvas modal viewer.
 */
using System.Linq;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using AvgSystem;

public class ExtraCgControl : ControlBase
{
    /// <summary>
    /// Zero-based page number; cell i on a page maps to data index 36 * pages + i.
    /// </summary>
    [System.NonSerialized]
    public int pages = 0;
    [SerializeField]
    ExtraCgDataHandler _Data;
    [SerializeField, SetComponent("this")]
    CanvasGroup _canvs;
    [SerializeField, SetComponent("Panel/ParText")]
    valueControl _ParText;
    [SerializeField, SetComponent("Panel/Select/CgPrefab ({0})", 36)]
    ExtraCgButtonHandler[] _Cell;
    [SerializeField, SetComponent("Panel/Pages/Toggle{0}", 10)]
    GameObject[] _Pages;
    [SerializeField, SetComponent("Front")]
    ViewObjectData _Front;
    [SerializeField]
    Selectable _down;
    /// <summary>
    /// When set, every existing entry is shown as unlocked regardless of the image log.
    /// </summary>
    public bool testAllTrack = false;
    void Awake()
    {
        _Front.SetAnchoredPositionZero();
    }
    void Start()
    {
        _Data.DataLoads(1);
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
        _Data.GetCount();
        checkScene();
        SetButtons();
    }
    public void checkScene()
    {//このシーンは自身で調べるのでスクリプトのデータを使用
        _Data.GetCount();
        // The percentage of seen images is floored, so 7 of 40 gives 17.5 and is shown as 17.
        var rat = System.Math.Floor((double)_Data.nowCount / _Data.maxCount * 100);
        Debug.Log("nowCount= " + _Data.nowCount + " maxCount=" + _Data.maxCount + "=" + rat);
        _ParText.Set(rat);
        List<Selectable> a = new List<Selectable>();
        for (int i = 0; i < 36; i++)
        {
            int n = (36 * pages) + i;
            var c = _Cell[i];
            // Each cell is cleared first, with index -1, so a locked or out-of-range slot keeps
            // nothing from the previous page.
            c.SetData(string.Empty, 0, 0, -1, string.Empty);
            // Entries past the end of the data are hidden; entries that exist but are locked stay
            // visible and selectable, just empty.
            if (n < _Data.Images.Count)
            {
                var ncheck = GameDatas.Instance.systemData.avgDataControl.CheckImageLog2(_Data.Images[n]);
                if (ncheck || testAllTrack)
                {
                    // The image list is split on ';' after the trailing separator is trimmed, so
                    // "a;b;" counts as two images.
                    var imageSp = _Data.ImageList[n].TrimEnd(';').Split(';');
                    var reti = GameDatas.Instance.systemData.avgDataControl.GetImageLogCount2(imageSp);
                    c.SetData(_Data.Images[n], reti, imageSp.Length, n, string.Empty);
                }
                _Cell[i].gameObject.SetActive(true);
                a.Add(_Cell[i].GetComponent<Selectable>());
            }
            else
            {
                _Cell[i].gameObject.SetActive(false);
            }
        }

        // Navigation is rebuilt from the visible cells' selectables each time the page changes.
        NavigationSetters.SetterSelectable(a.ToArray(), 6);
        NavigationSetters.SideSetterSelectable(a.ToArray(), _down, PositionSide.Down, 6);
    }
    public int GetCount()
    {
        int dc = 0;
        for (int i = 0; i < _Data.Images.Count; i++)
        {
            string[] img = _Data.Images[i].Split(';');
            var lic = img[0];
            dc += GameDatas.Instance.systemData.avgDataControl.GetImageLogCount2(img);
        }
        return dc;
    }
    public void SetButtons()
    {
        // Shows one toggle per started page: 80 images gives 80 / 36 = 2, so toggles 0 to 2 are
        // active.
        int c = _Data.Images.Count / 36;
        for (int i = 0; i < _Pages.Length; i++)
        {
            _Pages[i].SetActive(i < (c + 1));
        }
    }

    public void OnReturnTitle()
    {//この名前変えたら直ぐに動かなくなるからやめてくれ
        AvgDataControl.sceneRecollectionMode = false;
    }
    public void OnViewShow(coreButtonEventData ev)
    {
        if (ev.buttonIndex == -1)
            return;

        List<string> l = new List<string>();
        // Only images already recorded in the image log are passed to the viewer; if none are, no
        // modal opens.
        var ds = _Data.ImageList[ev.buttonIndex].Split(';');
        foreach (var d in ds)
        {
            if (GameDatas.Instance.systemData.avgDataControl.CheckImageLog(d))
                l.Add(d);
        }
        if (l.Count == 0)
            return;

        var a = CoreModalControl.Instance.GetModal("ViewCanvas");
        if (a != null)
        {
            a.GetComponent<ImageViewerControl>().Set(l.ToArray());
            CoreModalControl.Instance.activeModal(a);
        }
    }
    public override void OnOpen()
    {
        // A second open while already shown only restores input and finishes the modal event,
        // without reloading anything.
        if (isShow)
        {
            OnUnlockInput();
            EndModelEvent();
        }
        else
        {
            isShow = true;
            this.pages = 0;
            _Data.GetCount();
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

        // Fades the background music out over the same 0.2 seconds as the panel fade-out.
        SoundManager5.Instance.SetFadeOutPlayBgm(0.2f);

        _Front.FrontFadeOut(0.2f, 0);
        yield return new WaitForSeconds(0.2f);
        EndModelEvent();
    }
}
