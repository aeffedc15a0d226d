/*
 * Draws one unit's data into a block panel and forwards the block's user actions as events that
 * carry its list index. Set stores the unit and leader flag, then redraws. With null data the
 * panel is hidden. SetBlockLock greys the block and switches its eject button, leader toggle and
 * drag handler on or off together. Optional child widgets are null-checked, while the name, life,
 * background, panel and equipment image array are used directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using CoreSystem;

public class UnitBlockHandler : ComponentsBase
{
    [Serializable]
    public class _OnLeaderSetEvent : UnityEvent<int> { }
    [Serializable]
    public class _OnDeleteEvent : UnityEvent<int> { }
    [Serializable]
    public class _OnExchengeEvent : UnityEvent<int, int> { }

    [NonSerialized]
    public DataSet.UnitData data;

    /// <summary>
    /// Position of this block in its list; every outgoing event sends it so listeners know which
    /// entry acted.
    /// </summary>
    public int ListIndex;

    [SerializeField]
    [SetComponent("Panel/uniName")]
    private valueControl _uniName;
    [SerializeField]
    [SetComponent("Panel/Sta/Pow")]
    private valueControl _Pow;
    [SerializeField]
    [SetComponent("Panel/Sta/Def")]
    private valueControl _Def;
    [SerializeField]
    [SetComponent("Panel/Sta/Spd")]
    private valueControl _Spd;
    [SerializeField]
    [SetComponent("Panel/Sta/Wis")]
    private valueControl _Wis;
    [SerializeField]
    [SetComponent("Panel/Life")]
    private valueControl _Life;
    [SerializeField]
    [SetComponent("Panel/Leader")]
    private Toggle _LeaderToggle;
    public bool Leader;
    [SerializeField]
    [SetComponent("Panel/LeaderImage/Checkmark")]
    private GameObject _LeaderImage;
    [SerializeField]
    [SetComponent("Panel/Jobs")]
    private Image _Jobs;
    [SerializeField]
    [SetComponent("Panel/Background")]
    private Image _Background;
    [SerializeField]
    [SetComponent("Panel")]
    private GameObject _Panel;
    [SerializeField]
    [SetComponent("Panel/TCost")]
    private valueControl _TCost;
    [SerializeField]
    [SetComponent("Panel/equ{0}/Image", 2)]
    private Image[] _equImage;
    [SerializeField]
    [SetComponent("Panel/ejectButton")]
    private coreButtonExpander _ejectButton;
    [SerializeField]
    private _OnLeaderSetEvent _OnLeaderSet;
    [SerializeField]
    private _OnDeleteEvent _OnDelete;
    [SerializeField]
    private _OnExchengeEvent _OnExchenge;
    [SerializeField]
    private coreButtonEvent _OnEquipReject;

    void Start()
    {

    }
    private void Update()
    {

    }

    public void Set(DataSet.UnitData d, bool b)
    {
        data = d;
        Leader = b;
        DataDaraw();
    }

    /// <summary>
    /// Full life shows green, otherwise white.
    /// </summary>
    public void DataDaraw()
    {
        if (data != null)
        {
            _uniName.text = data.unique;
            _Life.Set(data.hp.now, data.hp.max);
            _Life.color = data.hp.now == data.hp.max ? Color.green : Color.white;
            if(_Pow != null)
            {
                _Pow.Set(data.status.pow);
            }
            if (_Def != null)
            {
                _Def.Set(data.status.def);
            }
            if (_Spd != null)
            {
                _Spd.Set(data.status.spd);
            }
            if (_Wis != null)
            {
                _Wis.Set(data.status.wis);
            }
            if (_LeaderToggle != null)
            {
                _LeaderToggle.isOn = Leader;
            }
            if (_LeaderImage != null)
            {
                _LeaderImage.SetActive(Leader);
            }
            _Background.sprite = BinaryLoad.Load<Sprite>(data.image1[1], BinaryLoad.LoadType.Resources);
            if (_TCost != null)
            {
                _TCost.value1 = data.GetHealthCost(TreatmentControl.HealthPer);
            }
            if (_Jobs != null)
            {
                _Jobs.sprite = BinaryLoad.Load<Sprite>(ExValue.jobImage[data.job]);
            }
            // Two equipment slots are drawn, so _equImage and data.equip need at least two
            // entries. A slot whose equipID is -1 is skipped and keeps its previous sprite. An
            // empty equipment name tints the icon half-transparent black.
            for (int i = 0; i < 2; ++i)
            {
                if (_equImage[i] != null && data.equip[i].equipID != -1)
                {
                    _equImage[i].color = data.equip[i].name == string.Empty ? new Color(0f, 0f, 0f, 0.5f) : Color.white;
                    _equImage[i].sprite = BinaryLoad.Load<Sprite>(ExValue.itemImage[data.equip[i].equipID], BinaryLoad.LoadType.Resources);
                }
            }
            _Panel.SetActive(true);
        }
        else
        {
            _Panel.SetActive(false);
        }
    }

    /// <summary>
    /// Locking uses a dim grey background; unlocking restores white.
    /// </summary>
    public void SetBlockLock(bool b)
    {
        if (b)
        {
            _Background.color = Color.white;
        }
        else
        {
            _Background.color = new Color(0.4f, 0.4f, 0.4f, 1f);
        }
        if (_ejectButton != null)
        {
            _ejectButton.interactable = b;
            _ejectButton.enableClick = b;
        }
        if (_LeaderToggle != null)
        {
            _LeaderToggle.interactable = b;
            // The toggle is expected to carry a coreToggleExpander.
            _LeaderToggle.GetComponent<coreToggleExpander>().enableClick = b;
        }
        coreDrugExpander d = GetComponent<coreDrugExpander>();
        if (d != null)
        {
            GetComponent<coreDrugExpander>().enableDrag = b;
        }
    }

    public void OnLeaderSet(coreButtonEventData e)
    {
        _OnLeaderSet.Invoke(ListIndex);
    }

    public void OnDelete(coreButtonEventData e)
    {
        _OnDelete.Invoke(ListIndex);
    }

    /// <summary>
    /// The second argument is the move direction: -1 for up, 1 for down.
    /// </summary>
    public void OnExchengeUp()
    {
        _OnExchenge.Invoke(ListIndex, -1);
    }

    public void OnExchengeDown()
    {
        _OnExchenge.Invoke(ListIndex, 1);
    }

    /// <summary>
    /// Re-raises the event with this block as sender, keeping the original button index.
    /// </summary>
    public void OnRejectEquip(coreButtonEventData e)
    {
        _OnEquipReject.Invoke(new coreButtonEventData(gameObject, e.buttonIndex));
    }
}
