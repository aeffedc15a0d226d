/*
 * System option page. It shows and edits the default option data: full screen, window size,
 * quality, frame rate, confirmation dialogs, move speed and controller mode. On every call
 * OnSetParam writes the changed field, then reapplies the quality level and steps the window size
 * down until it fits the display before storing it. Update keeps the full screen selector matched
 * to Screen.fullScreen. Keyboard handling goes to the parent OptionControl, and OnOpen refreshes
 * the widgets from the data before showing the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
[SelectionBase]
public class OptionSystemControl : ControlBase, IOptionHandler
{
    [SerializeField]
    OptionControl m_OptionControl = null;
    [SerializeField, SetComponent("Panel")]
    GameObject m_Panel = null;
    [SerializeField, SetComponent("Panel/FullScreen")]
    SideSelector m_FullScreen;
    [SerializeField, SetComponent("Panel/WindowSize")]
    SideSelector m_windowSize;
    [SerializeField, SetComponent("Panel/Confirmation")]
    ToggleSelector m_Toggle;
    [SerializeField, SetComponent("Panel/Qsetting")]
    SideSelector m_Qsetting;
    [SerializeField, SetComponent("Panel/Qsetting2")]
    SideSelector m_Qsetting2;
    [SerializeField, SetComponent("Panel/inputomit")]
    SideSelector m_inputomit;
    [SerializeField, SetComponent("Panel/MoveSpeed")]
    SliderSelector m_MoveSpeed;


    /// <summary>
    /// The first read fetches from GameDatas and caches the result; later reads return the cached
    /// reference.
    /// </summary>
    public DefaultDataSet defaultOption
    {
        get
        {
            if (m_defaultOption == null)
            {
                m_defaultOption = GameDatas.Instance.optionData.defaultOption;
            }
            return m_defaultOption;
        }
    }
    public AvgOptionDataSet avgOption
    {
        get
        {
            if (m_avgOption == null)
            {
                m_avgOption = GameDatas.Instance.optionData.avgOption;
               
            }
            return m_avgOption;
        }
    }

    DefaultDataSet m_defaultOption = null;
    AvgOptionDataSet m_avgOption = null;

    // Use this for initialization
    void Start()
    {
        m_Panel.SetActive(false);
        CoreModalControl.Instance.addModal(this.gameObject);

    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so a full screen change made outside this page still updates the
        // selector.
        if (Screen.fullScreen != m_FullScreen.GetSelectBool())
        {
            m_FullScreen.SetSelect(Screen.fullScreen);
        }
    }




    #region Control
    public void ResetOptionValue()
    {
        
        this.defaultOption.ResetValue();
        SetOptionViewValue();
        SetOptionValueSet();
    }

    /// <summary>
    /// Starts from the stored window size and the current quality band, and the matching case may
    /// change one of them. Both are applied after the switch, so every call resets the quality
    /// level and rechecks the size, even for an unrelated name.
    /// </summary>
    public void OnSetParam(string s, float value)
    {
        int size = this.defaultOption.windowSize;
        int quality = QualitySettings.GetQualityLevel();
        // Quality levels are grouped in bands of three and the band is level / 3: level 5 gives
        // band 1, level 2 gives band 0.
        int qx = quality < 3 ? 0 : quality / 3;
        switch (s)
        {
           
            case "FullScreen":
                // Full screen changes only when GameDatas.IsFullScreenCheckMinSize returns false.
                if (!GameDatas.IsFullScreenCheckMinSize())
                {
                    Screen.fullScreen = value > 0;
                }
                break;
            case "WindowSize":
                // In full screen a window size choice is ignored, and the stored size stays as it
                // was.
                if (!Screen.fullScreen) size = (int)value;
                break;
            case "Qsetting":
                qx = (int)value;
             
                break;
            
            case "Qsetting2":
                this.defaultOption.targetFrameRate = (int)value;
                break;

            case "Confirmation_0":
                this.defaultOption.quickLoadDialog = value > 0;
                break;
            case "Confirmation_1":
                this.defaultOption.quickSaveDialog = value > 0;
                break;
            case "Confirmation_2":
                this.defaultOption.quitDialog = value > 0;
                break;
            case "Confirmation_3":
                this.defaultOption.sleepDialog= value > 0;
                break;
            case "Confirmation_4":
                this.defaultOption.battleStartDialog = value > 0;
                break;
            case "MoveSpeed":
                this.defaultOption.movespeed = value;
                break;
            case "inputomit":
                this.defaultOption.controlerMode = (int)value;
                break;
        }

        // Applies the first level of the band, so band 1 sets level 3; the true argument also
        // applies expensive changes.
        QualitySettings.SetQualityLevel(qx * 3, true);
        // Lowers the size index until its width and height, read as a pair from ScreenSizeValue,
        // fit the current display resolution. Index 0 is never checked, so it is the floor. For
        // example, if index 3 needs more width than the display has, index 2 is tried next.
        while (size > 0)
        {
            int barW = GameDatas.ScreenSizeValue[size * 2];
            int barH = GameDatas.ScreenSizeValue[size * 2 + 1];
            if (Screen.currentResolution.width < barW || Screen.currentResolution.height < barH)
            {
                size--;
            }
            else
            {
                break;
            }
        }
        
            // The selector and the stored value both take the checked size, so a size that is too
            // large snaps back on screen.
            m_windowSize.SetSelect(size);
            this.defaultOption.windowSize = size;
        
    }

    /// <summary>
    /// Full screen comes from Screen and quality from QualitySettings rather than from the data
    /// set, so the view shows what is actually applied.
    /// </summary>
    public void SetOptionViewValue()
    {
        m_FullScreen.SetSelect(Screen.fullScreen);
        m_windowSize.SetSelect(this.defaultOption.windowSize);
        int quality = QualitySettings.GetQualityLevel();
        int qx = quality < 3 ? 0 : quality / 3;
        m_Qsetting.SetSelect(qx);
        m_Qsetting2.SetSelect(this.defaultOption.targetFrameRate);
        // Toggle 4 is written by OnSetParam and refreshed here.
        m_Toggle.SetSelect(0, this.defaultOption.quickLoadDialog);
        m_Toggle.SetSelect(1, this.defaultOption.quickSaveDialog);
        m_Toggle.SetSelect(2, this.defaultOption.quitDialog);
        m_Toggle.SetSelect(3, this.defaultOption.sleepDialog);
        m_Toggle.SetSelect(4, this.defaultOption.battleStartDialog);
        m_MoveSpeed.SetSelect(this.defaultOption.movespeed);
        m_inputomit.SetSelect(this.defaultOption.controlerMode);
        SetOptionValueSet();
    }

    public void SetOptionValueSet()
    {

    }
    #endregion

    /// <summary>
    /// Fades the page in over 0.1 s, then unlocks input and ends the modal event.
    /// </summary>
    IEnumerator ShowMotion()
    {
        GetComponent<CanvasGroup>().alpha = 0;
        m_Panel.SetActive(true);
        GetComponent<CanvasGroup>().DOFade(1f, 0.1f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.1f);
        OnUnlockInputFirst();
        this.EndModelEvent();
        yield break;
    }

    /// <summary>
    /// Slides the panel to x = 640 over one second and waits for it before hiding the panel and
    /// ending the event.
    /// </summary>
    IEnumerator HideMotion()
    {
        isShow = false;
        
        m_Panel.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        m_Panel.GetComponent<RectTransform>().DOAnchorPosX(640, 1f).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(1f);
        m_Panel.SetActive(false);
        this.EndModelEvent();
        yield break;
    }
    /// <summary>
    /// The widgets are refreshed before the panel turns on; there is no animation, so the modal
    /// event ends at once.
    /// </summary>
    public override void OnOpen()
    {
        this.isShow = true;
        this.SetOptionViewValue();
        m_Panel.SetActive(true);
        OnUnlockInputFirst();
        this.EndModelEvent();
    }
    public override void OnClose()
    {
         this.isShow = false;
        m_Panel.SetActive(false);
        this.EndModelEvent();

    }

    public override void OnKeyUpdate()
    {
        this.m_OptionControl.OnKeyUpdate();

    }

    /// <summary>
    /// Sends a pointer click to the return button, so a right-click acts as pressing it.
    /// </summary>
    public override void OnRightClick()
    {
        ExecuteEvents.Execute<IPointerClickHandler>(
            this.transform.Find("Panel/ButtonPanels/ReturnButton").gameObject,
            new PointerEventData(EventSystem.current),
            ExecuteEvents.pointerClickHandler);
    }
}
