/*
 * Runs the barrack screen. Start shows the mission's background image and attaches the static
 * switch settings to the two unit lists. Open and close queue "open" or "close" plus "wait" cues
 * on the view and end the modal event when they finish. Units move between barrack values 0 and 1
 * by drop or click. Both paths go through OnSetBarrackExec, which skips busy or assigned units,
 * then plays a sound and redraws.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using CoreSystem;

public class BarrackControl : ControlBaseT<BarrackView>
{
	[SetComponent("RawImage"),SerializeField]private RawImage		_RawImage;

	[SetComponent("Unitlist"),SerializeField]
	private UnitlistBarrackHandler _Unitlist;

	[SetComponent("UnitBacklist"),SerializeField]
	private UnitlistHandler _UnitBacklist;

	[SetComponent("./InfoUnitPrefab"),SerializeField]
	private GameObject _showInfo;
	[SetComponent("./MedallionSet"),SerializeField]
	private MedallionControl _MedallionControl;

	[SetComponent("./InfoUnitPrefab"),SerializeField]
	private UnitInfoHandler _UnitInfoHandler;

	[SerializeField] private AudioClip _soundSetDrop;
	[SerializeField] private AudioClip _soundSetClick;

	/// <summary>
	/// Shared by every instance of this control; Start hands these same objects to the two lists
	/// each time.
	/// </summary>
	public static UnitlistHandler.SwitchDatas UnitlistSwitchDatas = new UnitlistHandler.SwitchDatas();
	public static UnitlistHandler.SwitchDatas UnitlistSwitchDatasB = new UnitlistHandler.SwitchDatas();
	
	// Use this for initialization
	void Start () 
	{
		// load texture
		if(_userData.gameData.missionData != null)
		{
			_RawImage.texture = (BinaryLoad.LoadResources<Texture2D>(ExValue.GetBackImage(_userData.gameData.missionData.id)));
		}
		
		#region OnSetUnitListSwitch
		// switch test
		_Unitlist.SetSwitchDatas(UnitlistSwitchDatas);
		_UnitBacklist.SetSwitchDatas(UnitlistSwitchDatasB);
		#endregion
	}

	// Update is called once per frame
	void Update () {
	}
	
	#region CallController
	public override void OnOpen()
	{
		CoreModalControl.Instance.CallUpdateDrawEvent();
		_UnitInfoHandler.transform.SetParent(transform);
		StatusHandler.memoText = TextResource.Get("scene_barrack", "help01");
		// isShow is set only on the first open and cleared in OnClose, so a repeated OnOpen skips
		// the animation and just unlocks input.
		if(isShow)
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
			m_ViewBase.ExecCue(()=>{
				OnUnlockInputFirst();
				EndModelEvent();
				// The first time a screen with this GameObject name opens, the flag is saved in
				// system data and the help button is clicked automatically, so this happens once.
				if(!_systemData.defaultScreenSet.IsScreenFlag(gameObject.name)){
					_systemData.defaultScreenSet.AddScreenFlag(gameObject.name);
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
		m_ViewBase.ExecCue(EndModelEvent);
	}
	public override void OnKeyUpdate()
	{
		if(Input.GetButtonDown("Task"))
		{
			GameObject menu = GameObject.Find("MenuPanelPrefab");
			if(menu != null)
			{
				menu.GetComponent<MenuHandler>().CallMainMenu();
			}
		}
		else if(Input.GetButtonDown("HelpMode"))
		{
			CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_que");
		}
	}
	public override void OnRightClick()
	{
		CoreModalControl.ExecuteEventClick("MenuPanelPrefab/panel/Toggle_map");
	}
	#endregion
	public override void OnClick()
	{
	}
	public override void OnAddModal ()
	{
		CoreModalControl.Instance.activeModal(gameObject);
	}
	public void OnMedallionBuyShow(coreButtonEventData ev)
	{
		SoundManager5.Instance.PlaySystem(_soundSetClick);
		CoreModalControl.Instance.activeModal("MedallionBuy");
	}
	public void OnMedallionSetShow(coreButtonEventData ev)
	{
		DataSet.UnitData data = ev.selectTarget.GetComponent<SingleUnitBlockHandler>().data;
		// Only units with standby 0 can open the medallion setup.
		if(data.standby != 0){
			return;
		}
		_MedallionControl.SetData(data);
		SoundManager5.Instance.PlaySystem(_soundSetClick);
		CoreModalControl.Instance.activeModal("MedallionSet");
	}

	public void OnSetBarrack(coreButtonEventData e){
		SingleUnitBlockHandler singleUnit = e.selectTarget.GetComponent<SingleUnitBlockHandler>();
		if(singleUnit != null){
			// The drop receiver's buttonIndex becomes the barrack value, so the slot dropped on
			// decides it.
			int i = e.selectTargetDrop.GetComponent<coreDropReciever>().buttonIndex;
			OnSetBarrackExec(singleUnit.data,i);
		}
	}
	public void OnSetBarrackClick(coreButtonEventData e){
		SingleUnitBlockHandler singleUnit = e.selectTarget.GetComponent<SingleUnitBlockHandler>();
		if(singleUnit != null){
			// A click toggles 0 to 1 and 1 to 0; any other barrack value is left unchanged.
			if(singleUnit.data.barrack == 0){
				OnSetBarrackExec(singleUnit.data,1);
			}else if(singleUnit.data.barrack == 1){
				OnSetBarrackExec(singleUnit.data,0);
			}
		}
	}

	public void OnSetBarrackExec(DataSet.UnitData target,int bar){
		if(target == null){
			return;
		}
		Debug.Log("OnSetBarrack= "+target.unique+"/"+bar);
		// Only units with standby 0 and division -1 are changed; any other unit returns before the
		// sound or redraw.
		if(target.standby != 0){
			return;
		}
		if(target.division != -1){
			return;
		}
		//建物を作ったら、装着していた装備外す
		if(bar == 1){
			target.RemoveEquip(0);
			target.RemoveEquip(1);
		}
		target.barrack = bar;
		SoundManager5.Instance.PlaySystem(_soundSetDrop);
		// The redraw comes after the value changes so the lists and info panel show the new
		// barrack state.
		CoreModalControl.Instance.CallUpdateDrawEvent();
		_UnitInfoHandler.DrawData();
	}
}
