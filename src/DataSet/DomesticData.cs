/*
 * Holds domestic state: six city records, one per resource, and counts of map bases by owner. The
 * constructor fills each city from the HDDataSetDef tables by position, UpdateDatas recounts from
 * a map's active bases, and Clone copies both lists so a clone can change independently.
 */
using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// 内政データ
	/// </summary>
	[Serializable]
	public class DomesticData : ICloneable
	{
		// city[i] は資源 i を産出する
		public List<BaseInfo> city = HDDataSetDef.SetInitialize<BaseInfo>(6);
		// [0] 自軍拠点, [1] 敵拠点, [2] 中立拠点, [3] 全拠点
		public List<int> mapOverrideCount = HDDataSetDef.SetInitialize(4, 0);

		/// <summary>
		/// 新しいゲームの都市（HDDataSetDef の表から）
		/// </summary>
		public DomesticData()
		{
			for (int i = 0; i < city.Count; i++)
			{
				city[i].rankLimit = HDDataSetDef.CITYRANKLIMIT[i];
				city[i].next = HDDataSetDef.CITYNEXT[i];
				city[i].baseCountValueCof = HDDataSetDef.CITYVALUECOF[i];
			}
		}

		/// <summary>
		/// 地図から拠点数を数え直す
		/// </summary>
		public void UpdateDatas(FieldMapSaveSet map)
		{
			// Cleared first so repeated updates don't add onto earlier counts.
			ClearMapDatas();
			foreach (var b in map.GetActiveMapBase())
			{
				// Dominion 1 counts as own, 0 as neutral and any other value as enemy; only own
				// bases add to a city, and only when admin is a valid city index.
				if (b.dominion == 1)
				{
					mapOverrideCount[0]++;
					if (b.admin >= 0 && b.admin < city.Count)
					{
						city[b.admin].baseCount++;
					}
				}
				else if (b.dominion == 0)
				{
					mapOverrideCount[2]++;
				}
				else
				{
					mapOverrideCount[1]++;
				}
				mapOverrideCount[3]++;
			}
		}

		public void ClearMapDatas()
		{
			foreach (var c in city)
			{
				c.baseCount = 0;
			}
			for (int i = 0; i < mapOverrideCount.Count; i++)
			{
				mapOverrideCount[i] = 0;
			}
		}

		public object Clone()
		{
			var d = (DomesticData)MemberwiseClone();
			d.city = new List<BaseInfo>();
			foreach (var c in city)
			{
				d.city.Add((BaseInfo)c.Clone());
			}
			d.mapOverrideCount = new List<int>(mapOverrideCount);
			return d;
		}
	}
}
