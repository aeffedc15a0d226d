/*
 * Holds the saved state of one force: its identity, medals, ingots, experience, budget, logistics,
 * results, missions, domestic data, materials and research-lab progress. Most getters repair their
 * backing field as they read it, clamping numbers into HDDataSetDef ranges or rebuilding a null
 * list with defaults, and then store the repaired value. Set and Clone both make deep copies, but
 * Set reads through those repairing getters while Clone copies the raw fields. TurnEnd runs the
 * per-turn economy: each material first computes its gain from the matching city in domestic, and
 * the gain is then added to its stock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DataSet;

namespace DataSet
{
	[Serializable]
	public class ForceData : ICloneable
	{
		//　フォース番号
		[SerializeField]
		private int _index;

		//　フォース名
		[SerializeField]
		private string _name;

		//　エンブレム
		[SerializeField]
		private List<string> _ensign;

		//　勲章
		[SerializeField]
		private List<int> _medals;

		//　インゴット
		[SerializeField]
		private List<int> _ingot;

		//　経験値
		[SerializeField]
		private int _exp;

		//　予算
		[SerializeField]
		private List<int> _budget;

		//　月額兵站
		[SerializeField]
		private List<int> _payment;

		//　結果データ
		[SerializeField]
		private List<ResultInfo> _result;

		//　進行ミッションのデータ
		[SerializeField]
		private List<MissionInfo> _missions;

		//　内政のデータ
		[SerializeField]
		private DomesticData _domestic;

		//　資材のデータ
		[SerializeField]
		private List<ResourceData> _resource;


		/// <summary>
		/// インスタンスを初期化する
		/// </summary>
		public ForceData()
		{
			// Builds a fresh force with each list pre-sized to its HDDataSetDef count; the lab
			// lists get fixed sizes of 250 and resultNow gets five zeros.
			_index		= HDDataSetDef.NONINDEX;
			_name		= HDDataSetDef.NULL;
			_ensign		= HDDataSetDef.SetInitialize(HDDataSetDef.ForceData_ENSIGN, HDDataSetDef.NULL);
			_medals		= HDDataSetDef.SetInitialize(HDDataSetDef.ForceData_MEDALS, HDDataSetDef.DISMEDALS);
			_ingot		= HDDataSetDef.SetInitialize(HDDataSetDef.ForceData_INGOT, HDDataSetDef.DISINGOT);
			_exp		= HDDataSetDef.MINEXP;
			_budget		= HDDataSetDef.SetInitialize(HDDataSetDef.ForceData_BUDGET, HDDataSetDef.MINBUDGET);
			_payment	= HDDataSetDef.SetInitialize(HDDataSetDef.ForceData_PAYMENT, HDDataSetDef.MINPAYMENT);
			killing		= 0;
			resultNow	= HDDataSetDef.SetInitialize(5, 0);
			labExp		= HDDataSetDef.MINLABEXP;
			labLevels	= HDDataSetDef.SetInitialize(250, 0);
			labOpens	= HDDataSetDef.SetInitialize(250, false);
			_result		= HDDataSetDef.SetInitialize<ResultInfo>(HDDataSetDef.ForceData_RESULT);
			_missions	= new List<MissionInfo>();
			_domestic	= new DomesticData();
			_resource	= HDDataSetDef.SetInitialize<ResourceData>(HDDataSetDef.ForceData_RESOURCE);
			// Material index 3 gets MaxLimit at construction, as the resource getter also does on
			// every read, so the list must hold at least four entries.
			_resource[3].MaxLimit();
		}

		/// <summary>
		/// インスタンスを初期化する
		/// </summary>
		/// <param name="dat"></param>
		public ForceData(ForceData dat)
		{
			// Delegates to Set, so dat must not be null, and the new instance receives clamped,
			// repaired copies of its values.
			this.Set(dat);
		}


		/// <summary>
		/// フォース番号
		/// </summary>
		public int index
		{
			// Clamps into NONINDEX..MAXINDEX on every read and stores the result, so an
			// out-of-range value assigned earlier is corrected the first time it is read.
			get { return _index = Math.Min(HDDataSetDef.MAXINDEX, Math.Max(HDDataSetDef.NONINDEX, _index)); }
			set { _index = value; }
		}


		/// <summary>
		/// フォース名
		/// </summary>
		public string name
		{
			// A null name is replaced with HDDataSetDef.NULL and kept.
			get { return _name = _name == null ? HDDataSetDef.NULL : _name; }
			set { _name = value; }
		}


		/// <summary>
		/// エンブレム
		/// </summary>
		public List<string> ensign
		{
			get
			{
				// Null entries become HDDataSetDef.NULL in place; a missing list is rebuilt at its
				// default size.
				if (_ensign != null)
				{
					for (int i = 0; i < _ensign.Count; i++)
					{
						_ensign[i] = _ensign[i] == null ? HDDataSetDef.NULL : _ensign[i];
					}
				}
				else
				{
					_ensign = HDDataSetDef.SetInitialize(HDDataSetDef.ForceData_ENSIGN, HDDataSetDef.NULL);
				}
				return _ensign;
			}
			set { _ensign = value; }
		}


		/// <summary>
		/// 勲章
		/// </summary>
		public List<int> medals
		{
			get
			{
				if (_medals != null)
				{
					for (int i = 0; i < _medals.Count; i++)
					{
						// Each medal value is clamped into DISMEDALS..MAXMEDALS and written back
						// into the same list, so callers holding a reference to the list see the
						// corrected numbers.
						_medals[i] = Math.Min(HDDataSetDef.MAXMEDALS, Math.Max(HDDataSetDef.DISMEDALS, _medals[i]));
					}
				}
				else
				{
					_medals = HDDataSetDef.SetInitialize(HDDataSetDef.ForceData_MEDALS, HDDataSetDef.DISMEDALS);
				}
				return _medals;
			}
			set { _medals = value; }
		}


		/// <summary>
		/// インゴット
		/// </summary>
		public List<int> ingot
		{
			get
			{
				if (_ingot != null)
				{
					for (int i = 0; i < _ingot.Count; i++)
					{
						_ingot[i] = Math.Min(HDDataSetDef.MAXINGOT, Math.Max(HDDataSetDef.DISINGOT, _ingot[i]));
					}
				}
				else
				{
					_ingot = HDDataSetDef.SetInitialize(HDDataSetDef.ForceData_INGOT, HDDataSetDef.DISINGOT);
				}
				return _ingot;
			}
			set { _ingot = value; }
		}


		/// <summary>
		/// 経験値
		/// </summary>
		public int exp
		{
			// Same read-time clamp as index, using MINEXP..MAXEXP.
			get { return _exp = Math.Min(HDDataSetDef.MAXEXP, Math.Max(HDDataSetDef.MINEXP, _exp)); }
			set { _exp = value; }
		}


		/// <summary>
		/// 予算
		/// </summary>
		public List<int> budget
		{
			get
			{
				if (_budget != null)
				{
					for (int i = 0; i < _budget.Count; i++)
					{
						_budget[i] = Math.Min(HDDataSetDef.MAXBUDGET, Math.Max(HDDataSetDef.MINBUDGET, _budget[i]));
					}
				}
				else
				{
					_budget = HDDataSetDef.SetInitialize(HDDataSetDef.ForceData_BUDGET, HDDataSetDef.MINBUDGET);
				}
				return _budget;
			}
			set { _budget = value; }
		}


		/// <summary>
		/// 月額兵站
		/// </summary>
		public List<int> payment
		{
			get
			{
				if (_payment != null)
				{
					for (int i = 0; i < _payment.Count; i++)
					{
						_payment[i] = Math.Min(HDDataSetDef.MAXPAYMENT, Math.Max(HDDataSetDef.MINPAYMENT, _payment[i]));
					}
				}
				else
				{
					_payment = HDDataSetDef.SetInitialize(HDDataSetDef.ForceData_PAYMENT, HDDataSetDef.MINPAYMENT);
				}
				return _payment;
			}
			set { _payment = value; }
		}


		/// <summary>
		/// 撃破数
		/// </summary>
		[SerializeField]
		public int killing { get; set; }


		/// <summary>
		/// 入力待ちの数
		/// </summary>
		[SerializeField]
		public List<int> resultNow{ get; set; }


		/// <summary>
		/// 研究開発室経験値
		/// </summary>
		public int labExp { get; set; }


		/// <summary>
		/// 研究開発室レベル
		/// </summary>
		public List<int> labLevels { get; set; }


		/// <summary>
		/// 研究開発室解放
		/// </summary>
		public List<bool> labOpens { get; set; }


		/// <summary>
		/// 結果データ
		/// </summary>
		public List<ResultInfo> result
		{
			// Only a null list is rebuilt; the entries themselves are not checked.
			get { return _result = (_result == null) ? HDDataSetDef.SetInitialize<ResultInfo>(HDDataSetDef.ForceData_RESULT) : _result; }
			set { _result = value; }
		}


		/// <summary>
		/// 進行ミッションのデータ
		/// </summary>
		public List<MissionInfo> missions
		{
			// Unlike the other lists, a null mission list is returned as it is.
			get { return _missions; }
			set { _missions = value; }
		}


		/// <summary>
		/// 内政のデータ
		/// </summary>
		public DomesticData domestic
		{
			get
			{
				// Lazily creates DomesticData when it is missing and stores it, so repeated reads
				// return the same object; there is no setter.
				var n = this;
				var d = _domestic != null ? _domestic : new DomesticData();
				var m = d;
				n._domestic = d;
				return m;
			}
		}


		/// <summary>
		/// 資材のデータ
		/// </summary>
		public List<ResourceData> resource
		{
			get
			{
				_resource = (_resource == null) ? HDDataSetDef.SetInitialize<ResourceData>(HDDataSetDef.ForceData_RESOURCE) : _resource;
				// Calls MaxLimit on material 3 on every read, not only when the list is rebuilt.
				_resource[3].MaxLimit();
				return _resource;
			}
			set { _resource = value; }
		}


		/// <summary>
		/// インスタンスを設定する
		/// </summary>
		/// <param name="dat"></param>
		public void Set(ForceData dat)
		{
			// Values come through dat's public getters, so clamped numbers and repaired lists are
			// copied rather than the raw fields.
			_index		= dat.index;															// 番号
			_name		= dat.name;																// 名前

			_ensign		= new List<string>(dat.ensign);											// エンブレム

			_medals		= new List<int>(dat.medals);											// メダル

			_ingot		= new List<int>(dat.ingot);												// インゴット

			_exp		= dat.exp;																// フォースの経験値

			_budget		= new List<int>(dat.budget);											// 予算

			_payment	= new List<int>(dat.payment);											// 兵站

			labExp		= dat.labExp;															// 研究開発室経験値

			killing		= dat.killing;															// 撃破数

			resultNow	= new List<int>(dat.resultNow);											// 入力待ち数

			labLevels	= new List<int>(dat.labLevels);											// 研究開発室レベル

			labOpens	= new List<bool>(dat.labOpens);											// 研究開発室解放

			_result		= new List<ResultInfo>();												// 戦果データ
			// Results, missions and materials are read from dat's fields directly, bypassing their
			// getters' null repair, and each element is cloned so the two forces share no entries.
			foreach (var v in dat._result)
			{
				_result.Add((ResultInfo)v.Clone());
			}

			_missions	= new List<MissionInfo>();												// 進行ミッションデータ
			foreach (var v in dat._missions)
			{
				_missions.Add((MissionInfo)v.Clone());
			}

			// Goes through the domestic getter, so a missing source object yields a new empty one.
			_domestic	= (DomesticData)dat.domestic.Clone();									// 内政データ

			_resource	= new List<ResourceData>();												// 資材データ
			foreach (var v in dat._resource)
			{
				_resource.Add((ResourceData)v.Clone());
			}
		}


		/// <summary>
		/// このインスタンスのコピーである新しいオブジェクトを作成する
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// MemberwiseClone copies value fields such as index, exp, killing and labExp; each
			// reference field is then replaced below, so the copy shares no list or child object
			// with this one.
			var dat = (ForceData)this.MemberwiseClone();

			dat._ensign = new List<string>(this._ensign);

			dat._medals = new List<int>(this._medals);

			dat._ingot = new List<int>(this._ingot);

			dat._budget = new List<int>(this._budget);

			dat._payment = new List<int>(this._payment);

			// resultNow alone tolerates null here; the other fields are copied without the
			// getters' repair.
			dat.resultNow = this.resultNow == null ? null : new List<int>(this.resultNow);

			dat.labLevels = new List<int>(this.labLevels);

			dat.labOpens = new List<bool>(this.labOpens);

			dat._result = new List<ResultInfo>();
			foreach (var v in this._result)
			{
				dat._result.Add((ResultInfo)v.Clone());
			}

			dat._missions = new List<MissionInfo>();
			foreach (var v in this._missions)
			{
				dat._missions.Add((MissionInfo)v.Clone());
			}

			dat._domestic = (DomesticData)this._domestic.Clone();

			dat._resource = new List<ResourceData>();
			foreach (var v in this._resource)
			{
				dat._resource.Add((ResourceData)v.Clone());
			}

			return dat;
		}


		/// <summary>
		/// 研究開発室のLVを求める
		/// </summary>
		/// <returns></returns>
		public int GetLabLevel()
		{
			// The integer division by 10 happens before the square root, and the cast floors the
			// result. Example: labExp 250 gives 25, square root 5, level 6; any labExp below 10
			// gives level 1.
			return (int)Mathf.Sqrt(labExp / 10) + 1;
		}

		/// <summary>
		/// 勲章のチェック
		/// </summary>
		/// <param name="n"></param>
		/// <returns></returns>
		public bool IsMedals(int n)
		{
			// Reads through the medals getter, so the value is clamped first, and n must be a
			// valid index. A negative value, such as the -1 that InitLab fills in, returns false.
			return medals[n] >= 0;
		}

		public FieldMapSaveSet fieldMap
		{
			get
			{
				// Not stored in this force; it reads the shared user data from the GameDatas
				// singleton, so every ForceData returns the same field map.
				return GameDatas.Instance.userData.fieldMap;
			}
		}

		public void GetResourceAdd()
		{
			// Pairs material i with city i, so both resource and domestic.city need at least
			// STRMATERIAL.Count entries.
			for (int i = 0; i < HDDataSetDef.STRMATERIAL.Count; i++)
			{
				resource[i].GetAdd(domestic.city[i].rank, domestic.city[i].baseCountValueCof, i);
			}
		}

		public void TurnEnd()
		{
			// Gains are recomputed first so that the additions below use this turn's city ranks
			// and coefficients.
			GetResourceAdd();
			// Only the first four materials are accumulated, however many GetResourceAdd updated.
			resource[0].now += resource[0].add;
			resource[1].now += resource[1].add;
			resource[2].now += resource[2].add;
			resource[3].now += resource[3].add;
		}

		public void InitLab()
		{
			// Resets lab levels and unlocks to 250 empty slots and replaces the medal list with 41
			// entries of -1, which IsMedals reports as false.
			labLevels = HDDataSetDef.SetInitialize(250, 0);
			labOpens = HDDataSetDef.SetInitialize(250, false);
			medals = HDDataSetDef.SetInitialize(41, -1);
		}

		public void InitResource()
		{
			for (int i = 0; i < resource.Count; ++i)
			{
				// Material 3 gets MaxLimit before its InitLimit; every material, including 3, then
				// gets InitLimit.
				if (i == 3)
					resource[i].MaxLimit();
				resource[i].InitLimit();
			}
		}
	}
}
