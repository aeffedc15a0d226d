/*
 * Runs the formation screen, where the player arranges divisions and the units inside them. UI
 * clicks, drag-and-drop drops, slider values and key presses become edits to
 * `_userData.Divisions`. Most edit handlers first return when the selected division reports
 * `IsStandby`. They then change the data, play a sound, redraw the info panel through `IShowInfo`
 * and ask `CoreModalControl` to redraw. Divisions are kept in numbered preset slots chosen by
 * `selectPlayers`. Switching slots saves the current slot, changes the index, loads the new slot
 * and then calls `OnOpen` again to refresh the open screen.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using CoreSystem;

public class FormationControl : ControlBaseT<FormationView>
{
    // InterfaceComponents
    [SerializeField, SetComponent("RawImage")]
    private RawImage _RawImage;
    [SerializeField, SetComponent("Divisionlist")]
    private DivisionlistHandler _DivisionlistHandler;
    [SerializeField, SetComponent("DivisionInfo")]
    private DivisionInfoHandler _DivisionInfoHandler;
    [SerializeField, SetComponent("Unitlist")]
    private UnitlistHandler _UnitlistHandler;
    [SerializeField, SetComponent("./InfoUnitPrefab")]
    private GameObject _showInfo;

    
    // Connection Object
    [SerializeField]
    private AudioClip _soundOpen;
    [SerializeField]
    private AudioClip _soundSetCheck;
    [SerializeField]
    private AudioClip _soundSetDrop;

    // Resources
    public static UnitlistHandler.SwitchDatas switchDatas = new UnitlistHandler.SwitchDatas();
    
    

    // Initialize--->
    private void Start()
    {
        // The background texture is loaded only when a mission is set; with no mission the
        // `RawImage` keeps its current texture.
        if (_userData.gameData.missionData != null)
        {
            _RawImage.texture = BinaryLoad.LoadResources<Texture2D>(ExValue.GetBackImage(_userData.gameData.missionData.id));
        }
    }

    private void Update()
    {
    }


    public override void OnOpen()
    {
        // Writes each player division to the log on every open, including the refresh-only reopen.
        foreach(DataSet.DivisionData ev in _userData.Divisions.player)
        {
            Debug.Log(ev.unique + "= "+ ev);
        }


        // The help memo shown at the bottom depends on whether the division set as a whole reports
        // standby.
        if (_userData.Divisions.IsStandby())
        {
            StatusHandler.memoText = CoreSystem.TextResource.Get("scene_formation", "help01");
        }else{
            StatusHandler.memoText = CoreSystem.TextResource.Get("scene_formation", "help02");
        }

        // `isShow` separates a refresh of a screen that is already showing from a fresh open.
        // `OnSetDivisionTempIndex(int)` calls `OnOpen` while the screen is up, and that path only
        // redraws and unlocks input without replaying the animation.
        if (isShow)
        {
            CoreModalControl.Instance.CallUpdateDrawEvent();
            OnUnlockInput();
            EndModelEvent();
        }
        else
        {
            _UnitlistHandler.SetSwitchDatas(switchDatas);
            // Stores the current divisions through `SetPlayers` under the current `selectPlayers`
            // index before the open animation starts.
            OnSetDivisionTemp();

            CoreModalControl.Instance.CallUpdateDrawEvent();
            isShow = true;


            // The queued cue names are handled by `FormationView.OnExecCue`: "open" starts its
            // slide-in motion, and "wait" has no case there.
            m_ViewBase.ResetCue();
            m_ViewBase.AddCue("open");
            m_ViewBase.AddCue("wait");
            m_ViewBase.ExecCue(() =>
            {
                OnUnlockInputFirst();
                EndModelEvent();

                // The first time a screen with this GameObject name is opened, the help button is
                // clicked automatically and the name is recorded in system data, so later opens
                // skip it.
                if(!_systemData.defaultScreenSet.IsScreenFlag(gameObject.name))
                {
                    _systemData.defaultScreenSet.AddScreenFlag(gameObject.name);
                    CoreModalControl.ExecuteEventClick("uiInfo_bt_que");
                }

            });
        }
    }

    /// <summary>
    /// `UpdateForceAll` runs before the close animation. Clearing `isShow` makes the next `OnOpen`
    /// a full open, and input stays locked while the close cues play.
    /// </summary>
    public override void OnClose()
    {
        _userData.Divisions.UpdateForceAll();

        
        isShow = false;
        OnlockInput();
        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");
        m_ViewBase.AddCue("wait");
        m_ViewBase.ExecCue(EndModelEvent);
    }
    
    public override void OnKeyUpdate()
    {
        // The Task button looks up the menu panel by object name each time; if no such object
        // exists, the press does nothing.
        if (Input.GetButtonDown("Task"))
        {
            GameObject g = GameObject.Find("MenuPanelPrefab");
            
            if (g != null)
            {
                MenuHandler mh = g.GetComponent<MenuHandler>();
                mh.CallMainMenu();
            }
           
        }
        else if (Input.GetButtonDown("HelpMode"))
        {
            // The help button is triggered by its path under the menu panel, as if it had been
            // clicked.
            CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_que");
        }
    }

    public override void OnRightClick()
    {
        CoreModalControl.ExecuteEventClick("MenuPanelPrefab/panel/Toggle_map");
    }


    public override void OnClick()
    {
    }



    public override void OnAddModal()
    {
        // The division list receives the player divisions before the modal is activated, so it has
        // data when first drawn.
        _DivisionlistHandler.SetData(_userData.Divisions.player);

        CoreModalControl.Instance.activeModal(gameObject);
    }

    public void OnSetDivisionTemp()
    {
        // Called before `selectPlayers` changes (see `OnSetDivisionTempIndex`), so it works on the
        // slot being left.
        _userData.Divisions.SetPlayers(_userData.Divisions.selectPlayers);
    }

    public void OnGetDivisionTemp()
    {
        // Called after `selectPlayers` changes, so it works on the newly chosen slot together with
        // the player unit data.
        _userData.Divisions.GetPlayers(_userData.Divisions.selectPlayers, _userData.UnitData.player);
    }


    public void OnOperationShow(CoreSystem.coreButtonEventData ev)
    {
        // A `buttonIndex` of -1 means the event carries no row; any other value indexes the player
        // division list.
        if (ev.buttonIndex != -1)
        {
            OnOperationShow(_userData.Divisions.player[ev.buttonIndex]);
            
        }
    }

    public void OnOperationShowAll(CoreSystem.coreButtonEventData ev)
    {
        OnOperationShow(_DivisionlistHandler.selectDivision);
    }

    public void OnOperationShow(DataSet.DivisionData dv)
    {
        // A division with no leader (-1) or one in standby does not open the operation modal.
        if(dv.leader == -1){ return; }

        if(dv.IsStandby()){ return; }

        // If no "Operation" modal is registered, nothing happens, not even the open sound.
        GameObject g = CoreModalControl.Instance.GetModal("Operation");

        if (g != null) {

            g.GetComponent<OperationControl>().SetDraw(dv);

            SoundManager5.Instance.PlaySystem(_soundOpen);
            CoreModalControl.Instance.activeModal(g);
        }
    }

    public void OnExchengeUnit(CoreSystem.coreButtonEventData e)
    {
        if (_DivisionlistHandler.selectDivision.IsStandby())
        {
            return;
        }


        // Only a dragged `UnitBlockHandler` is accepted. Its `ListIndex` is the source slot and
        // the drop receiver's `buttonIndex` the target slot, and the two units swap inside the
        // selected division.
        UnitBlockHandler ubh = e.selectTarget.GetComponent<UnitBlockHandler>();
        

        if(ubh != null)
        {
            int sindex = ubh.ListIndex;
            int eindex = e.selectTargetDrop.GetComponent<CoreSystem.coreDropReciever>().buttonIndex;
            _DivisionlistHandler.selectDivision.ExchangeUnit(sindex, eindex);

            SoundManager5.Instance.PlaySystem(_soundSetDrop);
            _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
            CoreModalControl.Instance.CallUpdateDrawEvent();
        }
    }

    public void OnSetUnitDrop(CoreSystem.coreButtonEventData e)
    {

        if (_DivisionlistHandler.selectDivision.IsStandby())
        {
            return;
        }

        SingleUnitBlockHandler ubh = e.selectTarget.GetComponent<SingleUnitBlockHandler>();


        if(ubh != null)
        {
            // Only units whose `standby` value is 0 can be placed; other drops are ignored without
            // a sound.
            if (ubh.data.standby == 0)
            {
                // For a drop, the slot is the one the unit was dropped on, taken from the event.
                int buttonIndex = e.buttonIndex;
               
                _DivisionlistHandler.selectDivision.SetUnitPlayerEx(buttonIndex, ubh.data);

                SoundManager5.Instance.PlaySystem(_soundSetDrop);
                _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
                CoreModalControl.Instance.CallUpdateDrawEvent();
            }
        }
    }

    public void OnSetUnit(CoreSystem.coreButtonEventData e)
    {

        if (_DivisionlistHandler.selectDivision.IsStandby())
        {
            return;
        }

        SingleUnitBlockHandler ubh = e.selectTarget.GetComponent<SingleUnitBlockHandler>();


        if(ubh != null)
        {
            if (ubh.data.standby == 0)
            {
                // Unlike the drop handler, the slot here is the one currently selected in the
                // division info panel.
                int buttonIndex = _DivisionInfoHandler.selectIndex;
                
                _DivisionlistHandler.selectDivision.SetUnitPlayerEx(buttonIndex, ubh.data);

                SoundManager5.Instance.PlaySystem(_soundSetDrop);
                _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
                CoreModalControl.Instance.CallUpdateDrawEvent();
            }
        }
    }

    public void OnExchengeUnit(int e, int n)
    {
        // The sign of `n` gives the direction and `e` the slot. With `n` < 0 and `e` = 3, slots 3
        // and 2 swap; `e` = 0 cannot move up. With `n` > 0, slot 5 cannot move down. `n` = 0 does
        // nothing.
        if (n < 0)
        {
            if (e > 0)
            {
                _DivisionlistHandler.selectDivision.ExchangeUnit(e, e - 1);
                SoundManager5.Instance.PlaySystem(_soundSetDrop);
                _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
                CoreModalControl.Instance.CallUpdateDrawEvent();
            }
        }
        else if (n > 0)
        {
            if (e < 5)
            {
                _DivisionlistHandler.selectDivision.ExchangeUnit(e, e + 1);
                SoundManager5.Instance.PlaySystem(_soundSetDrop);
                _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
                CoreModalControl.Instance.CallUpdateDrawEvent();
            }
        }
    }

    public void OnRemoveUnit(int e)
    {
        if (_DivisionlistHandler.selectDivision.IsStandby())
        {
            return;
        }
        // After a unit is removed, a leader is picked again automatically and `dominion` is reset
        // to 1.
        _DivisionlistHandler.selectDivision.RemovePlayerUnit(e);
        _DivisionlistHandler.selectDivision.AutoLeaderSet();
        _DivisionlistHandler.selectDivision.dominion = 1;
        SoundManager5.Instance.PlaySystem(_soundSetDrop);
        _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
        CoreModalControl.Instance.CallUpdateDrawEvent();
    }

    public void OnSetLeader(int e)
    {
        if(_DivisionlistHandler.selectDivision.IsStandby()){
            return;
        }
        // The check sound plays before `SetLeader` runs.
        SoundManager5.Instance.PlaySystem(_soundSetCheck);
        _DivisionlistHandler.selectDivision.SetLeader(e);

        _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
        CoreModalControl.Instance.CallUpdateDrawEvent();
    }

    public void OnExchengeDiv(CoreSystem.coreButtonEventData e)
    {
        if (_DivisionlistHandler.selectDivision.IsStandby())
        {
            return;
        }
        Debug.Log("coreButtonEventData.e.selectTarget= " + e.selectTarget);
        Debug.Log("coreButtonEventData.e.selectTargetDrop= " + e.selectTargetDrop);

        // Only a dragged `coreToggleExpander` (a division row) is accepted; anything else returns
        // before any change. The swap is between whole divisions in the list, not units.
        int sindex = -1;
        coreToggleExpander cte = e.selectTarget.GetComponent<coreToggleExpander>();
        if (cte != null)
        {
            sindex = cte.buttonIndex;
        }
        else
        {
            return;
        }

        int eindex = e.selectTargetDrop.GetComponent<CoreSystem.coreDropReciever>().buttonIndex;
        _userData.Divisions.ExchangeUnit(sindex, eindex);


        SoundManager5.Instance.PlaySystem(_soundSetDrop);
        _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
        CoreModalControl.Instance.CallUpdateDrawEvent();
    }

    public void OnExchengeDivUp()
    {
        if (_DivisionlistHandler.selectDivision.IsStandby())
        {
            return;
        }
        int index = _DivisionlistHandler.selectIndex;
        // The top division (index 0) cannot move up. For index 3, divisions 3 and 2 swap and the
        // list focus moves up so it follows the moved division.
        if (index > 0)
        {
            _userData.Divisions.ExchangeUnit(index, index - 1);
            _DivisionlistHandler.coreSelectedEvent.SetSelectFoucs(PositionSide.Up);

            SoundManager5.Instance.PlaySystem(_soundSetDrop);
            _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
            CoreModalControl.Instance.CallUpdateDrawEvent();
        }
    }

    public void OnExchengeDivDown()
    {
        if (_DivisionlistHandler.selectDivision.IsStandby())
        {
            return;
        }
        int index = _DivisionlistHandler.selectIndex;
        // Index 9 cannot move down; below it, the division swaps with the next one and the focus
        // moves down with it.
        if (index < 9)
        {
            _userData.Divisions.ExchangeUnit(index, index + 1);
            _DivisionlistHandler.coreSelectedEvent.SetSelectFoucs(PositionSide.Down);

            SoundManager5.Instance.PlaySystem(_soundSetDrop);
            _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
            CoreModalControl.Instance.CallUpdateDrawEvent();
        }
    }

    public void OnExchengeUnitUp()
    {
        if (_DivisionlistHandler.selectDivision.IsStandby())
        {
            return;
        }
        int index = _DivisionInfoHandler.selectIndex;
        // Slot 0 cannot move up; otherwise the unit swaps with the slot above and the info panel
        // focus follows it.
        if (index > 0)
        {
            _DivisionlistHandler.selectDivision.ExchangeUnit(index, index - 1);
            _DivisionInfoHandler.coreSelectedEvent.SetSelectFoucs(PositionSide.Up);

            SoundManager5.Instance.PlaySystem(_soundSetDrop);
            _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
            CoreModalControl.Instance.CallUpdateDrawEvent();
        }
    }

    public void OnExchengeUnitDown()
    {
        if (_DivisionlistHandler.selectDivision.IsStandby())
        {
            return;
        }
        int index = _DivisionInfoHandler.selectIndex;
        // Slot 5 cannot move down, the same bound `OnExchengeUnit(int, int)` uses.
        if (index < 5)
        {
            _DivisionlistHandler.selectDivision.ExchangeUnit(index, index + 1);
            _DivisionInfoHandler.coreSelectedEvent.SetSelectFoucs(PositionSide.Down);

            SoundManager5.Instance.PlaySystem(_soundSetDrop);
            _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
            CoreModalControl.Instance.CallUpdateDrawEvent();
        }
    }

    public void OnRemoveDiv(CoreSystem.coreButtonEventData e)
    {
        if (_DivisionlistHandler.selectDivision.IsStandby())
        {
            return;
        }
        // Confirmation is asked only for a division that has a leader. Answering yes runs
        // `OnRemoveDivExec`; with no leader the call does nothing.
        if (_DivisionlistHandler.selectDivision.leader != -1)
        {
            SoundManager5.Instance.PlaySystem(_soundOpen);
            dialogcontrol.QueueDialogSwitch(CoreSystem.TextResource.Get("scene_formation", "dialog01"), (b) =>
                    {
                        if (b)
                            OnRemoveDivExec();
                    }, DialogControl.Mode.YesNo, true, this);
        }
    }

    public void OnRemoveDivKey()
    {
        // `OnRemoveDiv` never reads its event argument, so passing null is fine for the key
        // binding.
        OnRemoveDiv(null);
    }

    public void OnRemoveDivExec()
    {
        // The check is repeated because this method is also reached from the confirmation
        // callback, after `OnRemoveDiv` has already checked.
        if (_DivisionlistHandler.selectDivision.IsStandby())
        {
            return;
        }

        // Clears every unit slot from 0 up to `UNITMAX` - 1 in the selected division.
        for (int i = 0; i < DataSet.DivisionData.UNITMAX; i++)
        {
            _DivisionlistHandler.selectDivision.RemovePlayerUnit(i);
        }

        SoundManager5.Instance.PlaySystem(_soundSetDrop);
        _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
        CoreModalControl.Instance.CallUpdateDrawEvent();
    }


    /// <summary>
    /// The float is truncated to the slot index (2.7 gives 2). Unlike the int overload, it asks for
    /// confirmation first and redraws without calling `OnOpen`.
    /// </summary>
    public void OnSetDivisionTempIndex(string s, float f)
    {
        dialogcontrol.QueueDialogSwitch(CoreSystem.TextResource.Get("scene_formation", "dialog02"), (b) =>
        {
            if (b)
            {
                OnSetDivisionTemp();
                _userData.Divisions.selectPlayers = (int)f;
                OnGetDivisionTemp();
                _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
                CoreModalControl.Instance.CallUpdateDrawEvent();
            }
        }, DialogControl.Mode.YesNo, true, this);

    }

    public void OnSetDivisionTempIndexR(CoreSystem.coreButtonEventData e)
    {
        if (_userData.Divisions.IsStandby())
        {
            // While the divisions are in standby, slot switching is refused with a check-only
            // dialog.
            dialogcontrol.QueueDialog(CoreSystem.TextResource.Get("scene_formation", "dialog03"), null, DialogControl.Mode.Check);
        }
        else
        {
            // When `GetPlayerFoece` returns 0 the switch happens at once; any other value asks for
            // confirmation first.
            int f = _userData.Divisions.GetPlayerFoece();
            // The button index is a step added to the current slot and wrapped over slots 0 to 4.
            // From slot 4 with +1, 5 wraps to 0; from slot 0 with -1, -1 wraps to 4.
            int i = _userData.Divisions.selectPlayers + e.buttonIndex;
            i = i >= 5 ? 0 : i;
            i = i < 0 ? 4 : i;

            if (f == 0)
            {
                SoundManager5.Instance.PlaySystem(_soundSetCheck);
                OnSetDivisionTempIndex(i);
            }
            else
            {
                dialogcontrol.QueueDialogSwitch(CoreSystem.TextResource.Get("scene_formation", "dialog04"), (b) =>
                {
                    if (b)
                        OnSetDivisionTempIndex(i);
                }, DialogControl.Mode.YesNo, true, this);
            }
        }
    }

    public void OnSetDivisionTempIndex(int n)
    {
        // The order matters: the old slot is saved, the index changes, and the new slot is loaded.
        // `OnOpen` then only refreshes, because `isShow` is already true.
        OnSetDivisionTemp();
        _userData.Divisions.selectPlayers = n;
        OnGetDivisionTemp();
        OnOpen();
    }


    public void OnSetDivisionState(CoreSystem.coreButtonEventData e)
    {
        bool b = e.selectTarget.GetComponent<Toggle>().isOn;

        // A toggle that is on sets state 2 and one that is off sets state 3.
        _userData.Divisions.player[e.buttonIndex].state = b ? 2 : 3;
        SoundManager5.Instance.PlaySystem(_soundSetCheck);

        CoreModalControl.Instance.CallUpdateDrawEvent();
    }

    public void OnSetDivisionAllState(CoreSystem.coreButtonEventData e)
    {
        // The button index is written as the state of every division that has a leader; divisions
        // without one (-1) are left unchanged.
        foreach (DataSet.DivisionData ev in _userData.Divisions.player)
        {
            if (ev.leader != -1)
            {
                ev.state = e.buttonIndex;
            }
        }
        SoundManager5.Instance.PlaySystem(_soundSetCheck);

        CoreModalControl.Instance.CallUpdateDrawEvent();
    }

    public void OnChengeName(string s)
    {
        // Renaming replaces `unique` on the selected division and redraws, with no sound.
        _DivisionlistHandler.selectDivision.unique = s;


        _showInfo.GetComponent<IShowInfo>().InfomationDrawData();
        CoreModalControl.Instance.CallUpdateDrawEvent();
    }
}
