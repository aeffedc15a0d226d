/*
 * Backlog window built on coreListExpander, which reuses list items and fills each one through
 * this class's ICoreListExpander callbacks, using a data index. SetLog inserts the newest line at
 * index 0 of a static list shared by every instance and drops the line at the end once the count
 * passes lineMax, so index 0 is the latest line. OnOpen activates the log object, stores and stops
 * voice, gives the expander the current line count and unlocks input. OnClose moves the log object
 * off screen and clears the shown flags. Start registers this object with the expander through
 * SetInit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace AvgSystem
{
    /// <summary>
    /// ログ画面の処理。
    /// </summary>
    public class AvgCanvasLogControl2 : ControlBase, CoreSystem.ICoreListExpander
    {
        private avgDataControlUser controlData;
        [SerializeField]
        [SetComponent("logObject")]
        private GameObject m_logObject;
        public bool logWindowEnable = false;

        /// <summary>
        /// Static, so every instance of this class shares one backlog, ordered newest first.
        /// </summary>
        private static List<LogControlData> backLog = new List<LogControlData>();

        [SerializeField]
        [SetComponent("ListPanel")]
        private CoreSystem.coreListExpander _coreListExpander;

        /// <summary>
        /// Most lines kept; SetLog drops the oldest from the end once the count goes above this.
        /// </summary>
        [SerializeField]
        private int lineMax = 50;


        private void Awake()
        {
            m_logObject.SetActive(false);
        }
		
		// Use this for initialization
		void Start () {
            // Registers this object as the callback target the expander uses for OnSetDrawData and
            // OnSetNavigation.
            _coreListExpander.SetInit(this);
        }
		
		// Update is called once per frame
		void Update () {
        }

        /// <summary>
        /// ログ1行追加。
        /// </summary>
        /// <param name="nm">会話者</param>
        /// <param name="tx">テキスト</param>
        /// <param name="vc">ボイス名</param>
        public void SetLog(string nm, string tx, string vc)
        {
           // Lines with empty text are ignored, and an empty speaker name is not bracketed.
           if(!string.IsNullOrEmpty(tx))
           {
               if(!string.IsNullOrEmpty(nm)){
                   nm = string.Format("【{0}】", nm);
               }

                // Inserting at 0 keeps the newest line first, so trimming the last index drops the
                // oldest.
                backLog.Insert(0, new LogControlData(nm, tx, vc));
               if (backLog.Count > lineMax)
               {
                   backLog.RemoveAt(backLog.Count - 1);
               }
               Debug.Log("logset(" + backLog.Count + ")= ");
           }
        }


        /// <summary>
        /// ウインドウのオープン。
        /// </summary>
        public void Show()
        {
            if (isShow) return;
            isShow = true;
            // スクリーン上のUIの処理が可能になる
            CoreModalControl.Instance.activeModal(gameObject);
        }

        protected void ShowEnd()
        {
        }

        /// <summary>
        /// ウインドウのクローズ。
        /// </summary>
        public void Hide()
        {
            CoreModalControl.Instance.restorModal(gameObject);
        }

        protected void HideEnd()
        {
            rectTransform.anchoredPosition = new Vector2(1280, 720);
            logWindowEnable = false;
            m_logObject.SetActive(false);
            isShow = false;
        }

        public override void OnOpen()
        {
            if (isShow) return;

            isShow = true;
            m_logObject.SetActive(true);

            soundManager.StorVoice();
            // ログ表示中はボイス再生停止
            soundManager.StopVoice();

            m_logObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

            // The line count is handed to the expander only here, when the window opens.
            _coreListExpander.SetDataCount(backLog.Count);

            OnUnlockInput();
            
            EndModelEvent();
        }

        /// <summary>
        /// モーダルクローズ時のコールバック。
        /// </summary>
        public override void OnClose()
        {
            // ボイス停止、再生中のテキストの終了
            soundManager.StopVoice();
            // ログオブジェクトを移動 
            m_logObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(1280, 720);
            logWindowEnable = false;
            m_logObject.SetActive(false);
            isShow = false;
            EndModelEvent();
        }

        /// <summary>
        /// キー押下の入力。
        /// </summary>
        public override void OnKeyUpdate()
        {
            if (Input.GetButtonDown("Cancel") || Input.GetButtonDown("AvgLog"))
            {
                OnRightClick();
            }else if(_coreListExpander.IsDownerExtend && Input.GetAxisRaw("Mouse ScrollWheel") < 0.0f )
            {
                OnRightClick();
            }
        }

        /// <summary>
        /// キー右クリックの入力。
        /// </summary>
        public override void OnRightClick()
        {
            CoreModalControl.ExecuteEventClick("logObject/logButton");
        }

        /// <summary>
        /// クリックの入力。
        /// </summary>
        public override void OnClick()
        {
        }

        /// <summary>
        /// モーダル登録時の処理。
        /// </summary>
        public override void OnAddModal()
        {
        }

        /// <summary>
        /// 「戻る」ボタンを押した場合の処理。
        /// </summary>
        public void OnCloseClick()
        {
            // Closes by restoring the modal, the same call Hide uses.
            CoreModalControl.Instance.restorModal(gameObject);
        }

        /// <summary>
        /// Listのアイテムが使い回しされます
        /// dataNoは-1かdataCountを超えている場合は非表示にしてください
        /// </summary>
        public void OnSetDrawData(GameObject g, int n, bool b)
        {
            AvgLogPanelHandler obj = g.GetComponent<AvgLogPanelHandler>();

            // An index of -1, or one at or beyond the line count, hides the reused item; otherwise
            // the item shows line n, where 0 is the newest.
            if (n != -1 && n < backLog.Count)
            {
                obj.SetLogView(backLog[n]);
                obj.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
            }
        }

        /// <summary>
        /// Listでselectedを管理している場合生成された直後は無効です
        /// 表示中のすべてのGameObjectを渡してください
        /// </summary>
        public void OnSetNavigation(GameObject[] g)
        {
            // Turns the shown items into Selectables and passes them to SetterSelectable with 1.
            UnityEngine.UI.Selectable[] bt = NavigationSetters.ConvertArray(g);
            NavigationSetters.SetterSelectable(bt, 1);
        }
    }
}
