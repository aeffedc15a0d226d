/*
 * Runs the per-battle bookkeeping for two opposing divisions held in battleDivision, where index 0
 * is labelled the player side and index 1 the enemy. Effect tags are decoded into typed code
 * lists, merged per unit or per powered side, and re-encoded as strings; per-side summaries of
 * counted passives, assist tricks and unit icons are encoded the same way. GetInitiative builds
 * the turn order from living units, sorted by initiative and padded with extra turns from I007
 * skills, and ViewInitiativeList renders it. SetAttackTarget picks an attacker and its defender,
 * and CheckCritical must run before CheckParring because parrying reads the stored critical flag.
 * CalcC001 and CalcE003 combine per-unit percentages into one shared rate per division.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine.UI;
using DataSet;

namespace BattleSystem
{
    /// <summary>
    /// 戦闘指揮
    /// </summary>
    public partial class BattleCalc : MonoBehaviour
    {

		/// <summary>
		/// Debug text object that GetInitiative switches on each time a new turn order is built.
		/// </summary>
		public GameObject DBtext;

		/// <summary>
		/// Running totals shown in the footer line of ViewInitiativeList.
		/// </summary>
		[HideInInspector]
		public int attack, damage, score;

		public Text text;
        public bool battleStartFlg;

		public List<DataSet.DivisionData> battleDivision;

		public List<UnitBackUp> unitPre;
		/// <summary>
		/// Unit indexes into the opposing division; -1 means no target yet, and SetTarget replaces
		/// a -1 or a dead target.
		/// </summary>
		public int Player2EnemyTarget = -1, Enemy2PlayerTarget = -1;
		/// <summary>
		/// Attacker and defender side and slot, filled by SetAttackTarget and set to -1 by
		/// InitAttackTarget.
		/// </summary>
		public int attDiv, attIdx, defDiv, defIdx;
		public DataSet.UnitData att, def;
		public List<int> shift = HDDataSetDef.SetInitialize<int>(2, 0);
		double differenceOld = 0f;
		public List<BattleCommand> btlCmd;
		public int btlCmdNow;
		/// <summary>
		/// Two-entry lists, one value per side.
		/// </summary>
		private List<int> forceOld = HDDataSetDef.SetInitialize<int>(2, 0);
		private List<int> barrierOld = HDDataSetDef.SetInitialize<int>(2, 0);
		private List<int> wallsOld = HDDataSetDef.SetInitialize<int>(2, 0);
		public List<string> margeTag;
		public List<string> tags;
		private List<DefendCode> defendCode;
		private List<BarrierValueCode> barrierCode;
		private List<WallsValueCode> wallsCode;
		private List<ForceValueCode> forceCode;
		private List<UpdateCode> updateCode;
		public HDDataSetDef.ENUMTIMINGNOW timingNow;
		public int targetH101 = -1,saleIngot;
		public int powerH101;
		public bool flgJ020;
		bool H104;

		/// <summary>
		/// Turn order built by GetInitiative; initiativeListNo is the cursor into it and is reset
		/// to 0 there.
		/// </summary>
		private List<InitiativeData> initiativeList;
        public int initiativeListNo;
        public bool unitBattleEndFlg = false;
        public bool unLockFlag = false;

        public List<DataSet.UnitData> tacticsUD;
        public List<int> tacticsCost;

		/// <summary>
		/// One entry per side; each entry's count list is aligned index by index with
		/// countPassiveListId.
		/// </summary>
		public List<BattleCountPassiveList> countPassiveList = HDDataSetDef.SetInitialize<BattleCountPassiveList>(2);
		public List<string> countPassiveListId;
		public int attackCount;
		/// <summary>
		/// Results of the last CheckCritical, CheckParring and CheckEvade calls, kept so later
		/// checks can read them.
		/// </summary>
		bool critical;
		int criticalUp;
		bool parring;
		bool evade;
		/// <summary>
		/// Reset to -1 whenever GetInitiative builds a new turn order.
		/// </summary>
		public int preAttackSide = -1, preAttackIndex = -1;
		public bool flgCalcE001002;
		public bool flgCalcJ023024;

		private BattleView BV;

        /// <summary>
        /// These properties read straight through to the shared GameDatas user data, so changes are
        /// seen by every user of that data.
        /// </summary>
        public DataSet.UnitDataControl unitData { get { return GameDatas.Instance.userData.UnitData; } }
        public DataSet.DivisionDataControl divisionData { get { return GameDatas.Instance.userData.Divisions; } }
        public DataSet.FieldMapSaveSet fieldMap { get { return GameDatas.Instance.userData.fieldMap; } }

        /// <summary>
        /// Keeps each side's current target unless it is -1 or dead; otherwise the opposing
        /// division picks a new one from the attacking division's target setting.
        /// </summary>
        public void SetTarget()
		{
			Enemy2PlayerTarget = Enemy2PlayerTarget == -1 || battleDivision[0].unit[Enemy2PlayerTarget].DEATH ? battleDivision[0].GetTarget(battleDivision[1].target) : Enemy2PlayerTarget;
			Player2EnemyTarget = Player2EnemyTarget == -1 || battleDivision[1].unit[Player2EnemyTarget].DEATH ? battleDivision[1].GetTarget(battleDivision[0].target) : Player2EnemyTarget;
		}

		public DataSet.GameData gamedata
		{
			get
			{
				return GameDatas.Instance.userData.gameData;
			}
			set
			{
				GameDatas.Instance.userData.gameData = value;
			}
		}

        public List<DataSet.TacticsDataSet> tacticsData { get { return GameDatas.Instance.userData.tacticsDatas; } }

        public List<DataSet.ItemDataSet> itemdata { get { return GameDatas.Instance.userData.itemDatas; } }

        public DataSet.ForceData force
		{
			get
			{
				return GameDatas.Instance.userData.forceData;
			}
			set
			{
				GameDatas.Instance.userData.forceData = value;
			}
		}

		/// <summary>
		/// Creates the two division slots and empty code lists; BattleView must be on the same
		/// GameObject.
		/// </summary>
		void Start()
		{
			battleDivision = HDDataSetDef.SetInitialize<DataSet.DivisionData>(2);
			tags = new List<string>();
			NewCodeList();
			BV = GetComponent<BattleView>();
            battleStartFlg = true;
		}

		private void NewCodeList()
		{
			defendCode = new List<DefendCode>();
			barrierCode = new List<BarrierValueCode>();
			wallsCode = new List<WallsValueCode>();
			forceCode = new List<ForceValueCode>();
			updateCode = new List<UpdateCode>();
		}

		/// <summary>
		/// Appends a decoded code to the list named by tag[0]; tags with any other first element
		/// are ignored.
		/// </summary>
		private void TagDecode(string[] tag)
		{
			switch (tag[0])
			{
				case "defense":
					defendCode.Add(new DefendCode());
					defendCode[defendCode.Count - 1].Decode(tag);
					break;
				case "barrier":
					barrierCode.Add(new BarrierValueCode());
					barrierCode[barrierCode.Count - 1].Decode(tag);
					break;
				case "walls":
					wallsCode.Add(new WallsValueCode());
					wallsCode[wallsCode.Count - 1].Decode(tag);
					break;
				case "force":
					forceCode.Add(new ForceValueCode());
					forceCode[forceCode.Count - 1].Decode(tag);
					break;
				case "update":
					updateCode.Add(new UpdateCode());
					updateCode[updateCode.Count - 1].Decode(tag);
					break;
			}
		}

		/// <summary>
		/// Groups defense codes by unit and empties defendCode. For one unit, status[0] keeps the
		/// maximum, status[1] comes from the first entry, status[2] to [5] and ailments are summed,
		/// and every damage value is added into damage[0]. Example: entries for unit 3 with damage
		/// [10,5] and [7] give damage[0] = 10+5+7 = 22.
		/// </summary>
		private List<string> MargeDefendCode()
		{
			List<string> tags = new List<string>();
			List<DefendCode> wkcode = new List<DefendCode>();
			if (defendCode != null)
			{
				while (defendCode.Count > 0)
				{
					wkcode.Add(CloneObj.CloneObject<DefendCode>(defendCode[0]));
					// Folds the first entry's own extra damage values into damage[0] before the
					// others are added.
					for (int j = 1; j < wkcode[wkcode.Count - 1].damage.Count; j++)
					{
						wkcode[wkcode.Count - 1].damage[0] += wkcode[wkcode.Count - 1].damage[j];
					}
					for (int i = 1; i < defendCode.Count; i++)
					{
						if (wkcode[wkcode.Count - 1].unit == defendCode[i].unit)
						{
							if (wkcode[wkcode.Count - 1].status[0] < defendCode[i].status[0])
								wkcode[wkcode.Count - 1].status[0] = defendCode[i].status[0];
							wkcode[wkcode.Count - 1].status[2] += defendCode[i].status[2];
							wkcode[wkcode.Count - 1].status[3] += defendCode[i].status[3];
							wkcode[wkcode.Count - 1].status[4] += defendCode[i].status[4];
							wkcode[wkcode.Count - 1].status[5] += defendCode[i].status[5];
							for (int j = 0; j < defendCode[i].damage.Count; j++)
							{
								wkcode[wkcode.Count - 1].damage[0] += defendCode[i].damage[j];
							}
							for (int j = 0; j < defendCode[i].ailment.Count; j++)
							{
								// Ailments are summed element-wise into the first entry's list, so
								// it needs at least as many elements as each later entry.
								wkcode[wkcode.Count - 1].ailment[j] += defendCode[i].ailment[j];
							}
						}
					}
					// Removes every entry for this unit, including the one just cloned, so the
					// outer loop ends once each unit has been handled once.
					defendCode.RemoveAll(a => a.unit == wkcode[wkcode.Count - 1].unit);
				}
				foreach (var code in wkcode)
				{
					tags.Add(code.Encode());
				}
			}
			return tags;
		}

		/// <summary>
		/// Groups barrier codes by powered side and empties barrierCode; value[0] keeps the minimum
		/// and value[1] the maximum. Example: ranges (20,50) and (10,40) on one side merge to
		/// (10,50).
		/// </summary>
		private List<string> MargeBarrierCode()
		{
			List<string> tags = new List<string>();
			List<BarrierValueCode> wkcode = new List<BarrierValueCode>();
			if (barrierCode != null)
			{
				while (barrierCode.Count > 0)
				{
					wkcode.Add(CloneObj.CloneObject<BarrierValueCode>(barrierCode[0]));
					for (int i = 1; i < barrierCode.Count; i++)
					{
						if (wkcode[wkcode.Count - 1].powered == barrierCode[i].powered)
						{
							wkcode[wkcode.Count - 1].value[0] = wkcode[wkcode.Count - 1].value[0] > barrierCode[i].value[0] ? barrierCode[i].value[0] : wkcode[wkcode.Count - 1].value[0];
							wkcode[wkcode.Count - 1].value[1] = wkcode[wkcode.Count - 1].value[1] < barrierCode[i].value[1] ? barrierCode[i].value[1] : wkcode[wkcode.Count - 1].value[1];
						}
					}
					barrierCode.RemoveAll(a => a.powered == wkcode[wkcode.Count - 1].powered);
				}
				foreach (var code in wkcode)
				{
					tags.Add(code.Encode());
				}
			}
			return tags;
		}

		/// <summary>
		/// Same min/max merge as MargeBarrierCode, applied to wall codes.
		/// </summary>
		private List<string> MargeWallsCode()
		{
			List<string> tags = new List<string>();
			List<WallsValueCode> wkcode = new List<WallsValueCode>();
			if (wallsCode != null)
			{
				while (wallsCode.Count > 0)
				{
					wkcode.Add(CloneObj.CloneObject<WallsValueCode>(wallsCode[0]));
					for (int i = 1; i < wallsCode.Count; i++)
					{
						if (wkcode[wkcode.Count - 1].powered == wallsCode[i].powered)
						{
							wkcode[wkcode.Count - 1].value[0] = wkcode[wkcode.Count - 1].value[0] > wallsCode[i].value[0] ? wallsCode[i].value[0] : wkcode[wkcode.Count - 1].value[0];
							wkcode[wkcode.Count - 1].value[1] = wkcode[wkcode.Count - 1].value[1] < wallsCode[i].value[1] ? wallsCode[i].value[1] : wkcode[wkcode.Count - 1].value[1];
						}
					}
					wallsCode.RemoveAll(a => a.powered == wkcode[wkcode.Count - 1].powered);
				}
				foreach (var code in wkcode)
				{
					tags.Add(code.Encode());
				}
			}
			return tags;
		}

		/// <summary>
		/// Same min/max merge as MargeBarrierCode, applied to force codes.
		/// </summary>
		private List<string> MargeForceCode()
		{
			List<string> tags = new List<string>();
			List<ForceValueCode> wkcode = new List<ForceValueCode>();
			if (forceCode != null)
			{
				while (forceCode.Count > 0)
				{
					wkcode.Add(CloneObj.CloneObject<ForceValueCode>(forceCode[0]));
					for (int i = 1; i < forceCode.Count; i++)
					{
						if (wkcode[wkcode.Count - 1].powered == forceCode[i].powered)
						{
							wkcode[wkcode.Count - 1].value[0] = wkcode[wkcode.Count - 1].value[0] > forceCode[i].value[0] ? forceCode[i].value[0] : wkcode[wkcode.Count - 1].value[0];
							wkcode[wkcode.Count - 1].value[1] = wkcode[wkcode.Count - 1].value[1] < forceCode[i].value[1] ? forceCode[i].value[1] : wkcode[wkcode.Count - 1].value[1];
						}
					}
					forceCode.RemoveAll(a => a.powered == wkcode[wkcode.Count - 1].powered);
				}
				foreach (var code in wkcode)
				{
					tags.Add(code.Encode());
				}
			}
			return tags;
		}

		/// <summary>
		/// Groups update codes by both powered side and unit, summing status[0] to [3] and ailments
		/// element-wise, and empties updateCode.
		/// </summary>
		private List<string> MargeUpdateCode()
		{
			List<string> tags = new List<string>();
			List<UpdateCode> wkcode = new List<UpdateCode>();
			if (updateCode != null)
			{
				while (updateCode.Count > 0)
				{
					wkcode.Add(CloneObj.CloneObject<UpdateCode>(updateCode[0]));
					for (int i = 1; i < updateCode.Count; i++)
					{
						if (wkcode[wkcode.Count - 1].powered == updateCode[i].powered
							&& wkcode[wkcode.Count - 1].unit == updateCode[i].unit)
						{
							wkcode[wkcode.Count - 1].status[0] += updateCode[i].status[0];
							wkcode[wkcode.Count - 1].status[1] += updateCode[i].status[1];
							wkcode[wkcode.Count - 1].status[2] += updateCode[i].status[2];
							wkcode[wkcode.Count - 1].status[3] += updateCode[i].status[3];
							for (int j = 0; j < updateCode[i].ailment.Count; j++)
							{
								wkcode[wkcode.Count - 1].ailment[j] += updateCode[i].ailment[j];
							}
						}
					}
					updateCode.RemoveAll(a => a.powered == wkcode[wkcode.Count - 1].powered && a.unit == wkcode[wkcode.Count - 1].unit);
				}
				foreach (var code in wkcode)
				{
					tags.Add(code.Encode());
				}
			}
			return tags;
		}

		/// <summary>
		/// Concatenates merged tags in the fixed order defense, barrier, walls, force, update. Each
		/// merge empties its source list, so a second call without new TagDecode calls yields an
		/// empty list.
		/// </summary>
		private List<string> MargeCode()
		{
			List<string> retTags;
			List<string> tags = new List<string>();
			if ((retTags = MargeDefendCode()) != null) tags.AddRange(retTags);
			if ((retTags = MargeBarrierCode()) != null) tags.AddRange(retTags);
			if ((retTags = MargeWallsCode()) != null) tags.AddRange(retTags);
			if ((retTags = MargeForceCode()) != null) tags.AddRange(retTags);
			if ((retTags = MargeUpdateCode()) != null) tags.AddRange(retTags);
			return tags;
		}

		/// <summary>
		/// Loads the passive data set and keeps the ids whose type is above 0; their order fixes
		/// the index used by countPassiveList.
		/// </summary>
		public void SetCountPassiveListId()
		{
			List<PassiveDataSet> PassiveData = BinaryLoad.ReadDataSet<PassiveDataSet>();
			countPassiveListId = new List<string>();
			foreach (var item in PassiveData)
			{
				if (item.type > 0)
					countPassiveListId.Add(item.id);
			}
		}

		/// <summary>
		/// Needs SetCountPassiveListId first, because each side's count list is sized to
		/// countPassiveListId and filled by the division through the ref argument.
		/// </summary>
		public void SetCountPassoveList()
		{
			for (int i = 0; i < battleDivision.Count; i++)
			{
				countPassiveList[i].count = HDDataSetDef.SetInitialize<int>(countPassiveListId.Count, 0);
				battleDivision[i].GetCountPassive(countPassiveListId, ref countPassiveList[i].count);
			}
		}

		/// <summary>
		/// Builds one encoded summary per side. It lists the counted passives present on that side,
		/// then every assist trick with a computed power, then one icon per unit slot. Every
		/// passive and trick id must be present in PassiveData, because Find returns null when an
		/// id is missing.
		/// </summary>
		public List<string> TagMakeDiviInfo()
		{
			List<string> tags = new List<string>();
			List<DiviSionInfoCode> divis = new List<DiviSionInfoCode> { new DiviSionInfoCode(), new DiviSionInfoCode() };
			List<PassiveDataSet> PassiveData = BinaryLoad.ReadDataSet<PassiveDataSet>();
			SetCountPassiveListId();
			SetCountPassoveList();
			for (int i = 0; i < countPassiveList.Count; i++)
			{
				for (int j = 0; j < countPassiveList[i].count.Count; j++)
				{
					// Passives of the battlefield-trigger type are skipped here; battlefield
					// entries come only from assist tricks below.
					if (PassiveData.Find(a => a.id == countPassiveListId[j]).type == (int)HDDataSetDef.ENUMPASSIVETYPE.戦場発動型) continue;
					if (countPassiveList[i].GetCount(j) > 0)
					{
						divis[i].skills.Add(new DiviSionInfoCode.Skills(PassiveData.Find(a => a.id == countPassiveListId[j]).type, PassiveData.Find(a => a.id == countPassiveListId[j]).id, PassiveData.Find(a => a.id == countPassiveListId[j]).name + "　", countPassiveList[i].GetCount(j)));
						// powerd is set to the side index only when that side has at least one
						// counted passive.
						divis[i].powerd = i;
					}
				}
				
					for (int j = 0; j < battleDivision[i].battle.trick.assist.Count; j++)
					{
						// T039 reports the highest active level from GetT039, T038 uses its own
						// power calculation, and any other trick uses its base power plus its
						// integer WIS_T.
						if (battleDivision[i].battle.trick.assist[j].trick[0].id == "T039")
						{
							divis[i].skills.Add(new DiviSionInfoCode.Skills((int)HDDataSetDef.ENUMPASSIVETYPE.戦場発動型, battleDivision[i].battle.trick.assist[j].trick[0].id,
																			PassiveData.Find(a => a.id == battleDivision[i].battle.trick.assist[j].trick[0].id).name,
																			GetT039(battleDivision[i].battle.trick.assist[j].BTL_CalcTrickSkillT039())));
						}
						else if (battleDivision[i].battle.trick.assist[j].trick[0].id == HDDataSetDef.STRT038)
						{
							divis[i].skills.Add(new DiviSionInfoCode.Skills((int)HDDataSetDef.ENUMPASSIVETYPE.戦場発動型, battleDivision[i].battle.trick.assist[j].trick[0].id,
																			PassiveData.Find(a => a.id == battleDivision[i].battle.trick.assist[j].trick[0].id).name,
																			battleDivision[i].battle.trick.assist[j].BTL_CalcTrickSkillPower(HDDataSetDef.STRT038, 1)));
						}
						else
						{
							divis[i].skills.Add(new DiviSionInfoCode.Skills((int)HDDataSetDef.ENUMPASSIVETYPE.戦場発動型, battleDivision[i].battle.trick.assist[j].trick[0].id,
																			PassiveData.Find(a => a.id == battleDivision[i].battle.trick.assist[j].trick[0].id).name,
																			battleDivision[i].battle.trick.assist[j].trick[0].power + (int)battleDivision[i].battle.trick.assist[j].WIS_T));
						}
					}
					for (int j = 0; j < battleDivision[i].unit.Length; j++)
				{
					// Empty or invalid slots add the NULL placeholder, so icon positions stay
					// aligned with unit slots.
					if (battleDivision[i].CheckUnit(j))
						divis[i].icon.Add(battleDivision[i].unit[j].unitDatas.image1[4]);
					else
						divis[i].icon.Add(HDDataSetDef.NULL);
				}

				tags.Add(divis[i].Encode());

			}

			return tags;
		}

		/// <summary>
		/// Returns the 1-based position of the last positive entry, or 0 if none is positive; for
		/// [0,3,0,2,0] the result is 4.
		/// </summary>
		private int GetT039(List<int> t039)
		{
			int ret = 0;
			for (int i = 0; i < t039.Count; i++)
			{
				if (t039[i] > 0) ret = i + 1;
			}
			return ret;
		}

        private void InitAttackTarget()
        {
            attDiv = defDiv = -1;
            attIdx = defIdx = -1;
            att = def = null;
        }
		/// <summary>
		/// Returns true only when both an attacker and a defender were found. On failure att or def
		/// stays null, but attDiv and attIdx still hold the requested values.
		/// </summary>
		public bool SetAttackTarget(int attackSide, int attackIndex)
		{
			bool ret = false;
            InitAttackTarget();
            attDiv = attackSide;
			attIdx = attackIndex;
			if (attDiv < 2 && attIdx < battleDivision[attDiv].unit.Length && battleDivision[attDiv].unit[attIdx] != null && battleDivision[attDiv].divs[attIdx] > -1)
			{
				att = battleDivision[attDiv].unit[attIdx];
				defDiv = attDiv == 0 ? 1 : 0;
				// The defender is always on the other side, chosen by the defending division from
				// the attacker's target setting.
				defIdx = battleDivision[defDiv].GetTarget(battleDivision[attDiv].target);
				if (defIdx < battleDivision[defDiv].unit.Length && battleDivision[defDiv].unit[defIdx] != null && battleDivision[defDiv].divs[defIdx] > -1)
				{
					def = battleDivision[defDiv].unit[defIdx];
					ret = true;
				}
			}
			return ret;
		}

		/// <summary>
		/// Selection sort by descending value on copies of the input. The strict comparison keeps
		/// the earlier of equal values, so ties stay in input order: values [5,9,9,3] come out as
		/// 9, 9, 5, 3, with the first 9 taken first.
		/// </summary>
		private List<InitiativeData> SortInitiative(List<InitiativeData> dat)
		{
			List<InitiativeData> wk = new List<InitiativeData>();
			List<InitiativeData> ret = new List<InitiativeData>();
			
			foreach (InitiativeData item in dat)
			{
				wk.Add(new InitiativeData(item));
			}
			
			while (wk.Count > 0)
			{
				InitiativeData cur = wk[0];
				int maxidx = 0;
				for (int i = 1; i < wk.Count; i++)
				{
					if (cur.value < wk[i].value)
					{
						cur = wk[i];
						maxidx = i;
					}
				}
				ret.Add(new InitiativeData(cur));
				wk.RemoveAt(maxidx);
			}
			return ret;
		}

		/// <summary>
		/// Gives units with active I007 skills extra turns. Their powers are summed, each full 100
		/// adds one copy, and the remainder is the percent chance of one more. Example: a total of
		/// 150 always adds one copy and adds a second half the time.
		/// </summary>
		public void SetI007()
		{
			for (int i = 0; i < initiativeList.Count; i++)
			{
				List<SkillConfig.SkillBase> wks = initiativeList[i].unit.skills.skills.GetSkillId(new string[] { "I007" });
				wks.RemoveAll(a => !a.execActive);
				int total = 0;
				foreach (var skill in wks)
				{
					total += skill.Power;
				}
				int insertnum = 0;
				if (total > 0)
				{
					insertnum = total % 100 > UnityEngine.Random.Range(0, 100) ? 1 + total / 100 : total / 100;
				}
				for  (int j = 0; j < insertnum; j++)
				{
					var wk = new InitiativeData(initiativeList[i]);
					// Copies go directly after the original, and the pre-increment moves i past
					// each one, so copies are never processed for I007 themselves.
					initiativeList.Insert(++i, wk);
				}
			}
		}

		/// <summary>
		/// SetH101 runs before the list is built. The list then takes only valid, living units from
		/// both sides, is sorted by initiative and expanded by I007. Finally the cursor, end and
		/// unlock flags and the previous attacker are reset.
		/// </summary>
		public void GetInitiative()
        {
			SetH101();
			initiativeList = new List<InitiativeData>();
			for (int i = 0; i < battleDivision.Count; i++)
			{
				for (int j = 0; j < battleDivision[i].unit.Length; j++)
				{
					if (battleDivision[i].CheckUnit(j) && !battleDivision[i].unit[j].DEATH)
					{
						initiativeList.Add(new InitiativeData(i, j, battleDivision[i].unit[j], battleDivision[i].unit[j].battle.initiative));
					}
				}
			}
			initiativeList = SortInitiative(initiativeList);
			SetI007();
            initiativeListNo = 0;
            unitBattleEndFlg = false;
            unLockFlag = false;
			preAttackIndex = -1;
			preAttackSide = -1;
            DBtext.SetActive(true);
        }

        /// <summary>
        /// Renders the turn order as rich text. The entry at no is red and bold, side 1 is cyan and
        /// others white. A dead unit's colour becomes black even when it is the current entry.
        /// </summary>
        public void ViewInitiativeList(int no)
        {
            StringBuilder ret = new StringBuilder();
			for (int i = 0; i < initiativeList.Count; i++)
			{
				string vcolor;
				string vbef, vaft;
				if (i == no)
				{
					vcolor = "red";
					vbef = "<b>";
					vaft = "</b>";
				}
				else if (initiativeList[i].side == 1)
				{
					vcolor = "cyan";
					vbef = string.Empty;
					vaft = string.Empty;
				}
				else
				{
					vcolor = "white";
					vbef = string.Empty;
					vaft = string.Empty;
				}

				if (initiativeList[i].unit.DEATH)
				{
					vcolor = "black";
				}

				ret.Append(string.Format("<color={0}>{1}{2:00}順. 勢力：{3}　val:{4:000}　【{5}(HP{6}/M:{8})】{7}</color>\n"
											,vcolor, vbef, i, initiativeList[i].side == 0 ? "自軍" : "敵軍", initiativeList[i].value, initiativeList[i].unit.unique, initiativeList[i].unit.hp.now, vaft, initiativeList[i].unit.battle.CalcH104));
			}
			// Appends the attack, damage and score totals after the list.
			ret.Append(string.Format("\n戦果：" + attack + "  被害：" + damage + "　スコア" + score));
			text.text = ret.ToString();
        } 
        
		/// <summary>
		/// Stores the attacker's critical bonus against the defender in criticalUp and sets
		/// critical when that bonus is above 0.
		/// </summary>
		public bool CheckCritical()
		{
			return critical = (criticalUp = att.BTL_CriticalDamageUp(def)) > 0;
		}
		/// <summary>
		/// Needs CheckCritical first. Parrying is tried only when the last check found no critical
		/// and the attacker has no STRSPECIAL[9] special; otherwise parring is false.
		/// </summary>
		public bool CheckParring()
		{
			return parring = !critical && att.special.NTCountStr(HDDataSetDef.STRSPECIAL[9]) == 0 ? def.BTL_CheckParrying(0) : false;
		}

		/// <summary>
		/// Evasion is checked only for the skill named 次元斬撃; every other skill sets evade to false.
		/// </summary>
		public bool CheckEvade(string skillname, int corval)
		{
			return evade = skillname == "次元斬撃" ? def.BTL_CheckEvade(battleDivision[defDiv], att, corval) : false;
		}

		/// <summary>
		/// Combines every contributing unit's C001 percentage p on a side as 100 × (1 − Π(100 −
		/// p)/100), then writes that rate to each valid unit on the side. Example: 30 and 50 give a
		/// down value of 70 × 50 = 3500 and a rate value of 100, so (10000 − 3500)/100 = 65. A
		/// single 30 gives 30, and a side with no contributor gets 0.
		/// </summary>
		public void CalcC001()
		{
			for (int i = 0; i < battleDivision.Count; i++)
			{
				ulong base3DEFDown = 0, base3DEFDuplicateRate = 0;
                for (int j = 0; j < battleDivision[i].unit.Length; j++)
                {
                    if (battleDivision[i].CheckUnit(j) && battleDivision[i].unit[j].battle.CalcC001 > 0)
                    {
						// A value of 100 or more zeroes the product, and later multiplications
						// keep it zero, so the side's rate becomes 100. Both products grow by up
						// to a factor of 100 for each contributing unit.
						base3DEFDown = (ulong)(battleDivision[i].unit[j].battle.CalcC001 >= 100 ? 0L : base3DEFDuplicateRate == 0 ? 100 - battleDivision[i].unit[j].battle.CalcC001 : (long)base3DEFDown * (100 - battleDivision[i].unit[j].battle.CalcC001));
						base3DEFDuplicateRate = (ulong)(base3DEFDuplicateRate == 0 ? 1 : base3DEFDuplicateRate * 100);
                    }
                }
				double base3targetRate = base3DEFDuplicateRate == 0 ? 0f : (((double)base3DEFDuplicateRate * 100) - base3DEFDown) / base3DEFDuplicateRate;
                for (int j = 0; j < battleDivision[i].divs.Length; j++)
                {
                    if (!battleDivision[i].CheckUnit(j)) continue;
					battleDivision[i].unit[j].battle.CalcC001_2 = base3targetRate;
                }
            }
		}

		/// <summary>
		/// Same percentage combination as CalcC001, using each unit's E003 value and storing the
		/// result in CalcE003_2.
		/// </summary>
		public void CalcE003()
		{
			for (int i = 0; i < battleDivision.Count; i++)
			{
				ulong base3DEFDown = 0, base3DEFDuplicateRate = 0;
				for (int j = 0; j < battleDivision[i].unit.Length; j++)
				{
					if (battleDivision[i].CheckUnit(j) && battleDivision[i].unit[j].battle.CalcE003 > 0)
					{
						base3DEFDown = (ulong)(battleDivision[i].unit[j].battle.CalcE003 >= 100 ? 0L : base3DEFDuplicateRate == 0 ? 100 - battleDivision[i].unit[j].battle.CalcE003 : (long)base3DEFDown * (100 - battleDivision[i].unit[j].battle.CalcE003));
						base3DEFDuplicateRate = (ulong)(base3DEFDuplicateRate == 0 ? 1 : base3DEFDuplicateRate * 100);
					}
				}
				double base3targetRate = base3DEFDuplicateRate == 0 ? 0f : (((double)base3DEFDuplicateRate * 100) - base3DEFDown) / base3DEFDuplicateRate;
				for (int j = 0; j < battleDivision[i].divs.Length; j++)
				{
					if (!battleDivision[i].CheckUnit(j)) continue;
					battleDivision[i].unit[j].battle.CalcE003_2 = base3targetRate;
				}
			}
		}
	}
}
