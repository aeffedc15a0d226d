/*
 * Displays one entry of a dialogue log. SetLogView fills the name and body text from a
 * LogControlData and remembers the entry's voice clip name. The voice icon is shown, and
 * OnPlayVoice replays the clip through soundManager, only when that name is non-empty and not
 * "Stop". SetColor gives the row's button a faint white tint or makes it fully transparent, and
 * SetActive shows or hides the inner panel.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;


namespace AvgSystem
{
    public class AvgLogPanelHandler : ComponentsBase
    {

        [SerializeField]
        [SetComponent("panel")]
        GameObject _panel;
        [SerializeField]
        [SetComponent("panel/NameText")]
        Text nametext;
        [SerializeField]
        [SetComponent("panel/Text")]
        Text logtext;
        [SerializeField]
        [SetComponent("panel/VoiceImage")]
        GameObject VoiceImage;
        [SerializeField]
        [SetComponent("this")]
        Button m_panelButton;

        /// <summary>
        /// An empty name and "Stop" both count as no voice, for the icon and for playback alike.
        /// </summary>
        string voiceName = string.Empty;
        public override void ResetControlComponents()
        {
            m_panelButton = this.GetComponent<Button>();
        }
        public override void SetControlComponents()
        {
            m_panelButton = this.GetComponent<Button>();
        }
        void Awake()
        {
        }
        // Use this for initialization
        void Start()
        {
        }
        void Update()
        {
        }
        public void SetActive(bool b)
        {
            _panel.SetActive(b);
        }

        public void SetColor(bool cl)
        {
            // ColorBlock is a struct, so the edited copy must be assigned back to the button
            // before it takes effect.
            ColorBlock cb = m_panelButton.colors;
            if (cl)
            {
                cb.normalColor = new Color(1, 1, 1, 0.1f);
            }
            else
            {
                cb.normalColor = new Color(1, 1, 1, 0f);
            }
            m_panelButton.colors = cb;
        }

        public void SetLogView(LogControlData ld)
        {
            nametext.text = ld.name;
            // Each semicolon becomes a line break, so "Hi;there" shows as two lines.
            logtext.text = ld.text.Replace(";", "\n");
            voiceName = ld.voice;
            if (VoiceImage)
                VoiceImage.SetActive(!string.IsNullOrEmpty(voiceName) && voiceName != "Stop");
        }

        public void OnPlayVoice()
        {
            if (!string.IsNullOrEmpty(voiceName) && voiceName != "Stop")
            {
                soundManager.PlayVoice(voiceName, false, false);
            }
        }
    }
}
