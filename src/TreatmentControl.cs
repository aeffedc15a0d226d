/*
 * Controls the treatment screen, which spends resource[3] to heal a single unit, one player
 * division, all divisions or all units. It opens and closes its TreatmentView through cue lists
 * and forwards the task, help and right-click inputs to menu buttons. Every heal button follows
 * the same path. OnHealthUpCheck builds a message that is empty when the resource covers the cost.
 * DialogFunction receives that message, the target and an exec callback. The callback casts the
 * target back and calls OnHealthUpExec(IHealControl). The heal fraction comes from the static
 * _HealthPer index, which all instances share.
 */
using CoreSystem;
using DataSet;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TreatmentControl : ControlBaseT<TreatmentView> {
	
	[SerializeField, SetComponent("RawImage")] private RawImage _RawImage;
	[SerializeField, SetComponent("Stage/Divisionlist")] private DivisionlistHandler _DivisionlistHandler;
	[SerializeField, SetComponent("Stage/DivisionInfo")] private DivisionInfoHandler _DivisionInfoHandler;
	
	[SerializeField, SetComponent("Stage/Unitlist")] private UnitlistHandler _UnitlistHandler;
	[SerializeField, SetComponent("Stage/Unitlist/ToProduct")] private valueControl _ToProduct;
	[SerializeField, SetComponent("Stage/DivisionInfo/Image/Caption04/TParButton")] private SideSelectorButton _TParButton;
	
	[SerializeField, SetComponent("./InfoUnitPrefab")] private GameObject _showInfo;
	
	[SerializeField] private AudioClip _soundHeal;
	[SerializeField] private AudioClip _soundSetCheck;
	[SerializeField] private AudioClip _soundSetClick;

	//---Properties---
	public static UnitlistHandler.SwitchDatas switchDatas = new UnitlistHandler.SwitchDatas();
	public static float HealthPer{
		get{
			// Maps the selector index to a heal fraction: 0 gives 1, 1 gives 0.5 and 2 gives 0.25.
			// Any other index throws IndexOutOfRangeException.
			float[] temp = new float[]{1,0.5f,0.25f};
			return temp[_HealthPer];
		}
	}
	/// <summary>
	/// The index is static, so the chosen fraction survives closing and reopening the screen.
	/// OnOpen pushes it back into the selector button.
	/// </summary>
	private static int _HealthPer = 0;

	void Start()
	{
		// Without mission data, the RawImage keeps whatever texture it already had.
		if(_userData.gameData.missionData!=null)
		_RawImage.texture = BinaryLoad.LoadResources<Texture2D>(ExValue.GetBackImage(_userData.gameData.missionData.id));
	}

	// Update is called once per frame
	void Update () {
		
	}

	public override void OnOpen()
	{
		// Reads city[4], so the domestic city list needs at least five entries.
		_ToProduct.value1 = _userData.forceData.domestic.city[4].adds;
		CoreModalControl.Instance.CallUpdateDrawEvent();
		StatusHandler.memoText = TextResource.Get("scene_treatment","help01");
		// If the screen is already shown, this only unlocks input and ends the modal event. On a
		// first open it restores the list switches and selector, queues the "open" and "wait"
		// cues, and runs the callback after them. The callback clicks the help button once, the
		// first time this object's name is missing from defaultScreenSet, and records the name so
		// later openings skip it.
		if(isShow==true){
			OnUnlockInput();
			EndModelEvent();
		}else{
			_UnitlistHandler.SetSwitchDatas(switchDatas);
			_TParButton.SetSelect(_HealthPer);
			isShow = true;
			m_ViewBase.ResetCue();
			m_ViewBase.AddCue("open");
			m_ViewBase.AddCue("wait");
			m_ViewBase.ExecCue(()=>{
				OnUnlockInputFirst();
				EndModelEvent();
				if(_systemData.defaultScreenSet.IsScreenFlag(base.gameObject.name)==false){
					_systemData.defaultScreenSet.AddScreenFlag(base.gameObject.name);
					CoreModalControl.ExecuteEventClick("uiInfo_bt_que");
				}
			});
		}
	}
	public override void OnClose()
	{
		isShow = false;
		OnlockInput();
		m_ViewBase.ResetCue();
		m_ViewBase.AddCue("close");
		m_ViewBase.AddCue("wait");
		m_ViewBase.ExecCue(()=>{
			EndModelEvent();
		});
	}

	public override void OnKeyUpdate()
	{
		if(Input.GetButtonDown("Task")){
			var temp = GameObject.Find("MenuPanelPrefab");
			if(temp!=null){
				temp.GetComponent<MenuHandler>().CallMainMenu();
			}
		}else if(Input.GetButtonDown("HelpMode")){
			CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_que");
		}
	}

	public override void OnRightClick(){
		CoreModalControl.ExecuteEventClick("MenuPanelPrefab/panel/Toggle_map");
	}
	public override void OnAddModal()
	{
		_DivisionlistHandler.SetData(GameDatas.Instance.userData.Divisions.player);
		CoreModalControl.Instance.activeModal(this.gameObject);
	}
	
	public void OnSetHealthPar(string s,float f){
		// The float from the selector is truncated, for example 1.0 becomes index 1 and HealthPer
		// 0.5.
		_HealthPer = (int) f;
		CoreSystem.SoundManager5.Instance.PlaySystem(_soundSetCheck);
		_showInfo.GetComponent<IShowInfo>().InfomationDrawData();
		CoreModalControl.Instance.CallUpdateDrawEvent();
	}
	
	
	public void OnAllDivHealthUp(coreButtonEventData ev){
		CoreSystem.SoundManager5.Instance.PlaySystem(_soundSetClick);
		// Heals through the whole division collection; the prompt text and the sleepDialog option
		// are passed along to DialogFunction.
		DialogFunction(OnHealthUpCheck(_userData.Divisions),_userData.Divisions,OnAllDivHealthUpExec,TextResource.Get("scene_treatment","dialog001"),GameDatas.Instance.optionData.defaultOption.sleepDialog,this);
	}
	
	void OnAllDivHealthUpExec(object obj){
		OnHealthUpExec((DataSet.DivisionDataControl)obj);
	}
		
	public void OnDivHealthUp(coreButtonEventData ev){
		// A buttonIndex of -1 returns before player[ev.buttonIndex] would be indexed.
		if(ev.buttonIndex==-1) return;
		DialogFunction(OnHealthUpCheck(_userData.Divisions.player[ev.buttonIndex]),_userData.Divisions.player[ev.buttonIndex],OnDivHealthUpExec,this);
	}
	
	void OnDivHealthUpExec(object obj){
		// The cast must match the DivisionData that OnDivHealthUp passes as the dialog target.
		OnHealthUpExec((DataSet.DivisionData)obj);
	}
	
	public void OnAllHealthUp(coreButtonEventData ev){
		CoreSystem.SoundManager5.Instance.PlaySystem(_soundSetClick);
		DialogFunction(OnHealthUpCheck(_userData.UnitData),_userData.UnitData,OnAllHealthExec,TextResource.Get("scene_treatment","dialog002"),GameDatas.Instance.optionData.defaultOption.sleepDialog,this);
	}
	
	void OnAllHealthExec(object obj){
		OnHealthUpExec((DataSet.UnitDataControl)obj);
	}
	
	public void OnHealthUp(coreButtonEventData ev){
		if(ev.buttonIndex==-1) return;
		// A null data on the clicked block skips the dialog entirely.
		var target = ev.selectTarget.GetComponent<UnitBlockHandler>().data;
		if(target!=null){
			DialogFunction(OnHealthUpCheck(target),target,OnHealthUpExec,this);
		}
	}
	
	public void OnUnitHealthUp(coreButtonEventData ev){
		if(ev.buttonIndex==-1) return;
		var target = ev.selectTarget.GetComponent<SingleUnitBlockHandler>().data;
		if(target!=null){
			DialogFunction(OnHealthUpCheck(target),target,OnHealthUpExec,this);
		}
	}
	
	/// <summary>
	/// Serves as the callback for the single-unit heals from OnHealthUp and OnUnitHealthUp, so
	/// their targets must be UnitData.
	/// </summary>
	void OnHealthUpExec(object obj){
		OnHealthUpExec((DataSet.UnitData)obj);
	}
	
	void OnHealthUpExec(IHealControl obj){
		// A cost of zero or below skips the deduction, the heal, the sound and the redraw. The
		// cost is computed twice, once for the check and once for the subtraction.
		if(obj.GetHealthCost(HealthPer)>0){
			_userData.forceData.resource[3].now -= obj.GetHealthCost(HealthPer);
			obj.Heal(HealthPer);
			CoreSystem.SoundManager5.Instance.PlaySystem(_soundHeal);
			_showInfo.GetComponent<IShowInfo>().InfomationDrawData();
			CoreModalControl.Instance.CallUpdateDrawEvent();
		}
	}
	
	string OnHealthUpCheck(IHealControl obj){
		var cost = obj.GetHealthCost(HealthPer);
		// For example, with 40 of resource[3] left and a cost of 50, the "dialog003" text is
		// returned; an exactly equal amount passes with an empty string.
		if(_userData.forceData.resource[3].now<cost){
			return TextResource.Get("scene_treatment","dialog003");
		}
		return string.Empty;
	}
	
}
