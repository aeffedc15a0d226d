/*
 * Fills a map base information panel from one MapBaseDataSet: name, head marker, attack highlight,
 * dominion text and flag, facility type, four difficulty-scaled resource values, up to ten terrain
 * effect icons and a wall value. SetData writes all of these widgets in one pass. The baseName,
 * Dominion and Type properties then read or overwrite single labels. Resource slots are reached
 * through SetResource and GetResource, which skip indexes past the array and empty slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using DataSet;
using DG.Tweening;

public class MapBaseInfoHandler : ComponentsBase
{
	public DataSet.MapBaseDataSet view = null;
	public int id = 0;

	private string _bName;

	[SerializeField]
	[SetComponent("BaseName")]
	private Text _baseName;

	public string baseName
	{
		get { return _bName; }
		// The label shows the id as a prefix, so set id first; for example, id 12 and value "Keep"
		// show "12:Keep".
		set { _bName = value; _baseName.text = id + ":" + _bName; }
	}

	[SerializeField]
	[SetComponent("Dominion")]
	private Text _Dominion;

	public string Dominion
	{
		get { return _Dominion.text; }
		set { _Dominion.text = value; }
	}

	[SerializeField]
	[SetComponent("Type")]
	private Text _Type;

	public string Type
	{
		get { return _Type.text; }
		set { _Type.text = value; }
	}

	[SerializeField]
	[SetComponent("Flag")]
	private Image _Flag;

	[SerializeField]
	[SetComponent("Resource/Value{0}", 5)]
	private valueControl[] _Resource;

	/// <summary>
	/// An index at or past the array length, or a slot with no control, is ignored without an
	/// error.
	/// </summary>
	public void SetResource(int i, int n)
	{
		if (_Resource.Length > i)
		{
			if (_Resource[i] != null)
			{
				_Resource[i].Set(n);
			}
		}
	}

	/// <summary>
	/// Returns 0 for an index past the array or an empty slot; otherwise value1 is truncated to
	/// int.
	/// </summary>
	public int GetResource(int i)
	{
		int r = 0;
		if(_Resource.Length > i)
		{
			if(_Resource[i] != null)
			{
				r = (int)(_Resource[i].value1);
			}
		}
		return r;
	}

	[SerializeField]
	[SetComponent("Effect/Value{0}", 10)]
	private valueControl[] _Effect;

	[SerializeField]
	[SetComponent("Head")]
	private GameObject _Head;

	[SerializeField]
	[SetComponent("Attack")]
	private CanvasGroup _Attack;
	

	public override void ResetControlComponents()
	{
		SetControlComponents();
	}

	public override void SetControlComponents()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}

	public void SetData(DataSet.MapBaseDataSet v)
	{
		view = v;
		id = view.id;
		_baseName.text = view.name;
		_Head.SetActive(view.head);

		//攻撃可能存在らを光らせる.
		_Attack.gameObject.SetActive(_userData.fieldMap.IsPlayerAttack(view));
		// The highlight fades from its alpha to 0 over one second and restarts endlessly (-1
		// loops), but only while shown and IsDominionPlayerToEnamy holds. Otherwise alpha is
		// restored to 1 and any running tween is killed, so a reused panel does not keep pulsing.
		if(view.IsDominionPlayerToEnamy() && _Attack.gameObject.activeSelf)
		{
			_Attack.DOFade(0, 1).SetEase(Ease.Linear).SetLoops(-1);
		}
		else
		{
			_Attack.alpha = 1;
			_Attack.DOKill();
		}
		
		// 本拠地の勢力
		_Dominion.text = TextResource.Get("exvalues", "partyValue_" + view.dominion);
		_Flag.sprite = BinaryLoad.LoadSpriteMultiple("ui_icon_flags", ExValue.flagImage[view.dominion]);

		// 本拠地施設
		_Type.text = TextResource.Get("exvalues", "strbaseinfo_" + view.admin);

		// The coefficient table has six entries per difficulty level, and the first four scale the
		// materials; for example, difficulty 2 and i = 3 read entry 15, and a material of 100 with
		// coefficient 1.5 shows 150, truncated.
		for(int i = 0; i < 4; i++)
		{
			int difficulty = GameDatas.Instance.userData.gameData.difficulty;
			difficulty = difficulty * 6 + i;
			double cof = HDDataSetDef.DIFFICULTYCOEFF[difficulty];
			SetResource(i, (int)(view.material[i] * cof));
		}

		//本拠地地形.
		List<string[]> tmp = new List<string[]>();
		// Only nonzero effects are kept, each paired with the tribe name at the same index, so the
		// icons pack to the left and stop at ten.
		if(view.geographDataSet != null)
		{
			for(int i = 0; i < view.geographDataSet.effect.Length; i++)
			{
				if(tmp.Count == 10)
				{
					break;
				}
				int e = view.geographDataSet.effect[i];
				if(e != 0)
				{
					tmp.Add(new string[] { e.ToString(), HDDataSetDef.STRTRIBE[i] });
				}
			}
		}
		
		// Slots past the collected effects are hidden and their text cleared, so values from an
		// earlier base do not remain.
		for(int i = 0; i < 10; i++)
		{
			if(i < tmp.Count)
			{
				_Effect[i].text = tmp[i][0];
				_Effect[i].targetImage.gameObject.SetActive(true);
				string rt = "race_icon_48x5_white_" + TextResource.mode;
				_Effect[i].targetImage.sprite = BinaryLoad.LoadSpriteMultiple(rt, tmp[i][1]);
			}
			else
			{
				_Effect[i].targetImage.gameObject.SetActive(false);
				_Effect[i].text = string.Empty;
			}
		}

		// The fifth resource slot holds the wall value. It is written directly, without
		// SetResource's bounds check.
		_Resource[4].Set(view.GetWalls(GameDatas.Instance.userData));
	}
}
