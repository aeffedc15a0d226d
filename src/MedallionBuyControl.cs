/*
 * Handles the medal purchase panel. It buys medals in batches and, for the unit title screen,
 * works out and pays for medals that must be bought automatically. A manual buy runs
 * OnCreateMedal, then CheckOnCreateMedal, which returns an empty string when the purchase is
 * allowed, then OnCreateMedalExec. The batch size comes from the static CountPer, so
 * MedallionBuyInfoHandler reads the same value, and it keeps that value between openings. In
 * forceData.medals, slot 0 is a pool that every bought medal draws from, and slots from 1 up hold
 * individual medals.
 */
using System.Collections.Generic;
using CoreSystem;
using SoundManager = CoreSystem.SoundManager5;
using DataSet;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MedallionBuyControl : ControlBaseT<MedallionBuyView>, IShowInfo
{
    [SerializeField][SetComponent("Stage/MedallionList")]                private MedallionListHandler _MedallionListHandler;
    [SerializeField][SetComponent("Stage/MedallionList/bottum/count")]   private SideSelectorButton _count;
    [SerializeField]                                                     private MedallionBuyInfoHandler _medallionBuyInfoHandler;
    [SerializeField]                                                     private TitleListHandler _titleListHandler;
    [SerializeField][SetComponent("Stage/MedallionList/medalac")]        private SideSelectorButton _sideSelectorButton;

    [SerializeField]                                           private AudioClip _soundBuy;
    [SerializeField]                                           private AudioClip _soundSetCheck;
    [SerializeField]                                           private AudioClip _soundSetClick;
    [SerializeField]                                           private AudioClip _soundCancel;
    /// <summary>
    /// Index into the batch-size table of CountPer. OnSetCountPer sets it, and because it is
    /// static, every instance shares it.
    /// </summary>
    private static int _CountPer = 0;
    
                                                                    /// <summary>
                                                                    /// Maps the selector index to a batch size: 0 gives
                                                                    /// 1, 1 gives 4 and 2 gives 10. Any index outside 0
                                                                    /// to 2 throws IndexOutOfRangeException.
                                                                    /// </summary>
                                                                    public static int CountPer
                                                                        {
                                                                        get
                                                                            {
                                                                            int[] num=new int[] {1,4,10};
                                                                            return num[_CountPer];
                                                                            }
                                                                        }                                                                    
    void Start()
        {
        CoreModalControl.Instance.addModal(gameObject);
        // Restores both selectors from saved state: the auto-buy toggle from the user's screen
        // settings and the batch size from the static index.
        _sideSelectorButton.SetSelect(_userData.defaultScreenSet.toAutoMedalBuy);
        _count.SetSelect(_CountPer);
        }

    // Update is called once per frame
    void Update()
        {
        }

    public override void OnOpen()
        {
        StatusHandler.memoText = TextResource.Get("scene_medallion","help02");
        // If the panel is already shown, it is being returned to, so only input is re-enabled.
        // Otherwise the list is drawn and the open animation runs first.
        if(isShow)
            {
            OnUnlockInput();
            EndModelEvent();
            }
        else
            {
            // With a null unit, the list applies no rank limit, so every medal is marked
            // selectable.
            _MedallionListHandler.DrawData(null);
            isShow=true;
            m_ViewBase.ResetCue();
            m_ViewBase.AddCue("open");
            m_ViewBase.AddCue("wait");
            // Input is unlocked only in this callback, after the open and wait cues have played.
            m_ViewBase.ExecCue(() =>
                {
                OnUnlockInputFirst();
                EndModelEvent();
                }
            );
            }
        }

    public override void OnClose()
        {
        OnlockInput();
        isShow=false;
        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");
        m_ViewBase.AddCue("wait");
        m_ViewBase.ExecCue(() =>
            {
            EndModelEvent();
            }
        );
        }

    public override void OnKeyUpdate()
        {
        }

    public override void OnRightClick()
        {
        OnCloseClick(new coreButtonEventData());
        }

    public override void OnClick()
        {
        }

    public override void OnAddModal()
        {
        }

    //ボタン
    public void OnCloseClick(coreButtonEventData ev)
        {
        OnlockInput();
        SoundManager.Instance.PlaySystem(_soundCancel);
        CoreModalControl.Instance.restorModal(gameObject);
        }

    public void OnCreateMedal(coreButtonEventData ev)
        {
        // Button indices start at 0 while medal slots start at 1, because slot 0 is the pool. A
        // count of -1 ends the click without a message.
        if(_userData.forceData.medals[ev.buttonIndex+1] == -1)
            return;

        string comm = CheckOnCreateMedal(ev.buttonIndex+1);
        // Any non-empty message is a reason to refuse, and it is shown in a check dialog instead
        // of buying.
        if(comm == string.Empty)
            OnCreateMedalExec(ev.buttonIndex+1);
        else
            dialogcontrol.QueueDialog( comm, null, DialogControl.Mode.Check );
        }

    private void OnCreateMedalExec(int n)
        {
        // Adds CountPer medals, takes the same number from the pool, and charges price times
        // CountPer from resource 2. For example, price 30 with a batch of 4 charges 120.
        _userData.forceData.medals[n] += CountPer;
        _userData.forceData.medals[0] -= CountPer;
        _userData.forceData.resource[2].now -= _userData.medalData[n].price * CountPer;
        SoundManager.Instance.PlaySystem(_soundBuy);
        CoreModalControl.Instance.CallUpdateDrawEvent();
        }

    private string CheckOnCreateMedal(int n)
        {
        DataSet.MedalDataSet m = _userData.medalData[n];
        // Checks run in order: stock already at HDDataSetDef.MAXMEDALS, then a pool smaller than
        // the batch, then resource 2 below the batch price. The first failure's message is
        // returned.
        if(_userData.forceData.medals[n] >= HDDataSetDef.MAXMEDALS)
            return TextResource.Get("scene_medallion","dialog013");
        if(_userData.forceData.medals[0] < CountPer)
            return TextResource.Get("scene_medallion","dialog014");
 
        if(_userData.forceData.resource[2].now < m.price * CountPer)
            return TextResource.Get("scene_medallion","dialog015");
        return string.Empty;
        }

    public void OnMedallionShow(CoreSystem.coreButtonEventData ev)
        {
        CoreModalControl.Instance.activeModal("MedallionBuy");
        }

    public void InfomationDrawData(object u)
        {
        MedalDataSet m = (MedalDataSet)u;
        _medallionBuyInfoHandler.DrawData(m);
        _titleListHandler.DrawData(new MedalDataSet[]{m,null},true);
        }
    public void InfomationDrawData()
        {
        }


    public void SetToAutoMedalBuy(string s,float n)
        {
        // The selector reports 1 for on; any other value turns auto-buy off.
        _userData.defaultScreenSet.toAutoMedalBuy = n==1f;
        SoundManager.Instance.PlaySystem(_soundSetCheck);
        }              

    /// <summary>
    /// If the check fails, the request is returned unchanged. Otherwise the pool and resource 2 are
    /// charged for the missing medals, and only the owned part is returned for the caller to
    /// deduct. Example: request [5,2] with 1 owned at price 30 takes 1 from the pool and 30 from
    /// resource 2, and returns [5,1].
    /// </summary>
    public List<int> OnCreateAutoMedalExec(List<int> md)
        {
        List<object> r = CheckOnCreateAutoMedal(md);
        if(r == null)
            return md;

        // r holds boxed ints at positions 0 and 1 and the owned-pairs list at position 2, as built
        // by CheckOnCreateAutoMedal.
        _userData.forceData.medals[0] -=(int)r[1];
        _userData.forceData.resource[2].now -=(int)r[0];
        return (List<int>)r[2];
            
        }
        


    /// <summary>
    /// md is a flat list of (medal index, required count) pairs. Returns null if any medal count is
    /// negative or if the pool or resource 2 cannot cover the shortfall. Otherwise returns [total
    /// price, medals to buy, owned pairs].
    /// </summary>
    public List<object> CheckOnCreateAutoMedal(List<int> md)
        {
        int needResource = 0;
        int needMedal = 0;
        List<int> compdata = new List<int>();
        for(int i=0;i<md.Count;i+=2) 
            {
            int now = _userData.forceData.medals[md[i]];
            if(now < 0)
                {
                needResource = 0;
                needMedal = 0;
                return null; 
                }
            // Each missing medal is priced at the medal's own price. Whatever is already owned
            // becomes an owned pair; nothing is added when none is owned.
            if(now < md[i+1])
                {
                needResource += _userData.medalData[md[i]].price * (md[i+1]-now);
                needMedal += (md[i+1]-now);
                if(now > 0)
                    {
                    compdata.Add(md[i]);
                    compdata.Add(now);
                    }

                }
            else
                {
                // Stock covers the requirement, so the whole count comes from owned medals and
                // nothing is bought.
                compdata.Add(md[i]);
                compdata.Add(md[i+1]);
                }

            }

        // These limits are checked only after the loop, against the totals for all pairs together.
        if(_userData.forceData.medals[0] < needMedal)
            return null;
        if(_userData.forceData.resource[2].now < needResource)
            return null; 


        List<object> ret = new List<object>();
        ret.Add(needResource);
        ret.Add(needMedal);
        ret.Add(compdata);
        return ret;
        }

    public void OnSetCountPer(string s, float f)
        {
        // The float is truncated to the index used by CountPer. The redraw event then refreshes
        // prices that depend on it.
        _CountPer = (int)f;
        SoundManager.Instance.PlaySystem(_soundSetCheck);
        CoreModalControl.Instance.CallUpdateDrawEvent();
        }
    }
