/*
 * Builds the item list for the equipment screen and wires each row to the action of the current
 * mode. The static modeType (0 to 3) and the filter and sort choices in _switchDatas decide which
 * of _userData.itemDatas appear and in what order. OnCallUpdareDraw rebuilds the cached _itemData
 * and passes its count to the list expander. OnSetDrawData then binds each row's click, key and
 * drag behaviour from that cache. Selecting a row sends the chosen item to EquiplistInfoHandler,
 * and _DropTargetNumber picks the matching entry in the drop, left and start target arrays.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using CoreSystem;
public class EquiplistHandler : ComponentsBase,ICallUpdareDraw,ICoreListExpander {
	[SerializeField] [SetComponent("ListPanel")] coreListExpander _coreListExpander = null;
	[NonSerialized] public List<DataSet.DivisionData> data;

	[SerializeField] [SetComponent("./InfoUnitPrefab")] GameObject _showInfo = null;
	/// <summary>
	/// _DropTargetNumber indexes _DropTarget, _LeftTarget and _StartTarget alike, so every value
	/// passed to SwapDropTarget must be valid in all three arrays.
	/// </summary>
	[SerializeField] GameObject[] _DropTarget = null;
	[SerializeField] int _DropTargetNumber = 0;
	[SerializeField] GameObject[] _LeftTarget = null;
	[SerializeField] GameObject[] _StartTarget = null;

	[SerializeField] [SetComponent("filter/Toggle{0}",12)] UnityEngine.UI.Toggle[] _Button = null;
	[SerializeField] [SetComponent("pages/type{0}",4)] GameObject[] _ModeTypes = null;
	[SerializeField] [SetComponent("SortButton")] protected SideSelectorButton _SortButton = null;

	[SerializeField] coreButtonEvent _OnSubmit = null;
	[SerializeField] coreButtonEvent _OnHome = null;
	[SerializeField] coreButtonEvent _OnBaySubmit = null;
	[SerializeField] coreButtonEvent _OnSaleSubmit = null;
	[SerializeField] coreButtonEvent _OnUseSubmit = null;
	[SerializeField] coreButtonEvent _OnCountPer = null;
	[SerializeField] coreButtonEvent _OnCountSort = null;

	List<DataSet.ItemDataSet> _itemData;
	[SerializeField] SwitchDatas _switchDatas = new SwitchDatas();
	[SerializeField] [SetComponent("info")] EquiplistInfoHandler _EquiplistInfoHandler = null;

	[SerializeField] AudioClip _soundSetCheck;
	[SerializeField] AudioClip _soundSetClick;

#region SetMember
	/// <summary>
	/// isFlits is the active filter index, compared with both the toggle position and the item's
	/// equipType.id. isSorts is 0 for ascending index order and descending otherwise.
	/// </summary>
	public class SwitchDatas{
		public int isFlits;
		public int isSorts;
		public SwitchDatas(){
			isFlits = 0; isSorts = 0;
		}
	}
#endregion

	
	/// <summary>
	/// Static, so every instance shares it and it keeps its value when the handler is recreated;
	/// every switch here expects 0 to 3.
	/// </summary>
	public static int modeType = 0;
	public int selectIndex = -1;

	void Start(){
		_coreListExpander.SetInit(this);
		_DropTargetNumber = 0;
		return;
	}
	
	void Update() {}

	/// <summary>
	/// Rebuilds the toggles, sort button and list from the stored _switchDatas without changing
	/// them.
	/// </summary>
	public void SetSwitchDatas(){
		_coreListExpander.ResetListPosition();
		for(int i=0;i<_Button.Length;++i){
			_Button[i].isOn = _switchDatas.isFlits==i;
		}
		_SortButton.SetSelect(_switchDatas.isSorts);
		OnCallUpdareDraw();
		return;
	}

#region EventListener
	/// <summary>
	/// The float from the selector is truncated to the sort mode. The redraw is requested through
	/// CoreModalControl instead of calling OnCallUpdareDraw directly.
	/// </summary>
	public void OnSetSortPer(string s,float f){
		_switchDatas.isSorts = (int)f;
		SoundManager5.Instance.PlaySystem(_soundSetCheck);
		CoreModalControl.Instance.CallUpdateDrawEvent();
		return;
	}

	public void SetFilter(coreButtonEventData ev){
		SetFilter(ev.buttonIndex);
	}

	/// <summary>
	/// Acts only on a change, so clicking the filter that is already active neither resets the
	/// scroll nor plays the sound.
	/// </summary>
	public void SetFilter(int n){
		if(_switchDatas.isFlits != n){
			_switchDatas.isFlits = n;
			for(int i=0;i<_Button.Length;++i){
				_Button[i].isOn = _switchDatas.isFlits==i;
			}
			_coreListExpander.ResetListPosition();
			SoundManager5.Instance.PlaySystem(_soundSetCheck);
			OnCallUpdareDraw();
		}
	}

	public bool TestFilter(int n){
		return _switchDatas.isFlits == n;
	}

	public void SetModeType(coreButtonEventData ev){
		modeType = ev.buttonIndex;
		SoundManager5.Instance.PlaySystem(_soundSetClick);
		_coreListExpander.ResetListPosition();
		OnCallUpdareDraw();
		return;
	}

	/// <summary>
	/// Wraps below zero, so 0 becomes -1 and then 3. The toggle's own buttonIndex then overrides
	/// the computed value. Without a Selectable, modeType stays shifted but nothing redraws.
	/// </summary>
	public void SetModeTypeL(coreButtonEventData ev){
		modeType --;
		modeType = (modeType < 0 ? 3 : modeType);
		var co = _ModeTypes[modeType].GetComponent<UnityEngine.UI.Selectable>();
		if(co != null){
			co.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			modeType = co.GetComponent<coreToggleExpander>().buttonIndex;
			SoundManager5.Instance.PlaySystem(_soundSetClick);
			_coreListExpander.ResetListPosition();
			OnCallUpdareDraw();
		}
		return;
	}

	/// <summary>
	/// Wraps past the end, so 3 becomes 4 and then 0. The rest mirrors SetModeTypeL.
	/// </summary>
	public void SetModeTypeR(coreButtonEventData ev){
		modeType ++;
		modeType = (modeType > 3 ? 0 : modeType);
		var co = _ModeTypes[modeType].GetComponent<UnityEngine.UI.Selectable>();
		if(co != null){
			co.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			modeType = co.GetComponent<coreToggleExpander>().buttonIndex;
			SoundManager5.Instance.PlaySystem(_soundSetClick);
			_coreListExpander.ResetListPosition();
			OnCallUpdareDraw();
		}
		return;
	}
#endregion

	/// <summary>
	/// Filter toggle i shows only items whose equipType.id equals i.
	/// </summary>
	bool FindType(DataSet.ItemDataSet u){
		if(_switchDatas==null||u==null)return false;
		if(_switchDatas.isFlits==u.equipType.id)return true;
		return false; 
	}

	bool CountType(DataSet.ItemDataSet u){
		return true;
	}

	/// <summary>
	/// Every mode hides rare 99 and above. Type 11 items appear with max 0, while other types need
	/// max &gt; 0, so a type 5 item with max 0 is hidden in mode 0. Mode 2 also requires sale. Mode
	/// 1 needs cost[0] to be -1 or a valid index into itemDatas.
	/// </summary>
	bool ModeType(DataSet.ItemDataSet u){
		switch(modeType){
		case 0://装備
			return u.rare<99&&((u.max>0&&u.equipType.id!=11)||(u.max>=0&&u.equipType.id==11));
		case 1:
			return u.rare<99&&(((u.max>=0)&&(u.cost[0]==-1))||(u.max>=0&&!(_userData.itemDatas[u.cost[0]].max<0)));
		case 2://販売
			return u.rare<99&&((u.max>0&&u.equipType.id!=11&&u.sale)||(u.max>=0&&u.equipType.id==11&&u.sale));

		case 3://使用
			return u.rare<99&&((u.max>0&&u.equipType.id!=11)||(u.max>=0&&u.equipType.id==11));
		}
		return false;
	}

	/// <summary>
	/// Applies the mode and filter tests first, then orders the survivors by index.
	/// </summary>
	List<DataSet.ItemDataSet> GetDrawItemData(){
		var li = _userData.itemDatas.FindAll(a => { return ModeType(a)&&FindType(a); } );
		var ascOrderList = (_switchDatas.isSorts==0?li.OrderBy(a => a.index):li.OrderByDescending(a => a.index) );
		return ascOrderList.ToList();
	}

	/// <summary>
	/// n is a position in _itemData, or -1 for a slot with no item, which is hidden, given
	/// buttonIndex -1 and has dragging switched off.
	/// </summary>
	public void OnSetDrawData(GameObject g,int n,bool b){
		var ic = g.GetComponent<EquipBlockHandler>();
		if(n==-1){
			ic.SetVisible(false);
			var co = g.GetComponent<coreToggleExpander>();
			co.buttonIndex = -1;
			g.GetComponent<coreToggleExpander>().enabled = true;
			g.GetComponent<coreDrugExpander>().enabled = false;
		}else{
			ic.Set(_itemData[n],b);
			var co = g.GetComponent<coreToggleExpander>();
			co.enabled = true;
			// OnSelect later reads this value as a position in _userData.itemDatas.
			co.buttonIndex = _itemData[n].index;

			// Mode 0 clears any click handler, and modes 1 to 3 route clicks to buy, sale and use.
			switch(modeType){
			case 0://装備
				co.ResetClick();
				break;
			case 1:
				co.SetClick(_OnBaySubmit);
				break;
			case 2://販売
				co.SetClick(_OnSaleSubmit);
				break;
			case 3://使用
				co.SetClick(_OnUseSubmit);
				break;
			}

			// Home always triggers _OnCountPer, but submit is bound only in mode 0.
			var kc = g.GetComponent<coreKeyExpander>();
			kc.enabled = true;
			kc.SetOnHome(_OnCountPer);
			switch(modeType){
			case 0://装備
				kc.SetOnSubmit(_OnSubmit);
				break;
			case 1:
			case 2://販売
			case 3://使用
				kc.ResetOnSubmit();
				break;
			}
			
			var dr = g.GetComponent<coreDrugExpander>();
			// Only mode 0 allows dragging. The drop target follows the current _DropTargetNumber.
			dr.enabled = true; dr.enableDrag = (modeType==0);
			dr.SetDropTarget(_DropTarget[_DropTargetNumber]);

			ic.SetVisible(true);
		}
		// Runs for empty rows too, so the help text always matches the mode.
		switch(modeType){
		case 0:StatusHandler.memoText = TextResource.Get("scene_equipment","help01");break;
		case 1:StatusHandler.memoText = TextResource.Get("scene_equipment","help02");break;
		case 2:StatusHandler.memoText = TextResource.Get("scene_equipment","help03");break;
		case 3:StatusHandler.memoText = TextResource.Get("scene_equipment","help04");break;
		}
		return;
	}

	/// <summary>
	/// With nothing selected the list scrolls back to its start. Otherwise the existing selection
	/// is restored.
	/// </summary>
	public void OnSetNavigation(GameObject[] g){
		var o = NavigationSetters.ConvertArray(g);
		NavigationSetters.SetterSelectable(o,1);
		NavigationSetters.SideSetterSelectable(o,_coreListExpander.navigation);
		if(_coreListExpander.SelectSelectable==null){
		_coreListExpander.ResetListPosition();
		}else{
		_coreListExpander.SetSelect();
		}
	}

	/// <summary>
	/// _itemData is rebuilt before the count is set, so rows drawn for the new count index the new
	/// list.
	/// </summary>
	public void OnCallUpdareDraw(){
		_itemData = GetDrawItemData();
		_coreListExpander.SetDataCount(_itemData.Count);
		return;
	}

	/// <summary>
	/// -1 comes from empty rows and clears the info panel.
	/// </summary>
	public void OnSelect(coreButtonEventData e){
		selectIndex = e.buttonIndex;
		if(selectIndex!=-1){
			_EquiplistInfoHandler.InfomationDrawData(_userData.itemDatas[selectIndex]);
		}else{
			_EquiplistInfoHandler.InfomationDrawData(null);
		}
	}

	/// <summary>
	/// Redraws so each row's drag target follows the new number, then focuses the matching start
	/// target.
	/// </summary>
	public void SwapDropTarget(int n){
		_DropTargetNumber = n;
		OnCallUpdareDraw();
		CoreModalControl.SetfocusActiveSelect(_StartTarget[_DropTargetNumber]);
		return;
	}

	public void OnReturnSelectRight(){
		CoreModalControl.SetfocusActiveSelect(_LeftTarget[_DropTargetNumber]);
		return;
	}

}
