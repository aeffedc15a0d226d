/*
 * Passive skill whose execCalac, while execActive is set, adds power plus the whole-number part of
 * divFrom's assist WIS_T to CalcN1 on every living unit of divTo. The strength comes from one
 * division and the change lands on the other. The method always returns an empty list.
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
	/// 師団弱体Ｊ：前軍
	/// </summary>
	public class Skill_T033 : SkillBase
	{
		public Skill_T033()
		{
		}
		/// <summary>
		/// 継承先でこのメソッドを実装しないと正常に動作しません
		/// </summary>
		public override void setInfo()
		{
			this.id = "T033";
			this.type = SkillType.Passive;
			this.mode = SkillMode.Skill;
			this.name = "師団弱体Ｊ";
			this.power = 0;
			this.hierarchy = Hierarchy;
			this.timing = SkillTiming.オール;
			this.comment = "敵軍師団に師団弱体の能力妨害を行う";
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
			// and index are copied.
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
					// calcpower is taken from divFrom's assist, not from divTo; power 0 and WIS_T
					// 25.6 give 25.
					int calcpower = this.power + (int)(this.divFrom.battle.trick.assist[trickDiv].WIS_T);
					// Both the loop bound and the alive check use divTo, so divFrom's units are
					// not changed.
					for (int i = 0; i < this.divTo.divs.Length; i++)
					{
						if (this.divTo.CheckAlive(i))
						{
							this.divTo.unit[i].battle.CalcN1 += calcpower;
						}
					}
				}
				// Reset on each active call, so a repeat call does nothing unless trickDiv is set
				// again.
				trickDiv = -1;
			}
			return rtn;
		}

	}
}
