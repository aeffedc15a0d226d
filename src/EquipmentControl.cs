/*
 * Runs the equipment screen: it buys, sells and uses items and puts items into or takes them out
 * of units' two equipment slots, picked through division, unit and item list handlers. Each equip
 * or remove path checks that the unit is not on standby, changes the UnitData, plays a sound, asks
 * for a redraw and refreshes the info panel. Buy, sell, use and bulk actions go through
 * DialogFunction: a Check method builds an error string, and the matching Exec method applies the
 * change. The static quantity step in CountPer sets how many items a buy, sell or use handles.
 */
using CoreSystem;
using DataSet;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/***********************************************
 * 装備制御
 **********************************************/
public class EquipmentControl : ControlBaseT<EquipmentView> {
    /************************************************************
	 * コンポーネント
     * ***********************************************************/

    /// <summary>
    ///  背景画像
    /// </summary>
    [SerializeField, SetComponent("RawImage")]
    RawImage _RawImage = null;

    /// <summary>
    /// 部隊選択コンポーネント
    /// </summary>
    [SerializeField, SetComponent("Stage/Divisionlist")]
    DivisionlistHandler _DivisionlistHandler = null;

    /// <summary>
    /// Shows the selected division's details; its selectUnit is the target of OnSetEquip0 and
    /// OnSetEquip1.
    /// </summary>
    [SerializeField, SetComponent("Stage/DivisionInfo")]
    DivisionInfoHandler _DivisionInfoHandler = null;

    /// <summary>
    /// 兵選択コンポーネント
    /// </summary>
    [SerializeField, SetComponent("Stage/Unitlist")]
    UnitlistHandler _UnitlistHandler = null;

    /// <summary>
    /// 情報ユニットプレハブ
    /// </summary>
    [SerializeField, SetComponent("./InfoUnitPrefab")]
    GameObject _showInfo = null;

    /// <summary>
    /// 装備品リスト
    /// </summary>
    [SerializeField, SetComponent("Stage/EquipmentList")]
    EquiplistHandler _EquiplistHandler = null;

    /// <summary>
    /// 装備購入数表示
    /// </summary>
    [SerializeField, SetComponent("Stage/EquipmentList/count/count")]
    SideSelectorButton _TParButton;

    /***********************************************
	* 効果音
	***********************************************/

    [SerializeField]
    AudioClip _soundSale = null;

    /// <summary>
    /// Each clip below is played through SoundManager5.PlaySystem; _soundSetCheck is also the error
    /// sound in LockError.
    /// </summary>
    [SerializeField]
    AudioClip _soundBuy = null;

    [SerializeField]
    AudioClip _soundSetCheck = null;

    [SerializeField]
    AudioClip _soundSetDrop = null;

    [SerializeField]
    AudioClip _soundSetClick = null;

    /***********************************************
	 * 変数
	 ***********************************************/

    public static   UnitlistHandler.SwitchDatas switchDatas = new UnitlistHandler.SwitchDatas();

    /// <summary>
    /// Index into the CountPer table, so it must stay within 0 to 4. Being static, the chosen step
    /// carries over when the screen is closed and reopened.
    /// </summary>
    static  int     _CountPer = 0;

    /// <summary>
    /// Static flag that nothing in this class reads or writes.
    /// </summary>
    public static int equmode = 0;

    /// <summary>
    /// Converts the stored index into an item count: for example, index 3 gives 10 items per buy,
    /// sell or use.
    /// </summary>
    public static int CountPer
    { get

        {
            int[] ct = { 1, 2, 4, 10, 20 };
            return ct[_CountPer];
        }
    }

    /// <summary>
    /// Loads the background for the current mission only when mission data exists; otherwise the
    /// RawImage keeps its texture.
    /// </summary>
    void Start()
    {
        if (_userData.gameData.missionData != null)
        {
            _RawImage.texture = BinaryLoad.LoadResources<Texture2D>(
                ExValue.GetBackImage(_userData.gameData.missionData.id));
        } 
    }

    void Update()
    {

    }

    /// <summary>
    /// The selector is synced to the stored step first, so reopening shows the last choice.
    /// </summary>
    public override void OnOpen()
    {
        _TParButton.SetSelect(_CountPer);
        // When isShow is already set, the screen is only redrawn and unlocked; the open animation
        // and list setup are skipped.
        if (isShow)
        {
            CoreModalControl.Instance.CallUpdateDrawEvent();
            OnUnlockInput();
            EndModelEvent();
        }
        else
        {
            // First open: the list filters are pushed in and page 0 is selected before the redraw,
            // so the first frame shows the division page.
            _UnitlistHandler.SetSwitchDatas(switchDatas);
            _EquiplistHandler.SetSwitchDatas();
            OnPage(0);
            EquiplistHandler.modeType = 0;
            CoreModalControl.Instance.CallUpdateDrawEvent();
            isShow = true;
            m_ViewBase.ResetCue();
            m_ViewBase.AddCue("open");
            m_ViewBase.AddCue("wait");
            // Input is unlocked only after the "open" and "wait" cues finish, so the user cannot
            // act during the slide-in.
            m_ViewBase.ExecCue(() =>
            {
                OnUnlockInputFirst();
                EndModelEvent();

                // The help button is clicked once per screen name; the flag is stored in system
                // data, so later opens skip it.
                if (!_systemData.defaultScreenSet.IsScreenFlag(this.gameObject.name))
                {
                    _systemData.defaultScreenSet.AddScreenFlag(this.gameObject.name);
                    CoreModalControl.ExecuteEventClick("uiInfo_bt_que");
                }
            });
        }
    }

    /// <summary>
    /// isShow is cleared and input locked before the close cue, so no action runs during the
    /// fade-out.
    /// </summary>
    public override void OnClose()
    {
        isShow = false;
        OnlockInput();
        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");
        m_ViewBase.AddCue("wait");
        m_ViewBase.ExecCue(EndModelEvent);
    }


    public override void OnKeyUpdate()
    {
        // "Task" opens the main menu only if a MenuPanelPrefab object is in the scene; "HelpMode"
        // clicks its help button.
        if (Input.GetButtonDown("Task"))
        {
            GameObject gobj = GameObject.Find("MenuPanelPrefab");
            if (gobj != null)
            {
                gobj.GetComponent<MenuHandler>().CallMainMenu();
            }
        }
        else if (Input.GetButtonDown("HelpMode"))
        {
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
        // The division list is filled with the player's divisions before the modal is activated.
        _DivisionlistHandler.SetData(_userData.Divisions.player);
        CoreModalControl.Instance.activeModal(this.gameObject);
    }


    /// <summary>
    /// ページ設定
    /// </summary>
    public void OnPage(coreButtonEventData e)
    {
        // Button index 0 is the division page and 1 is the unit list page.
        OnPage(e.buttonIndex);
        SoundManager5.Instance.PlaySystem(_soundSetClick);
    }

    /// <summary>
    /// Any other value hides both panels; the equipment list gets the same index so it knows which
    /// panel drops target.
    /// </summary>
    public void OnPage(int n)
    {
        _DivisionlistHandler.gameObject.SetActive(n == 0);
        _DivisionInfoHandler.gameObject.SetActive(n == 0);
        _UnitlistHandler.gameObject.SetActive(n == 1);

        _EquiplistHandler.SwapDropTarget(n);
    }

    /// <summary>
    ///  購入数設定イベント
    /// </summary>
    public void OnSetCountPer(string s,float f)
    {
        // The selector sends its position as a float; it is cast to the CountPer index, so it must
        // be 0 to 4.
        _CountPer = (int)f;
        SoundManager5.Instance.PlaySystem(_soundSetCheck);
        CoreModalControl.Instance.CallUpdateDrawEvent();
    }

    /// <summary>
    /// エラー音
    /// </summary>
    public void LockError()
    {
        SoundManager5.Instance.PlaySystem(_soundSetCheck);
        dialogcontrol.QueueDialog(
          TextResource.Get("scene_equipment", "dialog001", true), null, DialogControl.Mode.Check);
    }

    /// <summary>
    /// 選択兵の装備を解除
    /// </summary>
    public void OnSetEquipAReject(coreButtonEventData e)
    {
        // Acts on the unit selected in the unit list, with the slot taken from the button index; a
        // null selection does nothing.
        UnitData ud = _UnitlistHandler.selectUnit;
        if (ud != null)
        {
            ud.RemoveEquip(e.buttonIndex);
            SoundManager5.Instance.PlaySystem(_soundSetDrop);
            CoreModalControl.Instance.CallUpdateDrawEvent();
            _showInfo.GetComponent<IShowInfo>().InfomationDrawData(ud);
        }
    }

    public void OnSetEquipA2Reject(coreButtonEventData e)
    {
        // Same removal path as the A3 variant, but the unit comes from a SingleUnitBlockHandler on
        // the clicked object instead of a UnitBlockHandler.
        UnitData ud = e.selectTarget.GetComponent<SingleUnitBlockHandler>().data;
        OnSetEquipARejectExec(ud, e.buttonIndex);
    }

    public void OnSetEquipA3Reject(coreButtonEventData e)
    {
        UnitData ud = e.selectTarget.GetComponent<UnitBlockHandler>().data;
        OnSetEquipARejectExec(ud, e.buttonIndex);
    }

    /// <summary>
    /// Clicking a slot does one of three things. An equipID of -1 means the slot does not exist, so
    /// nothing happens. If the slot is empty and the list filter already shows that type, the best
    /// free item is put in automatically. If it is empty and the filter differs, only the filter is
    /// switched. If the slot is filled, the filter is switched and the item is removed.
    /// </summary>
    public void OnSetEquipARejectExec(UnitData ud,int nx)
    {
        if (ud != null)
        {
            if (ud.equip[nx].equipID == -1)
            {
                return;
            }
            int nn = ud.equip[nx].equipID;
            if (ud.equip[nx].name == string.Empty)
            {
                // TestFilter being true means the list already shows this slot type; a second
                // click on the empty slot then auto-equips.
                if (_EquiplistHandler.TestFilter(nn))
                {//自動で交換

                    ItemDataSet ids = GetEquipRare(ud, nx);
                    // With no free item of this type, nothing is equipped, but the redraw below
                    // still runs.
                    if (ids != null)
                    {
                        // The standby check comes after the item is found, so a unit with no free
                        // item gets no error dialog.
                        if (ud.IsStandBy)
                        {
                            LockError();
                            return;
                        }
                        ud.SetEquip(nx, ids.index);
                        SoundManager5.Instance.PlaySystem(_soundSetDrop);
                    }
                }
                else
                {
                    _EquiplistHandler.SetFilter(ud.equip[nx].equipID);
                }
            }
            else
            {//取り外す
                // The filter is set before the standby check, so a locked unit still switches the
                // list to its slot type.
                _EquiplistHandler.SetFilter(ud.equip[nx].equipID);
                if (ud.IsStandBy)
                {
                    LockError();
                    return;
                }
                ud.RemoveEquip(nx);
                SoundManager5.Instance.PlaySystem(_soundSetDrop);
            }
            CoreModalControl.Instance.CallUpdateDrawEvent();
            _showInfo.GetComponent<IShowInfo>().InfomationDrawData(ud);
        }
    }

    /// <summary>
    /// 部隊０装備解除
    /// </summary>
    public void OnSetEquip0Reject(coreButtonEventData e)
    {
        // The button index picks the unit's position within the selected division; slot 0 is fixed
        // by this handler.
        UnitData ud = _DivisionlistHandler.selectDivision.unit[e.buttonIndex];
        if (ud != null)
        {
            ud.RemoveEquip(0);
            SoundManager5.Instance.PlaySystem(_soundSetDrop);
            CoreModalControl.Instance.CallUpdateDrawEvent();
            _showInfo.GetComponent<IShowInfo>().InfomationDrawData(ud);
        }
    }

    /// <summary>
    /// 部隊１装備解除
    /// </summary>
    public void OnSetEquip1Reject(coreButtonEventData e)
    {
        UnitData ud = _DivisionlistHandler.selectDivision.unit[e.buttonIndex];
        if (ud != null)
        {
            ud.RemoveEquip(1);
            SoundManager5.Instance.PlaySystem(_soundSetDrop);
            CoreModalControl.Instance.CallUpdateDrawEvent();
            _showInfo.GetComponent<IShowInfo>().InfomationDrawData(ud);
        }
    }


    /// <summary>
    /// ユニット編成画面選択の0に装備
    /// </summary>
    public void OnSetEquip0()
    {
        // selectIndex of -1 means no item is picked in the equipment list.
        if (_EquiplistHandler.selectIndex == -1
            )
        {
            return;
        }
        UnitData ud = _DivisionInfoHandler.selectUnit;

        if (ud != null)
        {
            if (ud.IsStandBy)
            {
                LockError();
                return;
            }

                int n = _EquiplistHandler.selectIndex;
            // Items go into a slot only when the item's equipType matches that slot's equipID.
            // This handler tries slot 0 first, then slot 1. If neither matches, nothing changes.
            if (ud.equip[0].equipID == _userData.itemDatas[n].equipType.id)
            {
                SetEquipExec(ud, 0, n);
            }
            else if (ud.equip[1].equipID == _userData.itemDatas[n].equipType.id)
            {
                SetEquipExec(ud, 1, n);
            }
        }
    }

    /// <summary>
    /// ユニット編成画面選択の１に装備
    /// </summary>
    public void OnSetEquip1()
    {
        if (_EquiplistHandler.selectIndex == -1
            )
        {
            return;
        }
        UnitData ud = _DivisionInfoHandler.selectUnit;
        if (ud != null)
        {
            if (ud.IsStandBy)
            {
                LockError();
                return;
            }

            int n = _EquiplistHandler.selectIndex;
            // Same as OnSetEquip0, but slot 1 is tried first, so a unit with two slots of the same
            // type is filled from slot 1.
            if (ud.equip[1].equipID == _userData.itemDatas[n].equipType.id)
            {
                SetEquipExec(ud, 1, n);
            }
            else if (ud.equip[0].equipID == _userData.itemDatas[n].equipType.id)
            {
                SetEquipExec(ud, 0, n);
            }
        }
    }

    public void OnSetEquipA()
    {
        if (_EquiplistHandler.selectIndex == -1
            )
        {
            return;
        }
        UnitData ud = _UnitlistHandler.selectUnit;
        if (ud != null)
        {
            if (ud.IsStandBy)
            {
                LockError();
                return;
            }

            int n = _EquiplistHandler.selectIndex;
            // When both slots take the same type, the first empty slot is used: slot 0, then slot
            // 1. If both are filled, nothing is replaced. Otherwise the single matching slot is
            // overwritten.
            if (ud.equip[0].equipID == ud.equip[1].equipID
                && ud.equip[0].equipID == _userData.itemDatas[n].equipType.id)
            {
                if (ud.equip[0].name == string.Empty)
                {
                    SetEquipExec(ud, 0, n);
                }
                else if (ud.equip[1].name == string.Empty)
                {
                    SetEquipExec(ud, 1, n);
                }
            }
            else if (ud.equip[0].equipID == _userData.itemDatas[n].equipType.id)
            {
                SetEquipExec(ud, 0, n);
            }
            else if (ud.equip[1].equipID == _userData.itemDatas[n].equipType.id)
            {
                SetEquipExec(ud, 1, n);
            }
        }
    }

    /// <summary>
    /// ユニット編成画面の兵にドロップ
    /// </summary>
    public void OnSetEquipADrop(coreButtonEventData e)
    {
        // A buttonIndex of -1 means the drop did not land on a unit.
        if (e.buttonIndex == -1)
        {
            return;
        }
        // The dragged item's index comes from the EquipBlockHandler; the target unit comes from
        // the unit list position in buttonIndex.
        int n3 = e.selectTarget.GetComponent<EquipBlockHandler>().data.index;
        UnitData ud = _UnitlistHandler.GetUnit(e.buttonIndex).GetComponent<SingleUnitBlockHandler>().data;

        if (ud != null)
        {
            if (ud.IsStandBy)
            {
                LockError();
                return;
            }
            if (ud.equip[0].equipID == _userData.itemDatas[n3].equipType.id)
            {
                SetEquipExec(ud, 0, n3);
            }
            else if (ud.equip[1].equipID == _userData.itemDatas[n3].equipType.id)
            {
                SetEquipExec(ud, 1, n3);
            }
        }
    }

    /// <summary>
    /// 部隊編成画面の兵に装備０
    /// </summary>
    public void OnSetEquip0Drop(coreButtonEventData e)
    {
        if (e.buttonIndex == -1)
        {
            return;
        }
        int n = e.selectTarget.GetComponent<EquipBlockHandler>().data.index;
        // Drop onto a division member; slot 0 is preferred, and slot 1 is used when only it
        // matches the item type.
        UnitData ud = _DivisionlistHandler.selectDivision.unit[e.buttonIndex];

        if (ud != null)
        {
            if (ud.IsStandBy)
            {
                LockError();
                return;
            }
            if (ud.equip[0].equipID == _userData.itemDatas[n].equipType.id)
            {
                SetEquipExec(ud, 0, n);
            }
            else if (ud.equip[1].equipID == _userData.itemDatas[n].equipType.id)
            {
                SetEquipExec(ud, 1, n);
            }
        }
    }

    /// <summary>
    /// 部隊編成画面の兵に装備１
    /// </summary>
    public void OnSetEquip1Drop(coreButtonEventData e)
    {
        if (e.buttonIndex == -1)
        {
            return;
        }
        int n = e.selectTarget.GetComponent<EquipBlockHandler>().data.index;
        UnitData ud = _DivisionlistHandler.selectDivision.unit[e.buttonIndex];

        if (ud != null)
        {
            if (ud.IsStandBy)
            {
                LockError();
                return;
            }
            // Mirror of OnSetEquip0Drop with slot 1 preferred.
            if (ud.equip[1].equipID == _userData.itemDatas[n].equipType.id)
            {
                SetEquipExec(ud, 1, n);
            }
            else if (ud.equip[0].equipID == _userData.itemDatas[n].equipType.id)
            {
                SetEquipExec(ud, 0, n);
            }
        }
    }

    /// <summary>
    /// Shared end step for the equip paths: n is the slot (0 or 1) and eq the item index into
    /// itemDatas. Callers do the standby and type checks.
    /// </summary>
    public void SetEquipExec(UnitData ud, int n,int eq)
    {
        if (ud != null)
        {
            ud.SetEquip(n, eq);
            SoundManager5.Instance.PlaySystem(_soundSetDrop);
            CoreModalControl.Instance.CallUpdateDrawEvent();
            _showInfo.GetComponent<IShowInfo>().InfomationDrawData(ud);
        }
    }

    /// <summary>
    /// 装備購入
    /// </summary>
    public void OnBayEquip(coreButtonEventData e)
    {
        if (e.buttonIndex == -1)
        {
            return;
        }
        Debug.Log("OnBayEquip= " + e.buttonIndex);
        // Selecting the clicked row also makes it the list's selectIndex, so later equip clicks
        // use this item.
        _EquiplistHandler.selectIndex = e.buttonIndex;
        ItemDataSet ids = _userData.itemDatas[_EquiplistHandler.selectIndex];
        // The check runs now and its message goes to DialogFunction with the Exec callback. An
        // empty string means no error was found.
        DialogFunction(OnBayEquipCheck(ids), ids, OnBayEquipExec,
            TextResource.Get("scene_equipment", "dialog002", true));
    }

    string OnBayEquipCheck(object obj)
    {
        ItemDataSet ids = (ItemDataSet)obj;

        // The purchase size is CountPer capped by the room left below ids.limit. For example, with
        // limit 10, max 7 and CountPer 4, nx is 3.
        int nx = ids.limit - ids.max < CountPer ? ids.limit - ids.max: CountPer;
        if (ids.limit < (ids.max + nx))
        {
            return TextResource.Get("scene_equipment", "dialog003", false);
        }
        // cost[0] of -1 means there is no material cost. Otherwise cost[0] is the index of another
        // item and cost[1] the amount of it needed per unit bought.
        if (ids.cost[0] != -1)
        {
            if (_userData.itemDatas[ids.cost[0]].max < ids.cost[1] * nx)
            {
                return string.Format(TextResource.Get("scene_equipment", "dialog004", false),
                    _userData.itemDatas[ids.cost[0]].name);
            }
        }
        // resource[3] is the currency used here. The total price is price × nx, for example 50 × 3
        // = 150.
        if (_userData.forceData.resource[3].now < ids.price * nx)
        {
            return TextResource.Get("scene_equipment", "dialog005", false);
        }
        return string.Empty;
    }

    /// <summary>
    /// Recomputes nx the same way as the check, since CountPer may have changed while the dialog
    /// was open. It adds to stock, takes the material item's stock and the currency, then redraws.
    /// </summary>
    public void OnBayEquipExec(object obj)
    {
        ItemDataSet ids = (ItemDataSet)obj;
        int nx = ids.limit - ids.max < CountPer ? ids.limit - ids.max : CountPer;
        ids.max += nx;
        if (ids.cost[0] != -1)
        {
            _userData.itemDatas[ids.cost[0]].max -= ids.cost[1] * nx;
        }
        _userData.forceData.resource[3].now -= ids.price * nx;
        SoundManager5.Instance.PlaySystem(_soundBuy);

        CoreModalControl.Instance.CallUpdateDrawEvent();
    }

    /// <summary>
    /// 装備売却
    /// </summary>
    public void OnSaleEquip(coreButtonEventData e)
    {
        if (e.buttonIndex == -1)
        {
            return;
        }
        Debug.Log("OnBayEquip= " + e.buttonIndex);
        _EquiplistHandler.selectIndex = e.buttonIndex;
        ItemDataSet ids = _userData.itemDatas[_EquiplistHandler.selectIndex];
        DialogFunction(OnSaleEquipCheck(ids), ids, OnSaleEquipExec,
            TextResource.Get("scene_equipment", "dialog006", true));
    }

    string OnSaleEquipCheck(object obj)
    {
        ItemDataSet ids = (ItemDataSet)obj;

        // Only unequipped stock (max minus equips) can be sold, capped at CountPer: with max 5,
        // equips 3 and CountPer 4, nx is 2.
        int nx = ids.max - ids.equips < CountPer ? ids.max- ids.equips : CountPer;
        if (ids.max - ids.equips < nx)
        {
            return TextResource.Get("scene_equipment", "dialog007", true);
        }
        if(!ids.sale)
        {
            return TextResource.Get("scene_equipment", "dialog008", true);
        }
        return string.Empty;
    }

    /// <summary>
    /// The sale flag is checked again here, because the Exec step can run without going through the
    /// check.
    /// </summary>
    public void OnSaleEquipExec(object obj)
    {
        ItemDataSet ids = (ItemDataSet)obj;
        if (!ids.sale)
        {
            return;
        }

        int nx = ids.max - ids.equips < CountPer ? ids.max - ids.equips : CountPer;
        ids.max -= nx;
        // The refund is a quarter of the price, using integer division, per item. For example,
        // price 50 gives 12 each, so 2 items return 24.
        _userData.forceData.resource[3].now += ids.price/4 * nx;
        SoundManager5.Instance.PlaySystem(_soundSale);

        CoreModalControl.Instance.CallUpdateDrawEvent();
    }

    public void OnSetAllEquip()
    {

    }

    /// <summary>
    /// 指定ユニットに装備できる
    /// 最もレアリティの高い武器を返す
    /// </summary>
    public ItemDataSet GetEquipRare(UnitData ud,int n)
    {
        // Candidates are items whose equipType fits slot n and that have at least one unequipped
        // copy (max minus equips above zero).
        List<ItemDataSet> its = _userData.itemDatas.FindAll((ItemDataSet a) =>
        {
            return a.equipType.id == ud.equip[n].equipID && (a.max - a.equips) > 0;
        });
        // The "rarest" item is the one with the highest item index; for example, between matching
        // items 4 and 9, item 9 is returned. It returns null when none fit.
        its = its.OrderByDescending(a => a.index).ToList();
        if(its.Count >0)
        {
            return its[0];
        }
        return null;
    }

    /// <summary>
    /// 指定部隊を装備する
    /// </summary>
    public void OnSetDivEquip(coreButtonEventData e)
    {
        // A division on standby shows the error dialog instead of the confirmation.
        if (_userData.Divisions.player[e.buttonIndex].IsStandby())
        {
            LockError();
            return;
        }
        SoundManager5.Instance.PlaySystem(_soundSetClick);
        // The division object itself is passed through the dialog, and the Exec method casts it
        // back.
        DialogFunction(string.Empty, _userData.Divisions.player[e.buttonIndex],
            OnSetDivEquipExec, TextResource.Get("scene_equipment","dialog009",true)
            , GameDatas.Instance.optionData.defaultOption.sleepDialog);
    }

    public void OnSetDivEquipExec(object obj)
    {
        DivisionData dd = (DivisionData)obj;

        // Only empty slots are filled, each with the highest-index free item. Existing items stay,
        // and standby units are skipped. Stock is re-read for slot 1 after slot 0 is set, as
        // GetEquipRare reads the current equips counts.
        foreach (UnitData ud in dd.unit)
        {
            if (ud != null)
            {
                if(ud.IsStandBy)
                {
                    continue;
                }

                ItemDataSet its = GetEquipRare(ud, 0);
                if (its != null)
                {
                    if (ud.equip[0].name == string.Empty)
                    {
                        ud.SetEquip(0, its.index);
                    }
                }

                its = GetEquipRare(ud, 1);
                if (its != null)
                {
                    if (ud.equip[1].name == string.Empty)
                    {
                        ud.SetEquip(1, its.index);
                    }
                }
            }
        }
        SoundManager5.Instance.PlaySystem(_soundSetDrop);
        CoreModalControl.Instance.CallUpdateDrawEvent();
    }

    public void OnSetAllEquip(coreButtonEventData e)
    {
        SoundManager5.Instance.PlaySystem(_soundSetClick);
        DialogFunction(string.Empty,null,
            OnSetAllEquipExec, TextResource.Get("scene_equipment", "dialog010", true), GameDatas.Instance.optionData.defaultOption.sleepDialog);
    }

    /// <summary>
    /// 全部隊に装備
    /// </summary>
    public void OnSetAllEquipExec(object obj)
    {
        // Does the division auto-fill for every player division whose leader is not -1. Divisions
        // without a leader are skipped entirely.
        List<DivisionData> Divisions = _userData.Divisions.player;
        foreach (DivisionData dd in Divisions)
        {
            if (dd.leader != -1)
            {
                foreach (UnitData ud in dd.unit)
                {
                    if (ud != null)
                    {
                        if (ud.IsStandBy)
                        {
                            continue;
                        }
                        ItemDataSet its = GetEquipRare(ud, 0);
                        if (its != null)
                        {
                            if (ud.equip[0].name == string.Empty)
                            {
                                ud.SetEquip(0, its.index);
                            }
                        }

                        its = GetEquipRare(ud, 1);
                        if (its != null)
                        {
                            if (ud.equip[1].name == string.Empty)
                            {
                                ud.SetEquip(1, its.index);
                            }
                        }
                    }
                }
            }
        }
    }

    public void OnRejectAllEquip(coreButtonEventData e)
    {
        SoundManager5.Instance.PlaySystem(_soundSetClick);
        DialogFunction(string.Empty, null,
            OnRejectAllEquipExec, TextResource.Get("scene_equipment", "dialog011", true), GameDatas.Instance.optionData.defaultOption.sleepDialog);
    }

    /// <summary>
    /// 装備全解除
    /// </summary>
    public void OnRejectAllEquipExec(object obj)
    {
        // Empties both slots of every non-standby member of each led division.
        List<DivisionData> Divisions = _userData.Divisions.player;
        foreach (DivisionData dd in Divisions)
        {
            if (dd.leader != -1)
            {
                foreach (UnitData ud in dd.unit)
                {
                    if (ud != null)
                    {
                        if(ud.IsStandBy)
                        {
                            continue;
                        }

                        ud.RemoveEquip(0);
                        ud.RemoveEquip(1);

                    }
                }
            }
        }
        SoundManager5.Instance.PlaySystem(_soundSetDrop);
    }


    public void OnRejectDivEquip(coreButtonEventData e)
    {
        if(_userData.Divisions.player[e.buttonIndex].IsStandby())
        {
            LockError();
            return;
        }

        SoundManager5.Instance.PlaySystem(_soundSetClick);
        DialogFunction(string.Empty, _userData.Divisions.player[e.buttonIndex],
            OnRejectDivEquipExec, TextResource.Get("scene_equipment","dialog012",true)
            , GameDatas.Instance.optionData.defaultOption.sleepDialog);
    }

    public void OnRejectDivEquipExec(object obj)
    {
        // Empties both slots of each non-standby, non-null member of the passed division.
        DivisionData dd = (DivisionData)obj;

        foreach (UnitData ud in dd.unit)
        {
            if (ud != null)
            {
                if(ud.IsStandBy)
                {
                    continue;
                }
                ud.RemoveEquip(0);
                ud.RemoveEquip(1);
            }
        }

        SoundManager5.Instance.PlaySystem(_soundSetDrop);
    }

    public void OnUsedItem(coreButtonEventData e)
    {
        if (e.buttonIndex == -1)
        {
            return;
        }
        _EquiplistHandler.selectIndex = e.buttonIndex;
        ItemDataSet ids = _userData.itemDatas[_EquiplistHandler.selectIndex];
        // Only items in the useitem category open the use dialog; other rows do nothing.
        if (ids.equipType.id != (int)EquipData.CATEGORY2.useitem)
        {
            return;
        }
        Debug.Log("OnUsedItem= " + e.buttonIndex);

        DialogFunction(OnUsedItemCheck(ids), ids, OnUsedItemExec,
            TextResource.Get("scene_equipment", "dialog013", true));
    }

    string OnUsedItemCheck(object obj)
    {
        ItemDataSet ids = (ItemDataSet)obj;

        // At least one unequipped copy is required, whatever CountPer is.
        if (ids.max - ids.equips < 1)
        {
            return TextResource.Get("scene_equipment", "dialog007", false);
        }
        return string.Empty;
    }

    /// <summary>
    /// 消費アイテム使用
    /// </summary>
    public void OnUsedItemExec(object obj)
    {
        ItemDataSet ids = (ItemDataSet)obj;
        // Uses up to CountPer copies, capped by unequipped stock. Both the capped count and the
        // raw step are handed to ItemUseFunctions.
        int nx = ids.max - ids.equips < CountPer ? ids.max - ids.equips : CountPer;
        Conditions.ItemUseFunctions itf = new Conditions.ItemUseFunctions();
        itf.OnExecUsed(ids,nx, CountPer);

        CoreModalControl.Instance.CallUpdateDrawEvent();
    }

    /// <summary>
    /// 未配属兵の装備全解除
    /// </summary>
    public void OnRejectAllDeUnitEquip(coreButtonEventData e)
    {
        SoundManager5.Instance.PlaySystem(_soundSetClick);
        DialogFunction(string.Empty, null,
            OnRejectAllDeUnitEquipExec, TextResource.Get("scene_equipment", "dialog014", true)
            , GameDatas.Instance.optionData.defaultOption.sleepDialog);
    }

    /// <summary>
    /// ユニット未配属の装備全解除
    /// </summary>
    public void OnRejectAllDeUnitEquipExec(object obj)
    {
        // Selects units stationed at the base, in no division (-1) and not on standby, then
        // empties both of their slots.
        List<UnitData> uds = _userData.UnitData.player.FindAll((UnitData a) =>
        {
            return ((a.barrack == (int)Conditions.UNIT_BARRACKS.BASE &&
           a.division == -1) && a.IsStandBy==false);
        });

        foreach (UnitData ud in uds)
        {
            if (ud != null)
            {
                ud.RemoveEquip(0);
                ud.RemoveEquip(1);
            }
        }

        SoundManager5.Instance.PlaySystem(_soundSetDrop);
    }


    /// <summary>
    /// ユニット全員の装備一括解除
    /// </summary>
    public void OnRejectAllUnitEquipEquip(coreButtonEventData e)
    {
        if (e.buttonIndex == -1)
        {
            return;
        }
        // Here buttonIndex is an item index, not a list position, so the item is looked up by its
        // index field.
        ItemDataSet ids = _userData.itemDatas.Find((ItemDataSet a) =>
        {
            return a.index == e.buttonIndex;
        });

        string nm = ids != null ? ids.name : string.Empty;
        // If no copy is equipped, no dialog appears.
        if(ids.equips == 0)
        {
            return;
        }
        SoundManager5.Instance.PlaySystem(_soundSetClick);
        // The item index is passed boxed as an object and unboxed in the Exec method.
        DialogFunction(string.Empty, e.buttonIndex,
            OnRejectAllUnitEquipEquipExec, string.Format(TextResource.Get("scene_equipment", "dialog015", true)
            , nm),true);
    }

    /// <summary>
    /// ユニット全員の装備一括解除
    /// </summary>
    public void OnRejectAllUnitEquipEquipExec(object ev)
    {
        int ix = (int)ev;
        bool bl = false;
        List<UnitData> uds = _userData.UnitData.player.FindAll((UnitData a) =>
         {
             return ((a.barrack == (int)Conditions.UNIT_BARRACKS.BASE) && a.IsStandBy==false);
         });

        foreach (UnitData ud in uds)
        {
            if (ud != null)
            {
                // FindIndex returns the first matching slot, so a unit holding this item in both
                // slots loses only the first one per run.
                int nx = ud.equip.FindIndex((EquipData a) =>
                {
                    return (a.index == ix);
                });
                if (nx > -1)
                {
                    ud.RemoveEquip(nx);
                    bl = true;
                }
            }
        }
        // The drop sound plays only if at least one unit lost the item.
        if (bl)
        {
            SoundManager5.Instance.PlaySystem(_soundSetDrop);
        }
    }
}
