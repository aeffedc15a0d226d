/*
 * Manages the message window's widgets: body text, speaker name and its frame, face image, window
 * background and the wait mark. SetTexts, SetText and SetName write the text and remember the last
 * name in m_nameCache. SetClear restores that cached name, so clearing empties the body but keeps
 * the speaker label. The background and face images are loaded through BinaryLoad.updatePng2Image
 * and then enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AvgSystem
{
    public class AvgWindowHandler : ComponentsBase
    {
        //----------------------------------
        // 変数定義
        //----------------------------------
        string              m_nameCache = string.Empty;

        [SerializeField]
        [CheckComponent("windowImage/NameSize/NameImage/Name")]
        private TextFit     m_CanvasName;
        public TextFit      CanvasName { get { return m_CanvasName; } }

        [SerializeField]
        [CheckComponent("windowImage/NameSize")]
        GameObject          m_CanvasNameSize;

        [SerializeField]
        [CheckComponent("windowImage/Text")]
        Text                m_CanvasText;
        public Text         CanvasText { get { return m_CanvasText; } }

        [SerializeField]
        [CheckComponent("windowImage/MarkImage")]
        Image               m_markImage;

        [SerializeField]
        [CheckComponent("windowImage/FaceImage")]
        private Image       m_CanvasFaceImage;

        [SerializeField]
        [CheckComponent("windowImage")]
        private Image       m_CanvasWindowImage;

        [SerializeField]
        [CheckComponent("windowImage/NameSize/NameImage")]
        private Image       m_CanvasNameImage;

        public Image        CanvasFaceImage { get { return m_CanvasFaceImage; } }

        //----------------------------------
        // 標準メソッド
        //----------------------------------
        void Start()
        {
        }

        void Update()
        {

        }

        //----------------------------------
        // 機能定義
        //----------------------------------
        public void SetClear()
        {
            m_CanvasText.text = string.Empty;
            m_CanvasText.transform.localScale = Vector3.one;
            m_CanvasText.transform.localEulerAngles = Vector3.zero;
            
            // The name text is restored from the cache rather than emptied, and the name frame
            // keeps the visibility SetName last gave it.
            m_CanvasName.text = m_nameCache;
            m_CanvasName.transform.localScale = Vector3.one;
            m_CanvasName.transform.localEulerAngles = Vector3.zero;

            m_CanvasFaceImage.enabled = false;
            m_CanvasFaceImage.sprite = null;

            // The window image is disabled with its sprite removed.
            m_CanvasWindowImage.enabled = false;
            m_CanvasWindowImage.sprite = null;
        }

        public void SetMark(bool b)
        {
            m_markImage.gameObject.SetActive(b);
        }

        public void SetTexts(avgViewTextData obj)
        {
            // A null data object is ignored and leaves the window unchanged.
            if (obj != null)
            {
                SetText(obj.name, obj.text);
                m_CanvasText.fontSize = obj.textsize;
                m_CanvasText.color = obj.textcolor.toColor();
                m_CanvasName.color = obj.namecolor.toColor();
            }
        }

        public void SetText(string nam, string txt)
        {
            // Semicolons in script text become line breaks; for example, "a;b" is shown as two
            // lines.
            m_CanvasText.text = txt.Replace(";", "\n");
            SetName(nam);
        }

        public void SetName(string nam)
        {
            m_nameCache = nam;
            // The name frame is shown only for a non-empty name, so narration without a speaker
            // hides it.
            m_CanvasNameSize.SetActive(!string.IsNullOrEmpty(m_nameCache));
            m_CanvasName.text = m_nameCache;
        }

        public void SetColor(Color c)
        {
            m_CanvasText.color = c;
            m_CanvasName.color = c;
        }

        public void SetWindowImage(string nam, BinaryLoad.LoadType md)
        {
            BinaryLoad.updatePng2Image(m_CanvasWindowImage, nam, 0.5f, 0.5f, md);
            m_CanvasWindowImage.enabled = true;
        }

        public void SetWindowAlpha(float al)
        {
            // Only the window and name backgrounds are faded, tinted white with the given alpha;
            // this replaces any earlier tint, and the text keeps its own color.
            m_CanvasWindowImage.color = new Color(1f, 1f, 1f, al);
            m_CanvasNameImage.color = new Color(1f, 1f, 1f, al);
        }

        public void SetFaceImage(string nam, BinaryLoad.LoadType md, bool en)
        {
            BinaryLoad.updatePng2Image(m_CanvasFaceImage, nam, 0.5f, 0.5f, md);
            // Unlike SetWindowImage, which always enables its image, the face is enabled according
            // to the caller's flag.
            m_CanvasFaceImage.enabled = en;
        }
    }
}
