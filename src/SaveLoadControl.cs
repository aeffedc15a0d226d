/*
 * Drives the save/load slot screen for both modes, turning a selected button index into a slot
 * number as current page × 10 + index, with index 0 used as the quick-save slot. Save, load and
 * delete actions queue a confirmation dialog through dialogcontrol, then perform the GameDatas
 * operation in the callback of a second queued dialog. The static _enableLoading flag is raised
 * between confirmation and execution and is read by OnOpen to hold back input unlocking. Opening
 * and closing play queued view cues before input is unlocked or the panel is hidden. Pages run
 * from 0 to 10 and wrap at both ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;


public class SaveLoadControl : ControlBase
{
    /// <summary>
    /// Chosen by Show/setMode; OnSaveLoad and OnSaveLoadSkip branch on it to either write or read
    /// the selected slot.
    /// </summary>
    public enum ModeType
    {
        Save,
        Load,
    }
    ModeType m_mode;
    public ModeType mode { get { return m_mode; } }


    /// <summary>
    /// Selected button index on the current page, not a slot number; -1 means no button is
    /// selected, which OnOpen handles by unlocking input without a focus target.
    /// </summary>
    int m_targetNumber = 1;
    /// <summary>
    /// Index captured when an action starts; the dialog callbacks convert it to a slot number when
    /// they run.
    /// </summary>
    int m_isProcessNumber = -1;

    [SerializeField]
    SaveLoadView m_ViewBase;

    [SerializeField]
    [CheckComponent("Panel/ButtonPanel/ButtonH")]
    Button m_HomeButtom;

    /// <summary>
    /// Reads the live list from GameDatas on every access, so entries nulled by deletion are seen
    /// at once.
    /// </summary>
    GameDatas.SaveLoadAttach[] dataList { get { return GameDatas.Instance.savedataList; } }

    /// <summary>
    /// Converts a button index to a slot number using the current page, e.g. page 2, index 3 gives
    /// 23; 0 and negative values are returned unchanged, so quick-save slot 0 stays 0 on any page.
    /// </summary>
    public int GetSaveNumber(int n)
    {
        if ( n > 0)
        {
            return GameDatas.Instance.systemData.currentUserPage * 10 + n;
        }

        return n;
    }

    /// <summary>
    /// Static, so one flag is shared by all instances and readable through enableLoading.
    /// </summary>
    static bool _enableLoading = false;
    public static bool enableLoading { get { return _enableLoading; } }


    public void SetHomeButton(bool b)
    {
        m_HomeButtom.interactable = b;
    }

    void Start()
    {
        _enableLoading = false;

        CoreModalControl.Instance.addModal(gameObject);
    }

    void Update()
    {

    }

    /// <summary>
    /// Mode must be set before the screen is shown so the view initialises its controls for that
    /// mode.
    /// </summary>
    public void setMode(ModeType md)
    {
        m_mode = md;
        m_ViewBase.SetSnapEnable(true);
        m_ViewBase.SetInit(m_mode);
    }

    public void Show(ModeType md)
    {
        setMode(md);

        CoreModalControl.Instance.activeModal(gameObject);
    }

    public override void OnOpen()
    {
        m_ViewBase.DrawUpdate();


        m_ViewBase.OnPageMove(GameDatas.Instance.systemData.currentUserPage);
        m_ViewBase.SetExecButtom(GetSaveNumber( m_targetNumber), GetSaveNumber(m_targetNumber));
        m_ViewBase.SetInfoPanel(GetSaveNumber(m_targetNumber));

        // Already showing: only refresh, and skip unlocking input while a confirmed save, load or
        // delete is pending.
        if ( isShow)
        {
            if (!_enableLoading)
            {
                if (m_targetNumber != -1)
                {
                    // The selected page button becomes the first focused element.
                    OnUnlockInputFirst(m_ViewBase.pageButtons[m_targetNumber]);
                }
                else
                {
                    OnUnlockInput();
                }
            }


            EndModelEvent();

        }
        else
        {
            // First open: clears any leftover flag, then plays the open cue followed by a wait
            // before input is unlocked in the completion callback.
            _enableLoading = false;

            isShow = true;
            m_ViewBase.ResetCue();
            m_ViewBase.AddCue("open");

            m_ViewBase.AddCue("wait");

            m_ViewBase.ExecCue(() =>
            {
                if (m_targetNumber != -1)
                {
                    OnUnlockInputFirst(m_ViewBase.pageButtons[m_targetNumber]);
                }
                else
                {
                    OnUnlockInputFirst();
                }

                EndModelEvent();

            });

        }
    }

    public void Hide()
    {
        CoreModalControl.Instance.restorModal();

    }

    /// <summary>
    /// The panel is hidden only after the close and wait cues finish, so the close animation
    /// remains visible.
    /// </summary>
    public override void OnClose()
    {
        isShow = false;

        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");
        m_ViewBase.AddCue("wait");

        m_ViewBase.ExecCue(() =>
        {
            m_ViewBase.SetPanelActive(false);

            EndModelEvent();
        });
    }



    void OnCloseEnd()
    {
        m_ViewBase.SetPanelActive(false);
    }

    /// <summary>
    /// Selects the pressed button first so the delete targets that slot.
    /// </summary>
    public void OnDeletSaveLoad( CoreSystem.coreButtonEventData ev)
    {
        OnSelected(ev);

        m_isProcessNumber = m_targetNumber;

        // Acts only on a left click that was not part of a drag.
        if ( !ev.eventData.dragging && ev.eventData.button == PointerEventData.InputButton.Left)
        {
            Debug.Log( "OnDeletSaveLoad= "  + ev.selectTarget.name + " = " + m_isProcessNumber);

            dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_saveload","dialog_clear"), (b) =>
            {
                if (b)
                {
                    _enableLoading = true;

                    // Deletion and clearing of the list entry run only when this second dialog
                    // completes; the flag is cleared afterwards.
                    dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_saveload", "dialog_cleared"), (d) =>
                    {
                        GameDatas.Instance.deleteSaveUserDatas(GetSaveNumber(m_isProcessNumber));
                        GameDatas.Instance.savedataList[GetSaveNumber(m_isProcessNumber)] = null;

                        _enableLoading = false;
                    }
                    );
                }
            }
            , DialogControl.Mode.YesNo);
        }

    }

    /// <summary>
    /// Deletes the slot for m_isProcessNumber and redraws the view so the slot appears empty.
    /// </summary>
    public void DeletSaveCallbackExec(bool b)
    {
        GameDatas.Instance.deleteSaveUserDatas(GetSaveNumber(m_isProcessNumber));
        GameDatas.Instance.savedataList[GetSaveNumber(m_isProcessNumber)] = null;

        m_ViewBase.DrawUpdate();
    }

    /// <summary>
    /// Sets the selection from a raw index and updates the execute button and info panel for the
    /// matching slot.
    /// </summary>
    public void OnSelected(int n)
    {
        m_targetNumber = n;

        m_ViewBase.SetExecButtom(m_targetNumber, GetSaveNumber(m_targetNumber));
        m_ViewBase.SetInfoPanel(GetSaveNumber(m_targetNumber));

    }

    public void OnSelected(CoreSystem.coreButtonEventData ev)
    {
        m_targetNumber = ev.buttonIndex;

        m_ViewBase.SetExecButtom(m_targetNumber, GetSaveNumber(m_targetNumber));
        m_ViewBase.SetInfoPanel(GetSaveNumber(m_targetNumber));
    }

    /// <summary>
    /// Like OnSaveLoadSkip, but first selects the pressed button and asks for confirmation.
    /// </summary>
    public void OnSaveLoad(CoreSystem.coreButtonEventData ev)
    {
        OnSelected(ev);

        m_isProcessNumber = m_targetNumber;
        
        Debug.Log("OnSaveLoad= " + m_targetNumber + "/" + m_isProcessNumber);

        switch (m_mode)
        {
            case ModeType.Save:
                // Index 0 is the quick-save slot and is not written through the manual save
                // screen.
                if (m_isProcessNumber == 0) break;

                // Slot numbers above 100 are refused, e.g. page 10 with index 1 gives 101 and
                // nothing happens.
                if (GetSaveNumber(m_isProcessNumber) > 100) break;
                {
                    string s = CoreSystem.TextResource.Get("system_saveload", "dialog_save");

                    // An occupied slot switches the prompt to the overwrite message.
                    if (dataList[GetSaveNumber(m_isProcessNumber)] != null )
                    {
                        s = CoreSystem.TextResource.Get("system_saveload", "dialog_overright");
                    }

                        dialogcontrol.QueueDialog(s, (b) =>
                        {
                            if (b)
                            {
                                _enableLoading = true;

                                dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_saveload", "dialog_quicksaved"), userSaveExecCallback, 0f);
                            }
                        }
                        , DialogControl.Mode.YesNo);

                }

                break;

            case ModeType.Load:
                // An empty slot cannot be loaded, so the method returns without any dialog.
                if (dataList[GetSaveNumber(m_isProcessNumber)] == null) return;
                {
                    dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_saveload", "dialog_load"), (b) =>
                    {
                        if (b)
                        {
                            _enableLoading = true;

                            dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_saveload", "dialog_quickloaded"), userLoadExecCallback, 0f);
                        }
                    }
                    , DialogControl.Mode.YesNo);

                }

                break;
        }
    }

    /// <summary>
    /// Runs the selected save or load with no yes/no prompt and without changing the selection,
    /// using the same slot checks as OnSaveLoad.
    /// </summary>
    public void OnSaveLoadSkip(CoreSystem.coreButtonEventData ev)
    {
        m_isProcessNumber = m_targetNumber;

        Debug.Log("OnSaveLoad= " + m_targetNumber + "/" + m_isProcessNumber);

        switch (m_mode)
        {
            case ModeType.Save:
                if (m_isProcessNumber == 0) break;

                if (GetSaveNumber(m_isProcessNumber) > 100) break;
                {
                    dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_saveload", "dialog_quicksaved"), userSaveExecCallback, 0f);
                }

                break;

            case ModeType.Load:
                if (dataList[GetSaveNumber(m_isProcessNumber)] == null) return;
                {
                    dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_saveload", "dialog_quickloaded"), userLoadExecCallback, 0f);
                }

                break;
        }
    }

    /// <summary>
    /// Loads the slot without checking the dialog result.
    /// </summary>
    public void userLoadExecCallback(bool b)
    {
        GameDatas.Instance.loadProcess(GetSaveNumber(m_isProcessNumber));
    }

    /// <summary>
    /// Clears the flag, writes the slot with the view's current screenshot, records the slot and
    /// then saves system data.
    /// </summary>
    public void userSaveExecCallback(bool b)
    {
        _enableLoading = false;

        GameDatas.Instance.saveUserDatas(GetSaveNumber(m_isProcessNumber), m_ViewBase.shot);
        GameDatas.Instance.saveloadUserCheckAdd(GetSaveNumber(m_isProcessNumber));
        GameDatas.Instance.saveSystemDatas();
    }

    public void OnQuickSaveCall()
    {
        StartCoroutine(OnQuickSaveShow(true , null));
    }

    public void OnQuickSaveCall( GameObject obj)
    {
        StartCoroutine(OnQuickSaveShow(true, obj));
    }

    /// <summary>
    /// With sp set, waits for the screenshot coroutine to finish so m_ViewBase.shot holds a fresh
    /// image before the save; both public callers pass true.
    /// </summary>
    IEnumerator OnQuickSaveShow( bool sp, GameObject obj)
    {
        if (sp)
        {
            yield return StartCoroutine( m_ViewBase.snapScreen());
        }
        // The quickSaveDialog option decides whether a yes/no confirmation comes before the save;
        // obj is passed to that dialog.
        if( GameDatas.Instance.optionData.defaultOption.quickSaveDialog)
        {
            dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_saveload", "dialog_quicksave"), (b) =>
            {
                if (b)
                {
                    dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_saveload", "dialog_quicksaved"), OnQuickSaveShowCallbackExec, 0f);
                }
            }
            , DialogControl.Mode.YesNo, obj);
        }
        else {
            dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_saveload", "dialog_quicksaved"), OnQuickSaveShowCallbackExec, 0f);
        }

    }

    /// <summary>
    /// Quick save always writes slot 0.
    /// </summary>
    public void OnQuickSaveShowCallbackExec(bool b)
    {       
        GameDatas.Instance.saveUserDatas(0, m_ViewBase.shot);
        GameDatas.Instance.saveloadUserCheckAdd(0);
        GameDatas.Instance.saveSystemDatas();
    }

    public void OnQuickLoad( CoreSystem.coreButtonEventData ev)
    {
        OnQuickLoadCall();
    }

    public bool OnQuickLoadCall()
    {
        return OnQuickLoadCall(null);
    }

    /// <summary>
    /// Returns false only when slot 0 is empty, without showing a dialog; otherwise returns true
    /// once the dialogs are queued, even if the user later declines.
    /// </summary>
    public bool OnQuickLoadCall( GameObject obj)
    {
        if (dataList[0] == null) return false;

        if (GameDatas.Instance.optionData.defaultOption.quickLoadDialog)
        {
            dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_saveload", "dialog_quickload"), (b) =>
            {
                if (b)
                {
                    dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_saveload", "dialog_quickloaded"), OnQuickLoadCallback, 0f);
                }
            }
             , DialogControl.Mode.YesNo,obj);
        }
        else
        {
            dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_saveload", "dialog_quickloaded"), OnQuickLoadCallback, 0f);
        }
        return true;
    }

    /// <summary>
    /// Waits until the end of the current frame before loading slot 0.
    /// </summary>
    public IEnumerator OnQuickLoadCallback()
    {
        yield return new WaitForEndOfFrame();
        GameDatas.Instance.loadProcess(0);
    }


    /// <summary>
    /// Loads slot 0 only when the dialog result is true.
    /// </summary>
    public void OnQuickLoadCallback(bool b)
    {
        if (b)
        {
            GameDatas.Instance.loadProcess(0);
        }
    }


    // OnPageMove
    public void OnPageMove(int n)
    {
        // Wraps the page range 0..10, e.g. -1 becomes 10 and 11 becomes 0, then stores it and
        // redraws for the same selected index.
        if (n < 0) n = 10;
        if (n > 10) n = 0;

        GameDatas.Instance.systemData.currentUserPage = n;

        m_ViewBase.OnPageMove(GameDatas.Instance.systemData.currentUserPage);
        m_ViewBase.SetExecButtom(GetSaveNumber(m_targetNumber), GetSaveNumber(m_targetNumber));
        m_ViewBase.SetInfoPanel(GetSaveNumber(m_targetNumber));
    }

    /// <summary>
    /// Moves relative to the current page with the same wrap, e.g. page 10 plus 1 goes to page 0.
    /// </summary>
    public void OnPageMoveCount(int n)
    {
        n = GameDatas.Instance.systemData.currentUserPage + n;

        if (n < 0) n = 10;
        if (n > 10) n = 0;

        OnPageMove(n);
    }

    /// <summary>
    /// Returns to the title only after the user confirms.
    /// </summary>
    public void OnTitleGobback()
    {
        dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("system_system","dialog_title"), (b) =>
        {
            if (b)
            {
                RootManagers.RootManager.OnReturnTitle();

            }
        }
            , DialogControl.Mode.YesNo);
    }


    public void onQuit()
    {
            Application.Quit();
        
    }



    /// <summary>
    /// The else-if chain handles at most one input per frame; cancel, save-mode and load-mode all
    /// click the return button.
    /// </summary>
    public override void OnKeyUpdate()
    {

        if (Input.GetButtonDown("PageSubmit")) 
        {

            CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/ButtonExec");
        }
        else
        if (Input.GetButtonDown("ResetMode"))
        {

            CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/ButtonDel");
        }
        else
        if (Input.GetButtonDown("Cancel"))
        {
            CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/ButtonR");
        }
        else
        if (Input.GetButtonDown("SaveMode"))
        {
            CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/ButtonR");
        }
        else
        if (Input.GetButtonDown("LoadMode"))
        {
            CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/ButtonR");
        }
        else
        if (Input.GetAxisRaw("Mouse ScrollWheel") > 0f) 
        {
            // Scrolling up clicks the previous-tab button and scrolling down the next-tab button.
            CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/Tab/<<-");
        }
        else
        if (Input.GetAxisRaw("Mouse ScrollWheel") < 0f)
        {
            CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/Tab/->>");
        }
    }

    public override void OnRightClick()
    {
        CoreModalControl.ExecuteEventClick("Panel/ButtonPanel/ButtonR");
    }

    public override void OnClick()
    {

    }



    /// <summary>
    /// When the control is added as a modal, the selection starts at the index returned by
    /// systemData.GetSaveTarget(10).
    /// </summary>
    public override void OnAddModal()
    {
        m_targetNumber = GameDatas.Instance.systemData.GetSaveTarget(10);
    }

}
