/*
 * Choice screen with up to seven buttons. The caller clears them with selectReset and fills them
 * with selectSet, where an enabled Text marks a button as in use, then shows them through
 * selectShow or OnOpen, which run ShowMotion: the back panel fades in, the buttons in use scale in
 * one after another, and input unlocks on the first of them. onSelected stores the index and
 * restores the modal; OnClose runs HideMotion, which shrinks the buttons, waits one second,
 * reports the stored index to avgDataModel.onSelected and resets it to -1. OnKeyUpdate maps system
 * buttons to click paths under BackPanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using DG.Tweening;

namespace AvgSystem
{
    /// <summary>
    /// 選択肢画面の制御を行うクラス。
    /// </summary>
    public class AvgCanvasSelectHandler : ControlBase
    {
        [SerializeField]
        [CheckComponent("BackPanel")]
        private GameObject m_BackPanel;

        public AvgDataModel avgDataModel;
        [SerializeField]
        private GameObject[] selectButton = new GameObject[7];

        /// <summary>
        /// -1 means no choice yet; HideMotion reports this value to avgDataModel and then sets it
        /// back to -1.
        /// </summary>
        private int selectNum = -1;

        /// <summary>
        /// When empty, OnHelpManuScene does nothing.
        /// </summary>
        [SerializeField]
        private string _helpImage = string.Empty;

        private void Awake()
        {
            // Hides the back panel at load; ShowMotion activates it again.
            m_BackPanel.SetActive(false);
        }

        /// <summary>
        /// コンポーネントのリセット。
        /// </summary>
        public override void ResetControlComponents()
        {
            // Nulls the seven button references so SetControlComponents looks each one up again.
            for(int i = 0; i < 7; i++)
            {
                selectButton[i] = null;
            }
            SetControlComponents();
        }

        /// <summary>
        /// コンポーネントの設定。
        /// </summary>
        public override void SetControlComponents()
        {
            for (int i = 0; i < 7; i++)
            {
                // Button paths run from "Panel/selectButton0" to "Panel/selectButton6".
                selectButton[i] = CheckGameObjects(selectButton[i], "Panel/selectButton" + i);
            }
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }


        /// <summary>
        /// 選択肢選択項目のリセット 。
        /// </summary>
        public void selectReset()
        {
            // Empties and disables each button's Text, which ShowMotion reads as "not in use", and
            // hides every button.
            for (int i = 0; i < 7; i++)
            {
                Text textObj = selectButton[i].transform.Find("Text").GetComponent<Text>();
                textObj.text = "";
                textObj.enabled = false;
                selectButton[i].SetActive(false);
            }
        }

        /// <summary>
        /// 選択肢の設定。
        /// </summary>
        /// <param name="j">インデックス</param>
        /// <param name="tx">テキスト</param>
        public void selectSet(int j, string tx)
        {
            // j must lie within 0 to 6. Enabling the Text marks the button for ShowMotion but does
            // not activate the button itself.
            Text textObj = selectButton[j].transform.Find("Text").GetComponent<Text>();
            textObj.text = tx;
            textObj.enabled = true;
        }

        /// <summary>
        /// 選択肢登場モーション実行。
        /// </summary>
        /// <param name="en">true:表示 false非表示</param>
        public void selectShow(bool en)
        {
            // Always activates this object. When en is false, it moves the object to y 720 and
            // hides the buttons without any motion.
            gameObject.SetActive(true);
            if(en)
            {
                StartCoroutine(ShowMotion());
            }
            else
            {
                transform.localPosition = new Vector3(0, 720, 0);
                for(int i = 0; i < 7; ++i)
                {
                    selectButton[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// 選択インデックスと答えの設定。
        /// </summary>
        /// <param name="n">インデックス</param>
		public void onSelected(int n)
        {
            // Only stores the index and closes the modal; the result is reported later, after
            // HideMotion's wait.
            selectNum = n;
            CoreModalControl.Instance.restorModal(gameObject);
        }

        /// <summary>
        /// Gives selection to the first button whose Toggle is on; if none is on, nothing changes.
        /// </summary>
        public void onSelectedBack()
        {
            int i = 0;
            for (i = 0; i < selectButton.Length; i ++)
            {
                if(selectButton[i].GetComponent<Toggle>().isOn)
                    break;
            }
            if (i < selectButton.Length)
                CoreModalControl.Instance.SetSelect(selectButton[i]);
        }

        public GameObject GetSelectedBack()
        {
            int i = 0;
            for (i = 0; i < selectButton.Length; i++)
            {
                if (selectButton[i].GetComponent<Toggle>().isOn)
                    break;
            }
            // Returns null when no button's Toggle is on.
            return i < selectButton.Length ? selectButton[i] : null;
        }

        /// <summary>
        /// 選択肢消滅モーション実行。
        /// </summary>
        /// <param name="en">選んだ選択肢</param>
        public void selectHide(int en)
        {
            StartCoroutine(HideMotion(en));
        }


        //--------------------------------------
        // 各モードモーション。

        /// <summary>
        /// 表示モーション。
        /// </summary>
        IEnumerator ShowMotion()
        {
            isShow = true;

            m_BackPanel.SetActive(true);
            m_BackPanel.transform.localPosition = new Vector3(0, 0, 0);

            CoreModalControl.Instance.setLock(false);
            // The back panel starts as fully transparent black, then fades to half alpha over 0.5
            // s.
            m_BackPanel.GetComponent<Image>().color = new Color(0, 0, 0, 0);

            m_BackPanel.GetComponent<Image>().DOFade(0.5f, 0.5f).SetEase(Ease.Linear);
            int ct = 0;
            float tm = 0;
            GameObject startFocus = null;
            for (int i = 0; i < 7; i++)
            {
                Text textObj = selectButton[i].transform.Find("Text").GetComponent<Text>();
                if (textObj.enabled)
                {
                    selectButton[i].SetActive(true);
                    selectButton[i].transform.localScale = new Vector3(0, 1, 1);
                    // Each button in use starts flat on X and scales to 1 over 0.3 s, delayed 0.1
                    // s for every button in use before it. Example: with buttons 0, 1 and 2 in
                    // use, they start at 0, 0.1 and 0.2 s and finish by 0.5 s.
                    selectButton[i].transform.DOScale(1, 0.3f).SetDelay((0.1f * ct)).SetEase(Ease.OutCubic);
                    tm += 0.1f;
                    ++ct;
                    if(startFocus == null)
                    {
                        startFocus = selectButton[i];
                    }
                }else{
                    selectButton[i].SetActive(false);
                }
            }

            // The wait outlasts the last tween: with three buttons the last one ends at 0.5 s and
            // the wait is 0.6 s.
            yield return new WaitForSeconds(0.3f + 0.1f * ct);
            // Focus goes to the first button in use; it is null when no Text was enabled.
            OnUnlockInputFirst(startFocus);
            EndModelEvent();
        }

        /// <summary>
        /// 非表示モーション。
        /// </summary>
        /// <param name="en">選んだ選択肢</param>
        IEnumerator HideMotion(int en)
        {
            CoreModalControl.Instance.setLock(false);
            CoreModalControl.Instance.ResetFocus();
            // Fades the back panel out over 0.5 s while the buttons shrink.
            m_BackPanel.GetComponent<Image>().DOFade(0.0f, 0.5f).SetEase(Ease.Linear);

            for (int i = 0; i < 7; i++)
            {
                Text textObj = selectButton[i].transform.Find("Text").GetComponent<Text>();
                if (textObj.enabled)
                {
                    // The chosen button shrinks over 0.3 s after a 0.5 s delay, ending at 0.8 s;
                    // the others shrink at once over 0.2 s.
                    if (i == en)
                    {
                        selectButton[i].SetActive(true);
                        selectButton[i].transform.localScale = new Vector3(1, 1, 1);
                        selectButton[i].transform.DOScaleX(0, 0.3f).SetDelay(0.5f).SetEase(Ease.OutCubic);
                    }
                    else
                    {
                        selectButton[i].SetActive(true);
                        selectButton[i].transform.localScale = new Vector3(1, 1, 1);
                        selectButton[i].transform.DOScaleX(0, 0.2f).SetEase(Ease.OutCubic);
                    }
                }
            }

            // The one-second wait covers the fade and every tween before the result is reported.
            yield return new WaitForSeconds(1f);
            avgDataModel.onSelected(selectNum);
            // Reset after reporting, so the next choice starts with no selection.
            selectNum = -1;
            
            m_BackPanel.SetActive(false);
            // Moves the back panel off screen to (-1280, 720) after hiding it.
            m_BackPanel.transform.localPosition = new Vector3(-1280, 720, 0);

            isShow = false;

            OnUnlockInput();
            EndModelEvent();
        }

        public override void OnOpen()
        {
            // When not yet shown, it plays the show motion. When already shown, it only unlocks
            // input and ends the event.
            if (!isShow)
            {
                StartCoroutine(ShowMotion());
            }
            else
            {
                OnUnlockInput();
                EndModelEvent();
            }
        }

        public override void OnClose()
        {
            // Passes the index stored by onSelected, which is -1 when nothing was chosen.
            StartCoroutine(HideMotion(selectNum));
        }

        public override void OnKeyUpdate()
        {
            PointerEventData ped = CoreModalControl.GetPointerEventData();

            // HomeMode, or scrolling the wheel up, clicks the log button; only the first matching
            // input in this chain acts in a frame.
            if (Input.GetButtonDown("HomeMode") || (Input.GetAxisRaw("Mouse ScrollWheel") > 0))
            {
                CoreModalControl.ExecuteEventClick("BackPanel/SystemButton/LogButton");
            }
            else if (Input.GetButtonDown("SaveMode"))
            {
                CoreModalControl.ExecuteEventClick("BackPanel/SystemButton/SaveButton");
            }
            else if (Input.GetButtonDown("LoadMode"))
            {
                CoreModalControl.ExecuteEventClick("BackPanel/SystemButton/LoadButton");
            }
            else if (Input.GetButtonDown("QuickSaveMode"))
            {
                CoreModalControl.ExecuteEventClick("BackPanel/SystemButton/QSaveButton");
            }
            else if (Input.GetButtonDown("QuickLoadMode"))
            {
                CoreModalControl.ExecuteEventClick("BackPanel/SystemButton/QLoadButton");
            }
            else if (Input.GetButtonDown("ConfigMode"))
            {
                CoreModalControl.ExecuteEventClick("BackPanel/SystemButton/OptionButton");
            }
            else if (Input.GetButtonDown("Task"))
            {
                // Task moves focus to the save button instead of clicking it.
                CoreModalControl.SetfocusActiveSelect("BackPanel/SystemButton/SaveButton");
            }
            else if (Input.GetButtonDown("HelpMode"))
            {
                CoreModalControl.ExecuteEventClick("uiInfo_bt_sque");
            }
        }

        /// <summary>
        /// キー右クリックの入力。
        /// </summary>
        public override void OnRightClick()
        {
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

        public void OnHelpManuScene(CoreSystem.coreButtonEventData ev)
        {
            // Opens help only when an image is set and a "HelpScene" modal is found; the image is
            // set before the modal is activated.
            if (!string.IsNullOrEmpty(_helpImage))
            {
                GameObject helpModal = CoreModalControl.Instance.GetModal("HelpScene");
                if (helpModal != null)
                {
                    helpModal.GetComponent<HelpControl>().SetData(_helpImage);
                    CoreModalControl.Instance.activeModal(helpModal);
                }
            }
        }
    }
}
