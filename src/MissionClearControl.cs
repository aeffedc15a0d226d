/*
 * Builds the mission-clear result screen. On Start it records the cleared mission, fills the
 * result labels, credits resources and item rewards to the saved force and game data, and loads a
 * background chosen by mission id. Only after that does it set the view's isStart flag, which lets
 * the view's opening animation go on. All reward items are merged into one name-to-count
 * dictionary: the rank bonus, the forced grants and the material drops. Each entry is then spawned
 * as a row and added to that item's max count. OnOpen and OnClose queue the view's open and close
 * cues, and closing advances the mission turn before returning to the root node.
 */
using System;
using System.Collections.Generic;
using CoreSystem;
using DataSet;
using DG.Tweening;
using RootManagers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// ミッションクリア管理用
public class MissionClearControl : ControlBaseT<MissionClearView>
{
    [SerializeField] [SetComponent("Back")] private GameObject _back;
    [SerializeField] private GameObject _name;
    [SerializeField] private GameObject _difficulty;
    [SerializeField] private GameObject _clearTurn;
    [SerializeField] private GameObject _clash;
    [SerializeField] private GameObject _occupation;
    [SerializeField] private GameObject _wins;
    [SerializeField] private GameObject _lose;
    [SerializeField] private GameObject _score;
    [SerializeField] private GameObject _rate;
    [SerializeField] private GameObject _evaluation;
    /// <summary>
    /// Indexed 0 to 3, in step with the four resource entries credited in CreateMissionInfoData.
    /// </summary>
    [SerializeField] private List<GameObject> _reward;
    [SerializeField] private GameObject _getItem;
    /// <summary>
    /// Entry 0 shows missionData.goal, entry 1 shows missionData.attacks and entry 2 shows a fixed
    /// label; in this file each toggle is only ever switched off.
    /// </summary>
    [SerializeField] private List<GameObject> _goals;
    [SerializeField] private GameObject _getItemPrefab;
    [SerializeField] private MissionReward MR;
    /// <summary>
    /// Reward rows spawned from _getItemPrefab; the current count sets the vertical slot of the
    /// next row.
    /// </summary>
    private List<GameObject> getItems = new List<GameObject>();

    /// <summary>
    /// Read through the singleton on each access, so it follows any replacement of gameData.
    /// </summary>
    private GameData gamedata => GameDatas.Instance.userData.gameData;

    private ForceData forcedata
    {
        get { return GameDatas.Instance.userData.forceData; }
        set { GameDatas.Instance.userData.forceData = value; }
    }


    /// <summary>
    /// Order matters here. CreateMissionInfoData writes rewards and item max counts first, then the
    /// background is set, and isStart is raised last because MissionClearView.ShowMotion waits on
    /// it before sliding the panel in.
    /// </summary>
    private void Start()
    {
        CreateMissionInfoData(gamedata.missions, forcedata.killing);

        Debug.Log(GetBackfile());
        var b = BinaryLoad.LoadResources<Texture2D>(GetBackfile());
        // The sprite covers the whole texture, with its pivot at the bottom-left corner
        // (Vector2.zero).
        _back.GetComponent<Image>().sprite = Sprite.Create(b, new Rect(0, 0, b.width, b.height), Vector2.zero);

        m_ViewBase.isStart = true;

        // 特殊条件アイテム開放
        var list = GameDatas.Instance.userData.itemDatas.FindAll(a => a.equipType.id == 11);
        // This runs after the rewards were granted, so special items first obtained on this clear
        // already have max above -1 and are counted. The argument is the item's position in the
        // filtered list: the third matching item passes 2.
        for (var i = 0; i < list.Count; i++)
        {
            if (list[i].max > -1)
            {
                ItemDrop.OpenRankItems(i);
            }
        }
    }

    private void Update()
    {
    }


    //=============================================
    // ControlBase Method
    //=============================================
    // UIが開きはじめる
    public override void OnOpen()
    {
        Debug.Log("<color=red><b>----->OnOpen(isShow:" + isShow + ") </b></color>");

        // A second OnOpen while already shown only re-enables input. The first one runs the open
        // and wait cues and unlocks input in their completion callback.
        if (isShow)
        {
            OnUnlockInput();
            EndModelEvent();
        }
        else
        {
            isShow = true;
            m_ViewBase.ResetCue();
            m_ViewBase.AddCue("open");
            m_ViewBase.AddCue("wait");
            m_ViewBase.ExecCue(() =>
            {
                OnUnlockInputFirst();
                EndModelEvent();
            }
            );
        }
    }

    // UIが閉じはじめる
    public override void OnClose()
    {
        Debug.Log("<color=red><b><-----OnClose(isShow:" + isShow + ") </b></color>");
        isShow = false;

        // Mission turn bookkeeping happens as soon as closing begins, before the close animation;
        // the root node is entered only after the close and wait cues finish.
        gamedata.AddTurnMissions();

        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");
        m_ViewBase.AddCue("wait");
        m_ViewBase.ExecCue(() => { RootManager.GoRootNode(); });
    }

    // キーアップデート
    public override void OnKeyUpdate()
    {
    }

    // restorModal runs OnClose (once).
    public override void OnRightClick()
    {
        CoreModalControl.Instance.restorModal(gameObject);
    }

    public override void OnClick()
    {
        CoreModalControl.Instance.restorModal(gameObject);
    }

    public override void OnAddModal()
    {
        Debug.Log("<color=red><b>OnAddModal</b></color>");
        // The view is initialised before this object is registered as the active modal.
        m_ViewBase.SetInitialize();

        CoreModalControl.Instance.activeModal(gameObject);
    }
    //=============================================

    //=============================================
    // Private Method
    //=============================================
    /// <summary>
    /// ミッションクリア: 
    /// </summary>
    /// <param name="log"></param>
    /// <param name="killed"></param>
    private void CreateMissionInfoData(int log, int killed)
    {
        // When no mission was stored, entry 11 of the mission data set is used instead, so the
        // labels below have data to read.
        if (gamedata.missionData == null)
        {
            var list =BinaryLoad.ReadDataSet<MissionDataSet>();
            gamedata.SetMissionDataSet(list[11]);
        }

        // Rank joins three strings: a base grade indexed by MR.EvaluateTurn, plus two parts
        // indexed by MR.AddKilling and MR.AddField. The S+ and S++ checks below compare against
        // this joined string.
        var rank = HDDataSetDef.STRMISSIONRANK[MR.EvaluateTurn] + HDDataSetDef.STRMISSIONRANKPLUS[MR.AddKilling] + HDDataSetDef.STRMISSIONRANKPLUS[MR.AddField];
        var rate = MR.ScoreRate;
        var score = HDDataSetDef.STRMISSIONRANK[MR.EvaluateScoreRate];

        // A win skip overrides the rank and score with grade G and sets the rate to zero. Grade G
        // then zeroes the resource rewards and selects the forced item grants below.
        if (GameDatas.Instance.userData.gameData.winSkip)
        {
            rank = "G";
            rate = 0;
            score = "G";
        }

        var mi = new MissionInfo
        {
            index = gamedata.missionData.id,
            name = gamedata.missionData.name,
            difficulty = gamedata.difficulty,
            difficulty2 = gamedata.difficulty2,
            rank = rank,
            rate = (float)rate,
            score = score,
            log = log,
            killed = killed
        };
        // The record is appended and the clear counter is raised before anything is displayed,
        // once per Start.
        forcedata.missions.Add(mi);
        gamedata.missionClear++;

        // Both tables have six entries, so mi.difficulty and mi.difficulty2 must lie in 0 to 5.
        // For example, difficulty2 of 2 shows two stars on one line, and 3 splits them over two
        // lines.
        string[] s = { "VeryEasy", "Easy", "Normal", "Hard", "VeryHard", "Nightmare"};
        string[] t = { string.Empty, "★", "★★", "★\n★★", "★★\n★★", "★★\n★★★" };

        _name.GetComponent<Text>().text = mi.name;
        _difficulty.transform.Find("value1").GetComponent<Text>().text = s[mi.difficulty];
        _difficulty.transform.Find("value2").GetComponent<Text>().text = t[mi.difficulty2];
        // Shows one less than the stored missions count: 12 displays 11.
        _clearTurn.transform.Find("value").GetComponent<Text>().text = (gamedata.missions - 1).ToString();
        _wins.transform.Find("value").GetComponent<Text>().text = forcedata.resultNow[0].ToString();
        _lose.transform.Find("value").GetComponent<Text>().text = forcedata.resultNow[1].ToString();
        _clash.transform.Find("value").GetComponent<Text>().text = forcedata.killing.ToString();
        // Each count is right-aligned to two characters, so 5 and 12 give " 5 / 12".
        _occupation.transform.Find("value").GetComponent<Text>().text = string.Format("{0,2} / {1,2}", forcedata.domestic.mapOverrideCount[0],
            forcedata.domestic.mapOverrideCount[3]);
        _score.transform.Find("value").GetComponent<Text>().text = forcedata.resultNow[4].ToString();
        _rate.transform.Find("value").GetComponent<Text>().text = rate.ToString();
        _evaluation.transform.Find("value").GetComponent<Text>().text = rank;
        Debug.Log("rank:" + rank);

        _goals[0].transform.Find("Label").GetComponent<Text>().text = string.Format(TextResource.Get("scene_missionclear", "label01"),
            gamedata.missionData.goal);
        _goals[1].transform.Find("Label").GetComponent<Text>().text = string.Format(TextResource.Get("scene_missionclear", "label02"),
            gamedata.missionData.attacks);
        _goals[2].transform.Find("Label").GetComponent<Text>().text = TextResource.Get("scene_missionclear", "label03");

        // Goal 0 is switched off when the turn index is above 0; goals 1 and 2 are switched off
        // when their bonus index is 0.
        if (MR.EvaluateTurn > 0)
        {
            _goals[0].GetComponent<Toggle>().isOn = false;
        }

        if (MR.AddKilling == 0)
        {
            _goals[1].GetComponent<Toggle>().isOn = false;
        }

        if (MR.AddField == 0)
        {
            _goals[2].GetComponent<Toggle>().isOn = false;
        }

        // 各リソースの計算
        var reward = MR.GetRewardMaterial();
        // Each of the four resources gets the mission's base reward plus the extra from
        // GetRewardMaterial, or 0 under grade G. The same value is added to the stock and
        // displayed: base 100 with extra 20 adds and shows 120.
        for (var i = 0; i < 4; i++)
        {
            var val = rank == "G" ? 0 : gamedata.missionData.reward.resource[i] + reward[i];
            forcedata.resource[i].now += val;
            _reward[i].transform.Find("value").GetComponent<Text>().text = val.ToString();
        }

        // 特殊アイテム計算
        var sitem = gamedata.missionData.reward.special[gamedata.difficulty].Split(';');
        // Maps reward item names to counts. Names come from GetItemName, so an id with no matching
        // item stays as its raw id.
        var getItem = new Dictionary<string, int>();
        // The special string for the player's difficulty is read as id;count pairs and granted
        // only for S+ or S++. "X;2;Y;1" yields X 2 and Y 1, and a trailing separator leaves an
        // empty id that ends the loop.
        if (rank == "S+" || rank == "S++")
        {
            for (var i = 0; i < sitem.Length; i += 2)
            {
                if (string.IsNullOrEmpty(sitem[i]))
                {
                    break;
                }
                Debug.Log($"報酬アイテム[{i}]={sitem[i]}  個数[{i + 1}]={sitem[i + 1]}");
                getItem.Add(GetItemName(sitem[i]), int.Parse(sitem[i + 1]));
            }
        }

        // 特定ランク達成で強制的にアイテム追加
        if (mi.difficulty < 3 && rank == "G")
        {
            getItem.Add(GetItemName("E07-02"), 1);
        }

        if (rank == "G")
        {
            getItem.Add(GetItemName("E11-18"), 1);
        }

        if (mi.difficulty < 3 && rank == "F")
        {
            getItem.Add(GetItemName("E12-05"), 1);
        }

        // Difficulties 1, 2 and 3 each receive two of this item regardless of rank.
        if (mi.difficulty == 1 || mi.difficulty == 2 || mi.difficulty == 3)
        {
            getItem.Add(GetItemName("E12-03"), 2);
        }

        // 素材集め
        // アイテムのラインナップを作っとく

        List<string> MaterialList;

        // 計算
        var stone = new List<int>();
        // Under a win skip stone stays empty, so no material drops are added.
        if (!GameDatas.Instance.userData.gameData.winSkip)
            stone = MR.GetStone();

        // ミッションの難易度は最初と最後で違うので調整しておく
        switch (gamedata.missionData.difficulty)
        {
            case 2:
                MaterialList = MaterialSelecter.Middle;
                break;
            case 3:
                MaterialList = MaterialSelecter.Final;
                break;
            case 4:
                MaterialList = MaterialSelecter.Epilogue;
                break;
            default:
                MaterialList = MaterialSelecter.First;
                break;
        }


        // アイテムを報酬アイテムに追加する
        for (var i = 0; i < stone.Count; i++)
        {
            Debug.Log($"stone[{i}]={stone[i]}");
            Debug.Log("gamedata.difficulty=" + gamedata.difficulty);
            // The row comes from the player's difficulty and the column from i. Difficulty 2 with
            // i = 3 reads index 13, the fourth id of the third row.
            var key = GetItemName(MaterialList[gamedata.difficulty * 5 + i]);
            // 報酬候補にアイテムがあるなら追加
            if (getItem.Count > 0 && getItem.ContainsKey(key))
            {
                // 既に追加されているなら
                Debug.Log("アイテム加算[" + MaterialList[gamedata.difficulty * 5 + i] + "]");
                if (stone[i] > 0)
                {
                    getItem[key] += stone[i];
                }
            }
            else
            {
                Debug.Log("アイテム追加[" + MaterialList[gamedata.difficulty * 5 + i] + "]");
                if (stone[i] > 0)
                {
                    getItem.Add(key, stone[i]);
                }
            }
        }



        // 報酬リストの設定
        getItems.Clear();
        // Each entry becomes one row. Entries whose name matches no item data are skipped, which
        // normally drops ids that GetItemName could not resolve.
        foreach (var key in getItem)
        {
            Debug.Log("Key=" + key.Key + " val=" + key.Value);
            if (key.Key == string.Empty)
            {
                break;
            }

            var ite = GameDatas.Instance.userData.itemDatas.Find(a => a.name == key.Key);
            if (ite == null)
            {
                continue;
            }
            var id = ite.equipType.id;

            var n = Instantiate<GameObject>(_getItemPrefab);
            n.transform.SetParent(_getItem.transform);
            n.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // Rows stack downward 35 units apart from y = 160, so the third shown row sits at y =
            // 90.
            n.GetComponent<RectTransform>().localPosition = new Vector3(-120, 160 + getItems.Count * -35);
            // The icon name uses the two-digit equip type id: id 7 loads ui_icon_item07.
            n.GetComponent<Image>().sprite = Resources.Load<Sprite>("ui_icon_item" + id.ToString("00"));
            n.transform.Find("Name").GetComponent<Text>().text = key.Key;
            // A count of 1 shows no suffix; a count of 3 shows x3.
            n.transform.Find("valueText").GetComponent<Text>().text = key.Value == 1 ? string.Empty : "x" + key.Value.ToString();
            n.SetActive(true);
            getItems.Add(n);

            // A max of -1 marks an item never obtained. The first grant sets it to the reward
            // count and opens rank items for its rarity.
            if (ite.max == -1)
            {
                ite.max = key.Value;
                ItemDrop.OpenRankItems(ite.rare);
            }else
            {
                ite.max += key.Value;
            }

        }

        // 記録初期化
        GameDatas.Instance.userData.gameData.ResetWinSkip();
    }        

   /// <summary>
   /// Material id tables read by the drop loop. Each list holds 30 entries, laid out as six rows of
   /// five, one row per player difficulty.
   /// </summary>
   private class MaterialSelecter
    {
        public static List<string> First = new List<string>()
        {
        "E11-01", "E11-02", "E11-03", "E11-04", "E11-05",
        "E11-01", "E11-02", "E11-03", "E11-04", "E11-05",
        "E11-02", "E11-03", "E11-04", "E11-05", "E11-06",
        "E11-02", "E11-03", "E11-04", "E11-05", "E11-06",
        "E11-04", "E11-05", "E11-06", "E11-07", "E11-08",
        "E11-04", "E11-05", "E11-06", "E11-07", "E11-08",
        };

        public static List<string> Middle = new List<string>()
        {
        "E11-01", "E11-02", "E11-03", "E11-04", "E11-05",
        "E11-02", "E11-03", "E11-04", "E11-05", "E11-06",
        "E11-03", "E11-04", "E11-05", "E11-06", "E11-07",
        "E11-03", "E11-04", "E11-05", "E11-06", "E11-07",
        "E11-06", "E11-06", "E11-07", "E11-08", "E11-09",
        "E11-06", "E11-06", "E11-07", "E11-08", "E11-09",
        };

        public static List<string> Final = new List<string>()
        {
        "E11-01", "E11-02", "E11-03", "E11-04", "E11-05",
        "E11-02", "E11-03", "E11-04", "E11-05", "E11-06",
        "E11-04", "E11-05", "E11-06", "E11-07", "E11-08",
        "E11-04", "E11-05", "E11-06", "E11-07", "E11-08",
        "E11-06", "E11-07", "E11-08", "E11-09", "E11-10",
        "E11-06", "E11-07", "E11-08", "E11-09", "E11-10",
        };

        public static List<string> Epilogue = new List<string>()
        {
        "E11-01", "E11-02", "E11-03", "E11-04", "E11-05",
        "E11-02", "E11-03", "E11-04", "E11-05", "E11-06",
        "E11-04", "E11-05", "E11-06", "E11-07", "E11-08",
        "E11-05", "E11-06", "E11-07", "E11-08", "E11-09",
        "E11-06", "E11-07", "E11-08", "E11-09", "E11-10",
        "E11-07", "E11-08", "E11-09", "E11-10", "E11-11",
        };
    }

    /// <summary>
    /// Resolves an item id to its display name, or returns the id itself when no item matches.
    /// </summary>
    private string GetItemName(string id)
    {
        var item = GameDatas.Instance.userData.itemDatas.Find(a => a.id == id);
        if (item != null)
        {
            return item.name;
        }
        return id;
    }

    // 背景画像を指定する
    private string GetBackfile()
    {
        // Picks the background base name from the mission id. For example, 13 gives
        // uiChapterCall_bg2, and unlisted ids fall back to uiChapterCall_bg0.
        var ret = "uiChapterCall_bg0";

        switch (gamedata.missionData.id)
        {
            case 11:
            case 12:
                ret = "uiChapterCall_bg1";
                break;
            case 13:
            case 14:
            case 15:
                ret = "uiChapterCall_bg2";
                break;
            case 17:
                ret = "uiChapterCall_bg11";
                break;
            case 18:
            case 19:
            case 20:
                ret = "uiChapterCall_bg3";
                break;
            case 22:
                ret = "uiChapterCall_bg12";
                break;
            case 23:
                ret = "uiChapterCall_bg15";
                break;
            case 24:
            case 25:
            case 26:
                ret = "uiChapterCall_bg4";
                break;
            case 28:
                ret = "uiChapterCall_bg13";
                break;
            case 29:
            case 30:
            case 31:
                ret = "uiChapterCall_bg5";
                break;
            case 33:
                ret = "uiChapterCall_bg14";
                break;
            case 34:
            case 35:
            case 36:
                ret = "uiChapterCall_bg6";
                break;
            case 37:
            case 38:
            case 39:
                ret = "uiChapterCall_bg7";
                break;
            case 40:
            case 41:
            case 42:
                ret = "uiChapterCall_bg8";
                break;
            case 43:
                ret = "uiChapterCall_bg9";
                break;
            case 501:
                ret = "cg_ye_31_b";
                break;
            case 503:
                ret = "cg_ye_27_g";
                break;
            case 201:
            case 202:
            case 203:
            case 204:
            case 205:
            case 206:
            case 207:
            case 208:
            case 209:
            case 210:
                ret = "ChapterCall_bg16";
                break;
            default:
                ret = "uiChapterCall_bg0";
                break;
        }

        // The suffix from TextResource.GetTokenWoJP is appended to every name, so the file that
        // Start loads also depends on it.
        return ret + TextResource.GetTokenWoJP();

    }

}
