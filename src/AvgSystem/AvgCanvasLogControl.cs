/*
 * Backlog window that keeps the latest dialogue lines and shows them on a fixed set of panel
 * objects, which are moved and refilled as the back panel scrolls. SetLog appends to a static list
 * shared by every instance and drops the oldest line once the count passes lineMax. OnOpen
 * activates the log object, stores and stops voice, calls setLock with the first panel and draws
 * through LogUpdate, which works out the scroll offset and calls DrawLog. OnClose and HideEnd move
 * the log object off screen and clear the shown flags. The panel code needs at least ten panels,
 * and index 9 serves as a spare that wraps to either end.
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
    public class AvgCanvasLogControl : ControlBase
    {
        private avgDataControlUser controlData;
        [SerializeField]
        [SetComponent("logObject")]
        private GameObject m_logObject;
        [SerializeField]
        private GameObject[] m_logPanels;
        [SerializeField]
        [SetComponent("logObject/logPanel/Panel")]
        private RectTransform m_logBackPanel;
        [SerializeField]
        [SetComponent("logObject/logScrollbar")]
        private Scrollbar m_logScrollbar;
        /// <summary>
        /// Set false by HideEnd and OnClose; nothing in this class sets it true.
        /// </summary>
        public bool logWindowEnable = false;

        /// <summary>
        /// Most lines kept; SetLog removes the oldest line once the count goes above this.
        /// </summary>
        [SerializeField]
        private int lineMax = 20;

        /// <summary>
        /// Static, so every instance of this class reads and writes the same backlog; the oldest
        /// line is at index 0.
        /// </summary>
        private static List<LogControlData> backLog = new List<LogControlData>();

        /// <summary>
        /// コンポーネントのリセット。
        /// </summary>
        public override void ResetControlComponents()
        {
            SetControlComponents();
        }

        /// <summary>
        /// コンポーネントの設定。
        /// </summary>
        public override void SetControlComponents()
        {
        }


        /// <summary>
        /// Hides the log object at load, so it is visible only after OnOpen activates it.
        /// </summary>
        private void Awake()
        {
            m_logObject.SetActive(false);
        }
		
		// Use this for initialization
		void Start () {
            // Hides every panel but the last, because the loop stops at Length - 1.
            for(int i=0; i<m_logPanels.Length - 1; i++)
            {
                m_logPanels[i].SetActive(false);
            }
        }
		
		// Update is called once per frame
		void Update () {
           
        }

        /// <summary>
        /// ログパネル更新。
        /// </summary>
        public void LogUpdate()
        {
            // ログ1個以上表示時、
            if (backLog.Count > 0 && isShow)
            {
                // パネルサイズ
                float psay = m_logPanels[0].GetComponent<RectTransform>().sizeDelta.y;

                // スクロール位置
                float p = m_logBackPanel.anchoredPosition.y - psay / 2;
                // m is the offset within one panel height and n is how many panel heights have
                // been scrolled. Example: with a height of 80 and a back panel at y 230, p is 190,
                // m is 30 and n is 2.375, which DrawLog receives as 2.
                float m = p % psay;
                float n = Mathf.Abs(p / psay);

                RectTransform rt;
                for(int i = 0; i < m_logPanels.Length; i++)
                {
                    rt = m_logPanels[i].GetComponent<RectTransform>();
                    // Stacks the panels one height apart, shifted by m, so they move smoothly
                    // within one panel height while the shown lines change only at whole steps.
                    rt.anchoredPosition = new Vector2(0, psay / 2 + m + i * psay);                    
                }

                // スクロールで画面外になったパネルを更新。
                RectTransform p010 = m_logPanels[9].GetComponent<RectTransform>();

                // Positions of the first and ninth panels after restacking, used to place the
                // spare panel 9.
                float p00 = m_logPanels[0].GetComponent<RectTransform>().anchoredPosition.y;
                float p08 = m_logPanels[8].GetComponent<RectTransform>().anchoredPosition.y;

                // Below zero, spare panel 9 goes one height past panel 8; above zero, it goes one
                // height before panel 0. At exactly zero it stays where the restack put it.
                if (p00 < 0)
                {
                    p010.anchoredPosition = new Vector2(0, p08 + psay);
                }
                else if (p00 > 0)
                {
                    p010.anchoredPosition = new Vector2(0, p00 - psay);
                }

                // The cast truncates n, so partial scrolling picks the same lines until a full
                // panel height is passed.
                DrawLog((int)n);
            }
        }

        /// <summary>
        /// ログ1行追加。
        /// </summary>
        /// <param name="nm">会話者</param>
        /// <param name="tx">テキスト</param>
        /// <param name="vc">ボイス名</param>
        public void SetLog(string nm, string tx, string vc)
        {
           // Lines with empty text are ignored, and an empty speaker name stays empty instead of
           // being bracketed.
           if(!string.IsNullOrEmpty(tx))
           {
               if(!string.IsNullOrEmpty(nm)){
                   nm = string.Format("【{0}】", nm);
               }

                // The newest line goes at the end, so trimming index 0 drops the oldest.
                backLog.Add(new LogControlData(nm, tx, vc));
               if (backLog.Count > lineMax)
               {
                   backLog.RemoveAt(0);
               }
               Debug.Log("logset(" + backLog.Count + ")= ");
           }
        }


        /// <summary>
        /// ウインドウのオープン。
        /// </summary>
        public void Show()
        {
            // Returns at once when already shown, so activeModal is not called twice.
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
            // Same reset as OnClose, but it moves this component's own rectTransform, not the log
            // object.
            rectTransform.anchoredPosition = new Vector2(1280, 720);
            logWindowEnable = false;
            m_logObject.SetActive(false);
            isShow = false;
        }


        /// <summary>
        /// ログパネルの再表示。
        /// </summary>
        /// <param name="n">スクロールバーの位置</param>
        public void DrawLog(int n)
        {
            float psay = m_logPanels[0].GetComponent<RectTransform>().sizeDelta.y;
            int y = (int)((backLog.Count - 1) * psay);
            int s = backLog.Count - 1 - n;
            s = s < 0 ? 0 : s;
            // With an empty log, s ends at -1 after both clamps, and the loop below then hides
            // every panel.
            s = s >= backLog.Count ? backLog.Count - 1 : s;

            for(int i = 0, cnt = s; i < m_logPanels.Length - 1; i++, cnt--)
            {
                // A panel is shown only when there are more lines than its index and the line
                // index has not dropped below zero.
                if (backLog.Count > i && cnt >= 0)
                {
                    m_logPanels[i].GetComponent<AvgLogPanelHandler>().SetLogView(backLog[cnt]);
                    m_logPanels[i].SetActive(true);
                }
                else
                {
                    m_logPanels[i].SetActive(false);
                }
			}

            float p00 = m_logPanels[0].GetComponent<RectTransform>().anchoredPosition.y;     
            // Spare panel 9 takes the line nine below s when the stack has moved down and s is
            // above 9. When the stack has moved up, it takes the line after s.
            if (p00 < 0 && s > 9)
            {
                m_logPanels[9].GetComponent<AvgLogPanelHandler>().SetLogView(backLog[s - 9]);
            }
            else if (p00 > 0 && backLog.Count > 0)
            {
                m_logPanels[9].GetComponent<AvgLogPanelHandler>().SetLogView(backLog[s + 1]);
            }

            // The back panel's height is line count times panel height, so the scroll range covers
            // every line; the width stays 1280.
            m_logBackPanel.sizeDelta = new Vector2(1280, backLog.Count * psay);
        }


        public override void OnOpen()
        {
            if (isShow) return;

            isShow = true;
            m_logObject.SetActive(true);

            // Voice is stored and then stopped while the log is open.
            soundManager.StorVoice();
            // ログ表示中はボイス再生停止
            soundManager.StopVoice();

            // Brings the log object on screen; OnClose moves it back out to (1280, 720).
            m_logObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

            CoreModalControl.Instance.setLock(true, m_logPanels[0]);

            // Draws the panels before EndModelEvent finishes the open.
            LogUpdate();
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
            Vector2 newpos = m_logBackPanel.anchoredPosition;

            // Both the Cancel and AvgLog buttons go through OnRightClick, which clicks the log
            // button.
            if (Input.GetButtonDown("Cancel") || Input.GetButtonDown("AvgLog"))
            {
                OnRightClick();
            }

        }

        /// <summary>
        /// キー移動の入力。
        /// </summary>
        /// <param name="b">true上 false下</param>
        public void OnUpDownList(bool b)
        {
            // Moves the back panel one 80-unit step and snaps it to a multiple of 80, kept between
            // -size.y + 720 and 0. Example: from y -130, a down step gives -50, which floors to
            // -80; from y 130, an up step gives 50, which floors to 0.
            Vector2 newpos = m_logBackPanel.anchoredPosition;
            Vector2 size = m_logBackPanel.sizeDelta;
            if (b)
            {
                newpos.y = newpos.y - (80);
                newpos.y = Mathf.Floor(newpos.y / 80) * 80;
                // Lower bound keeps the panel from scrolling further than its height minus one
                // 720-unit screen.
                if (newpos.y < -size.y + 720)
                {
                    newpos.y = -size.y + 720;
                }
                m_logBackPanel.anchoredPosition = newpos;
            }
            else
            {
                newpos.y = newpos.y + (80);
                newpos.y = Mathf.Floor(newpos.y / 80) * 80;
                // Upper bound: the panel never goes above 0.
                if (newpos.y > 0)
                {
                    newpos.y = 0;
                }
                m_logBackPanel.anchoredPosition = newpos;
            }
        }

        /// <summary>
        /// キー右クリックの入力。
        /// </summary>
        public override void OnRightClick()
        {
            // Sends a click to the "logObject/logButton" path through CoreModalControl.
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
    }
}
