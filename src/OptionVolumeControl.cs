/*
 * Maps the options screen's volume sliders onto an AudioMixer and the persisted audio option data.
 * Slider changes arrive through OnSetParam, which writes the value into audioData and, for the
 * master, BGM and system channels, also into the mixer at once. While the panel is open,
 * inOptionValueSet mutes the effect, voice and per-voice mixer parameters. On close,
 * SetOptionValueSet pushes every stored value back into the mixer. par2db converts a 0..1 slider
 * value to decibels for all of these writes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class OptionVolumeControl : ControlBase, IOptionHandler
{
    /// <summary>
    /// Key input for this screen is handed to this control in OnKeyUpdate.
    /// </summary>
    [SerializeField]
    private OptionControl m_OptionControl;

    [SerializeField]
    [CheckComponent("Panel")]
    GameObject m_Panel;

    [SerializeField]
    UnityEngine.Audio.AudioMixer m_AudioMaster;

    [SerializeField]
    [CheckComponent("Panel/MasterVolume")]
    SliderSelector m_MasterSlider;
    [SerializeField]
    [CheckComponent("Panel/BgmVolume")]
    SliderSelector m_BgmSlider;
    [SerializeField]
    [CheckComponent("Panel/SystemVolume")]
    SliderSelector m_SystemSlider;
    [SerializeField]
    [CheckComponent("Panel/VoiceVolume")]
    SliderSelector m_VoiceSlider;
    [SerializeField]
    [CheckComponent("Panel/FxVolume")]
    SliderSelector m_FxSlider;
    /// <summary>
    /// Slider i shows subVoiceVolume[i]; SetControlComponents fills each entry from the child
    /// "Panel/Voice" + (i + 1), so Voice1..Voice20 for the default length of m_maxSlider.
    /// </summary>
    [SerializeField]
    SliderSelector[] m_SubVoiceSlider = new SliderSelector[m_maxSlider] ;

    /// <summary>
    /// Number of per-voice channels pushed to the mixer; subVoiceVolume must hold at least this
    /// many entries or the loops in SetOptionValueSet throw IndexOutOfRange.
    /// </summary>
    const int m_maxSlider = 20;


    AudioDataSet m_audioData;
    /// <summary>
    /// Fetched lazily on first access and cached, so later reads and writes all go to the same
    /// audio option object in GameDatas.
    /// </summary>
    public AudioDataSet audioData
    {
            get
        {
            if( m_audioData == null)
            {
                m_audioData = GameDatas.Instance.optionData.audioOption;
            }
            return m_audioData;
        }
    }


    /// <summary>
    /// Clears the mixer reference, then runs SetControlComponents, which assigns it from
    /// CheckAttachAudio.
    /// </summary>
    public override void ResetControlComponents()
    {
        m_AudioMaster = null;

        SetControlComponents();
    }

    public override void SetControlComponents()
    {
        m_AudioMaster = CheckAttachAudio(m_AudioMaster, "coreAudioMixer");
        // Rebinds every sub-voice slider by child path, e.g. index 0 to "Panel/Voice1".
        for(int i = 0;i < m_SubVoiceSlider.Length; i++)
        {
            m_SubVoiceSlider[i] = CheckComponents(m_SubVoiceSlider[i], "Panel/Voice" + (i + 1));

        }
    }


    void Start()
    {
        m_Panel.SetActive(false);

        // Applies the stored volumes to the mixer at startup while the panel is still hidden.
        SetOptionValueSet();
        
        CoreModalControl.Instance.addModal(gameObject);
    }


    void Update()
    {

    }


    /// <summary>
    /// Resets the stored values, then redraws the sliders; the mixer is not written here and picks
    /// up the values on the next SetOptionValueSet.
    /// </summary>
    public void ResetOptionValue()
    {
        audioData.ResetValue();

        SetOptionViewValue();
    }


	/// <summary>
	/// Master, BGM and system changes are heard immediately; effect, voice and VoiceNN keys only
	/// update the stored value, since those mixer channels stay muted by inOptionValueSet until
	/// OnClose reapplies them. Unknown keys match no case and are ignored.
	/// </summary>
	public void OnSetParam( string s , float value)
    {
        switch( s)
        {
            case "MasterVolume":
                audioData.MasterVolume = value;
                m_AudioMaster.SetFloat("MasterVolume", par2db(audioData.MasterVolume));
                break;

            case "BgmVolume":
                audioData.BgmVolume = value;
                m_AudioMaster.SetFloat("BgmVolume", par2db(audioData.BgmVolume));
                break;

            case "SystemVolume":
                audioData.SystemVolume = value;
                m_AudioMaster.SetFloat("SystemVolume", par2db(audioData.SystemVolume));
                break;

            case "FxVolume":
                audioData.FxVolume = value;
                break;

            case "VoiceVolume":
                audioData.VoiceVolume = value;
                break;

            case "Voice01":
                audioData.subVoiceVolume[0] = value;
                break;

            case "Voice02":
                audioData.subVoiceVolume[1] = value;
                break;

            case "Voice03":
                audioData.subVoiceVolume[2] = value;
                break;

            case "Voice04":
                audioData.subVoiceVolume[3] = value;
                break;

            case "Voice05":
                audioData.subVoiceVolume[4] = value;
                break;

            case "Voice06":
                audioData.subVoiceVolume[5] = value;
                break;

            case "Voice07":
                audioData.subVoiceVolume[6] = value;
                break;

            case "Voice08":
                audioData.subVoiceVolume[7] = value;
                break;

            case "Voice09":
                audioData.subVoiceVolume[8] = value;
                break;

            case "Voice10":
                audioData.subVoiceVolume[9] = value;
                break;

            case "Voice11":
                audioData.subVoiceVolume[10] = value;
                break;

            case "Voice12":
                audioData.subVoiceVolume[11] = value;
                break;

            case "Voice13":
                audioData.subVoiceVolume[12] = value;
                break;

            case "Voice14":
                audioData.subVoiceVolume[13] = value;
                break;

            case "Voice15":
                audioData.subVoiceVolume[14] = value;
                break;

            case "Voice16":
                audioData.subVoiceVolume[15] = value;
                break;

            case "Voice17":
                audioData.subVoiceVolume[16] = value;
                break;

            case "Voice18":
                audioData.subVoiceVolume[17] = value;
                break;

            case "Voice19":
                audioData.subVoiceVolume[18] = value;
                break;

            case "Voice20":
                audioData.subVoiceVolume[19] = value;
                break;

        }
    }

    /// <summary>
    /// Maps a linear slider value to decibels with 40·log10, e.g. 1 gives 0 dB, 0.5 gives about -12
    /// dB, 0.1 gives -40 dB.
    /// </summary>
    public float par2db( float a)
    {
        // Zero is caught first because log10(0) is negative infinity; -80 dB is the value this
        // class uses for a muted channel.
        if (a == 0) return -80;
        return 40.0f * Mathf.Log10(a);
    }

    /// <summary>
    /// Computes 10^(y/10), e.g. -10 gives 0.1.
    /// </summary>
    public float db2par( float y)
    {
        return Mathf.Pow(10.0f, y / 10.0f);
    }

    public void SetOptionViewValue()
    {
        m_MasterSlider.SetSelect(audioData.MasterVolume);
        m_BgmSlider.SetSelect(audioData.BgmVolume);
        m_SystemSlider.SetSelect(audioData.SystemVolume);
        m_FxSlider.SetSelect(audioData.FxVolume);
        m_VoiceSlider.SetSelect(audioData.VoiceVolume);

        // Relies on subVoiceVolume having at least as many entries as this slider array.
        for (int i = 0; i < m_SubVoiceSlider.Length; i++)
        {
            m_SubVoiceSlider[i].SetSelect(audioData.subVoiceVolume[i]);
        }

    }

    /// <summary>
    /// Mutes the effect, voice and all twenty per-voice channels while the panel is open, then
    /// shows the stored values on the sliders.
    /// </summary>
    public void inOptionValueSet()
    {
        m_AudioMaster.SetFloat("FxVolume", -80);
        m_AudioMaster.SetFloat("VoiceVolume", -80);
        for (int i = 0; i < m_maxSlider; i++)
        {
            // The "00" format pads the index to two digits, so i = 0 gives "v01Volume" and i = 19
            // gives "v20Volume".
            string s = string.Format("v{0:00}Volume", i + 1);
            m_AudioMaster.SetFloat(s, -80);
        }

        SetOptionViewValue();
    }

    /// <summary>
    /// Writes every stored volume into the mixer, undoing the muting done by inOptionValueSet.
    /// </summary>
    public void SetOptionValueSet()
    {
        Debug.Log("SetOptionValueSet="+  CoreSystem.SoundManager5.Instance);

        m_AudioMaster.SetFloat("MasterVolume", par2db(audioData.MasterVolume));
        m_AudioMaster.SetFloat("BgmVolume", par2db(audioData.BgmVolume));
        m_AudioMaster.SetFloat("SystemVolume", par2db(audioData.SystemVolume));
        m_AudioMaster.SetFloat("FxVolume", par2db(audioData.FxVolume));
        m_AudioMaster.SetFloat("VoiceVolume", par2db(audioData.VoiceVolume));

        for (int i = 0; i < m_maxSlider; i++)
        {
            string s = string.Format("v{0:00}Volume", i + 1);
            m_AudioMaster.SetFloat(s, par2db(audioData.subVoiceVolume[i]));
        }
    }



    /// <summary>
    /// Fades the CanvasGroup from 0 to 1 over 0.1 s with a linear ease while the panel is made
    /// active.
    /// </summary>
    IEnumerator ShowMotion()
    {
        GetComponent<CanvasGroup>().alpha = 0;

        m_Panel.SetActive(true);

        GetComponent<CanvasGroup>().DOFade(1.0f, 0.1f).SetEase(DG.Tweening.Ease.Linear);

        // Waits for the same 0.1 s so input is unlocked only once the fade has finished.
        yield return new WaitForSeconds(0.1f);

        OnUnlockInputFirst();
        EndModelEvent();

    }

    public override void OnOpen()
    {
        isShow = true;


        // Mutes the previewable channels before the panel is shown.
        inOptionValueSet();
        SetOptionViewValue();
        m_Panel.SetActive(true);

        OnUnlockInputFirst();
        EndModelEvent();
    }

    public override void OnClose()
    {
        soundManager.StopTest();

        // Restores the real mixer levels from the stored values, including any effect and voice
        // changes made while the panel was open.
        SetOptionValueSet();
        m_Panel.SetActive(false);

        EndModelEvent();
    }

    public override void OnKeyUpdate()
    {
        m_OptionControl.OnKeyUpdate();
    }


    /// <summary>
    /// Sends a synthetic pointer click to the return button, so a right click behaves the same as
    /// clicking it.
    /// </summary>
    public override void OnRightClick()
    {
        ExecuteEvents.Execute( transform.Find( "Panel/ButtonPanels/ReturnButton").gameObject , new PointerEventData(EventSystem.current) , ExecuteEvents.pointerClickHandler);
    }
}
