/*
 * Runs the unit customisation screen: choosing medals for a left and right side (0 and 1), each of
 * which picks a title, paying title costs in the unit's valor, renaming the unit, and ranking it
 * up or resetting its rank. SetData must be called before OnOpen, which reads the chosen unit.
 * Selections live in _medalIndex, _titleIndex and _titleCost, and DrawMedals applies them to the
 * unit as a preview. The titles held at opening are kept in _backupTitleIndex and put back on
 * close unless OnSetTilesExec has confirmed the choice.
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
using Debug=UnityEngine.Debug;

public class MedallionControl : ControlBaseT<MedallionView>, IShowInfo
        {
        [SerializeField][SetComponent("Stage/MedallionList")]               private MedallionListHandler _MedallionListHandler;
        [SerializeField][SetComponent("Stage/degreeList")]                  private TitleListHandler _titleListHandler;
        [SerializeField][SetComponent("Stage/MedallionList/namechenge/InputField")]    private InputField _InputFieldName;
        [SerializeField][SetComponent("Stage/MedallionList/namechenge/exButton")]        private valueControl _RankupButton;
        [SerializeField]                                                    private valueControl[] _medal;
        [SerializeField]                                                    private SingleTitleBlockHandler[] _block;
        [SerializeField]                                                    private MedallionBuyInfoHandler _medallionBuyInfoHandler;
        [SerializeField][SetComponent("./InfoUnitPrefab")]                  private UnitInfoHandler _UnitInfoHandler;
        [SerializeField][SetComponent("./MedallionBuy")]                    private MedallionBuyControl _MedallionBuyControl;
        /// <summary>
        /// Medal chosen for each side, as a medalData index starting at 1; -1 means none.
        /// </summary>
        private int[]   _medalIndex=new int[]{-1,-1};
        /// <summary>
        /// titelData index chosen for each side, -1 for none. A side can hold a title only while it
        /// holds a medal.
        /// </summary>
        private int[]   _titleIndex=new int[]{0,0};
        /// <summary>
        /// Left title cost, right title cost and the unit's valor, in the order DrawDataCost
        /// expects.
        /// </summary>
        private int[]   _titleCost=new int[]{0,0,0};
        private DataSet.UnitData    _selectUnit;
        /// <summary>
        /// The unit's titles when the screen opened, for OnCloseRestor; -1 means that side had
        /// none.
        /// </summary>
        private int[]   _backupTitleIndex=new int[]{-1,-1};


        [SerializeField]                                            private AudioClip _soundBuy;
        [SerializeField]                                            private AudioClip _soundSetCheck;
        [SerializeField]                                            private AudioClip _soundSetClick;
        [SerializeField]                                            private AudioClip _soundCancel;
        /// <summary>
        /// Set once titles are confirmed. It stops OnClose from restoring the backup, and it makes
        /// a later OnOpen on the shown screen close it.
        /// </summary>
        [SerializeField]                                            private bool _afterSet;
        [SerializeField]                                            private bool _infoSet;
        private bool switchAuto;
        // Use this for initialization
        void Start()
            {
            CoreModalControl.Instance.addModal(gameObject);
            }

        // Update is called once per frame
        void Update()
            {
            }

        public override void OnOpen()
            {
            StatusHandler.memoText = TextResource.Get("scene_medallion","help01");
            if(isShow)
                {
                // Returning to the shown screen after a confirmed set closes it through the modal
                // system; otherwise input is simply re-enabled.
                if(_afterSet)
                    {
                    OnlockInput();
                    CoreModalControl.Instance.restorModal(gameObject);
                    }
                else
                    OnUnlockInput();

                EndModelEvent();
                }
            else
                {
                _afterSet = false;
                // ResetData zeroes the whole cost array, so the valor entry is filled in after it.
                ResetData();
                _titleCost[2] = _selectUnit.valor;
                _medallionBuyInfoHandler.DrawDataCost(_titleCost);
                _MedallionListHandler.DrawDataReset();
                _MedallionListHandler.DrawData(_selectUnit);
                _titleListHandler.DrawDataClear();
                _InputFieldName.text = _selectUnit.unique;
                // The unit info panel is moved under this screen before it is drawn.
                _UnitInfoHandler.transform.SetParent(this.transform);
                _UnitInfoHandler.DrawData(_selectUnit,null);

                // The titles held now are the ones OnCloseRestor puts back if the screen is left
                // without confirming.
                _backupTitleIndex[0] = _selectUnit.title[0].index;
                _backupTitleIndex[1] = _selectUnit.title[1].index;
                // A rank-up cost of -1 selects the reset label instead of the rank-up label.
                _RankupButton.text = _selectUnit.GetUnitRankUpCost() == -1 ? TextResource.Get("scene_medallion","dialog001") : TextResource.Get("scene_medallion","dialog002");
                
                isShow=true;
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

        public override void OnClose()
            {
            OnlockInput();
            // Without a confirmed set, the preview titles applied by DrawMedals are undone before
            // closing.
            if(!_afterSet)
                OnCloseRestor();
            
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
            OnlockInput();
            OnCloseClick(new coreButtonEventData());
            }

        public override void OnClick()
            {
            }

        public override void OnAddModal()
            {
            }

        public void OnCloseRestor()
            {
            // Each side gets its saved title back, or has its title removed when none was saved.
            for(int i=0;i<2;i++)
                {
                if(_backupTitleIndex[i] != -1)
                    {
                    _selectUnit.SetSkillTitleSkill(i,_backupTitleIndex[i],_userData.titelData[_backupTitleIndex[i]]);
                    }
                else
                    {
                    _selectUnit.SetDelSkillTitleAll(1,i);
                    }
                Debug.Log("backupTitleIndex[" + i +"]= " + _backupTitleIndex[i]);

                }
            }

        //ボタン
        public void OnCloseClick(coreButtonEventData ev)
            {
            _afterSet = false;
            SoundManager.Instance.PlaySystem(_soundCancel);
            CoreModalControl.Instance.restorModal(gameObject);
            }

        public void OnSetInfoSet(coreButtonEventData ev)
            {
            _infoSet = ev.selectTarget.GetComponent<Toggle>().isOn;
            }

        public void SetData(DataSet.UnitData u)
            {
            _selectUnit = u;
            }

        /// <summary>
        /// Marks no medal and no title on either side, and sets every cost, including the valor
        /// entry, to 0.
        /// </summary>
        public void ResetData()
            {
            _medalIndex[0]=-1;
            _medalIndex[1]=-1;
            _titleIndex[0]=-1;
            _titleIndex[1]=-1;
            _titleCost[0]=0;
            _titleCost[1]=0;
            _titleCost[2]=0;
            }


        public void OnSetTiles(coreButtonEventData ev)
            {
            // With no title chosen and the unit already holding titles, the first prompt is used;
            // any chosen title uses the second prompt. When neither case holds, the click does
            // nothing.
            if(_titleIndex[0] == -1 && _titleIndex[1] == -1 && _selectUnit.IsTitles())
                {
                SoundManager.Instance.PlaySystem(_soundSetClick);
                // CheckOnSetTiles runs before the dialog opens. Its message, empty when allowed,
                // goes to DialogFunction together with OnSetTilesExec to run on confirmation.
                DialogFunction(CheckOnSetTiles(),null,OnSetTilesExec,TextResource.Get("scene_medallion","dialog003")  ,true,this);
                }
            else
            if(_titleIndex[0] != -1 || _titleIndex[1] != -1)
                {
                SoundManager.Instance.PlaySystem(_soundSetClick);
                DialogFunction(CheckOnSetTiles(),null,OnSetTilesExec,TextResource.Get("scene_medallion","dialog004")  ,false,this);
                }
            }

        private void OnSetTilesExec(object o)
            {
            _afterSet = true;

            // A side without a title neither costs valor nor uses its medal.
            for(int i=0;i<2;i++)
                if(_titleIndex[i] == -1) 
                    {
                    _titleCost[i] = 0;
                    _medalIndex[i] = -1;
                    }

            _selectUnit.valor -= _titleCost[0] + _titleCost[1];



            // Builds the medal pairs to spend. With auto-buy on, missing medals are bought and
            // only the owned part is left to deduct. Example: both sides on medal 3 gives [3,2];
            // with one owned, one is bought and [3,1] remains.
            List<int> md = GetMedalSetting(_medalIndex);
            if(_userData.defaultScreenSet.toAutoMedalBuy)
                md = _MedallionBuyControl.OnCreateAutoMedalExec(md);
            for(int i=0;i<md.Count;i+=2)
                 {
                 _userData.forceData.medals[md[i]] -= md[i+1];
                 }

            // Selections are cleared and every display is redrawn. The unit keeps the titles that
            // DrawMedals already applied.
            ResetData();
            _medallionBuyInfoHandler.DrawDataCost(_titleCost);
            _MedallionListHandler.DrawDataReset();
            _MedallionListHandler.DrawData(_selectUnit);
            _titleListHandler.DrawDataClear();
            CoreModalControl.Instance.CallUpdateDrawEvent();
            _UnitInfoHandler.DrawData(_selectUnit,null);
            SoundManager.Instance.PlaySystem(_soundSetClick);
            }

        /// <summary>
        /// The same medal on both sides becomes one pair with count 2; otherwise each used side
        /// adds a pair with count 1. So {3,3} gives [3,2], {3,7} gives [3,1,7,1] and {-1,-1} gives
        /// an empty list.
        /// </summary>
        private List<int> GetMedalSetting(int[] m)
            {
            List<int> ret = new List<int>();

            if(m[0] != -1 && m[0] == m[1])
                {
                ret.Add(m[0]);
                ret.Add(2);
                }
            else
                {
                for(int i=0;i<2;i++)
                    {
                    if(m[i] != -1)
                        {
                        ret.Add(m[i]);
                        ret.Add(1);
                        }
                    }
                }
            return ret;
            }

        private void UpdateSkillSet()
            {
            for(int i=0;i<2;i++)
                {
                if(_titleIndex[i] != -1)
                    {
                    _selectUnit.SetSkillTitleSkill(i,_titleIndex[i],_userData.titelData[_titleIndex[i]]);
                    }
                else
                    {
                    _selectUnit.SetDelSkillTitleAll(1,i);
                    }
                }
            }

        /// <summary>
        /// Returns the first reason to refuse, or an empty string. The order is the checked unit
        /// type, a medal whose rank limit is above the unit's rank, too few medals, then too little
        /// valor for both title costs.
        /// </summary>
        private string CheckOnSetTiles()
            {
            if(_selectUnit.type == "英雄")
                {
                return TextResource.Get("scene_medallion","dialog005");
                }

            if(_medalIndex[0] != -1 && _userData.medalData[_medalIndex[0]].limit  >  _selectUnit.rank)
                {
                return TextResource.Get("scene_medallion","dialog006");
                }
            if(_medalIndex[1] != -1 && _userData.medalData[_medalIndex[1]].limit > _selectUnit.rank)
                {
                return TextResource.Get("scene_medallion","dialog006");
                }



            // With auto-buy on, a medal counts as available if MedallionBuyControl can cover it by
            // buying. Otherwise stock must hold 2 of a medal used on both sides, or 1 of each
            // medal used.
            if(_userData.defaultScreenSet.toAutoMedalBuy)
                {
                List<object> covMdl = _MedallionBuyControl.CheckOnCreateAutoMedal(GetMedalSetting(_medalIndex));
                if(covMdl == null)
                    return TextResource.Get("scene_medallion","dialog007");
                }
            else
                {
                if(_medalIndex[0] != -1 && _medalIndex[0] == _medalIndex[1])
                    {
                    if(_medalIndex[0] != -1 &&  _userData.forceData.medals[_medalIndex[0]] < 2)
                        {
                        return TextResource.Get("scene_medallion","dialog008");
                        }
                    }
                else
                    {
                    if(_medalIndex[0] != -1 && _userData.forceData.medals[_medalIndex[0]] < 1)
                        {
                        return TextResource.Get("scene_medallion","dialog008");
                        }
                    if(_medalIndex[1] != -1 && _userData.forceData.medals[_medalIndex[1]] < 1)
                        {
                        return TextResource.Get("scene_medallion","dialog008");
                        }
                    }
                }
  
            if(_selectUnit.valor < _titleCost[0] + _titleCost[1]) 
                {
                return TextResource.Get("scene_medallion","dialog009");
                }
            return string.Empty;
            }

        /// <summary>
        /// A negative count ignores the click. Otherwise the medal goes to the first side without a
        /// title, left before right, and that side's toggle is switched on. If both sides are
        /// titled, nothing is assigned, but the sound and redraw still happen.
        /// </summary>
        public void OnSetMedalA(coreButtonEventData ev)
            {
            if(_userData.forceData.medals[ev.buttonIndex+1] < 0)
                return;

            Transform childL = ev.selectTarget.transform.Find("panel/ButtonL");
            Transform childR = ev.selectTarget.transform.Find("panel/ButtonR");
            if(_titleIndex[0] == -1)
                {
                childL.GetComponent<Toggle>().isOn = true;
                OnSetMedalExec(0,ev.buttonIndex,true);
                }
            else
            if(_titleIndex[1] == -1)
                {
                childR.GetComponent<Toggle>().isOn = true;
                OnSetMedalExec(1,ev.buttonIndex,true);
                }
            SoundManager.Instance.PlaySystem(_soundSetCheck);
            DrawMedals();
            }

        public void OnSetMedalL(coreButtonEventData ev)
            {
            OnSetMedalExec(0,ev.buttonIndex,ev.selectTarget.GetComponent<Toggle>().isOn);
            SoundManager.Instance.PlaySystem(_soundSetCheck);
            DrawMedals();
            }
        
        public void OnSetMedalR(coreButtonEventData ev)
            {
            OnSetMedalExec(1,ev.buttonIndex,ev.selectTarget.GetComponent<Toggle>().isOn);
            SoundManager.Instance.PlaySystem(_soundSetCheck);
            DrawMedals();
            }

        public void OnSetMedalExec(int n,int ev,bool b)
            {
                                                                   
            // ev is a button index, so adding 1 skips the pool slot. Choosing a medal also picks
            // the first title whose first medal matches and whose pos is this side's number (1 or
            // 2) or 0; with no match, the title is left as it was.
            _medalIndex[n] = b ? ev+1 : -1;
            if(b)
                {
                MedalDataSet mm = _userData.medalData[_medalIndex[n]];
                List<TitleDataSet> tt = _userData.titelData.FindAll(a => a.medal[0]==mm.index && (a.pos==n+1 || a.pos==0));
                if(tt.Count > 0)
                    {
                    _titleIndex[n] = tt[0].index;
                    }
                }
            else
                _titleIndex[n] = -1;

            }

        public void DrawMedals()
            {
            // Nothing is drawn before the screen is shown.
            if(!isShow)
                return;
            { 
            MedalDataSet[] mm = new MedalDataSet[2];
            for(int i=0;i<2;i++)
                {
                if(_medalIndex[i] != -1)
                    {
                    mm[i] = _userData.medalData[_medalIndex[i]];
                    }
                if(_titleIndex[i] != -1)
                    {
                    // Title cost is (rank+1)² - 1 of the chosen medal: rank 0 costs 0, rank 2
                    // costs 8 and rank 4 costs 24.
                    _titleCost[i] = (mm[i].rank+1) * (mm[i].rank+1) -1;
                    }
                else
                    _titleCost[i] = 0;
                }
            if(_selectUnit != null)
                _titleCost[2] = _selectUnit.valor;
            Debug.Log("............................._titleIndex[0]= " + _titleIndex[0]);
            Debug.Log("............................._titleIndex[1]= " + _titleIndex[1]);
            // Applies the chosen titles to the unit as a preview so the info panel shows them;
            // OnCloseRestor undoes this when the set is not confirmed.
            UpdateSkillSet();
            _medallionBuyInfoHandler.DrawDataCost(_titleCost);
            _titleListHandler.DrawData(mm,false,_titleIndex);
            _UnitInfoHandler.DrawData(_selectUnit,null);
            }
            }

        public void OnSetTitleL(coreButtonEventData ev)
            {
            OnSetTitleExec(0,ev.buttonIndex,ev.selectTarget.GetComponent<Toggle>().isOn);
            SoundManager.Instance.PlaySystem(_soundSetCheck);
            }

        public void OnSetTitleR(coreButtonEventData ev)
            {
            OnSetTitleExec(1,ev.buttonIndex,ev.selectTarget.GetComponent<Toggle>().isOn);
            SoundManager.Instance.PlaySystem(_soundSetCheck);
            }

        public void OnSetTitleExec(int n,int ev,bool b)
            {
            // A title can be chosen only on a side holding a medal, and ev is used directly as the
            // titelData index.
            if(b && _medalIndex[n] != -1)
                _titleIndex[n] = ev;
            else
                _titleIndex[n] = -1;

            DrawMedals();
            }

        public void OnSetUnique(coreButtonEventData ev)
            {
            // Units of the checked type cannot be renamed, so the input field is reset to the
            // current name.
            if(_selectUnit.type == "英雄")
                {
                _InputFieldName.text = _selectUnit.unique;
                return;
                }
            _selectUnit.unique = _InputFieldName.text;
            SoundManager.Instance.PlaySystem(_soundSetClick);
            CoreModalControl.Instance.CallUpdateDrawEvent();
            _UnitInfoHandler.DrawData(_selectUnit,null);
            }

        /// <summary>
        /// Same as the button overload, for callbacks that pass the typed text directly.
        /// </summary>
        public void OnSetUnique(string s)
            {
            if(_selectUnit.type == "英雄")
                {
                _InputFieldName.text = _selectUnit.unique;
                return;
                }
            _selectUnit.unique = s;
            SoundManager.Instance.PlaySystem(_soundSetClick);
            CoreModalControl.Instance.CallUpdateDrawEvent();
            _UnitInfoHandler.DrawData(_selectUnit,null);
            }

        public void InfomationDrawData(object u)
            {
            MedalDataSet m = (MedalDataSet)u;
            // Shows the medal's titles in both columns with nothing selected, along with its buy
            // info.
            _titleListHandler.DrawData(new MedalDataSet[]{m,m},false,new int[]{-1,-1});
            _medallionBuyInfoHandler.DrawData(m);
            }
        public void InfomationDrawData()
            {
            }


        public void OnRankUp(coreButtonEventData ev)
            {
            SoundManager.Instance.PlaySystem(_soundSetClick);

            // A rank-up cost of -1 switches the action to rank reset; otherwise the prompt is
            // formatted with the cost.
            if(_selectUnit.GetUnitRankUpCost() == -1)        
                {
                DialogFunction(OnRankResetCheck(),null,OnRankResetExec,TextResource.Get("scene_medallion","dialog010"),true,this);
                }
            else
                {
                DialogFunction(OnRankUpCheck(),null,OnRankUpExec,string.Format(TextResource.Get("scene_medallion","dialog011"),_selectUnit.GetUnitRankUpCost()),true,this);
                }
            }

        private void OnRankUpExec(object o)
            {
            _selectUnit.SetUnitRankUp();
            CoreModalControl.Instance.CallUpdateDrawEvent();
            _UnitInfoHandler.DrawData(_selectUnit,null);
            }

        private string OnRankUpCheck()
            {
            // Rank up requires the unit to be exactly at its rank's max level and to have valor of
            // at least the rank-up cost.
            if(_selectUnit.level != _selectUnit.GetRankMaxLevel)
                {
                return TextResource.Get("scene_medallion","dialog012");
                }
            if(_selectUnit.valor < _selectUnit.GetUnitRankUpCost()) 
                {
                return TextResource.Get("scene_medallion","dialog009");
                }
            return string.Empty;
            }
        private void OnRankResetExec(object o)
            {
            _selectUnit.SetUnitRankReset();
            CoreModalControl.Instance.CallUpdateDrawEvent();
            _UnitInfoHandler.DrawData(_selectUnit,null);
            // Refreshes the button label, since the reset can change whether a rank-up cost
            // exists.
            _RankupButton.text = _selectUnit.GetUnitRankUpCost()== -1 ? TextResource.Get("scene_medallion","dialog001") : TextResource.Get("scene_medallion","dialog002");
            }
        private string OnRankResetCheck()
            {
            // Reset has no preconditions, so this check never refuses it.
            return string.Empty;
            }

        public void OnInfoUnit(coreButtonEventData ev)
            {
            GameObject ob = CoreModalControl.Instance.GetModal("ResearchConform");
            // Does nothing if no modal of that name is registered.
            if(ob != null)
                {
                SoundManager.Instance.PlaySystem(_soundSetClick);
                ResearchConformtControl con = ob.GetComponent<ResearchConformtControl>();
                con.SetData(0,_selectUnit,string.Empty);
                CoreModalControl.Instance.activeModal(ob);
                }
            }

        }
