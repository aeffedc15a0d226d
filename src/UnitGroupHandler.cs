/*
 * Shows one DivisionData as a UI row: name, status values, life, skill toggle, leader marker, six
 * unit icons and standby lock. Set stores the data and DataDaraw redraws every part, calling
 * SetLeader and SetIcons on the way. The _revLeader flag mirrors the leader marker and greys out
 * units whose hp is zero or less. SetBlockLock, the slide methods and the button handlers act on
 * that stored data. Button events forward an index to _viewCallback or open the info view for one
 * unit.
 */
using UnityEngine;
using CoreSystem;
using System;
using DataSet;
using UnityEngine.UI;
using DG.Tweening;

public class UnitGroupHandler : ComponentsBase {
    private DivisionData _data = null;
    public DivisionData data {
        get {
            return _data;
        }

    }
    [SerializeField, SetComponent ("Background/Panel/GName")]
    private Text _uniName = null;

    [SerializeField, SetComponent ("Background/Panel/Pow")]
    private valueControl _Pow = null;

    [SerializeField, SetComponent ("Background/Panel/Def")]
    private valueControl _Def = null;

    [SerializeField, SetComponent ("Background/Panel/Spd")]
    private valueControl _Spd = null;

    [SerializeField, SetComponent ("Background/Panel/Wis")]
    private valueControl _Wis = null;

    [SerializeField, SetComponent ("Background/Panel/Life")]
    private valueControl _Life = null;

    [SerializeField, SetComponent ("Background/Panel/GaugeSp")]
    private valueControl _GaugeSp = null;

    [SerializeField, SetComponent ("Background/Panel/APar")]
    private valueControl _APar = null;

    [SerializeField, SetComponent ("Background/Panel/UnitIcon/icon_leader")]
    private RectTransform _LeaderImage = null;
    private int _Leader = 0;

    [SerializeField, SetComponent ("Background/Panel/TCost")]
    private valueControl _TCost = null;

    [SerializeField, SetComponent ("Lock")]
    private GameObject _Lock = null;

    /// <summary>
    /// Six icon slots, matching the fixed loops of 6 in SetIcons and SetBlockLock.
    /// </summary>
    [SerializeField, SetComponent ("Background/Panel/UnitIcon/icon_unit{0}", 6)]
    private GameObject[] _Icons = null;

    [SerializeField, CheckComponent ("Background")]
    private RectTransform _Background = null;

    [SerializeField, SetComponent ("this")]
    private SideSelectorButton _sideSelectorButton = null;

    [SerializeField, SetComponent ("Background/Panel/Button")]
    private coreButtonExpander _shiftButton = null;

    [SerializeField, SetComponent ("Background/Panel/Number")]
    private coreButtonExpander _Number = null;

    [SerializeField, SetComponent ("Background/Panel/Toggle")]
    private Toggle _ToggleSkill = null;

    [SerializeField, SetComponent ("Background/Panel/Toggle/Label")]
    private Text _LabelSkill = null;

    [SerializeField, SetComponent ("this")]
    private coreToggleExpander _coreToggleExpander = null;

    [SerializeField, SetComponent ("Background/Panel")]
    private GameObject _Panel = null;

    [SerializeField]
    private GameObject _showInfo = null;

    /// <summary>
    /// A serializable subclass lets the int callback be wired in the inspector.
    /// </summary>
    [Serializable]
    public class viewCallbackEvent : UnityEngine.Events.UnityEvent<int> { }

    [SerializeField]
    private viewCallbackEvent _viewCallback = new viewCallbackEvent ();

    /// <summary>
    /// When set, the leader marker is placed from the opposite side and dead units are drawn grey.
    /// </summary>
    [SerializeField]
    private bool _revLeader = false;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () { }
    /// <summary>
    /// u must hold at least six entries. A null slot only clears the sprite and keeps whatever
    /// colour the image had.
    /// </summary>
    public void SetIcons (DataSet.UnitData[] u) {
        for (int i = 0; i < 6; ++i) {
            Image ii = _Icons[i].GetComponent<Image> ();
            if (u[i] != null) {
                ii.overrideSprite = BinaryLoad.LoadSpriteMultiple ("ics", u[i].image1[4]);
                if (_revLeader && u[i].hp.now <= 0) ii.color = Color.gray;
                else ii.color = Color.white;
            } else {
                ii.overrideSprite = null;
            }
        }
    }
    public void SetLeader (int n) {
        // -1 means no leader: the marker is hidden and its position is left as it was. For n = 2
        // the marker sits at x = 60, or at 150 - 60 = 90 when reversed.
        if (n != -1) {
            Vector2 d = _LeaderImage.localPosition;
            if (_revLeader) d.x = 150 - n * 30;
            else d.x = n * 30;
            _LeaderImage.localPosition = d;
        }
        _LeaderImage.gameObject.SetActive (!(n == -1));
    }
    /// <summary>
    /// true draws every icon white and enables the shift button; false dims them to 0.4 grey and
    /// disables it. Either way this overwrites the grey SetIcons gives dead units.
    /// </summary>
    public void SetBlockLock (bool b) {
        if (b) {
            for (int i = 0; i < 6; ++i) {
                Image ii = _Icons[i].GetComponent<Image> ();
                ii.color = Color.white;
            }
        } else {
            for (int i = 0; i < 6; ++i) {
                Image ii = _Icons[i].GetComponent<Image> ();
                ii.color = new Color (0.4f, 0.4f, 0.4f);
            }
        }
        if (_shiftButton != null) {
            _shiftButton.ButtonTarget.interactable = b;
            _shiftButton.enableClick = b;
        }
    }
    public void Set (DataSet.DivisionData d) {
        // A null argument keeps the previous data but still redraws it.
        if (d != null) _data = d;
        DataDaraw ();
    }
    public void DataDaraw () {
        if (_data == null) return;

        // The detail panel is hidden when the division has no leader.
        if (_Panel != null) _Panel.SetActive (_data.leader != -1);
        if (_uniName != null) _uniName.text = _data.unique;

        // ステータス
        int[] n = _data.GetStatusAll ().ToArray ();

        // From the indices used here, n[0] to n[3] are the four stats, n[4] is maximum life and
        // n[5] current life; life turns green only when full. _Life has no null check, unlike the
        // others.
        _Life.value1 = n[5];
        _Life.max1 = n[4];
        _Life.color = n[4] == n[5] ? Color.green : Color.white;

        if (_Pow != null) _Pow.Set (n[0]);
        if (_Def != null) _Def.Set (n[1]);
        if (_Spd != null) _Spd.Set (n[2]);
        if (_Wis != null) _Wis.Set (n[3]);
        if (_GaugeSp != null) _GaugeSp.Set (_data.force / 100f, 5f);
        if (_APar != null) _APar.Check (_data.progress);

        // リーダー設定
        if (_TCost != null) _TCost.value1 = _data.GetHealthCost (TreatmentControl.HealthPer);
        SetLeader (_data.leader);

        // 特技表示
        if (_ToggleSkill != null) {
            // State 2 turns the toggle on and colours the skill name red below.
            _ToggleSkill.isOn = (_data.state == 2);
            var c = _ToggleSkill.GetComponent<coreToggleExpander> ();
            if (c != null) {
                c.buttonIndex = _data.index;
            }
        }

        if (_LabelSkill != null) {
            // Cleared first, so the label stays empty when there is no trick or no passive config
            // for it.
            _LabelSkill.text = string.Empty;

            var d = _data.GetTrick ();
            var stateColor = (_data.state == 2) ? "red" : "white";
            if (d != null) {
                var conf = ExValue.GetPassiveDataSet (d.id);
                if (conf != null) {
                    _LabelSkill.text = string.Format ("<color={0}>{1}</color>", stateColor, conf.name);
                }
            }

        }

        SetIcons (_data.unit);
        // A standby division shows the lock and its row stops accepting clicks.
        if (_Lock != null) _Lock.SetActive (_data.IsStandby ());
        _coreToggleExpander.enableClick = !_data.IsStandby ();
    }
    /// <summary>
    /// true slides the background 25 to the right unless the division is on standby. false kills
    /// any running slide first, so the snap back to x = 0 is not overwritten by a tween.
    /// </summary>
    public void SetSildRight (bool b) {
        if (b) {
            if (_data.IsStandby ()) return;
            _Background.DOAnchorPosX (25, 0.3f).SetEase (Ease.OutCubic);
        } else {
            _Background.DOKill ();
            Vector2 a = _Background.anchoredPosition;
            a.x = 0;
            _Background.anchoredPosition = a;
        }
    }
    /// <summary>
    /// Mirror of SetSildRight, sliding 25 to the left.
    /// </summary>
    public void SetSildLeft (bool b) {
        if (b) {
            if (_data.IsStandby ()) return;
            _Background.DOAnchorPosX (-25, 0.3f).SetEase (Ease.OutCubic);
        } else {
            _Background.DOKill ();
            Vector2 a = _Background.anchoredPosition;
            a.x = 0;
            _Background.anchoredPosition = a;
        }
    }
    public void OnClickThrow () {
        // Passes the click on to the modal control with this row's GameObject.
        CoreModalControl.ExecuteEventClick (gameObject);
    }
    public void OnViewCallback (int n) {
        _viewCallback.Invoke (n);
    }
    /// <summary>
    /// Overload taking the index from the button's event data.
    /// </summary>
    public void OnViewCallback (coreButtonEventData e) {
        _viewCallback.Invoke (e.buttonIndex);
    }

    // インフォ表示
    public void OnUnitInfoView (coreButtonEventData e) {
        // buttonIndex is used directly as an index into the unit array; an empty slot shows
        // nothing.
        var u = _data.unit[e.buttonIndex];
        if (u != null) {
            _showInfo.GetComponent<IShowInfo> ().InfomationDrawData (u);
        }
    }
}
