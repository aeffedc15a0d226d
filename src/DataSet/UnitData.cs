using System;
using System.Collections.Generic;
using UnityEngine;
using SkillConfig;

namespace DataSet
{
	/// <summary>
	/// 兵（ユニット）のデータ
	/// </summary>
	[Serializable]
	public class UnitData : IHealControl
	{
		public int index = -1;
		public string id = string.Empty;
		public string unique = string.Empty;
		public string type = string.Empty;
		/// <summary>
		/// 種族（1文字ずつの記号）
		/// </summary>
		public string tribe = string.Empty;
		/// <summary>
		/// 特攻（1文字ずつの記号）
		/// </summary>
		public string special = string.Empty;
		public string comment = string.Empty;
		public int category;
		public int job;
		public int cost;
		/// <summary>
		/// 維持費を払う資源の番号
		/// </summary>
		public int pay;
		public int rank;
		public int exp;
		public int loyalty;
		/// <summary>
		/// 勲功（1/10000単位の能力倍率にもなる）
		/// </summary>
		public int valor;
		public float magnitude = 1f;
		public List<int> divine = new List<int>();
		public string[] image1 = new string[0];
		public string[] script = new string[0];

		/// <summary>
		/// 所属師団（-1 未所属）と師団内の位置
		/// </summary>
		public int division = -1;
		public int location = -1;
		public int standby = -1;
		public int barrack;
		public bool isEnemy;
		public bool isResearch;
		public bool tribemask;

		public HitPoint hp = new HitPoint();
		public AbilityData status = new AbilityData();
		public AbilityData strength = new AbilityData();
		public AbilityData strengthMagnitude = new AbilityData { pow = 100, def = 100, spd = 100, wis = 100 };
		public RankingData ranking = new RankingData();

		public List<EquipData> equip = new List<EquipData>();
		public List<TitleData> title = new List<TitleData> { new TitleData(), new TitleData() };
		public List<SkillData> skillTitle = new List<SkillData> { new SkillData(), new SkillData() };
		public List<SkillData> skillEquip = new List<SkillData> { new SkillData(), new SkillData(), new SkillData(), new SkillData() };
		public List<SkillData> trick = new List<SkillData>();
		public List<TacticsData> tactics = new List<TacticsData>();
		public int tacticsIndex = -1;

		public UnitDataSet unitDatas;
		public UnitSkills skills = new UnitSkills();
		public UnitDataBattle battle = new UnitDataBattle();
		/// <summary>
		/// 戦闘開始時のHP（保存しない）
		/// </summary>
		[NonSerialized]
		public int battleHP;

		#region Constructor
		public UnitData()
		{
		}

		public UnitData(UnitDataSet ds)
		{
			unitDatas = ds;
			index = ds.index;
			id = ds.id;
			unique = ds.name;
			type = ds.type;
			tribe = ds.tribe;
			special = ds.special;
			comment = ds.comment;
			category = ds.category;
			job = ds.job;
			cost = ds.cost;
			pay = ds.pay;
			rank = ds.rank;
			exp = ds.exp;
			loyalty = ds.loyalty;
			magnitude = ds.magnitude;
			divine = new List<int>(ds.divine);
			image1 = ds.image1;
			script = ds.script;
			hp.max = hp.now = ds.hp;
			foreach (int eq in ds.equip)
			{
				equip.Add(new EquipData(eq));
			}
			foreach (SkillData sd in ds.trick)
			{
				trick.Add(sd);
			}
			foreach (string tid in ds.tactics)
			{
				tactics.Add(new TacticsData(tid));
			}
		}

		/// <summary>
		/// 複製（スキルは複製を持つ）
		/// </summary>
		public UnitData(UnitData ud)
		{
			index = ud.index;
			id = ud.id;
			unique = ud.unique;
			type = ud.type;
			tribe = ud.tribe;
			special = ud.special;
			comment = ud.comment;
			category = ud.category;
			job = ud.job;
			cost = ud.cost;
			pay = ud.pay;
			rank = ud.rank;
			exp = ud.exp;
			loyalty = ud.loyalty;
			valor = ud.valor;
			magnitude = ud.magnitude;
			divine = new List<int>(ud.divine);
			image1 = ud.image1;
			script = ud.script;
			division = ud.division;
			location = ud.location;
			standby = ud.standby;
			barrack = ud.barrack;
			isEnemy = ud.isEnemy;
			isResearch = ud.isResearch;
			tribemask = ud.tribemask;
			hp = new HitPoint(ud.hp);
			status = new AbilityData(ud.status);
			strength = new AbilityData(ud.strength);
			strengthMagnitude = new AbilityData(ud.strengthMagnitude);
			ranking = ud.ranking;
			equip = ud.equip;
			title = ud.title;
			skillTitle = ud.skillTitle;
			skillEquip = ud.skillEquip;
			trick = ud.trick;
			tactics = ud.tactics;
			tacticsIndex = ud.tacticsIndex;
			unitDatas = ud.unitDatas;
			skills = new UnitSkills(ud.skills);
			battle = ud.battle;
			battleHP = ud.battleHP;
		}
		#endregion

		#region Status
		public int HP { get { return hp.now; } }
		public int MAXHP { get { return hp.max; } }
		public int POW { get { return status.pow; } }
		public int DEF { get { return status.def; } }
		public int SPD { get { return status.spd; } }
		public int WIS { get { return status.wis; } }
		public bool DEATH { get { return hp.now <= 0; } }
		public bool IsStandBy { get { return standby > 0; } }

		/// <summary>
		/// 経験値からのレベル（exp = 10 × (level - 1)^2）
		/// </summary>
		public int level { get { return (int)Math.Sqrt(exp / 10) + 1; } }

		/// <summary>
		/// 次のレベルまでの進み具合（0～1）
		/// </summary>
		public float EXPLEVE
		{
			get
			{
				int lv = level;
				int now = 10 * (lv - 1) * (lv - 1);
				int next = 10 * lv * lv;
				return (float)(exp - now) / (next - now);
			}
		}

		/// <summary>
		/// [pow, def, spd, wis, 最大HP, 現在HP]
		/// </summary>
		public List<int> GetStatus()
		{
			return new List<int> { status.pow, status.def, status.spd, status.wis, hp.max, hp.now };
		}

		/// <summary>
		/// 現在の能力値 [pow, def, spd, wis]
		/// </summary>
		public List<int> GetStatusReturn()
		{
			return new List<int> { status.pow, status.def, status.spd, status.wis };
		}

		/// <summary>
		/// 戦闘時の能力値計算（自師団, 相手師団）
		/// </summary>
		public void SetBattleStatusAll(DivisionData divFrom, DivisionData divTo)
		{
			skills.skills.BattleStatusExecCalc(divFrom, divTo, this);
		}

		/// <summary>
		/// 行動順の値は最終的な速度
		/// </summary>
		public void SetInitiative()
		{
			battle.initiative = status.spd;
		}
		#endregion

		#region Heal
		/// <summary>
		/// 失ったHPのうち per の割合を回復する費用（回復量と同じ）
		/// </summary>
		public int GetHealthCost(float per)
		{
			return (int)((hp.max - hp.now) * per);
		}

		public void Heal(float per)
		{
			hp.now += (int)((hp.max - hp.now) * per);
		}
		#endregion

		#region Equip
		/// <summary>
		/// 装備枠 n に itemDatas[idx] を付ける（付いていた物は外す）
		/// </summary>
		public void SetEquip(int n, int idx)
		{
			RemoveEquip(n);
			ItemDataSet ids = GameDatas.Instance.userData.itemDatas[idx];
			equip[n].index = idx;
			equip[n].id = ids.id;
			equip[n].name = ids.name;
			ids.equips++;
			for (int i = 0; i < 2; i++)
			{
				skillEquip[n * 2 + i] = ids.attach[i];
			}
		}

		public void RemoveEquip(int n)
		{
			if (n < 0 || n >= equip.Count || equip[n].index == -1)
			{
				return;
			}
			ItemDataSet ids = GameDatas.Instance.userData.itemDatas[equip[n].index];
			ids.equips--;
			equip[n].Clear();
			skillEquip[n * 2] = new SkillData();
			skillEquip[n * 2 + 1] = new SkillData();
		}
		#endregion

		#region Title
		/// <summary>
		/// 称号枠 n に称号を付ける
		/// </summary>
		public void SetSkillTitleSkill(int n, int idx, TitleDataSet ds)
		{
			title[n].index = idx;
			title[n].name = ds.name;
			skillTitle[n] = ds.attach;
		}

		/// <summary>
		/// 称号枠 n を外す（mode は呼び出し側の区分）
		/// </summary>
		public void SetDelSkillTitleAll(int mode, int n)
		{
			title[n] = new TitleData();
			skillTitle[n] = new SkillData();
		}

		public void DelSkillTitleAll()
		{
			for (int i = 0; i < title.Count; i++)
			{
				SetDelSkillTitleAll(1, i);
			}
		}

		public bool IsTitles()
		{
			return title.Exists(a => a.index != -1);
		}
		#endregion

		#region Skill
		/// <summary>
		/// 基本スキルを組み直す（攻撃 Z001、職種能力、称号、装備）
		/// </summary>
		public void SetBaseSkill(UnitDataSet uds, int dominion)
		{
			skills = new UnitSkills();
			skills.AddSkillsId("Z001", 0, location, dominion);
			foreach (SkillData sd in uds.skillBase)
			{
				if (!string.IsNullOrEmpty(sd.id)) skills.AddSkillsId(sd.id, sd.power, location, dominion);
			}
			foreach (SkillData sd in skillTitle)
			{
				if (!string.IsNullOrEmpty(sd.id)) skills.AddSkillsId(sd.id, sd.power, location, dominion, -1, (int)SkillBase.SkillMode.Title);
			}
			foreach (SkillData sd in skillEquip)
			{
				if (!string.IsNullOrEmpty(sd.id)) skills.AddSkillsId(sd.id, sd.power, location, dominion, -1, (int)SkillBase.SkillMode.Item);
			}
		}

		/// <summary>
		/// リーダースキルを付ける（side = 陣営）
		/// </summary>
		public void SetLeaderSkill(int side)
		{
			foreach (SkillData sd in unitDatas.leader)
			{
				if (!string.IsNullOrEmpty(sd.id)) skills.AddSkillsId(sd.id, sd.power, location, side);
			}
		}

		/// <summary>
		/// 検索用の全スキル名
		/// </summary>
		public List<string> GetSkillAll()
		{
			List<string> ret = new List<string>();
			foreach (string[] s in GetSkillAll3())
			{
				if (s != null && !string.IsNullOrEmpty(s[0]) && s.Length == 3) ret.Add(s[0]);
			}
			return ret;
		}

		/// <summary>
		/// 表示用の全スキル
		/// [0-7] 職種能力, [8-9] リーダー, [10-11] 称号, [12-15] 装備 : {名称, 威力, 説明}
		/// [16] 特技 : {名称, 威力}
		/// [17-21] 戦術 : {Lv, 名称, 威力, id, 説明}
		/// </summary>
		public List<string[]> GetSkillAll3()
		{
			List<string[]> ret = new List<string[]>();
			AddSkillText(ret, unitDatas.skillBase, 8);
			AddSkillText(ret, unitDatas.leader, 2);
			AddSkillText(ret, skillTitle, 2);
			AddSkillText(ret, skillEquip, 4);
			SkillData tr = trick.Count > 0 ? trick[0] : null;
			ret.Add(tr == null ? new string[] { string.Empty, string.Empty } : new string[] { PassiveName(tr.id), tr.power.ToString() });
			List<TacticsDataSet> tds = GetSkillAllTacticsT(tactics, HDDataSetDef.UNITDATASET_TACTICS);
			for (int i = 0; i < HDDataSetDef.UNITDATASET_TACTICS; i++)
			{
				TacticsDataSet t = tds[i];
				ret.Add(t == null ? new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }
					: new string[] { t.GetLevel.ToString(), t.name, t.power.ToString(), t.id, t.comment });
			}
			return ret;
		}

		void AddSkillText(List<string[]> ret, List<SkillData> lst, int n)
		{
			for (int i = 0; i < n; i++)
			{
				SkillData sd = i < lst.Count ? lst[i] : null;
				if (sd == null || string.IsNullOrEmpty(sd.id))
				{
					ret.Add(null);
					continue;
				}
				PassiveDataSet ps = ExValue.GetPassiveDataSet(sd.id);
				ret.Add(new string[] { ps != null ? ps.name : sd.name, sd.power.ToString(), ps != null ? ps.comment : string.Empty });
			}
		}

		string PassiveName(string sid)
		{
			PassiveDataSet ps = ExValue.GetPassiveDataSet(sid);
			return ps != null ? ps.name : sid;
		}

		/// <summary>
		/// 戦術 id の一覧を n 件の戦術データにする（無い所は null）
		/// </summary>
		public List<TacticsDataSet> GetSkillAllTacticsT(List<TacticsData> tlst, int n)
		{
			List<TacticsDataSet> ret = new List<TacticsDataSet>();
			for (int i = 0; i < n; i++)
			{
				TacticsData td = i < tlst.Count ? tlst[i] : null;
				ret.Add(td == null || string.IsNullOrEmpty(td.id) ? null : GameDatas.Instance.userData.tacticsDatas.Find(a => a.id == td.id));
			}
			return ret;
		}
		#endregion

		[Serializable]
		public class HitPoint
		{
			public int now;
			public int max;

			public HitPoint()
			{
			}

			public HitPoint(HitPoint dat)
			{
				now = dat.now;
				max = dat.max;
			}

			public float Per { get { return max > 0 ? (float)now / max : 0f; } }
		}

		[Serializable]
		public class TitleData
		{
			public int index = -1;
			public string name = string.Empty;
		}

		[Serializable]
		public class RankingData
		{
			public int strike;
			public int attack;
			public int kill;
			public int death;
			public int winner;
		}
	}

	/// <summary>
	/// ユニットが持つスキル
	/// </summary>
	[Serializable]
	public class UnitSkills
	{
		public SkillsControl skills = new SkillsControl();

		public UnitSkills()
		{
		}

		public UnitSkills(UnitSkills dat)
		{
			skills = new SkillsControl(dat.skills);
		}

		/// <summary>
		/// args : 威力, 位置, 陣営, 回数, モード
		/// </summary>
		public SkillBase AddSkillsId(string id, params int[] args)
		{
			return skills.AddSkill(GameDatas.Instance.userData.skillList.getClassFindId(id), args);
		}

		public SkillBase AddSkillsName(string name, params int[] args)
		{
			return skills.AddSkill(GameDatas.Instance.userData.skillList.getClassFindName(name), args);
		}
	}
}
