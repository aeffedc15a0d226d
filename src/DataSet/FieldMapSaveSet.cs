using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// 地図の状態
	/// </summary>
	[Serializable]
	public class FieldMapSaveSet
	{
		// 選択中の拠点 (-1 = 無し)
		public int selectID = -1;
		public string selectBgm = string.Empty;
		// 現在の地図の拠点
		public List<MapBaseDataSet> mapBase = new List<MapBaseDataSet>();
		public bool IsAttackMap;
		// 敵拠点に接する自軍拠点
		public List<int> playerConnectsMap = new List<int>();

		// 地形のマスターデータ
		[NonSerialized]
		public List<GeographDataSet> geographData;

		// シーン上の拠点ハンドラ（拠点のつながりを持つ）
		[NonSerialized]
		private Dictionary<int, MapBaseHandler> mapBaseCashe;

		public void InitRead()
		{
			geographData = BinaryLoad.ReadDataSet<GeographDataSet>();
			mapBase = new List<MapBaseDataSet>();
			mapBaseCashe = new Dictionary<int, MapBaseHandler>();
			playerConnectsMap = new List<int>();
			selectID = -1;
			selectBgm = string.Empty;
		}

		/// <summary>
		/// ロード後に保存しないデータを戻す
		/// </summary>
		public void RestorData()
		{
			geographData = geographData ?? BinaryLoad.ReadDataSet<GeographDataSet>();
			mapBaseCashe = new Dictionary<int, MapBaseHandler>();
			SetGeograph();
		}

		private void SetGeograph()
		{
			foreach (var b in mapBase)
			{
				b.geographDataSet = b.geograph >= 0 && b.geograph < geographData.Count ? geographData[b.geograph] : null;
			}
		}

		/// <summary>
		/// ミッションの拠点データを読む (dataset + override が名前)
		/// </summary>
		public void SetMapBase(string dataset, int difficulty, string over, List<DivisionData> enemy)
		{
			geographData = geographData ?? BinaryLoad.ReadDataSet<GeographDataSet>();
			mapBase = BinaryLoad.ReadDataSet<MapBaseDataSet>(dataset + over);
			mapBaseCashe = new Dictionary<int, MapBaseHandler>();
			playerConnectsMap = new List<int>();
			SetGeograph();
		}

		public List<MapBaseDataSet> GetActiveMapBase()
		{
			return mapBase;
		}

		public MapBaseDataSet GetMapBase(int id)
		{
			return mapBase.Find(a => a.id == id);
		}

		public GeographDataSet GetGeographData(int id)
		{
			var b = GetMapBase(id);
			return b != null ? b.geographDataSet : null;
		}

		/// <summary>
		/// シーンの拠点ハンドラを登録し、その拠点のデータを返す
		/// </summary>
		public MapBaseDataSet SetMapBaseCashe(int id, MapBaseHandler h)
		{
			if (mapBaseCashe == null)
			{
				mapBaseCashe = new Dictionary<int, MapBaseHandler>();
			}
			mapBaseCashe[id] = h;
			return GetMapBase(id);
		}

		/// <summary>
		/// つながっている拠点の id
		/// </summary>
		public List<int> GetMapHandleTartget(int id)
		{
			var ret = new List<int>();
			if (mapBaseCashe == null)
			{
				return ret;
			}
			MapBaseHandler h;
			if (mapBaseCashe.TryGetValue(id, out h))
			{
				foreach (var t in h.target)
				{
					if (t != null && !ret.Contains(t.id)) ret.Add(t.id);
				}
			}
			foreach (var kv in mapBaseCashe)
			{
				if (kv.Value != null && kv.Value.target.Exists(t => t != null && t.id == id) && !ret.Contains(kv.Key))
				{
					ret.Add(kv.Key);
				}
			}
			return ret;
		}

		/// <summary>
		/// 自軍が攻撃できる拠点か（自軍拠点に接する他勢力の拠点、または攻められている自軍拠点）
		/// </summary>
		public bool IsPlayerAttack(MapBaseDataSet b)
		{
			if (b == null)
			{
				return false;
			}
			if (b.dominion == 1)
			{
				return b.IsDominionPlayerToEnamy();
			}
			foreach (int n in GetMapHandleTartget(b.id))
			{
				var t = GetMapBase(n);
				if (t != null && t.dominion == 1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 反撃できる（敵に攻められている）自軍拠点
		/// </summary>
		public List<MapBaseDataSet> GetPlayerToEnemyBaseAttackMap()
		{
			return mapBase.FindAll(a => a.IsDominionPlayerToEnamy());
		}

		/// <summary>
		/// 自軍拠点を攻めている敵師団
		/// </summary>
		public List<DivisionData> GetEnamyToBaseDivisionAtack(List<DivisionData> enemy)
		{
			var ret = new List<DivisionData>();
			foreach (var b in GetPlayerToEnemyBaseAttackMap())
			{
				foreach (int c in b.corps)
				{
					var d = enemy.Find(a => a.index == c);
					if (d != null && !ret.Contains(d)) ret.Add(d);
				}
			}
			return ret;
		}

		/// <summary>
		/// 敵が国土の自軍拠点に達した
		/// </summary>
		public bool IsEnamyToBaseHq()
		{
			return mapBase.Exists(a => a.head && a.IsDominionPlayerToEnamy());
		}

		/// <summary>
		/// 他勢力の拠点に接する自軍拠点を記録する
		/// </summary>
		public void TurninPlayerToBase()
		{
			playerConnectsMap = new List<int>();
			foreach (var b in mapBase)
			{
				if (b.dominion != 1) continue;
				foreach (int n in GetMapHandleTartget(b.id))
				{
					var t = GetMapBase(n);
					if (t != null && t.dominion != 1)
					{
						playerConnectsMap.Add(b.id);
						break;
					}
				}
			}
		}

		/// <summary>
		/// 自軍拠点の資源の合計（難易度の係数を掛ける）
		/// </summary>
		public List<int> GetMapBaseOverrideMaterial()
		{
			var ret = HDDataSetDef.SetInitialize(4, 0);
			int difficulty = GameDatas.Instance.userData.gameData.difficulty;
			foreach (var b in mapBase)
			{
				if (b.dominion != 1) continue;
				for (int i = 0; i < 4; i++)
				{
					ret[i] += (int)(b.material[i] * HDDataSetDef.DIFFICULTYCOEFF[difficulty * 6 + i]);
				}
			}
			return ret;
		}
	}
}
