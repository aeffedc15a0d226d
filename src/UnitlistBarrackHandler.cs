/*
 * Fills the barrack unit list. Start builds the labels of two selectors, each a header text
 * followed by one localized name per entry of SSTRTYPE or HDDataSetDef.STRJOBNAME. Each row is
 * bound to a unit's data, its lock states and the list's click, submit and drop handlers.
 * Navigation links the rows through NavigationSetters and selects the first row when nothing is
 * selected yet.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CoreSystem;

public class UnitlistBarrackHandler : UnitlistHandler, ICallUpdareDraw,ICoreListExpander
{
	// Use this for initialization
	void Start () 
	{
		_coreListExpander.SetInit(this);
		
		List<string> tempString = new List<string>();
		tempString.Add(TextResource.Get("scene_equipment","unitlist01"));
		for(int i=0; i < SSTRTYPE.Count; i++)
		{
			tempString.Add(TextResource.Get("exvalues",SSTRTYPE[i]));
		}
		_Button[4].SetTextSelect(tempString.ToArray());
		
		tempString.Clear();
		tempString.Add(TextResource.Get("scene_equipment","unitlist02"));
		for(int i=0; i < HDDataSetDef.STRJOBNAME.Count; i++)
		{
			tempString.Add(TextResource.Get("exvalues",HDDataSetDef.STRJOBNAME[i]));
		}
		_Button[2].SetTextSelect(tempString.ToArray());
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	#region "list setter"
	#region OnSetDrawData
	public override void OnSetDrawData(GameObject g, int n, bool b)
	{
		g.SetActive(true);
		
		SingleUnitBlockHandler sub = g.GetComponent<SingleUnitBlockHandler>();
		// Index -1 or a null unit hides the row instead of binding data.
		if(n == -1){
			sub.SetVisible(false);
		}else if(unitData[n]==null){
			sub.SetVisible(false);
		}else{
			sub.Set(unitData[n], b);
			sub._showInfo = _showInfo;
			sub.SetBlockLock(unitData[n].standby == 0);
			sub.SetButtonLock(unitData[n].standby == 0);
			sub.SetDivisionLock(unitData[n].division);
			sub.SetTypeLock(unitData[n].job);
			sub.SetDrugLock(unitData[n].division==-1);
			
			coreButtonExpander Exp = g.GetComponent<coreButtonExpander>();
			Exp.buttonIndex = n;
			// Handlers are attached only when the list's events have persistent listeners
			// configured.
			if(_OnClick.GetPersistentEventCount() > 0){
				Exp.SetClick(_OnClick);
			}
			if(_OnSubmit.GetPersistentEventCount() > 0){
				Exp.SetOnSubmit(_OnSubmit);
			}
			coreDrugExpander drugExp = g.GetComponent<coreDrugExpander>();
			if(drugExp != null){
				drugExp.SetDropTarget(_DropTarget);
			}
			sub.SetVisible(true);
		}
	}
	#endregion
	
	#region OnSetNavigation
	public override void OnSetNavigation (GameObject[] g)
	{
		Selectable[] sel = NavigationSetters.ConvertArray(g);
		NavigationSetters.SetterSelectable(sel, 7);
		NavigationSetters.SideSetterSelectable(sel, _coreListExpander.navigation);
		// An existing selection is kept; otherwise sel[0] is selected, which needs at least one
		// row.
		if(_coreListExpander.SelectSelectable == null){
			_coreListExpander.SetSelect(sel[0]);
		}
	}
	#endregion
	#endregion
}
