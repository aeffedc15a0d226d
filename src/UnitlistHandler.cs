/*
 * Builds the filtered, sorted unit list for one barracks value and hands its rows to a list
 * expander. Filter buttons write into a SwitchDatas record. Each change, or a call to
 * OnCallUpdareDraw, rebuilds unitData: the player's units are filtered, then either laid out
 * division by division or sorted by one chosen key. OnSetDrawData fills each row object from
 * unitData by index, and OnSelect records the unit that a row holds. Start binds the expander and
 * fills the labels for the type and job selectors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CoreSystem;
using DataSet;

public class UnitlistHandler : ComponentsBase, ICallUpdareDraw, ICoreListExpander
{
	[SerializeField, SetComponent("ListPanel")]
	protected coreListExpander _coreListExpander;

	//インスタンス
	[NonSerialized]
	public List<DivisionData> data;
	/// <summary>
	/// These are the rows now drawn. OnCallUpdareDraw rebuilds them and OnSetDrawData reads them by
	/// index. In division view the list holds nulls for empty slots and separators.
	/// </summary>
	protected List<UnitData> unitData;
	//編成中のユニットID
	public int selectIndex;
	public UnitData selectUnit;

	//表示制御系
	[SerializeField]
	protected UnitlistHandler.SwitchDatas _switchDatas = new UnitlistHandler.SwitchDatas();

	[SerializeField, SetComponent("./InfoUnitPrefab")]
	protected GameObject _showInfo;
	[SerializeField]
	protected GameObject _DropTarget;
	/// <summary>
	/// Compared with each unit's barrack value, and only equal units are listed.
	/// </summary>
	[SerializeField]
	protected int _isBarracks;

	[SerializeField, SetComponent("uiWindow05/Top/Button{0}", 7)]
	protected SideSelectorButton[] _Button;
	[SerializeField, SetComponent("uiWindow05/Down/FindButton")]
	protected SideSelectorButton _FindButton;
	[SerializeField, SetComponent("uiWindow05/Down/InputField")]
	protected InputField _InputField;
	[SerializeField, SetComponent("Count")]
	protected valueControl _Count;
	/// <summary>
	/// Picks the count text: the barrack 1 total, or barrack 0 units with and without a division.
	/// </summary>
	[SerializeField]
	protected bool _RevCount;
	[SerializeField]
	protected coreButtonEvent _OnClick;
	[SerializeField]
	protected coreButtonEvent _OnSubmit;
	/// <summary>
	/// When set, every filled row's button is locked whatever its standby value.
	/// </summary>
	[SerializeField]
	protected bool _LockButton;
	public coreButtonEvent OnUnitSet;


	[SerializeField]
	protected AudioClip _soundSetCheck;
	/// <summary>
	/// Type keys. A type filter value k matches index k-1, because 0 means no filter. Start also
	/// uses them as text keys for the labels of button 4.
	/// </summary>
	public static List<string> SSTRTYPE = new List<string>()
	{
		"亜人","魔獣","精霊","妖怪","悪魔","不死","造魔","竜族","蟲族","人間","神族","混沌","異邦","英霊","英雄"
	};


	void Start()
	{
		_coreListExpander.SetInit(this);
		// Label 0 of each selector is an extra entry for no filter, so selector index k maps to
		// list index k-1 in FindType and FindJob.
		List<string> ls = new List<string>();
		ls.Add(TextResource.Get("scene_equipment", "unitlist01"));
		for (int i = 0; i < SSTRTYPE.Count; i++)
		{
			ls.Add(TextResource.Get("exvalues", SSTRTYPE[i]));
		}
		_Button[4].SetTextSelect(ls.ToArray());

		ls.Clear();
		ls.Add(TextResource.Get("scene_equipment", "unitlist02"));
		for (int i = 0; i < HDDataSetDef.STRJOBNAME.Count; i++)
		{
			ls.Add(TextResource.Get("exvalues",HDDataSetDef.STRJOBNAME[i]));
		}
		_Button[2].SetTextSelect(ls.ToArray());
	}

	void Update()
	{
	}


	/// <summary>
	/// SwitchDatas is a class, so the caller's object is shared and later filter changes write into
	/// it. A null argument keeps the current settings but still resets the scroll and pushes them
	/// to the buttons.
	/// </summary>
	public void SetSwitchDatas(UnitlistHandler.SwitchDatas s)
	{
		if(s != null){
			_switchDatas = s;
		}
		_coreListExpander.ResetListPosition();
		_Button[0].SetSelect(_switchDatas.isDivs);
		_Button[2].SetSelect(_switchDatas.isJobs);
		_Button[3].SetSelect(_switchDatas.isSorts);
		_Button[4].SetSelect(_switchDatas.isTypes);
		_Button[5].SetSelect(_switchDatas.isDivines);
		_Button[6].SetSelect(_switchDatas.isSortTypes);
		_FindButton.SetSelect(_switchDatas.findType);
	}

	/// <summary>
	/// s names the button that changed and f is its selected index, cut to int. An unknown name
	/// changes nothing but still plays the sound and redraws. Example: ("Button3", 1f) sets isSorts
	/// to 1, and any non-zero isSorts gives descending order.
	/// </summary>
	public void OnSetFilters(string s, float f)
	{
		switch (s)
		{
		case "Button0":
			_switchDatas.isDivs = (int)f;
			break;
		case "Button1":
			_switchDatas.isCates = (int)f;
			break;
		case "Button2":
			_switchDatas.isJobs = (int)f;
			break;
		case "Button3":
			_switchDatas.isSorts = (int)f;
			break;
		case "Button4":
			_switchDatas.isTypes = (int)f;
			break;
		case "Button5":
			_switchDatas.isDivines = (int)f;
			break;
		case "Button6":
			_switchDatas.isSortTypes = (int)f;
			break;
		case "FindButton":
			_switchDatas.findType = (int)f;
			break;
		}
		SoundManager5.Instance.PlaySystem(_soundSetCheck);
		_coreListExpander.ResetListPosition();
		OnCallUpdareDraw();
	}

	/// <summary>
	/// isDivs 0 keeps all units, 1 keeps only those with division -1, and 2 keeps only those with a
	/// division. Other values keep all.
	/// </summary>
	protected bool FindDivision(UnitData u)
	{
		switch (_switchDatas.isDivs)
		{
		case 0:
			return true;
		case 1:
			return u.division == -1;
		case 2:
			return u.division != -1;
		}
		return true;
	}

	/// <summary>
	/// isCates 1 keeps only category 0, and any other value keeps the rest.
	/// </summary>
	protected bool FindCategory(UnitData u)
	{
		switch (_switchDatas.isCates)
		{
		case 1:
			return u.category == 0;
		}
		return u.category != 0;
	}

	protected bool FindType(UnitData u)
	{
		if (_switchDatas.isTypes == 0)
		{
			return true;
		}
		return u.type == SSTRTYPE[_switchDatas.isTypes - 1];
	}

	protected bool FindJob(UnitData u)
	{
		if (_switchDatas.isJobs == 0)
		{
			return true;
		}
		return u.job == _switchDatas.isJobs - 1;
	}

	/// <summary>
	/// Empty search text matches every unit. Otherwise findType picks what is searched, ignoring
	/// case: 0 unique, 1 any skill, 2 equipment type and name, 3 tribe names. Other values match
	/// nothing.
	/// </summary>
	protected bool Finded(UnitData u)
	{
		string s = _InputField.text;
		if (string.IsNullOrEmpty(s))
		{
			return true;
		}

		switch (_switchDatas.findType)
		{
		case 0:
			return u.unique.ToLower().Contains(_InputField.text.ToLower());
		case 1:
			List<string> sk = u.GetSkillAll();
			return !string.IsNullOrEmpty(sk.Find((a) => { return a.ToLower().IndexOf(_InputField.text.ToLower()) != -1; }));
		case 2:
			List<EquipData> eq = u.equip;

			return EqtypeToFindDatasR(u, _InputField.text);
		case 3:
			string t = TribeToFindData(u);
			return t.ToLower().IndexOf(_InputField.text.ToLower()) != -1;
		}
		return false;
	}
	/// <summary>
	/// Joins the text of every tribe with ';' so one substring test covers all tribes. A search
	/// that contains ';' can match across two names.
	/// </summary>
	string TribeToFindData(UnitData u)
	{
		string nu = string.Empty;

		for (int i = 0; i < u.tribe.Length; i++)
		{
			string tmp = TextResource.Get("exvalues", u.tribe[i].ToString());
			nu += tmp + ";";
		}
		Debug.Log("TribeToFindData= " + nu);
		return nu;
	}
	List<string> EqtypeToFindData()
	{
		var ls = new List<string>();
		foreach (var sn in HDDataSetDef.STREQUIPTYPENAME)
		{
			var nu = TextResource.Get("exvalues", "t" + sn);
			ls.Add(nu);
			Debug.Log("sn= " + sn + " nu= " + nu);
		}
		return ls;
	}

	int EqtypeToFindDatas(string f)
	{
		for (int i = 0; i < HDDataSetDef.STREQUIPTYPENAME.Count; i++)
		{
			var nu = TextResource.Get("exvalues", "t" + HDDataSetDef.STREQUIPTYPENAME[i]);
			Debug.Log("nu= " + nu + " f= " + f + " @= " + (nu.ToLower().IndexOf(f.ToLower()) != -1));
			if (nu.ToLower().IndexOf(f.ToLower()) != -1)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Joins type text and name for each fitted item, skips slots with equipID -1, then tests f as
	/// a substring. equipID is used straight as an index into STREQUIPTYPENAME.
	/// </summary>
	bool EqtypeToFindDatasR(UnitData u, string f)
	{
		var nu = string.Empty;
		for (int j = 0; j < u.equip.Count; j++)
		{
			var n = u.equip[j].equipID;
			if (n != -1)
			{
				nu += TextResource.Get("exvalues", "t" + HDDataSetDef.STREQUIPTYPENAME[n]) + ";";
				nu += u.equip[j].name + ";";
			}
		}
		Debug.Log("nu= " + nu + " f= " + f + " @= " + (nu.ToLower().IndexOf(f.ToLower()) != -1));
		return nu.ToLower().IndexOf(f.ToLower()) != -1;
	}

	/// <summary>
	/// isDivines 0 keeps all units, and a value k keeps units whose divine list contains k-1.
	/// </summary>
	protected bool FindDivine(UnitData u)
	{
		switch (_switchDatas.isDivines)
		{
		case 0:
			return true;
		}
		foreach (var divine in u.divine)
		{
			if (divine == _switchDatas.isDivines - 1)
			{
				return true;
			}
		}
		return false;
	}

	//ユーザーデータを取得
	protected List<UnitData> GetDrawUnitData()
	{
		//リスト
		List<UnitData> hs = GameDatas.Instance.userData.UnitData.player;
		//フィルタに適合するものを選択
		hs = hs.FindAll((UnitData a) =>
			{
				// A unit must equal the barracks value and pass the division, type, job, divine
				// and search filters, and && stops at the first failure.
				return a.barrack == _isBarracks && FindDivision(a)
					&& FindType(a) && FindJob(a) && FindDivine(a) && Finded(a);
			});

		Debug.Log("hs= " + hs.Count);

		//並び替え
		if (_switchDatas.isDivs == 2)
		{
			// Division view yields fixed-size rows. For each of 10 divisions it adds 6 location
			// slots and then a null separator, 70 entries in all, however few units match. Empty
			// slots are null. When two units share a division and location, the last one found is
			// used. A non-zero isSorts walks divisions from 9 down to 0.
			List<UnitData> hsDivs = new List<UnitData>();
			if (_switchDatas.isSorts == 0)
			{
				for (int i = 0; i < 10; i++)
				{
					for (int j = 0; j < 6; j++)
					{
						UnitData dvUnit = null;
						foreach (var unit in hs)
						{
							if (unit.division == i && unit.location == j)
							{
								dvUnit = unit;
							}
						}
						hsDivs.Add(dvUnit);
					}
					hsDivs.Add(null);
				}
			}
			else
			{
				for (int i = 9; i >= 0; i--)
				{
					for (int j = 0; j < 6; j++)
					{
						UnitData dvUnit = null;
						foreach (var unit in hs)
						{
							if (unit.division == i && unit.location == j)
							{
								dvUnit = unit;
							}
						}
						hsDivs.Add(dvUnit);
					}
					hsDivs.Add(null);
				}
			}
			return hsDivs;
		}
		else
		{
			return GetSortsItems(hs, _switchDatas.isSorts, _switchDatas.isSortTypes);
		}
	}

	//並び替え
	public List<UnitData> GetSortsItems(List<UnitData> hs, int b, int n)
	{
		// b 0 sorts ascending and other values sort descending. n picks the key, and an unknown n
		// falls back to index. Keys 4 to 7 are the first four GetStatus entries. OrderBy is
		// stable, so ties keep their filter order.
		switch (n)
		{
		default:
			return b == 0 ? hs.OrderBy((a) => { return a.index; }).ToList() : hs.OrderByDescending((a) => { return a.index; }).ToList();
		case 1:
			return b == 0 ? hs.OrderBy((a) => { return a.unique; }).ToList() : hs.OrderByDescending((a) => { return a.unique; }).ToList();
		case 2:
			return b == 0 ? hs.OrderBy((a) => { return a.rank; }).ToList() : hs.OrderByDescending((a) => { return a.rank; }).ToList();
		case 3:
			return b == 0 ? hs.OrderBy((a) => { return a.level; }).ToList() : hs.OrderByDescending((a) => { return a.level; }).ToList();
		case 4:
			return b == 0 ? hs.OrderBy((a) => { return a.GetStatus()[0]; }).ToList() : hs.OrderByDescending((a) => { return a.GetStatus()[0]; }).ToList();
		case 5:
			return b == 0 ? hs.OrderBy((a) => { return a.GetStatus()[1]; }).ToList() : hs.OrderByDescending((a) => { return a.GetStatus()[1]; }).ToList();
		case 6:
			return b == 0 ? hs.OrderBy((a) => { return a.GetStatus()[2]; }).ToList() : hs.OrderByDescending((a) => { return a.GetStatus()[2]; }).ToList();
		case 7:
			return b == 0 ? hs.OrderBy((a) => { return a.GetStatus()[3]; }).ToList() : hs.OrderByDescending((a) => { return a.GetStatus()[3]; }).ToList();
		case 8:
			return b == 0 ? hs.OrderBy((a) => { return a.cost; }).ToList() : hs.OrderByDescending((a) => { return a.cost; }).ToList();
		case 9:
			return b == 0 ? hs.OrderBy((a) => { return a.Payment(0); }).ToList() : hs.OrderByDescending((a) => { return a.Payment(0); }).ToList();
		case 10:
			return b == 0 ? hs.OrderBy((a) => { return a.valor; }).ToList() : hs.OrderByDescending((a) => { return a.valor; }).ToList();
		}
	}

	/// <summary>
	/// n -1 or a null entry hides the row, which is how separators and empty slots are drawn.
	/// Otherwise the row is filled, locked when standby is 0, and given n as its button index. It
	/// gets the click and submit events only when they have inspector listeners.
	/// </summary>
	public virtual void OnSetDrawData(GameObject g, int n, bool b)
	{
		g.SetActive(true);
		SingleUnitBlockHandler t = g.GetComponent<SingleUnitBlockHandler>();
		if (n == -1)
		{
			t.SetVisible(false);
		}
		else if (unitData[n] == null)
		{
			t.SetVisible(false);
		}
		else
		{
			t.Set(unitData[n], b);
			t._showInfo = _showInfo;
			t.SetBlockLock(unitData[n].standby == 0);
			t.SetDivisionLock(unitData[n].division);
			t.SetTypeLock(unitData[n].job);
			if (_LockButton)
				t.SetButtonLock(true);
			else
				t.SetButtonLock(unitData[n].standby == 0);
			t.SetDrugLock(unitData[n].standby == 0);

			coreButtonExpander s = g.GetComponent<coreButtonExpander>();

			s.buttonIndex = n;

			if (_OnClick.GetPersistentEventCount() > 0)
			{
				s.SetClick(_OnClick);
			}
			if (_OnSubmit.GetPersistentEventCount() > 0)
			{
				s.SetOnSubmit(_OnSubmit);
			}

			coreDrugExpander d = g.GetComponent<coreDrugExpander>();
			if (d != null)
			{
				d.SetDropTarget(_DropTarget);
			}
			t.SetVisible(true);
		}
	}

	/// <summary>
	/// Selects the first row when the expander has no selection yet, so g must not be empty then.
	/// Otherwise it reselects the stored one.
	/// </summary>
	public virtual void OnSetNavigation(GameObject[] g)
	{
		Selectable[] s = NavigationSetters.ConvertArray(g);

		NavigationSetters.SetterSelectable(s, 7);
		NavigationSetters.SideSetterSelectable(s, _coreListExpander.navigation);

		if (_coreListExpander.SelectSelectable == null)
			_coreListExpander.SetSelect(s[0]);
		else
			_coreListExpander.SetSelect();
	}

	/// <summary>
	/// The expander's count includes the null slots in division view. The count label ignores the
	/// filters and counts all of the player's units.
	/// </summary>
	public void OnCallUpdareDraw()
	{
		unitData = GetDrawUnitData();
		_coreListExpander.SetDataCount(unitData.Count);
		Debug.Log("unitData.Count= " + unitData.Count);
		if (_RevCount)
		{
			_Count.text = string.Format(TextResource.Get("scene_equipment", "unitlist03"),
				_userData.UnitData.player.Where((a) => { return a.barrack == 1; }).Count());
		}
		else
		{
			_Count.text = string.Format(TextResource.Get("scene_equipment", "unitlist04"),
				_userData.UnitData.player.Where((a) => { return a.barrack == 0 && a.division != -1; }).Count(),
				_userData.UnitData.player.Where((a) => { return a.barrack == 0 && a.division == -1; }).Count());
		}
	}

	/// <summary>
	/// Takes the unit from the selected row's block, not from unitData.
	/// </summary>
	public void OnSelect(coreButtonEventData ev)
	{
		selectUnit = ev.selectTarget.GetComponent<SingleUnitBlockHandler>().data;
		selectIndex = ev.buttonIndex;
	}
	/// <summary>
	/// Returns the expander's row object at n, not a UnitData.
	/// </summary>
	public GameObject GetUnit(int n)
	{
		return _coreListExpander.buff[n];
	}

	/// <summary>
	/// Every field starts at 0: no filters, index sort, ascending order, search by unique.
	/// </summary>
	public class SwitchDatas
	{
		public int isDivs;
		public int isCates;
		public int isJobs;
		public int isSorts;
		public int isSortTypes;
		public int isTypes;
		public int isDivines;
		public int findType;
		public SwitchDatas()
		{
			isDivs = 0;
			isCates = 0;
			isJobs = 0;
			isSorts = 0;
			isSortTypes = 0;
			isTypes = 0;
			isDivines = 0;
			findType = 0;
		}
	}
}
