/*
 * Lists the player's ten divisions as toggle groups and owns the division selection.
 * DivisionInfoHandler reads that selection through `selectDivision`. Choosing a group stores its
 * index and requests a redraw of every listener, so the info panel follows the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CoreSystem;
using DataSet;
using System;

public class DivisionlistHandler : ComponentsBase, ICallUpdareDraw {
    [SerializeField]
    [SetComponent("List/Group{0}", 10)]
    GameObject[] _Group;
    [SerializeField]
    [SetComponent("TCost")]
    valueControl _tCost;
    [SerializeField]
    [SetComponent("Setup/Image/Text")]
    valueControl _Setup;

    [NonSerialized]
    public List<DivisionData> data;
    [SetComponent("List")]
    public CoreSystem.coreSelectedEventExpander coreSelectedEvent;

    public GameObject selectObject;
    public int selectIndex;
    /// <summary>
    /// -1 means no division is selected; any other index reads the user's player division list
    /// directly, not the `data` list.
    /// </summary>
    public DivisionData selectDivision { get { return (selectIndex != -1) ? _userData.Divisions.player[selectIndex] : null; } }

    void Start () {
        if (_Setup != null)
        {
            _Setup.enabled = !_userData.Divisions.IsStandby();
        }
        // Restores the previous selection by matching the remembered selectable against each of
        // the ten groups and switching on that group's toggle.
        Selectable g = coreSelectedEvent.GetSelectObjectBack();
        for (int n = 0; n < 10; n++)
        {
            if ((g != null)&&(g.gameObject == _Group[n]))
            {
                selectObject = _Group[n];
                selectIndex = n;
                _Group[n].GetComponent<Toggle>().isOn = true;
            }
        }
    }
	
	void Update () {
	
	}

    public void SetData(List<DivisionData> d)
    {
        data = d;
        _Group[selectIndex].GetComponent<Toggle>().isOn = true;
    }

    //配属表示
    public void DrawData(List<DivisionData> d) {
        // The list must hold at least ten entries. A group is locked while its division is not on
        // standby.
        for (int n = 0; n < 10; n++) {
            _Group[n].GetComponent<UnitGroupHandler>().Set(d[n]);
            _Group[n].GetComponent<UnitGroupHandler>().SetBlockLock(!d[n].IsStandby());
        }
        if (_tCost != null) {
            _tCost.value1 = _userData.Divisions.GetHealthCost(TreatmentControl.HealthPer);
        }
        if (_Setup != null)
        {
            _Setup.value1 = _userData.Divisions.selectPlayers;
        }
    }

    //自動描画
    public void OnCallUpdareDraw() {
        DrawData(data);
    }

    //カーソルの管理
    public void OnSelect(coreButtonEventData e)
    {
        selectObject = e.selectTarget;
        selectIndex = e.buttonIndex;
        // The global redraw lets DivisionInfoHandler show the newly selected division.
        CoreModalControl.Instance.CallUpdateDrawEvent();
    }

    public GameObject GetGroup(int n)
    {
        // Only indexes 0 to 5 return their own group. Any other index, including 6 to 9, falls
        // back to group 0.
        if ((0 <= n)&&(n<6))
        {
            return _Group[n];
        }
        else
        {
            return _Group[0];
        }
    }
}
