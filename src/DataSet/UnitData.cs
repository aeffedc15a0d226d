/*
 * Holds one soldier's saved state and does its per-unit battle math. A unit is built from its
 * UnitDataSet master, or copied from another unit. Its equipment and title slots fill skillEquip
 * and skillTitle, which SetBaseSkill turns into the live skill list held by UnitSkills. During a
 * fight, the battle code calls the BTL_ methods one step at a time. Each step takes a damage value
 * and returns it adjusted by the Calc values in battle. It also adds skill ids to panel lists that
 * record which effects fired.
 */
using System;
using System.Collections.Generic;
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
		public string[] winComm = new string[0];
		/// <summary>
		/// 最大レベルでの経験値
		/// </summary>
		public float growth;

		/// <summary>
		/// 所属師団（-1 未所属）と師団内の位置
		/// </summary>
		public int division = -1;
		public int location = -1;
		/// <summary>
		/// Any value above 0 means the unit is on standby; TurnEnd resets positive values to 0 and
		/// leaves -1 unchanged.
		/// </summary>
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

		/// <summary>
		/// Master link used by AddBattleExp, SetLeaderSkill and GetSkillAll3; the parameterless
		/// constructor leaves it null.
		/// </summary>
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
			barrack = ds.barrack;
			magnitude = ds.magnitude;
			// divine gets its own list, while image1, script and winComm share the master's
			// arrays.
			divine = new List<int>(ds.divine);
			image1 = ds.image1;
			script = ds.script;
			winComm = ds.winComm;
			// A new unit starts at full HP.
			hp.max = hp.now = ds.hp;
			foreach (int eq in ds.equip)
			{
				// One empty equipment slot for each equip type number in the master.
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
			// Pads tactics to the fixed slot count, the same step that runs after deserialization.
			PadTactics(default);
		}

		/// <summary>
		/// 戦術は UNITDATASET_TACTICS 件（覚えていない所は空）。件数の少なかった頃の保存も読み込みでそろえる
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		void PadTactics(System.Runtime.Serialization.StreamingContext context)
		{
			// Appends empty TacticsData entries until the list holds UNITDATASET_TACTICS items.
			// Saves from when there were fewer slots are filled up to that count when read.
			tactics.AddRange(HDDataSetDef.SetInitialize<TacticsData>(HDDataSetDef.UNITDATASET_TACTICS - tactics.Count));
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
			winComm = ud.winComm;
			growth = ud.growth;
			division = ud.division;
			location = ud.location;
			standby = ud.standby;
			barrack = ud.barrack;
			isEnemy = ud.isEnemy;
			isResearch = ud.isResearch;
			tribemask = ud.tribemask;
			// hp, the three ability blocks, divine and skills are new copies, so changing them
			// does not affect ud.
			hp = new HitPoint(ud.hp);
			status = new AbilityData(ud.status);
			strength = new AbilityData(ud.strength);
			strengthMagnitude = new AbilityData(ud.strengthMagnitude);
			// ranking, equip, title, the skill lists, tactics and battle are the same objects as
			// in ud, so changing one unit's slots also changes the other's.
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
				// Example: exp 95 gives 95 / 10 = 9 in integer division, √9 = 3, so the level is
				// 4.
				int lv = level;
				int now = 10 * (lv - 1) * (lv - 1);
				int next = 10 * lv * lv;
				// Continuing the example: level 4 spans 90 to 160 exp, so exp 95 gives 5 / 70,
				// about 0.07.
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
		/// 曜日（属性）による補正％
		/// </summary>
		public int GetWeekCorrection()
		{
			// The week table returns an offset, so a result of +10 becomes 110%.
			return 100 + GameDatas.Instance.userData.gameData.weekTime.GetWeekCorrection(divine);
		}

		/// <summary>
		/// 戦場の地形による補正％（持っている種族の効果の合計、invalid で無効）
		/// </summary>
		public int GetGeographEffect(bool invalid)
		{
			int ret = 100;
			if (invalid)
			{
				return ret;
			}
			GameData gd = GameDatas.Instance.userData.gameData;
			// gd.battleField must be a valid index into the field map's terrain list.
			GeographDataSet geo = GameDatas.Instance.userData.fieldMap.geographData[gd.battleField];
			// Example: terrain effects {10, -5} and a tribe string containing only the first tribe
			// symbol give 110%.
			for (int i = 0; i < geo.effect.Length && i < HDDataSetDef.STRTRIBE.Count; i++)
			{
				if (tribe.NTCountStr(HDDataSetDef.STRTRIBE[i]) > 0) ret += geo.effect[i];
			}
			return ret;
		}

		/// <summary>
		/// 行動順の値は最終的な速度
		/// </summary>
		public void SetInitiative()
		{
			// Uses the current status speed, so call it after SetBattleStatusAll has applied
			// battle modifiers.
			battle.initiative = status.spd;
		}
		#endregion

		/// <summary>
		/// 師団に居ないユニット ud と入れ替わる（兵舎と待機の状態を引き継ぐ）
		/// </summary>
		public void SetSwitch(UnitData ud)
		{
			barrack = ud.barrack;
			// Takes over the barracks and standby values of the unit it replaces, so swapping does
			// not clear standby.
			standby = ud.standby;
		}

		#region Rank
		/// <summary>
		/// 今のランクの最大レベル（ランクは3段ずつの組、段 = rank % 3）
		/// </summary>
		public int GetRankMaxLevel
		{
			// Ranks repeat in groups of three, so rank 4 uses tier 1 of RANKMAXLEVEL.
			get { return HDDataSetDef.RANKMAXLEVEL[rank % 3]; }
		}

		/// <summary>
		/// 最大レベルを返し、その経験値を growth に入れる
		/// </summary>
		public int GetMaxLevel()
		{
			int lv = GetRankMaxLevel;
			// Stores the exp at which the max level starts, e.g. max level 11 gives 10 × 10 × 10 =
			// 1000.
			growth = 10 * (lv - 1) * (lv - 1);
			return lv;
		}

		/// <summary>
		/// 戦闘の経験値 n に addExpRate ％を足して得る（今のランクの最大レベルまで）。得た量を返す
		/// </summary>
		public int AddBattleExp(int n)
		{
			int before = exp;
			GetMaxLevel();
			// Example: exp 100, n 50 and addExpRate 20 give 50 × 120 / 100 = 60, so exp becomes
			// 160 unless growth is lower. The outer Max keeps exp from ever dropping when it is
			// already above the cap.
			exp = Math.Max(exp, Math.Min(exp + n * (100 + unitDatas.addExpRate) / 100, (int)growth));
			return exp - before;
		}

		/// <summary>
		/// 次のランクへ上げる勲功（-1 これ以上上がらない）
		/// </summary>
		public int GetUnitRankUpCost()
		{
			return HDDataSetDef.RANKUPCOST[rank % 3];
		}

		/// <summary>
		/// 勲功を払ってランクを一つ上げる
		/// </summary>
		public void SetUnitRankUp()
		{
			// Nothing here checks valor or a -1 cost, so the caller must.
			valor -= GetUnitRankUpCost();
			rank++;
			// Refreshes growth for the new rank's max level.
			GetMaxLevel();
		}

		/// <summary>
		/// 最上段から次の組の最初の段へ（ExValue.rankValue の最後のランクまで。経験値は新しい最大レベルまで）
		/// </summary>
		public void SetUnitRankReset()
		{
			// Moves to the first rank of the next group of three, e.g. rank 4 → 6, but never past
			// the last index of rankValue.
			rank = Math.Min(rank / 3 * 3 + 3, ExValue.rankValue.Length - 1);
			GetMaxLevel();
			// Cuts exp down to the new max level's threshold if it is above it.
			exp = Math.Min(exp, (int)growth);
		}
		#endregion

		#region Heal
		/// <summary>
		/// 失ったHPのうち per の割合を回復する費用（回復量と同じ）
		/// </summary>
		public int GetHealthCost(float per)
		{
			// Example: max 200, now 120 and per 0.5 give (80 × 0.5) = 40, truncated to an int.
			return (int)((hp.max - hp.now) * per);
		}

		public void Heal(float per)
		{
			// Heals the same amount as the cost, so per 1 restores full HP.
			hp.now += GetHealthCost(per);
		}
		#endregion

		#region Equip
		/// <summary>
		/// 装備枠 n に itemDatas[idx] を付ける（付いていた物は外す）
		/// </summary>
		public void SetEquip(int n, int idx)
		{
			// Removing first decrements the old item's equips count, so re-equipping the same item
			// leaves the count unchanged.
			RemoveEquip(n);
			// idx indexes userData.itemDatas, and the slot stores that index for RemoveEquip.
			ItemDataSet ids = GameDatas.Instance.userData.itemDatas[idx];
			equip[n].index = idx;
			equip[n].id = ids.id;
			equip[n].name = ids.name;
			ids.equips++;
			for (int i = 0; i < 2; i++)
			{
				// Slot n owns skillEquip entries 2n and 2n+1, e.g. slot 1 uses entries 2 and 3.
				skillEquip[n * 2 + i] = ids.attach[i];
			}
		}

		public void RemoveEquip(int n)
		{
			// Out-of-range or empty slots return unchanged, so RemoveEquipAll can run over every
			// slot.
			if (n < 0 || n >= equip.Count || equip[n].index == -1)
			{
				return;
			}
			ItemDataSet ids = GameDatas.Instance.userData.itemDatas[equip[n].index];
			ids.equips--;
			equip[n].Clear();
			// Fresh SkillData objects give empty ids, which SetBaseSkill skips.
			skillEquip[n * 2] = new SkillData();
			skillEquip[n * 2 + 1] = new SkillData();
		}
		public void RemoveEquipAll()
		{
			for (int i = 0; i < equip.Count; i++)
			{
				RemoveEquip(i);
			}
		}

		/// <summary>
		/// 維持費（資源工面 R005 ％だけ減る）
		/// </summary>
		public int Payment(int R005)
		{
			// Example: cost 50 and R005 20 give 50 × 80 / 100 = 40, in integer division.
			return cost * (100 - R005) / 100;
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
			// The title's attach object itself is stored, not a copy.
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
			// A title slot with index -1 is empty.
			return title.Exists(a => a.index != -1);
		}
		#endregion

		#region Skill
		/// <summary>
		/// 基本スキルを組み直す（攻撃 Z001、職種能力、称号、装備）
		/// </summary>
		public void SetBaseSkill(UnitDataSet uds, int dominion)
		{
			// Replaces the whole skill list, so leader skills added before this call are lost;
			// call SetLeaderSkill afterwards.
			skills = new UnitSkills();
			// Z001 is always added first, with power 0.
			skills.AddSkillsId("Z001", 0, location, dominion);
			foreach (SkillData sd in uds.skillBase)
			{
				if (!string.IsNullOrEmpty(sd.id)) skills.AddSkillsId(sd.id, sd.power, location, dominion);
			}
			foreach (SkillData sd in skillTitle)
			{
				// -1 is passed as the count argument, and the mode marks the skill as coming from
				// a title.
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
			// Appends to the current skills using side instead of the unit's dominion.
			foreach (SkillData sd in unitDatas.leader)
			{
				if (!string.IsNullOrEmpty(sd.id)) skills.AddSkillsId(sd.id, sd.power, location, side);
			}
		}

		/// <summary>
		/// 全スキルの名称と威力：GetSkillAll3 の各項目を {名称, 威力} の 2 件ずつ（空きは空文字）
		/// </summary>
		public List<string> GetSkillAll()
		{
			List<string> ret = new List<string>();
			foreach (string[] s in GetSkillAll3())
			{
				// Five-element entries are tactics, whose element 0 is the level, so name and
				// power start at 1; other entries start at 0.
				int n = s != null && s.Length == 5 ? 1 : 0;
				// Null entries (empty slots) still add two empty strings, so positions stay fixed.
				ret.Add(s == null ? string.Empty : s[n]);
				ret.Add(s == null ? string.Empty : s[n + 1]);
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
			// Only the first trick is shown.
			SkillData tr = trick.Count > 0 ? trick[0] : null;
			ret.Add(tr == null ? new string[] { string.Empty, string.Empty } : new string[] { PassiveName(tr.id), tr.power.ToString() });
			// The total count is 17 plus UNITDATASET_TACTICS, with empty tactics given as five
			// empty strings.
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
				// Missing or empty skills add null to keep the fixed layout.
				SkillData sd = i < lst.Count ? lst[i] : null;
				if (sd == null || string.IsNullOrEmpty(sd.id))
				{
					ret.Add(null);
					continue;
				}
				PassiveDataSet ps = ExValue.GetPassiveDataSet(sd.id);
				// A passive master entry supplies the name and description; otherwise the skill's
				// own name is used with no description.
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
				// Empty ids and ids not found in tacticsDatas both give null.
				ret.Add(td == null || string.IsNullOrEmpty(td.id) ? null : GameDatas.Instance.userData.tacticsDatas.Find(a => a.id == td.id));
			}
			return ret;
		}
		#endregion

		#region Battle
		/// <summary>
		/// 戦闘開始時に戦闘中の値を作り直す
		/// </summary>
		public void BTL_InitBattleRoundStart()
		{
			// A new battle block clears every per-battle value, and starts battle HP from the
			// current HP.
			battle = new UnitDataBattle();
			battle.HP = hp.now;
		}

		/// <summary>
		/// 呪い（H105）中の能力補正％
		/// </summary>
		public int GetCurseCorrection()
		{
			// Any active H105 lowers abilities to 90%.
			return skills.skills.GetSkillIdActiveCount("H105") > 0 ? 90 : 100;
		}

		static bool Roll(double per)
		{
			// Unity's integer Range(0, 100) gives 0–99, so per is a percent chance: per 5 succeeds
			// on rolls 0–4. Values of 0 or less never succeed, and values of 100 or more always
			// do.
			return per > UnityEngine.Random.Range(0, 100);
		}

		static void AddPanel(List<string> panel, string id)
		{
			// Adds each id only once.
			if (panel.FindIndex(a => a == id) == -1) panel.Add(id);
		}

		static double Cut(double dmg, int per)
		{
			// Reduces dmg by per percent, with per capped at 100. Example: Cut(200, 30) = 140.
			return dmg * (100 - Math.Min(100, per)) / 100.0;
		}

		/// <summary>
		/// 会心判定：√(速度差) + 必殺増加(I008) − 必殺耐性(J021、心核穿ちI018で無視)。
		/// 会心なら与ダメージ増加％ 50 + 致命必殺(I011) − 致命耐性(J022)、外れは 0
		/// </summary>
		public int BTL_CriticalDamageUp(UnitData target)
		{
			// Example: speed 60 against 35 gives √25 = 5, plus CalcI008; a slower attacker gets 0
			// here.
			double per = Math.Sqrt(Math.Max(0, SPD - target.SPD)) + battle.CalcI008;
			if (battle.CalcI018 == 0) per -= target.battle.CalcJ021;
			// The result is also stored in battle.criticalDamageUP for BTL_GetCriticalDamage, and
			// is never negative.
			battle.criticalDamageUP = Roll(per) ? Math.Max(0, 50 + battle.CalcI011 - target.battle.CalcJ022) : 0;
			return battle.criticalDamageUP;
		}

		public double BTL_GetCriticalDamage(double dmg)
		{
			// Example: criticalDamageUP 50 turns 80 damage into 120.
			return dmg * (100 + battle.criticalDamageUP) / 100.0;
		}

		/// <summary>
		/// パリング（J009）：down は相手の多段攻撃(I017)
		/// </summary>
		public bool BTL_CheckParrying(int down)
		{
			return Roll(battle.CalcJ009 - down);
		}

		/// <summary>
		/// イベイド（J010）：相手の側面攻撃(I005)・多段攻撃(I017)で減り、corval を足す
		/// </summary>
		public bool BTL_CheckEvade(DivisionData div, UnitData attacker, int corval)
		{
			return Roll(battle.CalcJ010 - attacker.battle.CalcI005 - attacker.battle.CalcI017 + corval);
		}

		/// <summary>
		/// 相手のカブト割(I012)・次元斬撃(I010)が自分の防御を削るなら表示
		/// </summary>
		public void BTL_CheckI010I012(UnitData attacker, ref List<string> panelAtt)
		{
			// Only marks the panel; the defence reduction itself is done in BTL_GetAttackDamage.
			if (attacker.battle.CalcI010 + attacker.battle.CalcI012 > 0 && DEF > 0) AddPanel(panelAtt, "I012");
		}

		/// <summary>
		/// 通常攻撃のダメージ：POW × (1 + 0.01×レベル − 0.02×√防御) × (1 − 0.02×√城壁)。
		/// 防御はカブト割(I012)・次元斬撃(I010)の％だけ無視する
		/// </summary>
		public double BTL_GetAttackDamage(DivisionData divTo, UnitData target)
		{
			// Example: I012 + I010 of 30 cuts a DEF of 100 to 70 before the square root.
			double def = Cut(target.DEF, battle.CalcI012 + battle.CalcI010);
			// Example: POW 100, level 5, effective DEF 64 and wall 25 give 100 × (1 + 0.05 − 0.16)
			// × (1 − 0.1) = 80.1.
			double dmg = POW * (1 + 0.01 * level - 0.02 * Math.Sqrt(def)) * (1 - 0.02 * Math.Sqrt(Math.Max(0, divTo.wall)));
			return dmg < 0 ? 0 : dmg;
		}

		/// <summary>
		/// counter から自分が受ける反撃ダメージ（div は自分の師団）：
		/// 通常攻撃の 50％ + 反撃倍加(I009)、自分の全力攻撃(I015)の分だけ増える
		/// </summary>
		public double BTL_GetAttackDamageCounter(DivisionData div, UnitData counter)
		{
			// Example: counter's normal damage of 80 with I009 0 and own I015 20 gives 80 × 0.5 ×
			// 1.2 = 48.
			return counter.BTL_GetAttackDamage(div, this) * (50 + counter.battle.CalcI009) / 100.0 * (100 + battle.CalcI015) / 100.0;
		}

		/// <summary>
		/// 特攻：相手の種族ごとに、特攻数（K1・special）×100％と師団の特攻（CalcK、100で無し）を足す。
		/// 相手の特攻防御(J008)％で減る
		/// </summary>
		public double BTL_GetTokkouDamage(DivisionData div, UnitData target, double dmg, ref List<string> panelEnv, ref List<string> panelDef)
		{
			double add = 0;
			for (int i = 0; i < HDDataSetDef.STRTRIBE.Count; i++)
			{
				if (target.tribe.NTCountStr(HDDataSetDef.STRTRIBE[i]) == 0) continue;
				// Counts this tribe's bonus from battle skills plus the matching special symbols
				// in the unit's own string; each point adds one full extra dmg.
				int n = battle.CalcK1[i] + special.NTCountStr(HDDataSetDef.STRSPECIAL[i]);
				if (n > 0)
				{
					add += dmg * n;
					AddPanel(panelEnv, "K" + (i + 1).ToString("000"));
				}
				if (div.battle.CalcK[i] != 100)
				{
					// Example: a division value of 150 adds half of dmg, and values under 100
					// subtract.
					add += dmg * (div.battle.CalcK[i] - 100) / 100.0;
					AddPanel(panelEnv, "TCS" + (i + 20).ToString("000"));
				}
			}
			if (add > 0 && target.battle.CalcJ008 > 0)
			{
				// Only the extra part is cut, so base dmg is never reduced by J008.
				add = Cut(add, target.battle.CalcJ008);
				AddPanel(panelDef, "J008");
			}
			return dmg + add;
		}

		public double BTL_GetTokkouDamageCounter(DivisionData div, UnitData target, double dmg, ref List<string> panelEnv, ref List<string> panelDef)
		{
			// Counter hits use the same bonus rules as normal attacks.
			return BTL_GetTokkouDamage(div, target, dmg, ref panelEnv, ref panelDef);
		}

		/// <summary>
		/// 全力攻撃（I015）：与ダメージ＋I015％
		/// </summary>
		public double BTL_GetZenryokuDamage(double dmg, ref List<string> panelAtt)
		{
			if (battle.CalcI015 <= 0) return dmg;
			AddPanel(panelAtt, "I015");
			return dmg * (100 + battle.CalcI015) / 100.0;
		}

		/// <summary>
		/// 多段攻撃（I017）：与ダメージ＋I017％、10 ごとに1回ずつ手数が増える（最低2回）
		/// </summary>
		public double BTL_GetMultiAttack(double dmg, ref int dmgCount, ref List<string> panelAtt)
		{
			if (battle.CalcI017 <= 0) return dmg;
			// Example: I017 35 gives 4 hits, while I017 5 still gives the minimum of 2; damage
			// also rises by 35% or 5%.
			dmgCount = Math.Max(2, 1 + battle.CalcI017 / 10);
			AddPanel(panelAtt, "I017");
			return dmg * (100 + battle.CalcI017) / 100.0;
		}

		/// <summary>
		/// 堅守体躯（J014）：受けるダメージ−J014％
		/// </summary>
		public double BTL_GetDiffBody(double dmg, ref List<string> panelDef)
		{
			if (battle.CalcJ014 <= 0) return dmg;
			AddPanel(panelDef, "J014");
			return Cut(dmg, battle.CalcJ014);
		}

		/// <summary>
		/// 専守防衛（J011）：受けるダメージ−J011％。挑発（P010）されていれば無効
		/// </summary>
		public double BTL_ExclusiveDefense(double dmg, ref List<string> panelDef, ref List<string> panelAtt, bool provoked)
		{
			if (battle.CalcJ011 <= 0) return dmg;
			if (provoked)
			{
				AddPanel(panelAtt, "P010");
				return dmg;
			}
			AddPanel(panelDef, "J011");
			return Cut(dmg, battle.CalcJ011);
		}

		/// <summary>
		/// 職相性：職 1～ の (job-1)%3 で三すくみ、有利 +20％（V002）・不利 −20％（V003）。職 0 は無し
		/// </summary>
		public double BTL_JobCorrect(UnitData target, double dmg, ref List<string> panelEnv)
		{
			if (job <= 0 || target.job <= 0) return dmg;
			// Rock-paper-scissors on (job − 1) mod 3. Example: job 1 against job 3 gives d = 1, so
			// ×1.2; job 1 against job 2 gives d = 2, so ×0.8; jobs 1 and 4 give 0, so no change.
			int d = ((job - 1) % 3 - (target.job - 1) % 3 + 3) % 3;
			if (d == 1)
			{
				AddPanel(panelEnv, "V002");
				return dmg * 1.2;
			}
			if (d == 2)
			{
				AddPanel(panelEnv, "V003");
				return dmg * 0.8;
			}
			return dmg;
		}

		/// <summary>
		/// 竜鱗守護（J017）：自分の反撃ダメージ otherDmg の J017％ までを受けるダメージから防ぐ。
		/// 相手の次元斬撃（I010）で無効
		/// </summary>
		public double BTL_RyurinProtect(UnitData other, double dmg, double otherDmg, ref List<string> panelDef)
		{
			if (battle.CalcJ017 <= 0 || other.battle.CalcI010 > 0 || dmg <= 0) return dmg;
			AddPanel(panelDef, "J017");
			// Example: dmg 100, otherDmg 80 and J017 50 block 40, leaving 60; the block never goes
			// below zero damage.
			return dmg - Math.Min(dmg, otherDmg * battle.CalcJ017 / 100.0);
		}

		/// <summary>
		/// 反撃耐性（I016）：受ける反撃ダメージ−I016％（最大90）
		/// </summary>
		public double BTL_GetResistDamageCounter(double dmg, ref List<string> panelDef)
		{
			if (battle.CalcI016 <= 0) return dmg;
			AddPanel(panelDef, "I016");
			// At most 90% is removed, so at least a tenth of the counter damage gets through.
			return Cut(dmg, Math.Min(90, battle.CalcI016));
		}

		/// <summary>
		/// 吸血攻撃（H013）：自分の現在HPの H013％を回復（最大HPまで）。回復量を返す
		/// </summary>
		public double BTL_DamageHeal(UnitData target, ref List<string> panelAtt)
		{
			if (battle.CalcH013 <= 0) return 0;
			AddPanel(panelAtt, "H013");
			// Integer maths: hp 150 with H013 10 heals 15, capped by the HP still missing.
			return Math.Min(hp.max - hp.now, hp.now * battle.CalcH013 / 100);
		}

		/// <summary>
		/// 自決自爆（I013）：残HP × I013％を other へ。other の自爆障壁（CalcJ023_2）％で減る
		/// </summary>
		public double BTL_DestructDamage(UnitData other, bool attacker)
		{
			// Example: hp 200, I013 50 and the target's J023_2 20 give 200 × 0.5 × 0.8 = 80.
			return Math.Max(0, hp.now * battle.CalcI013 / 100.0 * (100 - other.battle.CalcJ023_2) / 100.0);
		}

		/// <summary>
		/// 精神攻撃（I014）：当てた相手の士気を I014 減らし、先頭の相手の分を自師団のフォースにする
		/// </summary>
		public void SpriteAttack(double dmg, int i, UnitData target, DivisionData divFrom, DivisionData divTo, ref List<string> panelAtt)
		{
			if (battle.CalcI014 <= 0 || dmg <= 0) return;
			// Loyalty stops at 0.
			target.loyalty = Math.Max(0, target.loyalty - battle.CalcI014);
			// Only the hit on target index 0 raises the attacking division's force.
			if (i == 0) divFrom.force += battle.CalcI014;
			AddPanel(panelAtt, "I014");
		}

		/// <summary>
		/// 攻撃1回のフォース増減 [攻撃側の増加, 防御側の増加, 防御側の減少（側面攻撃I005、側面無効で無し）]
		/// </summary>
		public List<int> BTL_ForceUp(UnitData target, DivisionData divTo)
		{
			// The attacker and defender gains are fixed at 10 and 5; the defender's loss is the
			// side attack value unless its division has side immunity.
			int cut = divTo.GetActiveSkills("側面無効") > 0 ? 0 : battle.CalcI005;
			return new List<int> { 10, 5, cut };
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

			/// <summary>
			/// Returns 0 when max is 0, so an unset HitPoint does not divide by zero.
			/// </summary>
			public float Per { get { return max > 0 ? (float)now / max : 0f; } }
		}

		[Serializable]
		public class TitleData
		{
			/// <summary>
			/// -1 marks an empty title slot.
			/// </summary>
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
			// args follow the order power, position, side, count, mode; a call may pass only the
			// first ones.
			return skills.AddSkill(GameDatas.Instance.userData.skillList.getClassFindId(id), args);
		}

		public SkillBase AddSkillsName(string name, params int[] args)
		{
			return skills.AddSkill(GameDatas.Instance.userData.skillList.getClassFindName(name), args);
		}
	}
}
