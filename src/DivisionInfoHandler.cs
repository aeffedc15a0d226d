/*
 * Shows the division currently selected in the DivisionlistHandler: its name, its status and force
 * captions, its tactics and its six unit slots. The list handler owns the selection, so `data` and
 * `selectUnit` always read through `_divisionlistHandler` rather than holding a copy.
 * `OnCallUpdareDraw` redraws through `DrawData` whenever a division is selected. `OnSelect`
 * records the chosen unit slot, which `selectUnit` and the up/down handlers then use.
 */
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using DataSet;


public class DivisionInfoHandler : ComponentsBase,ICallUpdareDraw {

    /// <summary>
    /// Six unit slot objects, indexed the same way as the division's `unit` and `divs` arrays;
    /// `DrawData` and the select handlers address them by slot number.
    /// </summary>
    [SerializeField]
    [SetComponent("List/Unit{0}", 6)]
    GameObject[] _Unit;

    [SerializeField]
    [SetComponent("Image/InputField")]
    InputField _InputField;

    [SerializeField]
    [SetComponent("Image/TitleImage")]
    valueControl _TitleImage;

    [SerializeField]
    [SetComponent("Image/Caption04a")]
    valueControl _Caption04a;

    [SerializeField]
    [SetComponent("Image/Caption04b")]
    valueControl _Caption04b;

    [SerializeField]
    [SetComponent("Image/Caption04c")]
    valueControl _Caption04c;

    [SerializeField]
    [SetComponent("Image/TCost")]
    valueControl _tCost;

    [SetComponent("List")]
    public CoreSystem.coreSelectedEventExpander coreSelectedEvent;

    public GameObject selectObject;
    public int selectIndex;
    /// <summary>
    /// A `selectIndex` of -1 means no unit is selected and yields null. Any other value indexes the
    /// list handler's selected division, so a division must be selected at that point.
    /// </summary>
    public DataSet.UnitData selectUnit
    {
        get { return (selectIndex != -1) ? _divisionlistHandler.selectDivision.unit[selectIndex] : null; }
    }

    public DataSet.DivisionData data
    {
        get
        {
            return _divisionlistHandler.selectDivision;
        }
    }

    [SerializeField]
    private DivisionlistHandler _divisionlistHandler;
    [SerializeField]
    [SetComponent("./InfoUnitPrefab")]
    GameObject _showInfo;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void DrawData(DivisionData d)
    {
        // When a title display is bound, the name is shown read-only. Otherwise it goes into the
        // editable input field.
        if (_TitleImage != null)
        {
            _TitleImage.text = d.unique;
        }
        else
        {
            // An unnamed division with a valid index gets a default name from the text resources,
            // for example index 3 looks up "initDivName_3". The name is written back into `d`, so
            // later draws keep it.
            if (string.IsNullOrEmpty(d.unique)&&(d.index!=-1))
            {
                d.unique = TextResource.Get("exvalues", "initDivName_" + d.index.ToString(), false);
            }
            _InputField.text = d.unique;
        }
        // The status array is read at positions 5 and 4, in that order, for the first caption.
        var status = d.GetStatusAll();
        _Caption04a.Set(status[5],status[4]);
        _Caption04b.Set(d.force);
        // The tactics id comes from the list handler's selected division (`data`), not from `d`.
        // The caption uses integer division, so a cost of 250 shows "Lv.2"; it is empty when the
        // user owns no tactics with that id.
        var tid = data.tactics.id;
        TacticsDataSet tacticsData = GameDatas.Instance.userData.tacticsDatas.Find((a)=> { return a.id == tid; });
        _Caption04c.text = (tacticsData != null)?"Lv." + (tacticsData.cost/100).ToString()+" "+tacticsData.name:string.Empty;

        // A `divs` entry of -1 marks an empty slot, which is cleared. A filled slot is flagged as
        // leader when its index equals `d.leader`. Every slot is locked while the division is not
        // on standby.
        for (int n = 0; n < DivisionData.UNITMAX; n++) {
            if (d.divs[n] != -1) {
                _Unit[n].GetComponent<UnitBlockHandler>().Set(d.unit[n], (d.leader == n));
            }
            else {
                _Unit[n].GetComponent<UnitBlockHandler>().Set(null, false);
            }
            _Unit[n].GetComponent<UnitBlockHandler>().SetBlockLock(!d.IsStandby());
        }
        if (_tCost!=null)
        {
            _tCost.value1 = _userData.UnitData.GetHealthCost(TreatmentControl.HealthPer);
        }
    }

    public void OnCallUpdareDraw()
    {
        // Nothing is drawn while no division is selected.
        if (data != null) { DrawData(data); }
    }

    public void OnSelect(coreButtonEventData e)
    {
        selectObject = e.selectTarget;
        selectIndex = e.buttonIndex;
    }

    public void OnUnitInfoView(coreButtonEventData e)
    {
        if (data != null)
        {
            _showInfo.GetComponent<IShowInfo>().InfomationDrawData(data.unit[e.buttonIndex]);
        }
    }

    /// <summary>
    /// Moves the selection side up, then turns on only the toggle of the recorded slot.
    /// `OnSelectDown` runs the same loop for the down side.
    /// </summary>
    public void OnSelectUp()
    {
        coreSelectedEvent.SetSelect(PositionSide.Up);
        for (int i = 0;i<6;i++)
        {
            _Unit[i].GetComponent<Toggle>().isOn = (i == selectIndex);
        }
    }

    public void OnSelectDown()
    {
        coreSelectedEvent.SetSelect(PositionSide.Down);
        for (int i = 0; i < 6; i++)
        {
            _Unit[i].GetComponent<Toggle>().isOn = (i == selectIndex);
        }
    }

    public void OnScreenKey()
    {
        TouchScreenKeyboard.Open(string.Empty);
    }
}
