/*
 * Edits a division's standing orders: target, cycle and timing selectors plus one tactic skill
 * taken from one of up to six units. Four indices hold the state: the viewed unit, the registered
 * unit, the registered skill slot and the slot whose description is shown. SetInit loads them from
 * the division, and SetDraw rebuilds the icons, the skill list and the registered-skill panel.
 * SetSkillList and SetupData write choices back into that same DivisionData. In atheist mode,
 * skill, cycle and timing editing is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using DataSet;
using System;
using System.Collections.Generic;

//----------------------------------------------------------------------------------------------
// パラメーター画面のハンドラ
//----------------------------------------------------------------------------------------------
public class OperationHander : ComponentsBase 
{
	//----------------------------------------------------------------------------------------------
	[SerializeField] DivisionData _data = null;

	[SerializeField][SetComponent("SideTartget")]		SideSelectorButton _SideTartget;
	[SerializeField][SetComponent("SideCycle")]			SideSelectorButton _SideCycle;
	[SerializeField][SetComponent("SideTiming")]		SideSelectorButton _SideTiming;
	[SerializeField][SetComponent("setskill")]			valueControl	   _setskill;
	[SerializeField] 									Image			   _setskillicon;

	[SerializeField][SetComponent("unitList/icon{0}", 6)]GameObject[] _icon;
	[SerializeField][SetComponent("unitList/icon{0}/Checkmark", 6)]GameObject[] _iconLock;
	[SerializeField][SetComponent("skillList/Toggle{0}", 5)]GameObject[] _Item;

	[SerializeField][SetComponent("infoList")]			valueControl	   _infoSkill;

	[SerializeField] AudioClip _setskilla;
	//----------------------------------------------------------------------------------------------
	public int SideTartget{ get { return _SideTartget.select; } }
	public int SideCycle{ get { return _SideCycle.select; } }
	public int SideTiming{ get { return _SideTiming.select; } }
	// 無神論
	bool Atheist{ get { return GameDatas.Instance.userData.gameData.atheist; } }
	//----------------------------------------------------------------------------------------------
	int selectUnitView = 0; // 表示するユニット
	/// <summary>
	/// -1 means no unit is registered, which makes SetupData clear the order.
	/// </summary>
	int selectUnit = 0; // 登録するするユニット
	/// <summary>
	/// A slot in the unit's tactics list; -1 means none.
	/// </summary>
	int selectList = -1;  // 登録するスキル
	/// <summary>
	/// The tactics slot passed to OnViewInfo; it persists across changes of viewed unit.
	/// </summary>
	int selectInfo = 0; // 情報を表示したスキルサムネイル
	//----------------------------------------------------------------------------------------------
	void Start () {
	}
	void Update () {
	}
	//----------------------------------------------------------------------------------------------
	// データの初期化と引き継ぎ
	public void SetInit(DivisionData dv){
		// A null argument keeps the division already held.
		if(dv != null) _data = dv;
		// A non-empty tactic name means an order is already registered, so the selection and the
		// selectors are restored from it.
		if(_data.tactics.name != string.Empty){
			// データが登録されている場合は引き継ぐ
			selectUnitView = _data.tactics.user;		// 表示するユニット
			selectUnit = _data.tactics.user;			// 登録するするユニット
			selectList = _data.unit[selectUnit].tacticsIndex;	// 登録するスキル
			_SideTartget.select = _data.target;
			_SideCycle.select = _data.tactics.permanency ? 1 : 0;
			_SideTiming.select = _data.tactics.timing;
		}else{
			// 未登録の場合は一番若い適用ユニット
			selectUnit = 0;
			selectUnitView = 0; 
			// Picks the lowest slot holding a unit and stays at 0 if all six slots are null.
			for(int i =0; i < 6; i++){
				if(_data.unit[i] != null){
					selectUnit = i;
					selectUnitView = i; 
					break;
				}
			}
			selectList = -1;
			OnViewInfo(selectInfo);

			// Without a registered order, the selectors' current values are written into the
			// division instead.
			_data.target = _SideTartget.select;
			_data.tactics.permanency = _SideCycle.select > 0;
			_data.tactics.timing = _SideTiming.select;
		}
	}
	//----------------------------------------------------------------------------------------------
	// 表示の登録
	public void SetDraw(){
		// Copies the selectors into the division before redrawing, so the redraw does not reset
		// them.
		_data.target = _SideTartget.select;
		_data.tactics.permanency = _SideCycle.select > 0;
		_data.tactics.timing = _SideTiming.select;
		SetDraw(_data);
	}
	public void SetDraw(DivisionData dv){
		if(dv != null) _data = dv;

		_SideTartget.SetSelect(_data.target);
		_SideCycle.SetSelect(_data.tactics.permanency);
		_SideTiming.SetSelect(_data.tactics.timing);

		//アイコンリスト
		for(int i=0;i<6;i++){
			valueControl drc = _icon[i].GetComponent<valueControl>();
			coreButtonExpander bei = _icon[i].GetComponent<coreButtonExpander>();
			// A divs value of -1 marks an empty slot: no button index, not interactable and the
			// icon hidden. Units at 0 hp are shown greyed.
			if (_data.divs[i] != -1){
				bei.buttonIndex = i;
				drc.SetImage("ics",_data.unit[i].image1[4]);
				drc.targetImage.color = _data.unit[i].hp.now > 0 ? Color.white : Color.gray;
			}else{
				bei.buttonIndex = -1;
			}
			_icon[i].GetComponent<Button>().interactable = _data.divs[i] == -1 ? false : true;
			drc.enableImage(_data.divs[i] == -1 ? false : true);
			_iconLock[i].SetActive(selectUnitView == i);
		}

		//スキルリスト
		for(int i=0;i<5;i++){
			// All five toggles are cleared first, so entries from the previously viewed unit do
			// not remain.
			_Item[i].GetComponent<valueControl>().text = string.Empty;
			_Item[i].GetComponent<valueControl>().targetImage.enabled = false;
			_Item[i].GetComponent<coreToggleExpander>().buttonIndex = -1;
			_Item[i].GetComponent<Toggle>().isOn = false;
		}
		UnitData ud = selectUnitView != -1 ? _data.unit[selectUnitView] : null;
		if(ud != null){
			// sk must have at least five entries; null or unnamed skills are skipped.
			List<TacticsDataSet> sk = ud.GetSkillAllTacticsT(ud.tactics,HDDataSetDef.UNITDATASET_TACTICS);
			List<string> skt = new List<string>();
			List<string> ski = new List<string>();
			List<int> skx = new List<int>();
			// Named skills are packed to the top of the list and keep their slot numbers. Skills
			// in slots 0 and 3 land on toggles 0 and 1, with button indices 0 and 3.
			for(int i=0;i < 5;i++){
				Debug.Log("sk["+i+"]= "+ sk[i]);
				if(sk[i] != null){
					if(sk[i].name != string.Empty){
						skt.Add(UnitInfoHandler.GetDrawSkillTactics(sk[i].GetLevel,sk[i].name,sk[i].power));
						ski.Add(sk[i].icon);
						skx.Add(i);
					}
				}
			}
			for(int i=0;i < 5;i++){
				valueControl drc = _Item[i].GetComponent<valueControl>();
				coreToggleExpander bei = _Item[i].GetComponent<coreToggleExpander>();
				bei.buttonIndex = -1;
				if(i < skt.Count){
					bei.buttonIndex = skx[i];
					Debug.Log("skli["+i+"]= "+ ski[i]);
					drc.text = skt[i];
					drc.targetImage.sprite = BinaryLoad.Load<Sprite>(ski[i]);
					drc.targetImage.enabled = true;
					// A toggle is on only when the viewed unit is the registered unit and its slot
					// is the registered skill.
					if(selectUnitView == selectUnit
					&& selectList == skx[i]){
						_Item[i].GetComponent<Toggle>().isOn = true;
					}
				}else{
					drc.text = string.Empty;
					drc.targetImage.sprite = null;
					drc.targetImage.enabled = false;
				}
			}
		}

		// 発動スキル
		if(_data.tactics.name != string.Empty){
			// データが登録されている場合
			TacticsDataSet ts = GameDatas.Instance.userData.tacticsDatas.Find((TacticsDataSet a)=>( a.id == _data.tactics.id));
			_setskill.text = string.Format(
				"Lv.{0,-3} {1}", ts.cost/100,
				ts.name);
			_setskill.SetImage("ics",_data.unit[_data.tactics.user].image1[4]);
			_setskillicon.sprite = BinaryLoad.Load<Sprite>(ts.icon);
			_setskillicon.enabled = true;
		}else{
			// 未登録
			_setskill.text = string.Empty;
			_setskillicon.enabled = false;
		}
		_setskill.enableImage(_data.tactics.name != string.Empty ? true : false);

		CanvasGroup cg = null;
		// 無神論時の指示中身
		if(Atheist){
			cg = _SideTartget.GetComponent<CanvasGroup>();
			cg.alpha = 1.0f; 
			cg.interactable = true;
			cg = _SideCycle.GetComponent<CanvasGroup>();
			cg.alpha = 0.5f; 
			cg.interactable = false;
			cg = _SideTiming.GetComponent<CanvasGroup>();
			cg.alpha = 0.5f; 
			cg.interactable = false;
			cg = _setskill.GetComponent<CanvasGroup>();
			cg.alpha = 0.5f; 
			
			_setskill.text = TextResource.Get("scene_operation","使用不可");
		}else{
			cg = _SideTartget.GetComponent<CanvasGroup>();
			cg.alpha = 1.0f; 
			cg.interactable = true;
			cg = _SideCycle.GetComponent<CanvasGroup>();
			cg.alpha = 1.0f; 
			cg.interactable = true;
			cg = _SideTiming.GetComponent<CanvasGroup>();
			cg.alpha = 1.0f; 
			cg.interactable = true;
			cg = _setskill.GetComponent<CanvasGroup>();
			cg.alpha = 1.0f; 
		}
	}

	//----------------------------------------------------------------------------------------------
	// ユニットの表示を左右に繰り
	public void OnUnitR(){
		// Steps forward through the six slots with wrap-around and ends on the current slot if no
		// other slot holds a unit. From slot 4, with slot 5 empty and slot 0 filled, it lands on
		// 0.
		for(int i = selectUnitView+1; i <= selectUnitView + 6; i++){
			if(_data.divs[i%6] != -1){
				selectUnitView = i%6;
				break;
			}
		}
		OnViewInfo(selectInfo);
		SetDraw();
	}
	public void OnUnitL(){
		// Starts at selectUnitView + 5, which is the previous slot modulo 6, and walks backwards;
		// from slot 0 it tries 5, then 4, and so on.
		for(int i = selectUnitView+5; i >= selectUnitView; i--){
			if(_data.divs[i%6] != -1){
				selectUnitView = i%6;
				break;
			}
		}
		OnViewInfo(selectInfo);
		SetDraw();
	}

	// 説明の表示
	public void OnViewInfo(coreButtonEventData ev)
	{
		// Remembers the clicked slot, so later unit changes show the same slot's description.
		selectInfo = ev.buttonIndex;
		OnViewInfo(selectInfo);
	}
	public void OnViewInfo(int ev)
	{
		_infoSkill.text = string.Empty;
		// The text stays empty when there is no slot, no viewed unit, or a unit that CheckUnit
		// rejects.
		if(ev == -1) return;
		if(selectUnitView == -1) return;
		if(!_data.CheckUnit(selectUnitView)) return;
	
		string ids = _data.unit[selectUnitView].tactics[ev].id;
		if(!string.IsNullOrEmpty(ids)){
			DataSet.TacticsDataSet ts = GameDatas.Instance.userData.tacticsDatas.Find((DataSet.TacticsDataSet a)=>( a.id == ids ));
			// Level, name and comment are joined with semicolons, and the level uses the same cost
			// / 100 rule.
			string temp = "Lv." + ts.cost/100 + " " + ts.name + ";" + ts.comment;
			_infoSkill.text = temp;
		}
	}

	// ユニットリスト
	public void SetUnitList(coreButtonEventData ev)
	{
		selectUnitView = ev.buttonIndex;
		OnViewInfo(selectInfo);
		SetDraw();
	}
	// スキルリスト
	public void SetSkillList(coreButtonEventData ev)
	{
		// Ignored entirely in atheist mode.
		if(!Atheist){
			// Empty toggles carry index -1 and change no selection, but the handler still commits
			// and redraws.
			if(ev.buttonIndex != -1){
				selectList = ev.buttonIndex;
				// Turning a toggle on registers the viewed unit. Turning it off sets selectUnit to
				// -1, which clears the order in SetupData.
				if(ev.selectTarget.GetComponent<Toggle>().isOn){
					selectUnit = selectUnitView;
				}else{
					selectUnit = -1;
				}
			}
			SetupData();
			SetDraw();
			SoundManager5.Instance.PlaySystem(_setskilla);
		}
	}

	// 登録の前の認識
	public void SetupData(){
		_data.target = _SideTartget.select;
		_data.tactics.permanency = _SideCycle.select > 0;
		_data.tactics.timing = _SideTiming.select;
		
		// Both indices are needed, and the tactic id is resolved to its index in tacticsDatas. An
		// empty id, or an id missing from the catalogue, leaves the existing order unchanged.
		if(selectUnit != -1 && selectList != -1){
			TacticsData td = _data.unit[selectUnit].tactics[selectList];
			if(!string.IsNullOrEmpty(td.id)){
				int id = GameDatas.Instance.userData.tacticsDatas.FindIndex((TacticsDataSet a)=>( a.id == td.id ));
				if(id > -1){
					_data.SetTacticsData(selectUnit,id,(HDDataSetDef.ENUMTACTICSDATASETTIMING)_data.tactics.timing,_data.tactics.permanency,_data);
					_data.unit[selectUnit].tacticsIndex = selectList;
				}
			}
		}else{
			// ClearTacticsData2 runs only when a user index above NONINDEX is set; after that, the
			// index and the unit tactical data are reset.
			if(_data.tactics.user > HDDataSetDef.NONINDEX){ 
				_data.ClearTacticsData2(); // ユニットの帰属化
			}
			_data.tactics.index = -1;
			_data.tactics.ReetUnitTacticalData();
		}
	}
}
