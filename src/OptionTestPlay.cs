/*
 * Plays a sample clip at the volume of the audio setting tied to this object. The object's name
 * picks the setting: a name containing Volume picks a main volume, and any other name is read as
 * Voice followed by a number that picks a sub-voice. The chosen volumes are converted to decibels
 * and written to the mixer's Test and TestChild parameters before the clip plays.
 */
using UnityEngine;
using UnityEngine.Audio;
using CoreSystem;
using UnityEngine.UI;
/// <summary>
/// テスト再生
/// </summary>
public class OptionTestPlay : ComponentsBase
{
    [SerializeField]
    AudioMixer m_AudioMaster = null;
    [SerializeField]
    AudioClip m_AudioClip = null;

    public AudioDataSet audioData
    {
        get
        {
            if (m_audioData == null)
            {
                m_audioData = GameDatas.Instance.optionData.audioOption;
            }
            return m_audioData;
        }
    }

    private AudioDataSet m_audioData;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// A name without Volume must be Voice followed by a number; Voice3 gives index 2. Any other
    /// name makes int.Parse throw.
    /// </summary>
    public void testSoundPlay()
    {
        SoundManager5.Instance.StopTest();
        string name=string.Empty;
        int no=-1;
        string CN= this.gameObject.name;
        if (CN.IndexOf("Volume") != -1) {
            name = CN;
        }else  {
            name= "Voices";
            no =int.Parse(CN.Replace("Voice", string.Empty))-1;
        }

        switch (name) {
            case "SystemVolume":
                m_AudioMaster.SetFloat("Test", par2db(audioData.SystemVolume));
                // TestChild is set to 0 dB, so only the Test level changes the sound for the main
                // volumes.
                m_AudioMaster.SetFloat("TestChild", 0);
                break;
            case "FxVolume":

                m_AudioMaster.SetFloat("Test", par2db(audioData.FxVolume));
                m_AudioMaster.SetFloat("TestChild", 0);
                break;
            case "VoiceVolume":

                m_AudioMaster.SetFloat("Test", par2db(audioData.VoiceVolume));
                m_AudioMaster.SetFloat("TestChild", 0);
                break;
            case "Voices":

                m_AudioMaster.SetFloat("Test", par2db(audioData.VoiceVolume));
                m_AudioMaster.SetFloat("TestChild", par2db(audioData.subVoiceVolume[no]));
                Debug.Log(name + "/" + no + "/" + audioData.subVoiceVolume[no]);
                break;
        }

        if (m_AudioClip != null)
        {
            SoundManager5.Instance.PlayTest(m_AudioClip, name == "Voices");
        }

        
    }




    /// <summary>
    /// Converts a 0..1 level to mixer decibels as 40 log10, so 0.5 gives about -12.04. Zero maps to
    /// -80 because log10 of zero is negative infinity.
    /// </summary>
    public float par2db(float a)
    {
        if (a == 0) return -80f;
        return 40f * Mathf.Log10(a);
    }

    public float db2par(float y)
    {
        return Mathf.Pow(10, y / 10);
    }
}
