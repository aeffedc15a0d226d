/*
 * Controls the event-battle map selection screen. `Start` sets the static mode flags, initialises
 * the view and caches the mission data. On the first open, `OnOpen` plays the selected or default
 * BGM, runs the "open" and "wait" view cues and then activates the "MapSelector" modal. A reopen
 * only unlocks input. `OnTarget` loads the map base and background for a map index and hands the
 * map base to MapSelectorControl through a static field. `OnClose` and the end buttons each run a
 * "close" cue before their follow-up action; `OnClose` also snapshots the screen image into
 * `MapControl.backImage`.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DataSet;
using CoreSystem;
using UnityEngine.SceneManagement;
using RootManagers;


/*
 * マップ選択画面
 */
public class EventBattleControl : ControlBaseT<EventBattleView> {
    [SerializeField]
    [SetComponent("BaseInfo")]
    MapBaseInfoHandler m_MapBaseInfoHandler;
    [SerializeField]
    [SetComponent("RawImage")]
    UnityEngine.UI.RawImage _RawImage;

    [SerializeField]
    string m_LoadMap;
    DataSet.MissionDataSet missionData;
    DataSet.MapBaseDataSet mapBaseData;
    bool startBattle;
    [SerializeField]
    AudioClip _soundOpen;

    DataSet.FieldMapSaveSet selectData { get { return GameDatas.Instance.userData.fieldMap; } }

    // Use this for initialization
    void Start() {
        startBattle = false;
        // When a TestMapLOader is present and the root manager has not started, that loader
        // supplies the data first.
        var t = FindObjectOfType<TestMapLOader>();
        if (t != null) {
            if (RootManagers.RootManager.isStart == false) {
                t.SetData();
            }

        }
        // These static flags are set before the view is initialised.
        MapSelectorControl.battleMode = true;
        InformationCutinControl.isDialog = false;
        m_ViewBase.SetInitialize(this);
        missionData = GameDatas.Instance.userData.gameData.missionData;

    }

    void OnEnable() {

    }


    /// <summary>
    /// Sets the battle flag, then loads "MainScene".
    /// </summary>
    public void onMenuDoneCallback() {
        startBattle = true;
        SceneManager.LoadScene("MainScene");
    }

    // Update is called once per frame
    void Update() {

    }


    public override void OnOpen() {
        Debug.Log(isShow);
        OnDrawMemText();
        // `isShow` separates a reopen from the first open, so the BGM and open motion run only
        // once until `OnClose` clears the flag.
        if (isShow) {
            OnUnlockInput();
            EndModelEvent();
        }
        else {
            Debug.Log("ShowMotion");
            // The default BGM key is used unless the field map names its own; either key is
            // prefixed with "bgm/".
            string s = "td13_bgm33";
            if (!string.IsNullOrEmpty(_userData.fieldMap.selectBgm)) {
                s = _userData.fieldMap.selectBgm;
            }
            CoreSystem.SoundManager5.Instance.NewPlayBgm("bgm/" + s);
            CoreSystem.SoundManager5.Instance.PlaySystem(_soundOpen);
            isShow = true;
            // The cue list is reset before adding, so only "open" and "wait" run. The callback
            // then ends the modal event and activates "MapSelector".
            m_ViewBase.ResetCue();
            m_ViewBase.AddCue("open");
            m_ViewBase.AddCue("wait");
            m_ViewBase.ExecCue(() => {
                EndModelEvent();

                CoreModalControl.Instance.activeModal("MapSelector");
            });
        }
    }

    public override void OnClose() {
        // A fresh 1280x720 render texture receives a copy of the raw image before the close cue
        // starts, and is kept in a static field on MapControl.
        MapControl.backImage = new RenderTexture(1280, 720, 0, RenderTextureFormat.ARGB32);
        Graphics.Blit(_RawImage.texture, MapControl.backImage);
        isShow = false;
        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");
        m_ViewBase.AddCue("wait");
        m_ViewBase.ExecCue(() => {
            EndModelEvent();
        });
    }

    public override void OnKeyUpdate() {
    }


    public override void OnRightClick() {
    }

    public override void OnClick() {
    }

    public override void OnAddModal() {

        // A `selectID` of -1 is turned into map 0, so `OnTarget` does not return early and a map
        // is always shown.
        if (selectData.selectID == -1) {
            selectData.selectID = 0;
        }
        OnTarget(selectData.selectID);

        CoreModalControl.Instance.activeModal(this.gameObject);
    }

    public void OnDrawMemText() {
        // Counts the player divisions that have a leader and are on standby at index 0. The help
        // text is formatted with that count, for example 2, and the memo is empty when none match.
        List<DivisionData> moveList = _userData.Divisions.player.FindAll((DivisionData a) => { return ((a.leader != -1) && a.GetStandby(0)); });
        string s = string.Empty;
        if (moveList.Count > 0) {
            s += string.Format(TextResource.Get("scene_mapselector", "help04", false), moveList.Count);
        }

        StatusHandler.memoText = s;
    }

    public void OnTarget(int n) {
        if (n == -1) { return; }
        mapBaseData = selectData.GetMapBase(n);
        MapSelectorControl.mapBaseData = mapBaseData; //openのとき


        GeographDataSet geoData = selectData.GetGeographData(n);
        if (geoData != null) {
            // The first geography image becomes the background; the background is left unchanged
            // when no geography data exists.
            m_ViewBase.SetBackImage(geoData.image[0]);
        }
        m_MapBaseInfoHandler.SetData(mapBaseData);
        m_MapBaseInfoHandler.gameObject.SetActive(true);
    }

    public void OnSetSelect(coreButtonEventData e) {
        CoreModalControl.Instance.activeModal("MapSelector");
    }

    public void OnViewInfo(coreButtonEventData e) {
        CoreModalControl.Instance.activeModal("InfoSub");
    }

    /// <summary>
    /// The root node "win" is entered only after the close and wait cues finish; `OnNextDone` does
    /// the same for "end".
    /// </summary>
    public void OnEasyWinDone(coreButtonEventData e) {
        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");
        m_ViewBase.AddCue("wait");
        m_ViewBase.ExecCue(() => {
            RootManagers.RootManager.GoRootNode("win");
        });
    }

    public void OnNextDone(coreButtonEventData b) {
        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");
        m_ViewBase.AddCue("wait");
        m_ViewBase.ExecCue(() => {
            RootManagers.RootManager.GoRootNode("end");
        });
    }
}
