/*
 * Drives the main menu bar. At start it can hide entry 8, then links the active, interactable
 * entries for wrap-around horizontal navigation. Each frame isShow is refreshed from
 * CoreModalControl.IsCheckSelect over the entries, and CallMainMenu uses it to move focus into or
 * out of the menu. OnManuScene dispatches on the button index to scene loads, modal openings, a
 * confirmed turn end, and save or load actions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

using CoreSystem;



using RootManagers;
using DataSet;

public class MenuHandler : ComponentsBase {
	

	[SerializeField]
	Selectable[] _menus;

	[SerializeField]
	string _helpImage = string.Empty;

	[SerializeField]
	AudioClip _soundOpen;

	[SerializeField]
	GameObject _startTarget;

	[SerializeField]
	[SetComponent("this")]
	coreSelectedEventExpander _coreSelectedEventExpander;
	/// <summary>
	/// Holds the selection from before the menu was entered, so focus can return there.
	/// </summary>
	GameObject _returnTarget;
	// Use this for initialization
	void Start () {
		isShow = false;
		
		// _menus needs at least nine entries; entry 8 hides when difficulty is above 1 and
		// debugLevel is 0.
		if(_menus [8].gameObject.activeSelf && GameDatas.Instance.userData.gameData.difficulty >1 && GameDatas.debugLevel==0) {
			_menus [8].gameObject.SetActive(false);
		}
		List<Selectable> sl = new List<Selectable> ();
		foreach (Selectable s in _menus) {
			if (s.gameObject.activeSelf && s.interactable) {
				sl.Add (s);
			}
		}
		// The last and first qualifying entries are the wrap targets, so at least one entry must
		// be active and interactable.
		NavigationSetters.HorizontalSetter (sl.ToArray(), sl [sl.Count - 1], sl [0]);
	}
	
	// Update is called once per frame
	void Update () {
		isShow = CoreModalControl.IsCheckSelect (_menus);

	}
	public void CallMainMenu() {
		CallMainMenu (isShow);
	}

	public void CallMainMenu(bool b) {
		// On entry, remember the backed-up selection and focus _startTarget; on exit, restore
		// focus to the remembered object.
		if (!b) {
			_returnTarget = coreExpanderEventBase.backupSelectTarget;
			CoreModalControl.SetfocusActiveSelect (_startTarget);
		} else {
			CoreModalControl.SetfocusActiveSelect (_returnTarget);
		}
	}

	public GameObject GetReturn() {
		return _menus [0].gameObject;
	}

	public void OnAllLock(bool b) {
		GetComponent<CanvasGroup> ().interactable = b;
	}

	// ダイアログ関数
	public void DialogFunction(System.Action ac, string txt, bool flg) {
		// Queues a yes/no dialog on the Dialog modal, and ac runs only on yes. If the modal or its
		// DialogControl is missing, nothing is shown and ac never runs.
		GameObject mc = CoreModalControl.Instance.GetModal("Dialog");
		DialogControl dc = null;
		if (mc) {
			dc = mc.GetComponent<DialogControl> ();
		}
		if (dc != null) {
			dc.QueueDialogSwitch (
				txt,
				(bool b) => {
				if (b) {
					ac ();
				}
			}, DialogControl.Mode.YesNo, flg);
		}
	}
	public void OnManuScene(coreButtonEventData ev) {
		switch (ev.buttonIndex) {
		case 0:
			if(MapSelectorControl.battleMode) {
				// Scene loads here are passed to restorModalEvent as callbacks rather than run
				// directly.
				CoreModalControl.Instance.restorModalEvent(()=>{
					SceneManager.LoadScene("EventBattleScene");
				});
			}
			else {
				CoreModalControl.Instance.restorModalEvent(()=>{
					SceneManager.LoadScene("MapScene");
				});
			}
			MapControl.menumode = 1;
			break;
		case 1:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			CoreModalControl.Instance.restorModalEvent(()=>{
				SceneManager.LoadScene("TreatmentScene");
			});
			break;
		case 2:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			CoreModalControl.Instance.restorModalEvent(()=>{
				SceneManager.LoadScene("FormationScene");
			});
			break;
		case 3:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			CoreModalControl.Instance.restorModalEvent(()=>{
				SceneManager.LoadScene("EquipmentScene");
			});
			break;
		case 4:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			CoreModalControl.Instance.restorModalEvent(()=>{
				SceneManager.LoadScene("BarrackScene");
			});
			break;
		case 5:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			CoreModalControl.Instance.restorModalEvent(()=>{
				SceneManager.LoadScene("ResearchScene");
			});
			break;
		case 6:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			CoreModalControl.Instance.activeModal("InfoSub");
			break;
		case 7:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			// Index 7 asks first; on yes it flags the battle result in battle mode or ends the
			// field-map turn, then enters the root node with "win".
			DialogFunction(()=>{
				if(MapSelectorControl.battleMode) {
					defaultNodeEventClass.EventBattleRes = true;
				}
				else {
					// Turn end on the map: enemies move, occupations are counted.
					_userData.fieldMap.TurnEnd();
				}
				CoreModalControl.Instance.restorModalEvent(()=>{
					RootManager.GoRootNode("win");
				});
			}, TextResource.Get("scene_mapselector","mes001"),GameDatas.Instance.optionData.defaultOption.sleepDialog);
			break;
		case 8:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			CoreModalControl.Instance.restorModalEvent(()=>{
				RootManager.GoRootNode("end");
			});
			break;
		case 9:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			var sload = CoreModalControl.Instance.GetModal("SaveLoad");
			if(sload != null) {
				// Indices 9 and 10 open the same SaveLoad modal after switching it to save or load
				// mode.
				sload.GetComponent<SaveLoadControl>().setMode(SaveLoadControl.ModeType.Save);
				CoreModalControl.Instance.activeModal(sload);
			}
			break;
		case 10:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			var lload = CoreModalControl.Instance.GetModal("SaveLoad");
			if(lload != null) {
				lload.GetComponent<SaveLoadControl>().setMode(SaveLoadControl.ModeType.Load);
				CoreModalControl.Instance.activeModal(lload);
			}
			break;
		case 11:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			
			var qsave = CoreModalControl.Instance.GetModal("SaveLoad");
			if(qsave != null) {
					qsave.GetComponent<SaveLoadControl>().OnQuickSaveCall();
			}
			break;
		case 12:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			
			var qload = CoreModalControl.Instance.GetModal("SaveLoad");
			if(qload != null) {
				// A false result from the quick load call locks the modal system.
				if(!qload.GetComponent<SaveLoadControl>().OnQuickLoadCall()) {
					CoreModalControl.Instance.setLock(true);
				}
			}
			break;
		case 13:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			CoreModalControl.Instance.activeModal("OptionScene");
			break;
		case 14:
			SoundManager5.Instance.PlaySystem(_soundOpen);
			// Help opens only when an image name is set and the HelpScene modal exists.
			if(!string.IsNullOrEmpty(_helpImage))
			{
				GameObject htgo = CoreModalControl.Instance.GetModal("HelpScene");
				if(htgo != null) 
				{
					htgo.GetComponent<HelpControl>().SetData(_helpImage);
					CoreModalControl.Instance.activeModal(htgo);
				}
			}break;
		}
	}

}
