/*
 * Shows the adventure playback options and writes the user's changes into the stored option data.
 * avgOption and defaultOption are fetched from GameDatas on first access and cached after that.
 * OnOpen looks up the adventure UI window if it has not been found yet, pushes the stored values
 * into the selectors with SetOptionViewValue, and shows the panel. Selector changes arrive in
 * OnSetParam, keyed by name, and are written into avgOption. Window alpha is also applied to the
 * preview image and to the adventure window through SetOptionValueSet. Key input is passed on to
 * m_OptionControl.
 */
using System.Collections;
using System.Collections.Generic;
using CoreSystem;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using AvgSystem;

public class OptionAdvControl : ControlBase, IOptionHandler
{
    [SerializeField]
    OptionControl m_OptionControl;

    [SerializeField]
    [CheckComponent("Panel")]
    GameObject m_Panel;

    [SerializeField]
    [CheckComponent("Panel/TextAuto")]
    SliderSelector m_TextAuto;

    [SerializeField]
    [CheckComponent("Panel/TextAuto/waitText")]
    Text m_TextAutoText;

    [SerializeField]
    [CheckComponent("Panel/TextSpeed")]
    SliderSelector m_TextSpeed;

    [SerializeField]
    [CheckComponent("Panel/TextSkip")]
    SideSelector m_TextSkip;

    [SerializeField]
    [CheckComponent("Panel/TextColor")]
    SideSelector m_TextColor;

    [SerializeField]
    [CheckComponent("Panel/TextSkipSelect")]
    SideSelector m_TextSkipSelect;

    [SerializeField]
    [CheckComponent("Panel/TextSkipScene")]
    SideSelector m_TextSkipScene;

    [SerializeField]
    [CheckComponent("Panel/WindowAlpha")]
    SliderSelector m_WindowAlpha;

    [SerializeField]
    [CheckComponent("Panel/SceneSkip")]
    SideSelector m_SceneSkip;

    [SerializeField]
    [CheckComponent("Panel/SceneHSkip")]
    SideSelector m_SceneHSkip;

    [SerializeField]
    [CheckComponent("Panel/SceneHSkipEx")]
    SideSelector m_SceneHSkipEx;

    [SerializeField]
    [CheckComponent("Panel/windowImageBak/windowImage")]
    Image m_windowImage;

    [SerializeField]
    [CheckComponent("Panel/BackVoice")]
    SideSelector m_backVoice;

    [SerializeField]
    [CheckComponent("Panel/viceCut")]
    SideSelector m_viceCut;

    [SerializeField]
    [CheckComponent("Panel/moveAction")]
    SideSelector m_moveAction;

    /// <summary>
    /// Stays null until OnOpen finds "avgPrefab/UiControl". While it is null, SetOptionValueSet
    /// does nothing, and the lookup is retried on the next open.
    /// </summary>
    GameObject m_AdvWindow;

    public AvgOptionDataSet avgOption
    {
        get
        {
            if ( m_avgOption == null )
            {
                m_avgOption = GameDatas.Instance.optionData.avgOption;
            }
            return m_avgOption;
        }
    }
    public DefaultDataSet defaultOption
    {
        get
        {
            if ( m_defaultOption == null )
            {
                m_defaultOption = GameDatas.Instance.optionData.defaultOption;
            }
            return m_defaultOption;
        }
    }

    AvgOptionDataSet m_avgOption;
    DefaultDataSet m_defaultOption;

	// Use this for initialization
	void Start () {
        m_Panel.SetActive(false);
        CoreModalControl.Instance.addModal( gameObject );
	}

	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Resets both data sets, refreshes every selector, and then reapplies the window alpha to the
    /// adventure window.
    /// </summary>
    public void ResetOptionValue()
    {
        defaultOption.ResetValue();
        avgOption.ResetValue();

        SetOptionViewValue();
        SetOptionValueSet();
    }

    /// <summary>
    /// s is the selector's name and b its value. Flags are true when b &gt; 0, and counts are
    /// truncated, so 1.9 becomes 1. Unrecognized names change nothing.
    /// </summary>
    public void OnSetParam( string s, float b )
    {
        switch( s )
        {
        case "TextSpeed":
            avgOption.textSpeeds = b;
            break;

        case "TextAuto":
            avgOption.autoModeTime = b;
            // Shows one decimal place, so 2 is displayed as "2.0".
            m_TextAutoText.text = string.Format("{0:0.0}", avgOption.autoModeTime);
            break;

        case "TextSkip":
            avgOption.skipModeType = ( b > 0f );
            break;

        case "TextColor":
            avgOption.skipModeColor = ( b > 0f );
            break;

        case "TextSkipSelect":
            avgOption.skipModeSelect = ( b > 0f );
            break;

        case "TextSkipScene":
            avgOption.skipModeScene = ( b > 0f );
            break;

        case "SceneSkip":
            avgOption.sceneSkipS = (int)b;
            break;

        case "SceneHSkip":
            avgOption.sceneSkipH = (int)b;
            break;

        case "SceneHSkipEx":
            avgOption.sceneSkipT = ( b > 0f );
            break;

        case "viceCut":
            avgOption.VoiceCutEnable = ( b > 0f );
            break;

        case "BackVoice":
            avgOption.backVoiceEnable = ( b > 0f );
            // Turning background voice off also calls soundManager.StopVoice when the voice
            // reports next.
            if ( !avgOption.backVoiceEnable )
            {
                if ( soundManager.voice.next )
                {
                    soundManager.StopVoice();
                }
            }
            break;

        case "moveAction":
            avgOption.MoveActionEnable = ( b > 0f );
            break;

        case "WindowAlpha":
            avgOption.windowAlpha = b;
            // The preview image stays white, and only its alpha follows the slider. The same value
            // is then sent on to the adventure window.
            m_windowImage.color = new Color( 1.0f, 1.0f, 1.0f, b );
            SetOptionValueSet();
            break; 
        }
    }

    /// <summary>
    /// Copies every stored value into its selector so the panel matches the saved data, then
    /// applies the window alpha.
    /// </summary>
    public void SetOptionViewValue()
    {
        m_TextAuto.SetSelect(avgOption.autoModeTime);
        m_TextAutoText.text = string.Format("{0:0.0}", avgOption.autoModeTime);
        m_TextSpeed.SetSelect(avgOption.textSpeeds);
        m_TextSkip.SetSelect(avgOption.skipModeType);
        m_TextColor.SetSelect(avgOption.skipModeColor);
        m_TextSkipSelect.SetSelect(avgOption.skipModeSelect);
        m_TextSkipScene.SetSelect(avgOption.skipModeScene);
        m_WindowAlpha.SetSelect(avgOption.windowAlpha);
        m_SceneSkip.SetSelect(avgOption.sceneSkipS);
        m_SceneHSkip.SetSelect(avgOption.sceneSkipH);
        m_SceneHSkipEx.SetSelect(avgOption.sceneSkipT);
        m_backVoice.SetSelect(avgOption.backVoiceEnable);
        m_viceCut.SetSelect(avgOption.VoiceCutEnable);
        m_moveAction.SetSelect( avgOption.MoveActionEnable );

        SetOptionValueSet();
    }

    public void SetOptionValueSet()
    {
        if ( m_AdvWindow )
        {
            m_AdvWindow.GetComponent<AvgUiControl>().SetWindowAlpha(avgOption.windowAlpha);
        }
    }

    /// <summary>
    /// Fades the canvas in over 0.1 s and unlocks input only after the fade has finished.
    /// </summary>
    IEnumerator ShowMotion()
    {
        GetComponent<CanvasGroup>().alpha = 0.0f;
        m_Panel.SetActive(true);
        GetComponent<CanvasGroup>().DOFade(1.0f, 0.1f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.1f);
        OnUnlockInputFirst();
        EndModelEvent();
        yield break;
    }

    /// <summary>
    /// Refreshes the selectors on every open, so changes made elsewhere show up when the panel
    /// opens.
    /// </summary>
    public override void OnOpen()
    {
        isShow = true;

        if ( !m_AdvWindow )
        {
            m_AdvWindow = GameObject.Find("avgPrefab/UiControl");
        }

        SetOptionViewValue();
        m_Panel.SetActive(true);
        OnUnlockInputFirst();
        EndModelEvent();
    }

    public override void OnClose()
    {
        m_Panel.SetActive(false);
        EndModelEvent();
    }

    public override void OnKeyUpdate()
    {
        m_OptionControl.OnKeyUpdate();
    }

    /// <summary>
    /// Right-click acts as the Return button. The path "Panel/ButtonPanels/ReturnButton" must exist
    /// under this object.
    /// </summary>
    public override void OnRightClick()
    {
        ExecuteEvents.Execute<IPointerClickHandler>(transform.Find("Panel/ButtonPanels/ReturnButton").gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }
}
