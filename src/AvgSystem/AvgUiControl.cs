/*
 * Drives the adventure-scene UI. Each frame it copies the static skip and auto status of
 * AvgDataControl onto two indicator images, and it advances avgDataModel only while the modal
 * controller is in Standby. Input arrives through OnKeyUpdate, OnClick and the button handlers.
 * They read AvgDataControl.stageStatus to choose between finishing the current text, advancing
 * past a click wait, stopping skip or auto, and triggering a UI button by its hierarchy path
 * through CoreModalControl. The wait-state methods set the canvas UI mode, and the click handlers
 * act only when that mode is not None. Save, load, option and log screens open as modals and are
 * refused while the log is showing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace AvgSystem
{
    //=============================
    // AVG
    //=============================
    public class AvgUiControl : ControlBase
    {

        //---------------------
        // 変数定義
        //---------------------
        [SerializeField]
        [SetComponent("WindowHandler")]
        AvgWindowHandler        m_CanvasWindow;
        public AvgWindowHandler CanvasWindow { get { return m_CanvasWindow; } }

        [SerializeField]
        [SetComponent("FixImage")]
        Image                   m_CanvasFixImage;
        public    Image         CanvasFixImage { get { return m_CanvasFixImage; } }
        
        [SerializeField]
        [SetComponent("FixEffect")]
        RawImage                m_CanvasFixEffect;
        public    RawImage      CanvasFixEffect{ get { return m_CanvasFixEffect; } }
        
        [SerializeField]
        [SetComponent("CanvasUIHandler")]
        AvgCanvasUIHandler      m_CanvasUi;
        public AvgCanvasUIHandler CanvasUi { get { return m_CanvasUi; } }

        [SerializeField]
        [SetComponent("./avgPrefab/CanvasLogControl2")]
        AvgCanvasLogControl2 m_AvgCanvasLogHandler;
        public AvgCanvasLogControl2 AvgCanvasLogHandler { get { return m_AvgCanvasLogHandler; } }


        [SerializeField]
        [SetComponent("AutoBar")]
        Image m_autoBar;
        /// <summary>
        /// Reads give 0 and writes are ignored while the bar Image is disabled, so callers can set
        /// it without checking. For example, with the bar disabled, setting 0.7 leaves fillAmount
        /// unchanged and reading returns 0.
        /// </summary>
        public float autoBarFillAmount
        {
            get
            {
                if (m_autoBar.enabled)
                {
                    return m_autoBar.fillAmount;
                }
                return 0f;
            }
            set
            {
                if (m_autoBar.enabled)
                {
                    m_autoBar.fillAmount = value;
                }
            }
        }

        [SerializeField]
        [SetComponent("./avgPrefab/SelectHandler")]
        AvgCanvasSelectHandler m_CanvasSelect;
        public AvgCanvasSelectHandler CanvasSelect { get { return m_CanvasSelect; } }

        [SetComponent("./avgPrefab/avgPlayer")]
        public AvgDataModel         avgDataModel;

        [SetComponent("./avgPrefab")]
        public AvgDataControl      avgDataControl;

        //---------------------
        // 変数定義
        //---------------------
        [SerializeField]
        [SetComponent("CanvasUIHandler/SystemButton/PageButton")]
        private GameObject m_PageButton;

        [SerializeField]
        [SetComponent("WindowOnButton")]
        private GameObject m_WindowOnButton;

        /// <summary>
        /// Name of the image handed to the help screen; while it is empty, OnHelpManuScene does
        /// nothing.
        /// </summary>
        [SerializeField]
        private string _helpImage = string.Empty;
        //---------------------
        // 変数定義
        //---------------------
        public AvgOptionDataSet options
        {
            get
            {
                // Resolved through the GameDatas singleton on every access rather than stored in a
                // field.
                return GameDatas.Instance.optionData.avgOption;
            }
        }

        [SetComponent("SkipImage")]
        public GameObject sceneSkipPanel;
        [SetComponent("SkipImage/TextInfo")]
        public Text sceneSkipInfo;

        bool openSystem = false;



        //---------------------
        // 標準メソッド
        //---------------------
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Both indicators are recomputed from the skip status every frame, so they follow mode
            // changes made elsewhere without explicit show or hide calls.
            m_CanvasUi.SkipImage.SetActive(AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.skiping));
            m_CanvasUi.AutoImage.SetActive(AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.auting));
            // The script model advances only in the Standby modal state, so the scene pauses while
            // another modal state is active.
            if (CoreModalControl.Instance.ModalState == CoreModalControl.State.Standby)
            {
                this.avgDataModel.UpdateLoop();
            }
        }

        //---------------------
        // 機能定義
        //---------------------
        public override void ResetControlComponents()
        {
            // Setting these two to null means CheckComponents receives null instead of the
            // previous references when SetControlComponents runs.
            m_CanvasFixImage            = null;
            m_CanvasWindow              = null;
            SetControlComponents();
        }

        public override void SetControlComponents()
        {
            // Only the fixed image and the window handler are resolved here; the other fields are
            // left as they are.
            m_CanvasFixImage = this.CheckComponents<Image>(m_CanvasFixImage, "FixImage");
            m_CanvasWindow = this.CheckComponents<AvgWindowHandler>(m_CanvasWindow, "WindowHandler");
        }

        public void windowShow()
        {
            // windowShow and windowHide are opposites: the text window and the canvas UI switch
            // together, and WindowOnButton is visible exactly when they are hidden.
            m_CanvasWindow.gameObject.SetActive(true);
            m_CanvasUi.gameObject.SetActive(true);
            m_WindowOnButton.SetActive(false);
        }

        public void windowHide()
        {
            m_CanvasWindow.gameObject.SetActive(false);
            m_CanvasUi.gameObject.SetActive(false);
            m_WindowOnButton.SetActive(true);
        }

        public void OnWindowShow()
        {
            // The window can be shown or hidden only while the script waits for a click; during
            // text display, selectors or other stages the request is ignored.
            if (AvgDataControl.stageStatus != AvgDataControl.StageStatus.clickWaits)
            {
                return;
            }
            this.windowShow();
        }

        public void OnWindowHide()
        {
            if (AvgDataControl.stageStatus != AvgDataControl.StageStatus.clickWaits)
            {
                return;
            }
            this.windowHide();
        }

        public void windowShowHide()
        {
            if (AvgDataControl.stageStatus != AvgDataControl.StageStatus.clickWaits)
            {
                return;
            }
            // Rather than calling windowShow or windowHide directly, this simulates a click on the
            // matching on-screen button by path, so any handlers attached to those buttons run as
            // well.
            if (!m_CanvasWindow.isActiveAndEnabled)
            {
                CoreModalControl.ExecuteEventClick("WindowOnButton");
            }
            else
            {
                CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/WindowOffButton");
            }
        }

        public void SetWindowAlpha(float al)
        {
            m_CanvasWindow.SetWindowAlpha(al);
        }


        public void onClickWait()
        {
            // The wait-state setters pair a canvas UI mode with the window's mark: Wait and Select
            // show the mark, while Skip, Auto, None and Text hide it. None is the mode that makes
            // the click handlers below ignore input.
            m_CanvasUi.SetModes(AvgCanvasUIHandler.ModeType.Wait);
            m_CanvasWindow.SetMark(true);
        }

        public void onClickSelectWait()
        {
            m_CanvasUi.SetModes(AvgCanvasUIHandler.ModeType.Select);
            m_CanvasWindow.SetMark(true);
        }
        public void onClickSkipWait()
        {
            m_CanvasUi.SetModes(AvgCanvasUIHandler.ModeType.Skip);
            m_CanvasWindow.SetMark(false);
        }
        public void onClickAutoWait()
        {
            m_CanvasUi.SetModes(AvgCanvasUIHandler.ModeType.Auto);
            m_CanvasWindow.SetMark(false);
        }
        public void NoneWaits()
        {
            m_CanvasUi.SetModes(AvgCanvasUIHandler.ModeType.None);
            m_CanvasWindow.SetMark(false);
        }
        public void onClickTextWait()
        {
            m_CanvasUi.SetModes(AvgCanvasUIHandler.ModeType.Text);
            m_CanvasWindow.SetMark(false);
        }

        public void OnClickButton()
        {
            Debug.Log("onClick");
            // The three click entry points differ only in their signatures; each calls onExecClick
            // unless the UI mode is None.
            if (m_CanvasUi.mode != AvgCanvasUIHandler.ModeType.None)
            {
                this.onExecClick();
            }
        }

        public void onClick(CoreSystem.coreButtonEventData ev)
        {
            Debug.Log("onClick");
            if (m_CanvasUi.mode != AvgCanvasUIHandler.ModeType.None)
            {
                this.onExecClick();
            }
        }
        public void onClickInput()
        {
            Debug.Log("onClick");
            if (m_CanvasUi.mode != AvgCanvasUIHandler.ModeType.None)
            {
                this.onExecClick();
            }
        }

        public void OnSkipMode()
        {
            // Skip is requested only when the skip status is stndby, no selector is shown and the
            // model is not already skipping. This only sets the flag; OnKeyUpdate later starts the
            // model's skip mode.
            if (AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.stndby) && AvgDataControl.stageStatus
                != AvgDataControl.StageStatus.execViewSelector && !this.avgDataModel.TestSkipMode())
            {
                AvgDataControl.skipModeControls = true;
            }
        }

        public bool OnSkipModeKey()
        {
            // The same conditions as OnSkipMode plus LeftButton being held, so holding that button
            // triggers skipping on each key update without setting skipModeControls.
            return AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.stndby) && AvgDataControl.stageStatus
                != AvgDataControl.StageStatus.execViewSelector && !this.avgDataModel.TestSkipMode() && Input.GetButton("LeftButton");
        }

        public void OnAutoMode()
        {
            // Unlike skip, the auto request does not check the model's TestSkipMode.
            if (AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.stndby) && AvgDataControl.stageStatus != AvgDataControl.StageStatus.execViewSelector)
            {
                AvgDataControl.autoModeControls = true;
            }
        }

        public void resetAutoSkip()
        {
            // Clears both indicators and both request flags; Update sets the indicators again from
            // the skip status on the next frame.
            m_CanvasUi.SkipImage.SetActive(false);
            m_CanvasUi.AutoImage.SetActive(false);
            AvgDataControl.autoModeControls = false;
            AvgDataControl.skipModeControls = false;
        }

        public bool CheckKeys()
        {
            // True only when neither mode has been requested and LeftButton is not held.
            return !AvgDataControl.skipModeControls && !AvgDataControl.autoModeControls && !Input.GetButton("LeftButton");
        }

        public void OnSceneJumpStop()
        {
            // Both scene-skip option values are zeroed in the shared option data before the panel
            // is hidden.
            options.sceneSkipS = 0;
            options.sceneSkipH = 0;

            this.sceneSkipPanel.SetActive(false);
        }

        public void ShowSceneJump(bool b, string s)
        {
            // An empty string keeps the previous info text, so the panel can be shown or hidden
            // without changing its message.
            if (s != string.Empty)
            {
                this.sceneSkipInfo.text = s;
            }
            this.sceneSkipPanel.SetActive(b);
        }

        public void SetClear()
        {
            // The fixed image and the fixed effect are both disabled, lose their sprite or texture
            // and get an identity local transform; then the window and the selector are cleared.
            m_CanvasFixImage.enabled = false;
            m_CanvasFixImage.sprite = null;
            m_CanvasFixImage.transform.localPosition = Vector3.zero;
            m_CanvasFixImage.transform.localScale = Vector3.one;
            m_CanvasFixImage.transform.localEulerAngles = Vector3.zero;

            m_CanvasFixEffect.enabled = false;
            m_CanvasFixEffect.texture = null;
            m_CanvasFixEffect.transform.localPosition = Vector3.zero;
            m_CanvasFixEffect.transform.localScale = Vector3.one;
            m_CanvasFixEffect.transform.localEulerAngles = Vector3.zero;

            m_CanvasWindow.SetClear();
            m_CanvasSelect.selectReset();
        }

        public override void OnOpen()
        {
            // On the first open (isShow false) the AVG run is started and OnUnlockInputFirst is
            // used; later opens only call OnUnlockInput. EndModelEvent runs in both cases.
            if (!this.isShow)
            {
                this.isShow = true; avgDataControl.StartAvg();
                this.OnUnlockInputFirst();
            }
            else
            {
                this.OnUnlockInput();
            }
            this.EndModelEvent();
        }

        public override void OnClose()
        {
            isShow = false; this.EndModelEvent();
        }

        public override void OnKeyUpdate()
        {
            PointerEventData data   = CoreModalControl.GetPointerEventData();

            // skipSwap is set to true on every key update, before any of the checks below.
            this.avgDataModel.options.skipSwap = true;

            // Priority chain, where only one branch runs per call: a pending auto request (only
            // while the skip status is stndby), then a skip request or a held skip key, then
            // shortcut keys at a plain click wait, and otherwise advance inputs outside a
            // selector.
            if (AvgDataControl.autoModeControls && AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.stndby))
            {
                Debug.Log("AvgDataControl.skipModeControlStatus.onAutoMode");
                this.avgDataModel.onAutoMode();
            }
            else if (AvgDataControl.skipModeControls || this.OnSkipModeKey())
            {
                Debug.Log("AvgDataControl.skipModeControlStatus.onSkipMode");
                this.avgDataModel.onSkipMode();
            }
            else if (!AvgDataControl.isSkipModes && !AvgDataControl.isAutoModes &&
                    AvgDataControl.stageStatus == AvgDataControl.StageStatus.clickWaits)
            {
                //UIのショートカット
                if (Input.GetButtonDown("RightButton"))
                {
                    CoreModalControl.ExecuteEventClick("CanvasUIHandler/ControlButton/AutoToggle");
                }
                else if (Input.GetButtonDown("HomeMode") || Input.GetAxisRaw("Mouse ScrollWheel") > 0)
                {
                    CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/LogButton");
                }
                else if (Input.GetButtonDown("SaveMode"))
                {
                    CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/SaveButton");
                }
                else if (Input.GetButtonDown("LoadMode"))
                {
                    CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/LoadButton");
                }
                else if (Input.GetButtonDown("QuickSaveMode"))
                {
                    CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/QSaveButton");
                }
                else if (Input.GetButtonDown("QuickLoadMode"))
                {
                    CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/QLoadButton");
                }
                else if (Input.GetButtonDown("ConfigMode"))
                {
                    CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/OptionButton");
                }
                else if (Input.GetKeyDown(KeyCode.Space))
                {
                    this.windowShowHide();
                }
                else if (Input.GetButtonDown("Task"))
                {
                    // The Task key moves the selection to the save button instead of clicking it.
                    CoreModalControl.SetfocusActiveSelect(
                        "CanvasUIHandler/SystemButton/SaveButton"
                        );
                }
                else if (Input.GetAxisRaw("Mouse ScrollWheel") < 0)
                {
                    CoreModalControl.ExecuteEventClick("CanvasUIHandler/SystemButton/PageButton");
                }
                else if (Input.GetButtonDown("HelpMode"))
                {
                    CoreModalControl.ExecuteEventClick("uiInfo_bt_que");
                }
            }
            else if (AvgDataControl.stageStatus != AvgDataControl.StageStatus.execViewSelector)
            {
                // These inputs reach here only outside a plain click wait, for example during text
                // display or while skip or auto runs; onExecClick then finishes the text or stops
                // the running mode.
                if (Input.GetButtonDown("Submit") || Input.GetButtonDown("RightButton") || Input.GetButtonDown("HomeMode") ||
                    Input.GetButtonDown("Cancel") || Input.GetAxisRaw("Mouse ScrollWheel") < 0)
                {
                    onExecClick();
                    return;
                }
            }
        }

        public override void OnRightClick()
        {
            // Right click toggles the window only when CoreModalControl.GetSelect reports true for
            // the page button.
            if (CoreModalControl.Instance.GetSelect(m_PageButton))
            {
                this.windowShowHide();
            }
        }

        public override void OnClick()
        {
            // Clicks are ignored during a selector and at a click wait; advancing from a click
            // wait goes through the button click handlers instead.
            if (AvgDataControl.stageStatus != AvgDataControl.StageStatus.execViewSelector)
            {
                if (AvgDataControl.stageStatus != AvgDataControl.StageStatus.clickWaits)
                {
                    this.onExecClick();
                }
            }
        }

        public void onExecClick()
        {
            // With skip and auto both off, a click during text display finishes the text, and a
            // click at a click wait sets the Wait mode and then advances the model; other stages
            // are ignored. With either mode on, any click stops that mode instead.
            if (!AvgDataControl.isSkipModes && !AvgDataControl.isAutoModes)
            {
                if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.execViewTxt)
                {
                    this.avgDataModel.onSkipText();
                }
                else if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.clickWaits)
                {
                    this.onClickWait();
                    this.avgDataModel.onNexts();
                }
            }
            else
            {
                this.avgDataModel.onStopMode();
            }
        }

        public override void OnAddModal()
        {
            CoreModalControl.Instance.activeModal(gameObject);
        }

        //================================
        //　外部呼び出し
        //================================
        public void OnSaveShow(CoreSystem.coreButtonEventData ev)
        {
            // Each external open handler returns immediately while the log handler reports isShow,
            // so no second screen opens over the log.
            if (m_AvgCanvasLogHandler.isShow)
            {
                return;
            }
            // Save and load share the SaveLoad modal, which is looked up by name; setMode chooses
            // the screen before activation, and nothing happens if the modal is not found.
            GameObject selmain = CoreModalControl.Instance.GetModal("SaveLoad");
            if (selmain != null)
            {
                selmain.GetComponent<SaveLoadControl>().setMode(SaveLoadControl.ModeType.Save);
                // During a selector, the selector's GetSelectedBack result is passed to
                // activeModal; at any other stage the page button is passed.
                if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.execViewSelector)
                {
                    CoreModalControl.Instance.activeModal(selmain, m_CanvasSelect.GetSelectedBack());
                }
                else
                {
                    CoreModalControl.Instance.activeModal(selmain, m_PageButton);
                }
            }
        }

        public void OnLoadShow(CoreSystem.coreButtonEventData ev)
        {
            if (m_AvgCanvasLogHandler.isShow)
            {
                return;
            }
            GameObject selmain = CoreModalControl.Instance.GetModal("SaveLoad");
            if (selmain != null)
            {
                selmain.GetComponent<SaveLoadControl>().setMode(SaveLoadControl.ModeType.Load);
                if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.execViewSelector)
                {
                    CoreModalControl.Instance.activeModal(selmain, m_CanvasSelect.GetSelectedBack());
                }
                else
                {
                    CoreModalControl.Instance.activeModal(selmain, m_PageButton);
                }
            }
        }

        public void OnQuickSave(CoreSystem.coreButtonEventData ev)
        {
            if (m_AvgCanvasLogHandler.isShow)
            {
                return;
            }
            GameObject selmain = CoreModalControl.Instance.GetModal("SaveLoad");
            if (selmain != null)
            {
                // Quick save calls SaveLoadControl directly and does not activate the modal here;
                // the object passed follows the same selector-or-page-button rule.
                if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.execViewSelector)
                {
                    selmain.GetComponent<SaveLoadControl>().OnQuickSaveCall(m_CanvasSelect.GetSelectedBack());
                }
                else
                {
                    selmain.GetComponent<SaveLoadControl>().OnQuickSaveCall(m_PageButton);
                }
            }

        }

        public void OnQuickLoad(CoreSystem.coreButtonEventData ev)
        {
            if (m_AvgCanvasLogHandler.isShow)
            {
                return;
            }
            GameObject selmain = CoreModalControl.Instance.GetModal("SaveLoad");
            if (selmain != null)
            {
                SaveLoadControl ss = selmain.GetComponent<SaveLoadControl>();
                bool b = false;
                if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.execViewSelector)
                {
                    b = ss.OnQuickLoadCall(m_CanvasSelect.GetSelectedBack());
                }
                else
                {
                    b = ss.OnQuickLoadCall(m_PageButton);
                }

                // A false result from OnQuickLoadCall leads to OnUnlockInput here; a true result
                // does not.
                if (!b)
                {
                    this.OnUnlockInput();
                }
            }
        }

        public void OnOptionShow(CoreSystem.coreButtonEventData ev)
        {
            if (m_AvgCanvasLogHandler.isShow)
            {
                return;
            }

            // The option screen is activated by its modal name rather than by a GameObject looked
            // up first.
            if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.execViewSelector)
            {
                CoreModalControl.Instance.activeModal("OptionScene", m_CanvasSelect.GetSelectedBack());
            }
            else
            {
                CoreModalControl.Instance.activeModal("OptionScene", m_PageButton);
            }
        }

        public void OnLogShow(CoreSystem.coreButtonEventData ev)
        {
            if (m_AvgCanvasLogHandler.isShow)
            {
                return;
            }
            GameObject logmain = m_AvgCanvasLogHandler.gameObject;
            // The log screen comes from the serialized reference rather than a modal lookup, with
            // the same selector-or-page-button rule.
            if (logmain != null)
            {
                if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.execViewSelector)
                {
                    CoreModalControl.Instance.activeModal(logmain, m_CanvasSelect.GetSelectedBack());
                }
                else
                {
                    CoreModalControl.Instance.activeModal(logmain, m_PageButton);
                }
            }
        }

        public void OnLogShowSelect(CoreSystem.coreButtonEventData ev)
        {
            if (m_AvgCanvasLogHandler.isShow)
            {
                return;
            }
            // Unlike OnLogShow, this passes no second argument to activeModal.
            CoreModalControl.Instance.activeModal(m_AvgCanvasLogHandler.gameObject);
        }

        public void OnHelpManuScene(CoreSystem.coreButtonEventData ev)
        {
            // Does nothing when _helpImage is empty or no HelpScene modal exists; otherwise the
            // image name is handed to HelpControl before the modal is activated.
            if (! string.IsNullOrEmpty(_helpImage))
            {
                var helpScene = CoreModalControl.Instance.GetModal("HelpScene");
                if (helpScene != null)
                {
                    var control = helpScene.GetComponent<HelpControl>();
                    control.SetData(_helpImage);
                    CoreModalControl.Instance.activeModal(helpScene);
                }
            }
        }

    }
}
