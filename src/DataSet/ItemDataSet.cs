/*
 * Describes one item from the master list, and the same object also carries the player's owned and
 * equipped counts. UpdateSet refreshes the master fields from new master data and leaves max and
 * equips alone, so the player's counts survive a master update.
 */
using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// アイテム（マスターデータ、所持数は userData.itemDatas に保存）
	/// </summary>
	[Serializable]
	public class ItemDataSet
	{
		[Serializable]
		public class EquipType
		{
			// 11 = 素材, 12 = 消耗品, 13 = 勲章
			public int id;
			public string name = string.Empty;
		}

		public int index;
		// "Ett-rr"
		public string id = string.Empty;
		public string name = string.Empty;
		public string comment = string.Empty;
		public string[] image = new string[1];
		// 99 以上は非表示
		public int rare;
		public EquipType equipType = new EquipType();
		// 所持数 (-1 = 未入手)
		public int max = -1;
		// 装備中の数
		public int equips;
		// 所持上限
		public int limit;
		public int price;
		public bool sale;
		// [0] 素材のアイテム番号 (-1 = 無し), [1] 一つあたりの数
		public int[] cost = new int[] { -1, 0 };
		public SkillData[] status = new SkillData[] { new SkillData(), new SkillData(), new SkillData(), new SkillData() };
		public SkillData[] attach = new SkillData[] { new SkillData(), new SkillData() };

		/// <summary>
		/// マスターデータの内容で更新する（所持数と装備数は残す）
		/// </summary>
		public void UpdateSet(ItemDataSet d)
		{
			index = d.index;
			id = d.id;
			name = d.name;
			comment = d.comment;
			image = d.image;
			rare = d.rare;
			// equipType, image, cost, status and attach are reference types and are assigned
			// directly, so this item shares those objects with d.
			equipType = d.equipType;
			limit = d.limit;
			price = d.price;
			sale = d.sale;
			cost = d.cost;
			status = d.status;
			attach = d.attach;
		}
	}
}
