/*
 * A plain serializable record of one unit's master values: identity, stats, images, lines of
 * dialogue, effects, equipment slots and skill lists. Strings default to empty and collections to
 * empty or fixed-size arrays, so a row whose values were never loaded has no null fields.
 * UnitDataControl.UpdateSet attaches these rows to player units by matching id. GetBasicAD returns
 * a new AbilityData built from basic rather than basic itself.
 */
using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// ユニットのマスターデータ（UnitDataSet.bytes の1行）
	/// </summary>
	[Serializable]
	public class UnitDataSet
	{
		public int index;
		/// <summary>
		/// This is the key UnitDataControl.UpdateSet matches against UnitData.id.
		/// </summary>
		public string id = string.Empty;
		public string name = string.Empty;
		public string type = string.Empty;
		public string tribe = string.Empty;
		public string special = string.Empty;
		public string comment = string.Empty;
		public int category;
		public int job;
		public int cost;
		public int pay;
		public int rank;
		public int exp;
		/// <summary>
		/// 戦闘で得る経験値の増分（％）
		/// </summary>
		public int addExpRate;
		public int loyalty;
		/// <summary>
		/// 初期の兵舎（-1 未加入）
		/// </summary>
		public int barrack = -1;
		public int hp;
		/// <summary>
		/// Defaults to 1 for rows that do not set it.
		/// </summary>
		public float magnitude = 1f;
		public AbilityData basic = new AbilityData();
		public List<int> divine = new List<int>();
		/// <summary>
		/// [0] 立ち絵 .. [4] アイコン
		/// </summary>
		public string[] image1 = new string[0];
		/// <summary>
		/// 忠誠度帯ごとの台詞（言語ごとに5つ）
		/// </summary>
		public string[] script = new string[0];
		/// <summary>
		/// 攻撃時の台詞（言語ごとに3つ）
		/// </summary>
		public string[] attack = new string[0];
		/// <summary>
		/// 勝利時の台詞（言語ごとに3つ）
		/// </summary>
		public string[] winComm = new string[0];
		/// <summary>
		/// [0] 攻撃側 [1] 防御側
		/// </summary>
		public int[] effects = new int[2];
		public string[] sounds = new string[2];
		/// <summary>
		/// 装備枠の種別（-1 枠なし）
		/// </summary>
		public int[] equip = new int[] { -1, -1 };
		public List<SkillData> skillBase = new List<SkillData>();
		public List<SkillData> leader = new List<SkillData>();
		public List<SkillData> trick = new List<SkillData>();
		public List<string> tactics = new List<string>();

		public AbilityData GetBasicAD()
		{
			// Callers receive a separate object, not the stored basic field.
			return new AbilityData(basic);
		}
	}
}
