/*
 * Passive skill whose execCalac, while execActive is set, adds power plus the whole-number part of
 * divFrom's assist WIS_T to CalcN032 on every living unit of divTo. The value is computed from
 * divFrom's assist but written to the opposing division's units. An empty list is always returned.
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
	/// 防御弱体Ｊ：前軍
	/// </summary>
	public class Skill_T035 : SkillBase
	{
		public Skill_T035()
		{
		}
		/// <summary>
		/// 継承先でこのメソッドを実装しないと正常に動作しません
		/// </summary>
		public override void setInfo()
		{
			this.id = "T035";
			this.type = SkillType.Passive;
			this.mode = SkillMode.Skill;
			this.name = "防御弱体Ｊ";
			this.power = 0;
			this.hierarchy = Hierarchy;
			this.timing = SkillTiming.オール;
			this.comment = "敵軍師団に防御弱体の能力妨害を行う";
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
			// Throws InvalidCastException if dat is not a SkillBase; only the four numeric fields
			// are copied.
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
					// With power 0 and WIS_T 9.5, calcpower is 9 because the cast truncates.
					int calcpower = this.power + (int)(this.divFrom.battle.trick.assist[trickDiv].WIS_T);
					// The loop runs over divTo, so divFrom's own units are left unchanged.
					for (int i = 0; i < this.divTo.divs.Length; i++)
					{
						if (this.divTo.CheckAlive(i))
						{
							this.divTo.unit[i].battle.CalcN032 += calcpower;
						}
					}
				}
				// Cleared so that a repeat call does nothing until trickDiv is set to a new
				// in-range index.
				trickDiv = -1;
			}
			return rtn;
		}

	}
}
