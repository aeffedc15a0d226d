/*
 * Passive skill whose execCalac, while execActive is set, adds power plus the whole-number part of
 * an assist entry's WIS_T to CalcM033 on each living unit of divFrom. SetAbility and
 * GetBattleCalcObj run before trickDiv is checked against trickAbility.Count, and the method
 * always returns an empty list.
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
	/// 速度指揮Ｂ：前軍
	/// </summary>
	public class Skill_T031 : SkillBase
	{
		public Skill_T031()
		{
		}
		/// <summary>
		/// 継承先でこのメソッドを実装しないと正常に動作しません
		/// </summary>
		public override void setInfo()
		{
			this.id = "T031";
			this.type = SkillType.Passive;
			this.mode = SkillMode.Skill;
			this.name = "速度指揮Ｂ";
			this.power = 0;
			this.hierarchy = Hierarchy;
			this.timing = SkillTiming.オール;
			this.comment = "前線師団に速度指揮の能力支援を行う";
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
			// Throws InvalidCastException if dat is not a SkillBase; only power, count, dominion
			// and index are carried over, and the setInfo values such as id and name are not
			// copied.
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
					// With power 0 and WIS_T 15.4, calcpower is 15, because the cast drops the
					// fraction.
					int calcpower = this.power + (int)(this.divFrom.battle.trick.assist[trickDiv].WIS_T);
					for (int i = 0; i < this.divFrom.divs.Length; i++)
					{
						// Units that fail CheckAlive are skipped.
						if (this.divFrom.CheckAlive(i))
						{
							this.divFrom.unit[i].battle.CalcM033 += calcpower;
						}
					}
				}
				// Cleared after each active call, so a repeat call adds nothing unless trickDiv is
				// set again.
				trickDiv = -1;
			}
			return rtn;

		}

	}
}
