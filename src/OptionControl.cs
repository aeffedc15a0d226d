/*
 * Frame of the options window. It slides and fades its back panel in and out, opens one of four
 * option pages kept as named modals, and maps keyboard shortcuts to buttons by hierarchy path. The
 * static IsMode holds the last chosen page index; ShowMode2 sets it, and ShowMotion reads it to
 * reopen that page when the window is shown again. Reset asks for confirmation, then calls
 * ResetOptionValue on each page found by name. Show and Hide only pass this object to the modal
 * controller; the animations start from OnOpen and OnClose, and closing also saves the system
 * data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoreSystem;
using RootManagers;
/// <summary>
/// オプション
/// </summary>
public class OptionControl : ControlBase
{ 
    [SerializeField, CheckComponent("BackPanel")]
    RectTransform m_BackPanel = null;
    [SerializeField, CheckComponent("BackPanel/Help/HelpText")]
    valueControl m_HelpText = null;

    [SerializeField]
    Button m_HomeButtom0 = null;
    [SerializeField]
    Button m_HomeButtom1 = null;
    [SerializeField]
    Button m_HomeButtom2 = null;
    [SerializeField]
    Button m_HomeButtom3 = null;
    [SerializeField]
    Button m_HomeButtom4 = null;
    /// <summary>
    /// Page index: 0 is system, 1 adv, 2 battle and 3 audio, matching the modal names in ShowMode2
    /// and ShowMotion. Any other value opens no page. Because it is static, it keeps its value
    /// between openings and is shared by every instance.
    /// </summary>
    public static int IsMode = 0;
    public override void ResetControlComponents()
    {
        this.SetControlComponents();
    }
    public override void SetControlComponents()
    {

    }
    // Use this for initialization
    void Awake()
    {
        // Starts false so the first OnOpen runs the show animation instead of only ending the
        // event.
        isShow = false;
        m_BackPanel.gameObject.SetActive(false);

    }


    public override void OnAddModal()
    {

    }
    /// <summary>
    /// Enables or disables all five home buttons together. OnTitleGobback checks only the first
    /// button, so the five must stay in step through this method.
    /// </summary>
    public void SetHomeButton(bool b)
    {
        m_HomeButtom0.interactable = b;
        m_HomeButtom1.interactable = b;
        m_HomeButtom2.interactable = b;
        m_HomeButtom3.interactable = b;
        m_HomeButtom4.interactable = b;
    }
    // Use this for initialization
    void Start()
    {
        CoreModalControl.Instance.addModal(this.gameObject);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnResetSetting()
    {
        // The reset itself runs only in the callback, after the player answers the yes/no dialog.
        dialogcontrol.QueueDialog(
            CoreSystem.TextResource.Get("system_option", "dialog_reset"),
            OnResetSettingCallback, DialogControl.Mode.YesNo
            );
    }

    /// <summary>
    /// On yes, resets each of the four pages found by object name and skips any name that is not
    /// found. Each object that is found must carry an IOptionHandler component.
    /// </summary>
    public void OnResetSettingCallback(bool b)
    {
        // b == true
        if (b)
        {

            GameObject mode = GameObject.Find("OptionSystem");
            if (mode) mode.GetComponent<IOptionHandler>().ResetOptionValue();
            mode = GameObject.Find("OptionAdv");
            if (mode) mode.GetComponent<IOptionHandler>().ResetOptionValue();
            mode = GameObject.Find("OptionBattle");
            if (mode) mode.GetComponent<IOptionHandler>().ResetOptionValue();
            mode = GameObject.Find("OptionAudio");
            if (mode) mode.GetComponent<IOptionHandler>().ResetOptionValue();

        }
    }
    public void OnTitleGobback()
    {
        // The first home button's interactable state decides whether returning to the title is
        // offered.
        if (m_HomeButtom0.interactable)
        {
            dialogcontrol.QueueDialog(
                CoreSystem.TextResource.Get("system_system", "dialog_title"),
                (b) =>
                {
                    if (b)
                    {
                        RootManager.OnReturnTitle();
                    }
                },
                DialogControl.Mode.YesNo
                );
        }
    }

    public void onQuit()
    {
        Application.Quit();
    }

    public void ShowMode(int md)
    {
        
    }
    /// <summary>
    /// Stores the page index for the next ShowMotion and switches the modal to the matching page.
    /// </summary>
    public void ShowMode2(int md)
    {
        IsMode = md;
        switch (IsMode)
        {
            case 0:
                CoreModalControl.Instance.switchModal("OptionSystem");
                break;
            case 1:
                CoreModalControl.Instance.switchModal("OptionAdv");
                break;
            case 2:
                CoreModalControl.Instance.switchModal("OptionBattle");
                break;
            case 3:
                CoreModalControl.Instance.switchModal("OptionAudio");
                break;
        }
    }
    #region オプションウィンドウ起動
    /// <summary>
    /// Only asks the modal controller to activate this window; the opening animation is in
    /// ShowMotion, which OnOpen starts.
    /// </summary>
    public void Show()
    {
        CoreModalControl.Instance.activeModal(this.gameObject);
    }


    /// <summary>
    /// Slides the back panel from x = -100 to 0 over 0.4 s while the fade-in takes 0.2 s. It then
    /// waits 0.4 s so both tweens finish before it opens the page stored in IsMode and ends the
    /// modal event.
    /// </summary>
    IEnumerator ShowMotion()
    {
        // Set before the animation, so an OnOpen that arrives during it ends the event instead of
        // starting a second animation.
        isShow = true;

        m_BackPanel.gameObject.SetActive(true);
        var BackTarget = m_BackPanel.GetComponent<RectTransform>();
        BackTarget.anchoredPosition = new Vector2(-100, 0);
        BackTarget.localScale = Vector3.one;
        this.canvasGroup.alpha = 0;

        BackTarget.DOAnchorPosX(0, 0.4f).SetEase(Ease.OutCubic);
        this.canvasGroup.DOFade(1f, 0.2f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.4f);

        switch (IsMode)
        {
            case 0:
                CoreModalControl.Instance.activeModal("OptionSystem");
                break;
            case 1:
                CoreModalControl.Instance.activeModal("OptionAdv");
                break;
            case 2:
                CoreModalControl.Instance.activeModal("OptionBattle");
                break;
            case 3:
                CoreModalControl.Instance.activeModal("OptionAudio");
                break;
        }
        this.EndModelEvent();
        yield break;
    }
    #endregion
    #region オプションウィンドウ解放
    public void Hide()
    {
        CoreModalControl.Instance.restorModal(this.gameObject);
    }


    /// <summary>
    /// Slides the back panel from x = 0 to 100 and fades out, both in 0.2 s. After a 0.3 s wait it
    /// moves the panel to x = 1280 and deactivates it.
    /// </summary>
    IEnumerator HideMotion()
    {
        var BackTarget = m_BackPanel.GetComponent<RectTransform>();
        BackTarget.anchoredPosition = new Vector2(0, 0);
        BackTarget.localScale = Vector3.one;

        BackTarget.DOAnchorPosX(100, 0.2f).SetEase(Ease.InCubic);
        this.canvasGroup.DOFade(0f, 0.2f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.3f);
        m_BackPanel.anchoredPosition = new Vector2(1280, 0);
        m_BackPanel.gameObject.SetActive(false);
        this.EndModelEvent();
        yield break;
    }
    #endregion
    #region データセーブ

    /// <summary>
    /// The save call runs in the coroutine's first step, so it completes inside StartCoroutine
    /// before OnClose starts the hide motion.
    /// </summary>
    IEnumerator SaveSystemDatas()
    {
        GameDatas.Instance.saveSystemDatas();
        yield break;
    }
    #endregion
    
    /// <summary>
    /// A second open while the window is shown only ends the event. Otherwise the help text is
    /// cleared and the show animation runs, which ends the event itself.
    /// </summary>
    public override void OnOpen()
    {
        if (isShow)
        {
            this.EndModelEvent();
        }
        else
        {
            m_HelpText.text = string.Empty;
            StartCoroutine(this.ShowMotion());
        }
    }
    /// <summary>
    /// isShow is cleared first, so the next OnOpen animates again.
    /// </summary>
    public override void OnClose()
    {
        isShow = false;
        StartCoroutine(this.SaveSystemDatas());
        StartCoroutine(this.HideMotion());

    }

    /// <summary>
    /// Checks the shortcuts in order and handles at most one per frame. ConfigMode and Cancel both
    /// click the return button, F5 to F8 click the four page buttons, and the right and left
    /// buttons click the arrow children. Each path is given to CoreModalControl.ExecuteEventClick.
    /// </summary>
    public override void OnKeyUpdate()
    {
        if (Input.GetButtonDown("ConfigMode"))
        {
            CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/ReturnButton");
        }
        else if (Input.GetButtonDown("ResetMode"))
        {
            CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/ResetButton");
        }
        else if (Input.GetButtonDown("HomeMode"))
        {
            CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/TitleButton");
        }
        else if (Input.GetKeyDown(KeyCode.F5))
        {
            CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/MainButton");
        }
        else if (Input.GetKeyDown(KeyCode.F6))
        {
            CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/AvgButton");
        }
        else if (Input.GetKeyDown(KeyCode.F7))
        {
            CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/BattleButton");
        }
        else if (Input.GetKeyDown(KeyCode.F8))
        {
            CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/AudioButton");
        }
        else if (Input.GetButtonDown("Cancel"))
        {
            CoreModalControl.ExecuteEventClick("Panel/ButtonPanels/ReturnButton");
        }
        else if (Input.GetButtonDown("RightButton"))
        {
            CoreModalControl.ExecuteEventClick("Panel/->>");
        }
        else if (Input.GetButtonDown("LeftButton"))
        {
            CoreModalControl.ExecuteEventClick("Panel/<<-");
        }

    }
  
}
