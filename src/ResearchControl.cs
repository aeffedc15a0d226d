/*
 * Runs the research screen: seven pages of research matrix cells, a unit info panel, and level-ups
 * paid in medals and a resource. OnLevelUp either opens the ResearchConform dialog or calls
 * OnLevelUpS directly. OnLevelUpS validates the level-up with CheckLevelUp; OnLevelUpExec then
 * deducts medals, after auto-buying when that is enabled, deducts the resource, and has the list
 * handler raise the cell. The current page is a static field, so it survives closing and reopening
 * the screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CoreSystem;
using DataSet;
using System;

public class ResearchControl : ControlBaseT<ResearchView>
{
    [SerializeField, SetComponent("RawImage")]
    private RawImage _RawImage = null;

    [SerializeField, SetComponent("Stage/Research")]
    private ResearchListHandler _researchListHandler = null;

    [SerializeField, SetComponent("Stage/Research/count")]
    private SideSelectorButton _sideSelectorButton = null;

    [SerializeField, SetComponent("./MedallionBuy")]
    private MedallionBuyControl _MedallionBuyControl = null;
    [SerializeField, SetComponent("Stage/InfoUnitPrefab")]
    private UnitInfoHandler _InfoUnitPrefab = null;

    [SerializeField]
    private GameObject _page7;

    [SerializeField]
    private AudioClip _soundSetCheck;
    [SerializeField]
    private AudioClip _soundSetClick;

    private List<matrixDatas> _datas;


    // Use this for initialization
    void Start()
    {
        // The background texture is set only while a mission exists.
        if (_userData.gameData.missionData != null)
        {
            _RawImage.texture = BinaryLoad.LoadResources<Texture2D>(ExValue.GetBackImage(_userData.gameData.missionData.id));
        }

        _page7.SetActive(GameDatas.Instance.userData.Flags[142] != 1);

        _sideSelectorButton.SetSelect(_userData.defaultScreenSet.toBarrack);
    }

    // Update is called once per frame
    void Update()
    {
            

    }
        
    public override void OnOpen()
    {
        StatusHandler.memoText = TextResource.Get("scene_research", "help01");

        if (isShow)
        {
            CoreModalControl.Instance.CallUpdateDrawEvent();
            OnUnlockInput();
            EndModelEvent();
        }
        else
        {
            // On first open, row-0 entries are unlocked and the saved page is redrawn before the
            // open animation.
            MatrixOpen();

            SetPage(_page);

            //表示完了
            isShow = true;
            
            m_ViewBase.ResetCue();
            //OPEN
            m_ViewBase.AddCue("open");

            //ウエイト
            m_ViewBase.AddCue("wait");

            m_ViewBase.ExecCue(() => {

                OnUnlockInputFirst();

                EndModelEvent();

                // Help is shown once per screen name: the first time, the name is recorded and a
                // click on the help button is simulated.
                if (!_systemData.defaultScreenSet.IsScreenFlag(gameObject.name))
                {
                    _systemData.defaultScreenSet.AddScreenFlag(gameObject.name);
                    CoreModalControl.ExecuteEventClick("uiInfo_bt_que");
                }

            });
        }

    }
    public override void OnClose()
    {
        //表示終了
        isShow = false;

        OnlockInput();

        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");

        //ウエイト
        m_ViewBase.AddCue("wait");

        m_ViewBase.ExecCue(() => {
            EndModelEvent();
        });
    }

    public override void OnKeyUpdate()
    {
        if (Input.GetButtonDown("Task"))
        {
            GameObject go = GameObject.Find("MenuPanelPrefab");
            if (go != null)
            {
                go.GetComponent<MenuHandler>().CallMainMenu();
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
        CoreModalControl.Instance.activeModal(gameObject);
    }

    public void MatrixOpen()
    {
        // labOpens is indexed in step with ResearchMatrixData, so it needs at least as many
        // entries. Only row-0 entries are set to open; all others are left unchanged.
        for(int i = 0; i < _userData.ResearchMatrixData.Count; i++)
        {
            ResearchMatrixSet m = _userData.ResearchMatrixData[i];
            if(m.row == 0)
            {
                _userData.forceData.labOpens[i] = true;
            }
        }
    }

    #region 選択
    /// <summary>
    /// マトリックス情報更新
    /// </summary>
    /// <param name="ev"></param>
    /// \ingroup Research Event
    public void OnSelectMatrix(coreButtonEventData ev)
    {
        // -1 is the index given to hidden cells.
        if (ev.buttonIndex == -1)
        {
            return;
        }

        ResearchMatrixSet m = _researchListHandler.GetData(ev.buttonIndex);

        // The panel shows the unit at index level, and only when that unit exists and the cell is
        // open.
        UnitData u = m.GetUnit(m.level);

        if(u != null && m.open)
        {
            _InfoUnitPrefab.DrawData(u);
        }
    }

    public void SeetToBarrack(string s, float n)
    {
        SoundManager5.Instance.PlaySystem(_soundSetCheck);
        
        // The selector value is truncated to an int before it is stored.
        _userData.defaultScreenSet.toBarrack = (int)n;
    }

    #endregion

    #region ページ

    /// <summary>
    /// Static, so it is shared by every instance and kept across reopenings; valid pages are 0 to
    /// 6.
    /// </summary>
    private static int _page = 0;

    private void SetPage(int n)
    {
        _page = n;

        _researchListHandler.SetupMatrixData(_page);

        CoreModalControl.Instance.CallUpdateDrawEvent();

    }

    public void OnSetPage(coreButtonEventData ev)
    {
        SoundManager5.Instance.PlaySystem(_soundSetClick);

        SetPage(ev.buttonIndex);
    }

    public void SetModeTypeR(coreButtonEventData ev)
    {
        // Steps back with wrap-around, so page 0 becomes 6.
        _page--;

        _page = _page < 0 ? 6 : _page;

        SoundManager5.Instance.PlaySystem(_soundSetClick);

        SetPage(_page);
    }

    public void SetModeTypeL(coreButtonEventData ev)
    {
        // Steps forward with wrap-around, so page 6 becomes 0.
        _page++;

        _page = _page > 6 ? 0 : _page;

        SoundManager5.Instance.PlaySystem(_soundSetClick);

        SetPage(_page);
    }

    public void OnHelpPage(coreButtonEventData ev)
    {
        StatusHandler.memoText = TextResource.Get("scene_research", "page"+ ev.buttonIndex);
    }
    public void OnHelpPageL(coreButtonEventData ev)
    {
        StatusHandler.memoText = TextResource.Get("scene_research", "help01");
    }

    #endregion

    #region 取得

    /// <summary>
    /// Link record whose right and down neighbours default to -1 and whose data defaults to null.
    /// </summary>
    public class matrixDatas
    {
        public int right;
        public int down;
        public ResearchMatrixSet data;
        public matrixDatas()
        {
            right = -1;
            down = -1;
            data = null;
        }
    }

    /// <summary>
    /// レベルアップ情報更新
    /// </summary>
    /// <param name="ev"></param>
    /// \ingroup Research Event
    public void OnLevelUp(coreButtonEventData ev)
    {
        if(ev.buttonIndex == -1)
        {
            return;
        }

        ResearchMatrixSet m = _researchListHandler.GetData(ev.buttonIndex);

        // A completed cell ignores the click entirely, with no sound and no info update.
        if (m.IsComp)
        {
            return;
        }

        UnitData u = m.GetUnit(m.level);

        if (u != null && m.open)
        {
            _InfoUnitPrefab.DrawData(u);
        }

            SoundManager5.Instance.PlaySystem(_soundSetClick);

        // With the quitDialog option on, the confirmation modal gets the cell index, the unit at
        // the current level and a message. With it off, the level-up is attempted directly.
        if (GameDatas.Instance.optionData.defaultOption.quitDialog)
        {
            GameObject go = CoreModalControl.Instance.GetModal("ResearchConform");

            if (go != null)
            {
                go.GetComponent<ResearchConformtControl>().SetData(ev.buttonIndex, m.GetUnit(m.level),TextResource.Get("scene_research", "dialog001"));

                CoreModalControl.Instance.activeModal(go);
            }
        }
        else
        {
            OnLevelUpS(ev);
        }
    }

    public void OnLevelUpS(coreButtonEventData ev)
    {
        if (ev.buttonIndex == -1)
        {
            return;
        }

        // Completion is checked again because OnLevelUpS is public and can run without the checks
        // in OnLevelUp.
        if (_researchListHandler.GetData(ev.buttonIndex).IsComp)
        {
            return;
        }


        string s = CheckLevelUp(ev.buttonIndex);

        // An empty message means every check passed; otherwise the message is queued as a check
        // dialog and nothing is paid.
        if (s == string.Empty)
        {
            OnLevelUpExec(ev.buttonIndex);
        }
        else
        {
            dialogcontrol.QueueDialog(s, null, DialogControl.Mode.Check);
        }
    }

    private void OnLevelUpExec(int n)
    {
        ResearchMatrixSet m = _researchListHandler.GetData(n);

        List<int> setting = GetMedalSetting(m);

        // With auto-buy on, the list is replaced by the one the buy control returns, and that list
        // is deducted in the same pair format.
        if (_userData.defaultScreenSet.toAutoMedalBuy)
        {
            setting = _MedallionBuyControl.OnCreateAutoMedalExec(setting);
        }

        // setting is a flat list of pairs [medal id, count, ...]. For example, [4, 2, 7, 1] takes
        // 2 of medal 4 and 1 of medal 7.
        for (int i = 0; i < setting.Count; i += 2)
        {
            _userData.forceData.medals[setting[i]] -= setting[i + 1];
        }

        // The resource is deducted after the medals. The level is recorded only after payment, and
        // then every view is redrawn.
        _userData.forceData.resource[m.pay].now -= m.GetPay();

        _researchListHandler.SetLevelUp(n);

        CoreModalControl.Instance.CallUpdateDrawEvent();
    }

    /// <summary>
    /// Builds the flat id/count pair list from the three medal slots, skipping slots marked -1 and
    /// costs of zero or less; an entry with no medal costs gives an empty list.
    /// </summary>
    private List<int> GetMedalSetting(ResearchMatrixSet m)
    {
        List<int> setting = new List<int>();

        for (int i = 0; i < 3; i++)
        {
            if (m.medalions[i] != -1)
            {
                int point = m.GetMedal(i);
                if (point > 0)
                {
                    //ショップ設定をひとまとめ
                    setting.Add(m.medalions[i]);
                    setting.Add(point);
                }
            }
        }

        return setting;
    }

    private string CheckLevelUp(int n)
    {
        ResearchMatrixSet m = _researchListHandler.GetData((int)n);

        if (_userData.defaultScreenSet.toAutoMedalBuy)
        {
            // A null result means auto-buy cannot cover the medals. Otherwise medal[0] is added to
            // the cost only when pay is 2: for example, medal[0] 300 and GetPay 500 require 800 of
            // resource 2.
            List<System.Object> medal = _MedallionBuyControl.CheckOnCreateAutoMedal(GetMedalSetting(m));

            if (medal == null)
            {
                return TextResource.Get("scene_research", "dialog002");
            }
            else
            {
                int costvalue = m.pay == 2 ? (int)medal[0] + m.GetPay() : m.GetPay();

                if (_userData.forceData.resource[m.pay].now < costvalue)
                {
                    return TextResource.Get("scene_research", "dialog003");
                }
            }
        }
        else
        {
            // Without auto-buy, every required medal must already be owned in full. The first
            // shortfall returns dialog004, before the resource is checked.
            for (int i = 0; i < 3; i++)
            {
                if (m.medalions[i] != -1)
                {
                    int point = m.GetMedal(i);
                    if (point > 0)
                    {
                        int hp = _userData.forceData.medals[m.medalions[i]];
                        if (hp < point)
                        {
                            return TextResource.Get("scene_research", "dialog004");
                        }
                    }
                }
            }

            if (_userData.forceData.resource[m.pay].now < m.GetPay())
            {
                return TextResource.Get("scene_research", "dialog003");
            }
        }

        // Empty string means the level-up may proceed.
        return string.Empty;
    }

    #endregion

    #region 共通表示

    public void OnInvestmentShow(coreButtonEventData ev)
    {
        SoundManager5.Instance.PlaySystem(_soundSetClick);

        CoreModalControl.Instance.activeModal("Investment");
    }

    public void OnMedallionShow(coreButtonEventData ev)
    {
        SoundManager5.Instance.PlaySystem(_soundSetClick);

        CoreModalControl.Instance.activeModal("MedallionBuy");
    }

    #endregion
}
