/*
 * Passive skill whose execCalac, while execActive is set, adds power plus the whole-number part of
 * an assist entry's WIS_T to CalcM1 on every living unit of divFrom. It runs SetAbility, then
 * GetBattleCalcObj, then checks trickDiv before touching any unit, and the list it returns is
 * always empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]
	/// <summary>
	/// 師団指揮Ｂ：前軍
	/// </summary>
	public class Skill_T028 : SkillBase
	{
		public Skill_T028()
		{
		}
		/// <summary>
		/// 継承先でこのメソッドを実装しないと正常に動作しません
		/// </summary>
		public override void setInfo()
		{
			this.id = "T028";
			this.type = SkillType.Passive;
			this.mode = SkillMode.Skill;
			this.name = "師団指揮Ｂ";
			this.power = 0;
			this.hierarchy = Hierarchy;
			this.timing = SkillTiming.オール;
			this.comment = "前線師団に師団指揮の能力支援を行う";
			this.count = SkillBase.MAXCOUNT;
			this.dominion = -1;
			this.index = -1;
		}

		/// <summary>
		/// 作成済みSkillを複製する
		/// </summary>
		/// <param name="dat"></param>
		public override void LoadSet(object dat)
		{
			// Throws InvalidCastException when dat is not a SkillBase; only power, count, dominion
			// and index are copied, and everything else keeps its current value.
			SkillBase src = (SkillBase)dat;

			this.power = src.power;
			this.count = src.count;
			this.dominion = src.dominion;
			this.index = src.index;

		}
		/// <summary>
		/// タイプ名を返す
		/// </summary>
		/// <returns></returns>
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}

        public override List<string> execCalac()
        {
            List<string> rtn = new List<string>();
			if (execActive)
			{
				this.divFrom.battle.trick.SetAbility(divFrom);

				GetBattleCalcObj();
				if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
				{
					// Example: power 0 and WIS_T 12.9 give calcpower 12, added once to each living
					// unit's CalcM1.
					int calcpower = this.power + (int)(this.divFrom.battle.trick.assist[trickDiv].WIS_T);
					for (int i = 0; i < this.divFrom.divs.Length; i++)
					{
						// Slots where CheckAlive is false are skipped and get no bonus.
						if (this.divFrom.CheckAlive(i))
						{
							this.divFrom.unit[i].battle.CalcM1 += calcpower;
						}
					}
				}
				// Cleared after each active call, so the next call applies nothing unless trickDiv
				// holds a new in-range index.
				trickDiv = -1;
			}
			return rtn;
		}

	}
}
