/*
 * Shows a modal panel listing the tactics of the units in the second battle division as a 6×5 grid
 * of buttons, with one column per unit slot and one row per tactic slot, and shows a description
 * and icon for the hovered slot. OnOpen fills the grid through Init, which then starts ShowMotion.
 * OnWindowHide runs HideMotion, which saves data and hands the modal back. The isMove flag stays
 * up for the whole of each slide animation, and while it is up OnEnter, OnExit and OnRightClick do
 * nothing. TagExec queues tag strings on the view, and input opens again through OnCallback once
 * the view runs its callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DataSet;

namespace BattleSystem
{
    /// <summary>
    /// Tactics内容表示画面
    /// </summary>
    public class TacticsControl : ControlBase
    {
        /// <summary>
        /// View whose cue TagExec clears, fills with tags and runs.
        /// </summary>
        [SerializeField]BattleView m_ViewBase = null;      //!< ビュークラス
        /// <summary>
        /// Source of the division data; Init reads entry 1 of its battleDivision.
        /// </summary>
        [SerializeField] BattleCalc bc;
        /// <summary>
        /// HideMotion clears its endTacticsShow flag once the panel has slid away.
        /// </summary>
        [SerializeField] BattleControl m_battleControl;
        
        /// <summary>
        /// Thirty grid buttons in column order: index i * 5 + k is unit column i, tactic row k, so
        /// unit 2's fourth slot (k = 3) is button 13.
        /// </summary>
        [SerializeField] List<GameObject> button;
        /// <summary>
        /// Object whose child "Text" shows the hovered tactic's level, name and description.
        /// </summary>
        [SerializeField] GameObject comment;
        /// <summary>
        /// Image showing the hovered unit's icon, or a fixed placeholder sprite after OnExit.
        /// </summary>
        [SerializeField] GameObject icon;
        /// <summary>
        /// Panel slid into place by ShowMotion and away by HideMotion.
        /// </summary>
        [SerializeField] GameObject panel;

        /// <summary>
        /// Division shown in the grid; Init sets it, and MakeButton and OnEnter read it, so Init
        /// must run before either.
        /// </summary>
        DivisionData dv;
        /// <summary>
        /// True while a show or hide animation runs.
        /// </summary>
        bool isMove;


        /// <summary>
        /// 初期化
        /// </summary>
        public override void ResetControlComponents()
        {
            SetControlComponents();
        }

        /// <summary>
        /// Modal追加
        /// </summary>
        public override void OnAddModal()
        {
        }

        /// <summary>
        /// 起動初期化1回のみ
        /// </summary>
        private void Start()
        {
            // Starts with an empty description so nothing shows before the first hover.
            comment.transform.Find("Text").GetComponent<Text>().text = string.Empty;
            SetNavigation();
        }

        /// <summary>
        /// Links the 30 buttons into two blocks of three columns: columns 0–2 and 3–5 each wrap
        /// left and right among themselves, and moving down from a column's bottom row goes to the
        /// top of the column three away. For example, down from button 4 (column 0, row 4) reaches
        /// button 15 (column 3, row 0).
        /// </summary>
        private void SetNavigation()
        {
            Navigation nav;

            for (int i = 0; i < 6; i++)
            {
                for (int k = 0; k < 5; k++)
                {
                    // Navigation is a struct, so this is a copy that must be written back at the
                    // end of the loop body.
                    nav = button[i * 5 + k].GetComponent<Button>().navigation;

                    // 上下の制御
                    if (k == 4)
                    {
                        // Columns 0↔3, 1↔4 and 2↔5 are paired for vertical wrapping in both
                        // directions.
                        if (i == 0) nav.selectOnDown = button[15].GetComponent<Button>();
                        if (i == 1) nav.selectOnDown = button[20].GetComponent<Button>();
                        if (i == 2) nav.selectOnDown = button[25].GetComponent<Button>();
                        if (i == 3) nav.selectOnDown = button[ 0].GetComponent<Button>();
                        if (i == 4) nav.selectOnDown = button[ 5].GetComponent<Button>();
                        if (i == 5) nav.selectOnDown = button[10].GetComponent<Button>();
                    }
                    else
                    {
                        nav.selectOnDown = button[i * 5 + k + 1].GetComponent<Button>();
                    }

                    if (k == 0)
                    {
                        if (i == 0) nav.selectOnUp = button[19].GetComponent<Button>();
                        if (i == 1) nav.selectOnUp = button[24].GetComponent<Button>();
                        if (i == 2) nav.selectOnUp = button[29].GetComponent<Button>();
                        if (i == 3) nav.selectOnUp = button[ 4].GetComponent<Button>();
                        if (i == 4) nav.selectOnUp = button[ 9].GetComponent<Button>();
                        if (i == 5) nav.selectOnUp = button[14].GetComponent<Button>();
                    }
                    else
                    {
                        nav.selectOnUp = button[i * 5 + k - 1].GetComponent<Button>();
                    }

                    // Right steps to the next column in the block and left to the previous,
                    // wrapping: from column 2, right returns to column 0.
                    if (i == 0) { nav.selectOnLeft = button[10 + k].GetComponent<Button>(); nav.selectOnRight = button[5 + k].GetComponent<Button>(); }
                    if (i == 1) { nav.selectOnLeft = button[0 + k].GetComponent<Button>(); nav.selectOnRight = button[10 + k].GetComponent<Button>(); }
                    if (i == 2) { nav.selectOnLeft = button[5 + k].GetComponent<Button>(); nav.selectOnRight = button[0 + k].GetComponent<Button>(); }
                    if (i == 3) { nav.selectOnLeft = button[25 + k].GetComponent<Button>(); nav.selectOnRight = button[20 + k].GetComponent<Button>(); }
                    if (i == 4) { nav.selectOnLeft = button[15 + k].GetComponent<Button>(); nav.selectOnRight = button[25 + k].GetComponent<Button>(); }
                    if (i == 5) { nav.selectOnLeft = button[20 + k].GetComponent<Button>(); nav.selectOnRight = button[15 + k].GetComponent<Button>(); }

                    // Without this assignment the edited copy would be discarded.
                    button[i * 5 + k].GetComponent<Button>().navigation = nav;
                }
            }
        }

        
        /// <summary>
        /// Sets the label of button (i, k): blank for a null tactic, otherwise "Lv.&lt;cost /
        /// 100&gt; &lt;name&gt;", so cost 300 gives "Lv.3".
        /// </summary>
        private void MakeButton(int i, int k, TacticsDataSet tds)
        {
            if (tds == null)
            {
                button[i * 5 + k].transform.Find("Text").GetComponent<Text>().text = string.Empty;
            }
            else
            {
                string s = "<color=white>";
                // The entry is starred in magenta only when both its id and the column match the
                // division's tactics entry; the id alone would star that tactic in every column
                // that has it.
                if (tds.id == dv.tactics.id && dv.tactics.user == i)
                {
                    s = "<color=magenta>★";
                }
                button[i * 5 + k].transform.Find("Text").GetComponent<Text>().text = s + " Lv." + tds.cost / 100 + " " + tds.name + "</color>";
            }
        }


        /// <summary>
        /// 戦術設定初期化
        /// </summary>
        public void Init()
        {
            // Always the division at index 1.
            dv = bc.battleDivision[1];

            for (int i = 0; i < dv.divs.Length; i++)
            {
                // Slots where CheckUnit fails get all five labels blanked.
                if (dv.CheckUnit(i))
                {
                    UnitData ud = dv.unit[i];
                    for (int k = 0; k < ud.tactics.Count; k++)
                    {
                        // Takes the first user tactic with the same id whose level does not exceed
                        // the unit's level; Find gives null when none qualifies, and MakeButton
                        // then blanks that label.
                        TacticsDataSet tds = GameDatas.Instance.userData.tacticsDatas.Find(a => a.id == ud.tactics[k].id && a.level <= ud.level);
                        MakeButton(i, k, tds);
                    }
                }
                else
                {
                    for (int k = 0; k < 5; k++)
                    {
                        MakeButton(i, k, null);
                    }
                }
            }
            
            // The grid is filled before the show animation starts.
            StartCoroutine(ShowMotion());
        }


        /// <summary>
        /// 戦術設定複数タグ実行コールバック処理
        /// </summary>
        public void OnCallback()
        {
            // Invoked by the view after the tag cue, ending the input lock set in TagExec.
            OnUnlockInput();
        }

        /// <summary>
        /// 戦術設定カップ入り
        /// </summary>
        public void OnEnter(int i)
        {
            if (isMove) return;

            // The argument packs unit and slot as unit * 10 + slot, so 23 means unit 2, slot 3.
            int u = i / 10;
            int n = i % 10;
            // A divs entry of -1 marks an empty unit slot; nothing changes then.
            if (dv.divs[u] == -1) return;

            UnitData ud = dv.unit[u];
            // A slot beyond the unit's tactic list clears the description.
            if (n >= ud.tactics.Count) { OnExit(); return; }
            TacticsDataSet tds = GameDatas.Instance.userData.tacticsDatas.Find(a => a.id == ud.tactics[n].id && a.level <= ud.level);

            // アイコン画像、表示処理
            icon.GetComponent<Image>().sprite = Resources.Load<Sprite>(ud.image1[4]);
            // The icon is already set above, but OnExit replaces it with the placeholder when no
            // tactic qualifies.
            if (tds == null)
            {
                OnExit();
            }
            else
            {
                string s = "Lv." + tds.cost / 100 + " " + tds.name + "\n";

                // Semicolons in the stored description become line breaks.
                s += tds.comment.Replace(';','\n');
                comment.transform.Find("Text").GetComponent<Text>().text = s;
            }
        }

        /// <summary>
        /// 戦術説明の消去
        /// </summary>
        public void OnExit()
        {
            if (isMove) return;

            comment.transform.Find("Text").GetComponent<Text>().text = string.Empty;
            icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("ic9998");
        }

        /// <summary>
        /// ショーモーション
        /// </summary>
        public IEnumerator ShowMotion()
        {
            Debug.Log("+++戦術設定表示開始+++");
            // 画面効果
            isShow = true;
            // Hover and right-click stay disabled until the slide ends.
            isMove = true;
            gameObject.SetActive(true);
            // Pixel snapping is off while the panel moves and comes back on once it rests.
            GetComponent<Canvas>().pixelPerfect = false;

            // Fades from fully transparent; the 0.2 s fade ends well before the 0.5 s slide.
            canvasGroup.alpha = 0f;
            // Elastic easing makes the panel overshoot and settle at y 100.
            panel.GetComponent<RectTransform>().DOAnchorPosY(100, 0.5f).SetEase(Ease.OutElastic);
            canvasGroup.DOFade(1.0f, 0.2f).SetEase(Ease.Linear);

            yield return new WaitForSeconds(0.5f);
            GetComponent<Canvas>().pixelPerfect = true;

            // The modal system is locked only after the panel is in place.
            CoreModalControl.Instance.setLock(true);
            Debug.Log("+++戦術設定表示+++");
            isMove = false;
        }

        /// <summary>
        /// ハイドモーション
        /// </summary>
        public IEnumerator HideMotion()
        {
            Debug.Log("---戦術設定消去開始---");
            
            isMove = true;
            // Data is saved at the start of closing, before the slide.
            GameDatas.Instance.saveSystemDatas();
            
            GetComponent<Canvas>().pixelPerfect = false;
            panel.GetComponent<RectTransform>().DOAnchorPosY(620, 0.5f).SetEase(Ease.OutCubic);
            canvasGroup.DOFade(0.0f, 0.2f).SetEase(Ease.Linear);
            // This wait is twice the 0.5 s slide, so the flags reset only after the motion ends.
            yield return new WaitForSeconds(1.0f);
            GetComponent<Canvas>().pixelPerfect = true;
            isMove = false;
            isShow = false;

            // Marks the tactics display as finished, then gives the modal back.
            m_battleControl.endTacticsShow = false;
            CoreModalControl.Instance.restorModal(this.gameObject);

            Debug.Log("---戦術設定消去---");
        }

        /// <summary>
        /// ウィンドウ　i_Close時に受けるイベント
        /// </summary>
        public void OnWindowHide()
        {
            Debug.Log("OnWindowHide()");
            StartCoroutine(HideMotion());
        }

        /// <summary>
        /// 開く
        /// </summary>
        public override void OnOpen()
        {
            isShow = true;
            Debug.Log("<color=red><b>TacticsControl.OnOpen()</b></color>");
            panel.SetActive(true);
            // Init also starts the show animation.
            Init();
            OnUnlockInputFirst();
            EndModelEvent();
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        public override void OnClose()
        {
            Debug.Log("OnClose()");
            EndModelEvent();
        }


        /// <summary>
        /// タグ文字実行
        /// </summary>
        public void TagExec(List<string> tags)
        {
            Debug.Log("<color=red><b>　->TagExec() tags.Count=" + tags.Count + "</b></color>");
            // The logged time covers only the span until ExecCue returns.
            float sw = Time.realtimeSinceStartup;
            // 入力を停止します
            OnlockInput();
            m_ViewBase.ResetCue();
            // キューにタグを追加します
            foreach (string tag in tags)
            {
                m_ViewBase.AddCue(tag);
            }
            // 時間が掛かる処理かもしれないのでコールバックを用意しました
            m_ViewBase.ExecCue(new UnityEngine.Events.UnityAction(OnCallback));
            sw = Time.realtimeSinceStartup - sw;
            Debug.Log("<b>タグ実行処理時間 : " + sw.ToString("0.00000") + "</b>");
        }

        /// <summary>
        /// 入力コントロールクレームメソッド
        /// </summary>
        public override void OnKeyUpdate()
        {
        }

        /// <summary>
        /// 入力クレームメソッド
        /// </summary>
        public override void OnRightClick()
        {
            // Ignored during animations; otherwise it clicks "Panel/Return" through the modal
            // system.
            if (!isMove)
            {
                Debug.Log("右くりっく");
                CoreModalControl.ExecuteEventClick("Panel/Return");
            }
        }

        /// <summary>
        /// 入力クレームメソッド
        /// </summary>
        public override void OnClick()
        {
        }
    }
}
