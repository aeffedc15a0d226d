/*
 * Drives the save/load popup: it keeps the mode set by SetInit, fills eleven slot buttons and the
 * detail panel from GameDatas.Instance.savedataList, and animates the panel in and out. OnExecCue
 * with "open" redraws the list, clears the detail panel, relabels the title and exec button for
 * the mode and starts ShowMotion. ShowMotion can first capture the screen into shot, then shows
 * the panel and restores the saved page; "close" starts HideMotion. SetInit has to run before
 * opening, because titles, images and button states all read m_mode. While the panel is active,
 * Update keeps the running play time on screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SaveLoadView : ViewBase
{
    [SerializeField]
    [SetComponent("this")]
    private SaveLoadControl m_saveLoadControl;

    [SerializeField]
    private SaveloadInfoHandler m_saveloadInfoHandler;

    /// <summary>
    /// スナップショット撮影を行うか
    /// </summary>
    bool m_snapEnable = false;

    /// <summary>
    /// The page buttons.
    /// </summary>
    [SerializeField]
    [SetComponent("Panel/ListPanel/saveload_{0}", 11)]
    GameObject[] m_pageButtons;

    /// <summary>
    /// The m panel.
    /// </summary>
    [SerializeField]
    [SetComponent("Panel")]
    GameObject m_Panel;

    /// <summary>
    /// The m play time text.
    /// </summary>
    [SerializeField]
    [SetComponent("Panel/ButtonPanel/NowPlayTimes")]
    UnityEngine.UI.Text m_playTimeText;

    /// <summary>
    /// The m title text.
    /// </summary>
    [SerializeField]
    [SetComponent("Panel/ButtonPanel/TitleTextImage/TitleText")]
    GameObject m_titleText;

    [SerializeField]
    [SetComponent("Panel/ButtonPanel/LoadImage")]
    GameObject m_LoadImage;

    [SerializeField]
    [SetComponent("Panel/ButtonPanel/SaveImage")]
    GameObject m_SaveImage;

    /// <summary>
    /// The m page button.
    /// </summary>
    [SerializeField]
    [SetComponent("Panel/ButtonPanel/Tab")]
    UnityEngine.UI.ToggleGroup m_pageButton;

    /// <summary>
    /// The m exec buttom.
    /// </summary>
    [SerializeField]
    [SetComponent("Panel/ButtonPanel/ButtonExec")]
    GameObject m_ExecButtom;

    /// <summary>
    /// The m del buttom.
    /// </summary>
    [SerializeField]
    [SetComponent("Panel/ButtonPanel/ButtonDel")]
    GameObject m_DelButtom;

    /// <summary>
    /// The snapshot.
    /// </summary>
    Texture2D m_shot;

    /// <summary>
    /// The mode.
    /// </summary>
    SaveLoadControl.ModeType m_mode;

    /// <summary>
    /// The selected aw.
    /// </summary>
    [SerializeField]
    [SetComponent("Panel/ListPanel/selectedAw")]
    GameObject m_selectedAw;

    /// <summary>
    /// Read through GameDatas.Instance on every access, so the list reflects the current saves;
    /// index 0 is the slot drawn on the quick-save button.
    /// </summary>
    private GameDatas.SaveLoadAttach[] dataList { get { return GameDatas.Instance.savedataList; }}

    public GameObject[] pageButtons
    {
        get { return m_pageButtons; }
    }

    public Texture2D shot
    {
        get { return m_shot; }
    }

    public override void ResetControlComponents()
    {
        SetControlComponents();
    }

    public override void SetControlComponents()
    {
    }

    // Awake
    void Awake()
    {
        // Starting hidden keeps the popup invisible until an open cue runs ShowMotion.
        isShow = false;
        m_Panel.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // All tab toggles start off; the one for the current page is switched on when OnPageMove
        // runs at the end of ShowMotion.
        UnityEngine.UI.Toggle[] toggle = m_pageButton.GetComponentsInChildren<UnityEngine.UI.Toggle>();
        foreach (var t in toggle)
        {
            t.isOn = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_Panel.gameObject.activeSelf)
        {
            return;
        }

        // 時間関係
        long ticks = DateTime.Now.Ticks - GameDatas.Instance.startPlayTimes.Ticks + GameDatas.Instance.gamePlayTimes;
        System.TimeSpan times = new System.TimeSpan(ticks);
        m_playTimeText.text = string.Format("{0}:{1:00}:{2:00}", (times.Days * 24) + times.Hours, times.Minutes, times.Seconds);
    }

    /// <summary>
    /// Sets the exec buttom.
    /// </summary>
    /// <param name="i">The index.</param>
    /// <param name="n">N.</param>
    public void SetExecButtom(int i, int n)
    {
        // flag enables the exec button and flag2 the delete button; i is the button position and n
        // the data index. Loading needs data in slot n. Saving is allowed on every button but 0,
        // even over existing data. Deleting needs data.
        bool flag = false;
        bool flag2 = false;
        if (i == 0)
        {
            if (m_mode == SaveLoadControl.ModeType.Load && dataList[n] != null) flag = true;
        }
        else {
            if (m_mode == SaveLoadControl.ModeType.Load && dataList[n] != null) flag = true;
            if (m_mode == SaveLoadControl.ModeType.Save) flag = true;
        }
        if (dataList[n] != null) flag2 = true;

        if (m_ExecButtom != null)
        {
            // raycastTarget follows interactable, so a disabled button's image also stops
            // receiving pointer raycasts.
            m_ExecButtom.GetComponent<UnityEngine.UI.Button>().interactable = flag;
            m_ExecButtom.GetComponent<UnityEngine.UI.Image>().raycastTarget = flag;
        }

        if (m_DelButtom != null)
        {
            m_DelButtom.GetComponent<UnityEngine.UI.Button>().interactable = flag2;
            m_DelButtom.GetComponent<UnityEngine.UI.Image>().raycastTarget = flag2;
        }
    }

    /// <summary>
    /// Set the information panel.
    /// </summary>
    /// <param name="n">選択セーブデータ番号.</param>
    public void SetInfoPanel(int n)
    {
        // -1 means no selection and draws the empty layout under the slot 0 label.
        if (n == -1)
        {
            m_saveloadInfoHandler.DataDraw(0, null, false);
        }
        else {
            m_saveloadInfoHandler.DataDraw(n, dataList[n], false);
        }
    }

    public void SetPanelActive(bool b)
    {
        m_Panel.SetActive(b);
    }

    public void SetSnapEnable(bool b)
    {
        m_snapEnable = b;
    }

    /// <summary>
    /// スナップショット呼び出し
    /// </summary>
    public void SnapScreenCall()
    {
        StartCoroutine(snapScreen());
    }

    /// <summary>
    /// The show motion.
    /// </summary>
    IEnumerator ShowMotion()
    {
        isShow = true;
        // The capture is taken before the panel is activated, so the snapshot shows the game
        // screen without the popup.
        if (m_snapEnable)
        {
            yield return StartCoroutine(snapScreen());
        }

        m_Panel.SetActive(true);

        var pos = m_Panel.GetComponent<RectTransform>();
        // The panel starts 100 units left and transparent, then slides to 0 over 0.4 s and fades
        // in over 0.2 s. The wait matches the slide, so the page redraw and EndSynchronized come
        // after the motion ends.
        pos.anchoredPosition = new Vector2(-100f, 0f);
        pos.localScale = Vector3.one;
        canvasGroup.alpha = 0;
        pos.DOAnchorPosX(0f, 0.4f).SetEase(Ease.OutCubic);
        canvasGroup.DOFade(1f, 0.2f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.4f);
        OnPageMove(GameDatas.Instance.systemData.currentUserPage);
        EndSynchronized();
        yield return null;
    }

    /// <summary>
    /// The hide motion.
    /// </summary>
    IEnumerator HideMotion()
    {
        isShow = false;
        this.GetComponent<Canvas>().pixelPerfect = false;
        //すたーと
        var pos = m_Panel.GetComponent<RectTransform>();
        pos.anchoredPosition = new Vector2(0f, 0f);
        // Slides 100 units right and fades out in 0.2 s. The 0.3 s wait lets both tweens finish
        // before the panel is parked far to the left and deactivated.
        pos.DOAnchorPosX(100f, 0.2f).SetEase(Ease.InCubic);
        canvasGroup.DOFade(0f, 0.2f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.3f);
        m_Panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1280, 0);
        m_Panel.SetActive(false);
        EndSynchronized();
        yield return null;
    }

    /// <summary>
    /// Saves the system datas.
    /// </summary>
    IEnumerator SaveSystemDatas()
    {
        GameDatas.Instance.saveSystemDatas();
        yield break;
    }

    public void OnPageMove(int n)
    {
        // Storing the page in systemData makes the next open return to it through ShowMotion. n
        // also indexes the tab toggles, so it must be below their count.
        GameDatas.Instance.systemData.currentUserPage = n;

        // どうやらデータの更新が呼ばれないときがあるので、
        // 明示的に選択状態にしてみる
        UnityEngine.UI.Toggle[] toggles = m_pageButton.GetComponentsInChildren<UnityEngine.UI.Toggle>();
        toggles[n].isOn = true;


        // Redraws buttons 1–10 for the new page; button 0 is unaffected by paging.
        DrawUpdate();
    }

    /// <summary>
    /// スナップショット
    /// </summary>
    /// <returns>The screen.</returns>
    public IEnumerator snapScreen()
    {
        // ReadPixels needs the finished frame, which is why the coroutine waits for the end of the
        // frame first.
        yield return new WaitForEndOfFrame();

        Debug.Log(string.Format("Screen= {0}x{1}", Screen.width, Screen.height));
        // The full screen is read into an RGB24 texture without mipmaps and then brought to
        // 320×180, the size the slot handlers build their sprites from; each call replaces m_shot.
        m_shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        m_shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        TextureScale.Point(m_shot, 320, 180);
    }

    public void SetInit(SaveLoadControl.ModeType t)
    {
        m_mode = t;
    }

    public override void OnExecCue(string[] tag)
    {
        // tag[0] names the cue; any other cue is ignored.
        switch (tag[0])
        {
            // PoPUP OPEN
            case "open":
                DrawUpdate();
                m_saveloadInfoHandler.DataDraw(0, null, false);

                // タイトル切り替え
                UnityEngine.UI.Text text = m_ExecButtom.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
                switch (m_mode)
                {
                    
                    case SaveLoadControl.ModeType.Save:
                        m_titleText.GetComponent<UnityEngine.UI.Text>().text = CoreSystem.TextResource.Get("system_saveload", "savetitle_title");
                        if (text != null) text.text = CoreSystem.TextResource.Get("system_saveload", "savetitle_label");
                        // navigation
                        NavigationSetters.VerticalSetter(m_pageButtons, m_pageButtons[10], m_pageButtons[0]);
                        // Only the image matching the mode stays active.
                        m_LoadImage.SetActive(false);
                        m_SaveImage.SetActive(true);

                        break;
                    case SaveLoadControl.ModeType.Load:
                        m_titleText.GetComponent<UnityEngine.UI.Text>().text = CoreSystem.TextResource.Get("system_saveload", "loadtitle_title");
                        if (text != null) text.text = CoreSystem.TextResource.Get("system_saveload", "loadtitle_label");
                        // navigation
                        NavigationSetters.VerticalSetter(m_pageButtons, m_pageButtons[10], m_pageButtons[0]);
                        m_LoadImage.SetActive(true);
                        m_SaveImage.SetActive(false);
                        break;
                }

                StartCoroutine(ShowMotion());
                break;
            // POPUP CLOSE
            case "close":
                StartCoroutine(HideMotion());
                break;
        }
    }

    public override void SetInitialize(object obj)
    {
        
    }

    public override void DrawUpdate()
    {
        Debug.Log("ckz = " + dataList.Length);
        // auto save
        SaveloadButtonHandler sH = m_pageButtons[0].GetComponent<SaveloadButtonHandler>();
        // Button 0 always shows data slot 0, whatever page is current.
        if (dataList[0] != null)
        {
            sH.DataDraw(0, dataList[0], false, m_mode);
        }
        else {
            sH.DataDraw(0, null, false, m_mode);
        }

        // Buttons 1–10 show the current page's ten slots: page p, button i maps to slot p*10+i.
        // Page 2, button 3 shows slot 23, so savedataList must reach past the last page's highest
        // slot.
        for (int i = 1; i < 11; i++)
        {
            int n = GameDatas.Instance.systemData.currentUserPage * 10 + i;
            sH = m_pageButtons[i].GetComponent<SaveloadButtonHandler>();
            if (dataList[n] != null)
            {
                // Only the slot numbered newUserNo gets the new marker, and only when it holds
                // data.
                sH.DataDraw(n, dataList[n], GameDatas.Instance.systemData.newUserNo == n, m_mode);
            }
            else {
                sH.DataDraw(n, null, false, m_mode);
            }
        }
    }
}
