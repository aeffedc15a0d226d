/*
 * Runs the modal panel where one player division and one enemy division at the selected map base
 * are chosen, single units are inspected, and then a battle starts, an empty base is occupied, or
 * the panel closes. OnOpen builds both division lists, sets the three command buttons and
 * preselects divisions. The selection handlers update selectPlayer, selectEnemy, unitIndex,
 * unitLineIndex and isUnitIndexEnemy, which OnInfoView reads to fill the mini unit panel. onDone
 * and onDoneEnc write battle or occupation settings into user data and switch root nodes.
 * battleMode and mapBaseData are static, and they are read here but never assigned.
 */
using System.Collections.Generic;
using CoreSystem;
using DataSet;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MapSelectorControl : ControlBaseT<MapSelectorView>
{

    [SerializeField, SetComponent("Panel/Command/Button{0}", 3)]
    private GameObject[] m_Button = null;

    [SerializeField]
    private AudioClip _soundSetCheck;

    [SerializeField]
    private AudioClip _soundSetClick;

    [SerializeField]
    private AudioClip _soundSetDrop;

    [SerializeField]
    private AudioClip _soundCancel;

    [SerializeField]
    private AudioClip _soundSetAttack;

    [SerializeField, SetComponent("Panel/InfoUnitMini")]
    private GameObject m_InfoUnitMini = null;

    /// <summary>
    /// Rows returned by the enemy and player DrawList calls; OnSelectDivisionOne scans them.
    /// </summary>
    private List<GameObject> SelEnemys;

    private List<GameObject> SelPlayers;

    /// <summary>
    /// -1 means nothing is picked, and onDone and onDoneEnc act only when both are set.
    /// selectPlayer holds a division index into Divisions.player, while selectEnemy holds the
    /// enemy's listIndex.
    /// </summary>
    public int selectPlayer = -1, selectEnemy = -1;
    /// <summary>
    /// unitIndex is the index of the division being inspected, unitLineIndex is its slot 0 to 5 in
    /// the unit array, and isUnitIndexEnemy chooses which list is searched.
    /// </summary>
    public int unitIndex;
    public int unitLineIndex;
    public bool isUnitIndexEnemy;
	/// <summary>
	/// Rebuilt on every first open; the enemy list stays null until then.
	/// </summary>
	private List<DataSet.DivisionData> m_playerList = new List<DataSet.DivisionData>();
	private List<DataSet.DivisionData> m_enemyList = null;

    /// <summary>
    /// When true, all three command buttons are enabled, and a right click asks a yes/no question
    /// instead of closing.
    /// </summary>
    public static bool battleMode = false;

    /// <summary>
    /// Read by onDone and onDoneEnc for the base name, terrain, id, dominion and wall of the battle
    /// settings.
    /// </summary>
    public static DataSet.MapBaseDataSet mapBaseData = null;

    public GameData temp = null;


    void Start()
    {
        // addModal keeps this panel in front of other modals while it is open.
        m_ViewBase.SetInitialize();
        // 最前面状態に保持.
        CoreModalControl.Instance.addModal(gameObject);
    }

    public void onCancelDone(coreButtonEventData b)
    {
        CoreModalControl.Instance.restorModal(gameObject);
    }

    void Update()
    {
    }

    [SerializeField, SetComponent("Panel/Player")]
    private MapListPlayerHandler _PlayerList = null;

    [SerializeField, SetComponent("Panel/Enemy")]
    private MapListPlayerHandler _EnemyList = null;

    [SerializeField, SetComponent("Panel/MenuPanelPrefab")]
    private coreSelectedEventExpander _MenuPanelPrefab = null;

    [SerializeField, SetComponent("Panel/Enemy/List/Group0")]
    private UnitGroupHandler _OnecSelect = null;

    public override void OnOpen()
    {
        // A panel that is already shown only has its input unlocked again; the full setup runs
        // only when isShow was false.
        if (isShow == true)
        {
            OnUnlockInput();
            EndModelEvent();
            InformationCutinControl.isDialog = true;
        }
        else
        {
            OnSetInputFirst();
            isShow = true;
            selectPlayer = -1;
            selectEnemy = -1;


            // Enemies come from the corps of the base with selectID. Of the first ten player
            // slots, only those with a leader are listed.
            DataSet.MapBaseDataSet eb = _userData.fieldMap.GetMapBase(_userData.fieldMap.selectID);
            m_enemyList = _userData.Divisions.GetEnemys(eb.corps);
            _EnemyList.SetList(m_enemyList);

            m_playerList.Clear();
            for (int i = 0; i < 10; i++)
            {
                if (_userData.Divisions.player[i].leader != -1)
                {
                    m_playerList.Add(_userData.Divisions.player[i]);
                }
            }
            _PlayerList.SetList(m_playerList);
            SelEnemys = _EnemyList.DrawList();
            SelPlayers = _PlayerList.DrawList();

            // The button index decides the onDone branch: 0 starts a battle and 1 occupies. An
            // index of -1 leaves the button's existing index unchanged.
            if (battleMode == true)
            {
                ButtonSetter(m_Button[0], 0, true, "s開戦");
                ButtonSetter(m_Button[1], -1, true, "s突撃");
                ButtonSetter(m_Button[2], -1, true, "s降伏");
            }
            else
            {
                // With no enemy divisions, button 0 becomes the occupation button (index 1) and
                // button 1 is disabled. In both cases pb, from IsPlayerAttack, decides whether
                // they can be clicked.
                bool pb = _userData.fieldMap.IsPlayerAttack(eb);
                if (m_enemyList.Count > 0)
                {
                    ButtonSetter(m_Button[0], 0, pb, "s開戦");
                    ButtonSetter(m_Button[1], -1, pb, "s突撃");
                    ButtonSetter(m_Button[2], -1, true, "s中止");
                }
                else
                {
                    ButtonSetter(m_Button[0], 1, pb, "s占領");
                    ButtonSetter(m_Button[1], -1, false, "s突撃");
                    ButtonSetter(m_Button[2], -1, true, "s中止");
                }
            }

            _PlayerList.Reset();
            _EnemyList.Reset();

            // The open cue plays, then the wait cue, and the callback runs afterwards. On the
            // first visit to this screen (flag keyed by gameObject.name), it clicks the help
            // button once.
            m_ViewBase.ResetCue();
            m_ViewBase.AddCue("open");
            m_ViewBase.AddCue("wait");

            m_ViewBase.ExecCue(() =>
            {
                OnSelectDivisionOne();
                OnUnlockInputFirst();
                EndModelEvent();
                if (!_systemData.defaultScreenSet.IsScreenFlag(gameObject.name))
                {
                    _systemData.defaultScreenSet.AddScreenFlag(gameObject.name);
                    CoreModalControl.ExecuteEventClick("SelectorMenuPanelPrefab/uiInfo_bt_que");
                }
                else
                {
                    InformationCutinControl.isDialog = true;
                }
            }
            );
		}
    }

    public override void OnClose()
    {
        isShow = false;
       	OnlockInput();
		m_ViewBase.ResetCue();
		m_ViewBase.AddCue("close");
		m_ViewBase.AddCue("wait");
        // EndModelEvent runs only after the close and wait cues have finished.
        m_ViewBase.ExecCue(() => { EndModelEvent(); });
    }
    /// <summary>
    /// A false b greys the button and blocks clicks. An empty tx leaves the label as it is.
    /// </summary>
    private void ButtonSetter(GameObject g, int ix, bool b, string tx)
    {
        coreButtonExpander cb = g.GetComponent<coreButtonExpander>();
        if (ix != -1)
        {
            cb.buttonIndex = ix;
        }
        cb.enableClick = b;
        cb.SetBaseColor((b) ? Color.white : Color.gray);
        if (!string.IsNullOrEmpty(tx))
        {
            g.GetComponent<valueControl>().text = TextResource.Get("scene_mapselector", tx);
        }
    }

    /// <summary>
    /// Rows are walked from last to first, and each non-standby row is switched on, so the last
    /// assignment comes from the lowest such row. For example, with row 0 standby and rows 1 and 2
    /// active, selectPlayer ends with row 1's division index. Enemies store listIndex and players
    /// store index, matching what onDone puts into battling.
    /// </summary>
    public void OnSelectDivisionOne()
    {
        if (SelEnemys.Count > 0)
        {
            for (int i = SelEnemys.Count - 1; i >= 0; i--)
            {
                UnitGroupHandler ug = SelEnemys[i].GetComponent<UnitGroupHandler>();
                if (ug.data != null)
                {
                    if (!ug.data.IsStandby())
                    {
                        SelEnemys[i].GetComponent<Toggle>().isOn = true;
                        ug.SetSildRight(true);
                        selectEnemy = ug.data.listIndex;
                        Debug.LogWarning("ug.data= " + ug.data.unique);
                    }
                }
            }
        }

        if (SelPlayers.Count > 0)
        {
            for (int i = SelPlayers.Count - 1; i >= 0; i--)
            {
                UnitGroupHandler ug = SelPlayers[i].GetComponent<UnitGroupHandler>();
                if (ug.data != null)
                {
                    if (!ug.data.IsStandby())
                    {
                        SelPlayers[i].GetComponent<Toggle>().isOn = true;
                        ug.SetSildLeft(true);
                        selectPlayer = ug.data.index;
                    }
                }
            }
        }
    }
    
	// 部隊を選択.
	public void OnSelectDivisionPlayer(coreButtonEventData e)
	{
		// buttonIndex is the division index that DrawList set on the row.
		selectPlayer = e.buttonIndex;
        OnInfoView();
		SoundManager5.Instance.PlaySystem(_soundSetDrop);
	}

	// 部隊を選択.
	public void OnSelectDivisionEnemy(coreButtonEventData e)
	{
		// The button index is the division's index (MapListPlayerHandler.DrawList).
		DataSet.DivisionData div = m_enemyList.Find(a => a.index == e.buttonIndex);
		selectEnemy = div.listIndex;
		OnInfoView();
		SoundManager5.Instance.PlaySystem(_soundSetDrop);
	}


	// 個人を選択.
	public void OnSelectPlayer(coreButtonEventData e)
	{
		Debug.Log("OnSelectPlayer= " + e.buttonIndex);
		// Picking a different division resets the line to its first occupied slot, while picking
		// the same one keeps the current slot.
		if (unitIndex != e.buttonIndex)
		{
			isUnitIndexEnemy = false;
			unitIndex = e.buttonIndex;
            unitLineIndex = testIndex2(m_playerList.Find(a => a.index == unitIndex), 0, 0);
		}
		OnInfoView();
	}

	// 個人を選択.
	public void OnSelectEnemy(coreButtonEventData e)
	{
		Debug.Log("OnSelectEnemy= " + e.buttonIndex);
		if (unitIndex != e.buttonIndex)
		{
			isUnitIndexEnemy = true;
			unitIndex = e.buttonIndex;
            unitLineIndex = testIndex2(m_enemyList.Find(a => a.index == unitIndex), 0, 0);
		}
		OnInfoView();
	}

	// 現在見ている部隊を指定して.
	// 個人情報を見る.
	public void OnViewPlayer(int n)
	{
		Debug.Log("OnViewPlayer= " + unitIndex + "= " + n);
		DataSet.DivisionData div = m_playerList.Find(a => a.index == unitIndex);
		if(div != null)
		{
			DataSet.UnitData v = div.unit[n];
			if(v != null)
			{
				isUnitIndexEnemy = false;
				unitLineIndex = n;
				OnInfoView();
			}
		}
	}

	// 現在見ている部隊を指定して.
	// 個人情報を見る.
	public void OnViewEnemy(int n)
	{
		Debug.Log("OnViewPlayer= " + unitIndex + "= " + n);
		DataSet.DivisionData div = m_enemyList.Find(a => a.index == unitIndex);
		if(div != null)
		{
			DataSet.UnitData v = div.unit[n];
			if(v != null)
			{
				isUnitIndexEnemy = true;
				unitLineIndex = n;
				OnInfoView();
			}
		}
	}

	/// <summary>
	/// A positive n steps right, a negative n steps left, and zero goes to the first occupied slot,
	/// with the current side kept.
	/// </summary>
	public void OnViewPlayerAdd(int n)
	{
		if(isUnitIndexEnemy)
        {
            unitLineIndex = testIndex2(m_enemyList.Find(a => a.index == unitIndex), unitLineIndex, n);
        }
        else
        {
            unitLineIndex = testIndex2(m_playerList.Find(a => a.index == unitIndex), unitLineIndex, n);
        }
        OnInfoView();
	}

    /// <summary>
    /// The search wraps over six slots, starting after n and ending at n itself. For example, with
    /// n = 4, slots 5 and 0 empty and slot 1 occupied, it checks 5, then 0, then 1, and returns 1.
    /// A lone unit returns its own slot, and an empty array returns 0.
    /// </summary>
    public int OnRightScanDivisionUnit(UnitData[] d, int n)
    {
        int i = 0;
        for(int nn = n + 1; nn <= n + 6; nn++)
        {
            if(d[nn % 6] != null)
            {
                i = nn % 6;
                break;
            }
        }
        return i;
    }

    /// <summary>
    /// The search checks n-1, n-2 and so on, wrapping over six slots, and checks n last. For
    /// example, n = 0 tries slot 5 first. It returns 0 when all slots are empty.
    /// </summary>
    public int OnLeftScanDivisionUnit(UnitData[] d, int n)
    {
        int i = 0;
        for(int nn = n + 6 - 1; nn >= n; nn--)
        {
            if(d[nn % 6] != null)
            {
                i = nn % 6;
                break;
            }
        }
        return i;
    }

    /// <summary>
    /// A null division, as when Find misses, gives slot 0.
    /// </summary>
    public int testIndex2(DataSet.DivisionData dv, int n, int v)
    {
        if(dv != null)
        {
            UnitData[] us = dv.unit;
            int ret = 0;
            if(v > 0)
            {
                ret = OnRightScanDivisionUnit(us, n);
            }
            else if(v < 0)
            {
                ret = OnLeftScanDivisionUnit(us, n);
            }
            else
            {
                for(var i = 0; i < 6; i++)
                {
                    if(us[i] != null)
                    {
                        ret = i;
                        break;
                    }
                }
            }
            return ret;
        }
        return 0;
    }

    public void OnInfoView()
    {
        Debug.Log("OnInfoView.isUnitIndexEnemy= " + isUnitIndexEnemy);
        Debug.Log("OnInfoView.unitIndex= " + unitIndex);
        Debug.Log("OnInfoView.unitLineIndex= " + unitLineIndex);
		// When nothing matches, the panel is left untouched.
		DataSet.DivisionData div = (!isUnitIndexEnemy) ? m_playerList.Find(a => a.index == unitIndex): m_enemyList.Find(a => a.index == unitIndex);

		if(div != null)
		{
			// An empty slot still shows the panel but keeps whatever unit it drew before.
			DataSet.UnitData v = div.unit[unitLineIndex];
			if(v != null)
			{
				m_InfoUnitMini.GetComponent<IShowInfo>().InfomationDrawData(v);
			}
			m_InfoUnitMini.SetActive(true);
		}
    }

    /// <summary>
    /// Moves to the next occupied slot to the right, wrapping, on the side currently inspected.
    /// </summary>
    public void OnRightDivisionUnit(coreButtonEventData e)
    {
        if (!isUnitIndexEnemy)
        {
            unitLineIndex = testIndex2(m_playerList.Find(a => a.index == unitIndex), unitLineIndex, 1);
        }
        else
        {
            unitLineIndex = testIndex2(m_enemyList.Find(a => a.index == unitIndex), unitLineIndex, 1);
        }
        SoundManager5.Instance.PlaySystem(_soundSetCheck);
        OnInfoView();
    }

    public void OnLeftDivisionUnit(coreButtonEventData e)
    {
        if (!isUnitIndexEnemy)
        {
            unitLineIndex = testIndex2(m_playerList.Find(a => a.index == unitIndex), unitLineIndex, -1);
        }
        else
        {
            unitLineIndex = testIndex2(m_enemyList.Find(a => a.index == unitIndex), unitLineIndex, -1);
        }
        SoundManager5.Instance.PlaySystem(_soundSetCheck);
        OnInfoView();
    }

    /// <summary>
    /// True when the event system's selected object equals any non-null entry of sel.
    /// </summary>
    private bool GetCheckButton(GameObject[] sel)
    {

        GameObject g = CoreModalControl.Instance.EventSystemTarget.currentSelectedGameObject;
        bool r = false;
        for (int i = 0; i < sel.Length; i++)
        {
            if (sel[i] == null)
            {
                continue;
            }
            r = (g == sel[i]) ? true : r;
        }
        return r;
    }

    public override void OnKeyUpdate()
    {
        // The else-if chain handles at most one key per frame, taking the first in this order.
        if (Input.GetButtonDown("HelpMode"))
        {
            CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_que");
        }
        else if (Input.GetButtonDown("SaveMode"))
        {
            CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_save");
        }
        else if (Input.GetButtonDown("LoadMode"))
        {
            CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_load");
        }
        else if (Input.GetButtonDown("QuickSaveMode"))
        {
            CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_saveQ");
        }
        else if (Input.GetButtonDown("QuickLoadMode"))
        {
            CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_loadQ");
        }
        else if (Input.GetButtonDown("ConfigMode"))
        {
            CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_opt");
        }
        else if (Input.GetButtonDown("Task"))
        {
            // The menu is found by object name, so the key does nothing if that object is absent.
            GameObject go = GameObject.Find("SelectorMenuPanelPrefab");
            if (go != null)
            {
                go.GetComponent<MenuHandler>().CallMainMenu();
            }
        }
    }

    /// <summary>
    /// In battleMode, only a yes answer in the dialog acts: it sets GoAttack and switches to the
    /// lose node once the modal is restored. With no dialog present, nothing happens. Outside
    /// battleMode, the panel closes with the cancel sound.
    /// </summary>
    public override void OnRightClick()
    {
        if (battleMode)
        {
			GameObject g = CoreModalControl.Instance.GetModal("Dialog");
			DialogControl dialog = null;
			if(g) { dialog = g.GetComponent<DialogControl>(); }
			if(dialog != null)
			{
				dialog.QueueDialogSwitch(TextResource.Get("scene_mapselector", "mes300"), (b) =>
				{
					if(b)
					{
                        MapControl.GoAttack = true;
                        CoreModalControl.Instance.restorModalEvent( () =>
						{
							RootManagers.RootManager.GoRootNode("lose");
						});
					}
				}, DialogControl.Mode.YesNo, true);
			}
        }
        else
        {
            SoundManager5.Instance.PlaySystem(_soundCancel);
            CoreModalControl.Instance.restorModal(gameObject);
        }
    }

    public void OnRightKey()
    {
        // Forwards the key as a click on the mini info panel's >> button; OnLeftKey does the same
        // for <<.
        CoreModalControl.ExecuteEventClick("Panel/InfoUnitMini/>>");
    }

    public void OnLeftKey()
    {
        CoreModalControl.ExecuteEventClick("Panel/InfoUnitMini/<<");
    }


    public void onDone(coreButtonEventData ev)
    {
        // Index 1 is given to button 0 only when the base has no enemies. It occupies the base
        // with the selected player division.
        if (ev.buttonIndex == 1)
        {
            if (selectPlayer != -1)
            {
                MapControl.menumode = 1;	// ターン終了モードに設定.
                _userData.fieldMap.SetOccupation(mapBaseData, _userData.Divisions.player[selectPlayer]);
                // Settings are cleared so that only this action's data remains. The scene switch
                // waits until the modal is restored.
                _userData.gameData.battleSettingData.Clear();
                SoundManager5.Instance.PlaySystem(_soundCancel);
                MapControl.GoAttack = true;

                CoreModalControl.Instance.restorModalEvent(
                    () =>
                    {
                        RootManagers.RootManager.GoRootNode("base");
                    });
            }
        }
        else
        {
            // Any other index needs both a player and an enemy division.
            if ((selectPlayer != -1) && (selectEnemy != -1))
            {
                // 私の番が終了したことにする
                selectEnemyBackup = selectEnemy;
                MapControl.menumode = 2;	// 戦闘モードに設定.
                _userData.gameData.battleSettingData.Clear();
                _userData.gameData.eventBattle = battleMode;

                GameData.BattleSettingData bsd = new GameData.BattleSettingData();
                bsd.battling[0] = selectPlayer;
                bsd.battling[1] = selectEnemy;
                bsd.baseName = mapBaseData.name;
                bsd.battleField = mapBaseData.geograph;
                bsd.result[1] = 0;
                bsd.mapBase = mapBaseData.id;
                // The wall goes to slot 0 when dominion is 1 and to slot 1 otherwise; for example,
                // dominion 2 writes wall[1].
                if (mapBaseData.dominion == 1)
                {
                    bsd.wall[0] = mapBaseData.wall;
                }
                else
                {
                    bsd.wall[1] = mapBaseData.wall;
                }
                _userData.gameData.battleSettingData.Add(bsd);
                SoundManager5.Instance.PlaySystem(_soundSetAttack);
                MapControl.GoAttack = true;

                CoreModalControl.Instance.restorModalEvent(
                    () =>
                    {
                        RootManagers.RootManager.GoRootNode("battle");
                    });
            }
        }
    }
    public static int selectEnemyBackup = -1;

    /// <summary>
    /// Builds the same battle settings as onDone's battle branch, but with result[1] set to 1
    /// instead of 0 and without updating selectEnemyBackup.
    /// </summary>
    public void onDoneEnc(coreButtonEventData b)
    {
        if ((selectPlayer != -1) && (selectEnemy != -1))
        {
            // 私の番が終了したことにする
            MapControl.menumode = 2;	// 戦闘モードに設定.
            _userData.gameData.battleSettingData.Clear();
            _userData.gameData.eventBattle = battleMode;

            GameData.BattleSettingData bsd = new GameData.BattleSettingData();
            bsd.battling[0] = selectPlayer;
            bsd.battling[1] = selectEnemy;
            bsd.baseName = mapBaseData.name;
            bsd.battleField = mapBaseData.geograph;
            bsd.result[1] = 1;
            bsd.mapBase = mapBaseData.id;

            if (mapBaseData.dominion == 1)
            {
                bsd.wall[0] = mapBaseData.wall;
            }
            else
            {
                bsd.wall[1] = mapBaseData.wall;
            }
            _userData.gameData.battleSettingData.Add(bsd);
            SoundManager5.Instance.PlaySystem(_soundSetAttack);
            MapControl.GoAttack = true;

            CoreModalControl.Instance.restorModalEvent(
                () =>
                {
                    RootManagers.RootManager.GoRootNode("battle");
                });
        }
    }

    // 個人の出撃許可を変更.
    public void OnSetDivisionState(coreButtonEventData e)
    {
        // A toggle that is on sets state 2, and off sets state 3; buttonIndex is used as the
        // player division slot. The rows are then redrawn.
        bool b = e.selectTarget.GetComponent<Toggle>().isOn;
        _userData.Divisions.player[e.buttonIndex].state = (b) ? 2 : 3;
        SoundManager5.Instance.PlaySystem(_soundSetCheck);
        _PlayerList.OnCallUpdareDraw();
    }

    // 個人の出撃許可を変更.
    public void OnSetDivisionAllState(coreButtonEventData e)
    {
        // buttonIndex itself becomes the state of every division that has a leader.
        var ar = _userData.Divisions.player;
        foreach(var a in ar)
        {
			if(a.leader != -1)
			{
				a.state = e.buttonIndex;
			}
        }
        SoundManager5.Instance.PlaySystem(_soundSetCheck);
        _PlayerList.OnCallUpdareDraw();
    }
}
