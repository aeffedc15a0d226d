/*
 * Drives the mission select screen. OnAddModal loads the mission data set, keeping every mission
 * when allopen is set and otherwise only those whose conditions pass. The list expander then calls
 * OnSetDrawData to fill each row. Selecting a row stores its index and shows its details, and
 * confirming plays a sound and shows a dialog whose callback restores the modal. After its
 * animation, OnClose applies the chosen mission through MissionSetting and returns to the root
 * node. selectMission starts at 0, so confirming without a selection uses the first listed
 * mission.
 */
using System;
using System.Collections.Generic;
using CoreSystem;
using DataSet;
using RootManagers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


// ミッション用コントロール
public class MissionControl : ControlBaseT<MissionView>, ICoreListExpander
{
    [SerializeField] private coreListExpander _coreListExpander;
    [SerializeField] private GameObject _rightTarget;
    [SerializeField] [SetComponent("info")] public MissionInfoHandler missionInfoHandler; 
    [SerializeField] [SetComponent("list")] private RectTransform m_ListPanel; // リストの中身を作る場所.
    [SerializeField] [SetComponent("info/ExecButton")] private GameObject _ExecButton;
    /// <summary>
    /// Entry 0 is shown for daytime and entry 1 otherwise; both are set in Start.
    /// </summary>
    [SerializeField] [SetComponent("backImage{0}", 2)] private GameObject[] _backImage; // 背景昼夜切り替え
    [SerializeField] private AudioClip _soundSetClick; // 編成画面へ
    public static string testSelectMission = string.Empty;
    public static string startBgm = string.Empty;
    private int selectMission;
    private Conditions.MissionConditions _MissionConditions;
    private List<MissionDataSet> missionLists = new List<MissionDataSet>();
    public bool allopen;

    private List<MissionDataSet> missionDataSet;
    public List<DivisionData> dplayer;
    public List<DivisionData> denemy;
    public List<UnitData> uenemy;

    private void Start()
    {
        _MissionConditions = new Conditions.MissionConditions(GameDatas.Instance);
        _backImage[0].SetActive(_userData.gameData.Day);
        _backImage[1].SetActive(!_userData.gameData.Day);

        StatusHandler.memoText = string.Empty;
    }

    private void Update()
    {
    }

    #region ControlBase Method

    // UIが開きはじめる
    public override void OnOpen()
    {
        _MissionConditions.OnStartSelectorBgm();
        if (isShow)
        {
            OnUnlockInput();
            EndModelEvent();
        }
        else
        {
            // リストの中身表示を作成.
            _userData.forceData.domestic.ClearMapDatas();

            // The row count comes from missionLists, which OnAddModal fills before the view opens.
            _coreListExpander.SetDataCount(missionLists.Count);

            isShow = true;
            m_ViewBase.ResetCue();
            m_ViewBase.AddCue("open");
            m_ViewBase.AddCue("wait");
            m_ViewBase.ExecCue(() =>
                {
                    OnUnlockInputFirst();
                    EndModelEvent();
                    // The first opening of this screen name stores a flag and simulates a click on
                    // the help button; later openings skip this.
                    if (!_systemData.defaultScreenSet.IsScreenFlag(gameObject.name))
                    {
                        _systemData.defaultScreenSet.AddScreenFlag(gameObject.name);
                        CoreModalControl.ExecuteEventClick("uiInfo_bt_que");
                    }
                }
            );
        }
    }

    // UIが閉じはじめる
    public override void OnClose()
    {
        isShow = false;
        OnlockInput();
        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");
        m_ViewBase.AddCue("wait");
        m_ViewBase.ExecCue(() =>
        {
            MissionSetting();
            RootManager.GoRootNode();
        });
    }

    // キーアップデート
    public override void OnKeyUpdate()
    {
        // The Task button opens the main menu only when a MenuPanelPrefab object exists in the
        // scene.
        if (Input.GetButtonDown("Task"))
        {
            var m = GameObject.Find("MenuPanelPrefab");

            if (m != null)
            {
                m.GetComponent<MenuHandler>().CallMainMenu();
            }
        }
    }

    public override void OnRightClick()
    {
       
    }

    public override void OnClick()
    {
        
    }

    public override void OnAddModal()
    {
        m_ViewBase.SetInitialize();
        missionDataSet = BinaryLoad.ReadDataSet<MissionDataSet>("MissionDataSet");

        // すべてのミッションを公開する
        if (allopen)
        {
            missionLists = missionDataSet;

        }else
        {
            missionLists = missionDataSet.FindAll(a => _MissionConditions.GetConditions(a.conditions));
        }


        _coreListExpander.SetInit(this);

        CoreModalControl.Instance.activeModal(gameObject);
    }


    public void OnSetDrawData(GameObject g, int n, bool b)
    {
        var text = g.GetComponent<valueControl>();
        // n is -1 for an empty slot. Only its text is hidden; the name, index and icon keep their
        // previous values.
        if (n != -1)
        {
            g.name = "mission" + n;
            g.GetComponent<coreExpanderEventBase>().buttonIndex = n;
            text.text = missionLists[n].name;
            text.SetImage(ExValue.missionIcon[missionLists[n].category]);
        }
        text.TextTarget.gameObject.SetActive(n != -1);
    }

    // ナビゲーション設定
    public void OnSetNavigation(GameObject[] g)
    {
        var bar = NavigationSetters.ConvertArray(g);
        NavigationSetters.VerticalSetter(g);
        // With nothing selected yet, the first row takes focus; otherwise the current selection is
        // reapplied after vertical navigation is rebuilt.
        if (_coreListExpander.SelectSelectable == null)
        {
            _coreListExpander.SetSelect(bar[0]);
        }
        else
        {
            _coreListExpander.SetSelect();
        }
    }

    // ミッション選択
    public void OnMissionSelect(coreButtonEventData b)
    {
        selectMission = b.buttonIndex;
        missionInfoHandler.DrawList(missionLists[selectMission]);
    }

    public void OnMissionDone(coreButtonEventData b)
    {
        SoundManager5.Instance.PlaySystem(_soundSetClick);
        DialogFunction(OnMissionDoneCheck(missionLists[selectMission]), missionLists[selectMission], (o) =>
        {
            CoreModalControl.Instance.restorModal(gameObject);
        });
    }

    private string OnMissionDoneCheck(object obj)
    {
        var mi = (MissionDataSet)obj;
        // Returns the dialog text when stored moves fall short, for example 3 moves against a cost
        // of 5; otherwise returns an empty string.
        if (_userData.gameData.moved < mi.moved) return TextResource.Get("scene_mission", "dialog001");
        return string.Empty;
    }

    public void MissionSetting()
    {
        var mix = Time.realtimeSinceStartup;
        Debug.Log("onMissionDoneCallback.ix= " + selectMission);
        Debug.Log("onMissionDoneCallback.missionList= " + missionLists[selectMission]);
        Debug.Log("MissionSetting.SetFlgStor= " + (Time.realtimeSinceStartup - mix));
        mix = Time.realtimeSinceStartup;
        // Stores the mission and pays its move cost: with 7 moves and a cost of 5, 2 remain.
        _userData.gameData.SetMissionDataSet(missionLists[selectMission]);
        _userData.gameData.moved -= missionLists[selectMission].moved;

        // Missions without a map data set leave the enemy data as it is. Otherwise enemy units are
        // cleared, the map is set up with the player's difficulty and the override for the current
        // mission, and enemy units are rebuilt from the enemy divisions.
        if (!string.IsNullOrEmpty(_userData.gameData.missionData.mapdataset))
        {
            _userData.UnitData.enemy.Clear();
            _userData.fieldMap.SetMapBase(_userData.gameData.missionData.mapdataset, _userData.gameData.difficulty,
                _MissionConditions.OnOverrideMission(_userData.gameData.mission),
                _userData.Divisions.enemy);
            _userData.Divisions.CreateEnemyUnits(_userData.Divisions.enemy, _userData.UnitData.enemy);
        }
    }
    #endregion
}
