/*
 * Passive skill whose execCalac, while execActive is set, adds power plus the whole-number part of
 * divFrom's assist WIS_T to CalcN033 on each living unit of divTo. It runs SetAbility and
 * GetBattleCalcObj, then range-checks trickDiv, and it always returns an empty list.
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
	/// 速度弱体Ｊ：前軍
	/// </summary>
	public class Skill_T036 : SkillBase
	{
		public Skill_T036()
		{
		}
		/// <summary>
		/// 継承先でこのメソッドを実装しないと正常に動作しません
		/// </summary>
		public override void setInfo()
		{
			this.id = "T036";
			this.type = SkillType.Passive;
			this.mode = SkillMode.Skill;
			this.name = "速度弱体Ｊ";
			this.power = 0;
			this.hierarchy = Hierarchy;
			this.timing = SkillTiming.オール;
			this.comment = "敵軍師団に速度弱体の能力妨害を行う";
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
			// Throws InvalidCastException when dat is not a SkillBase; the copy covers only power,
			// count, dominion and index.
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
				// An out-of-range trickDiv, including -1, skips the loop, but trickDiv is still
				// reset.
				if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
				{
					// Example: power 0 and WIS_T 41.3 give 41, added to CalcN033 of each living
					// divTo unit.
					int calcpower = this.power + (int)(this.divFrom.battle.trick.assist[trickDiv].WIS_T);
					for (int i = 0; i < this.divTo.divs.Length; i++)
					{
						if (this.divTo.CheckAlive(i))
						{
							this.divTo.unit[i].battle.CalcN033 += calcpower;
						}
					}
				}
				// Reset on every active call, so a repeat call needs trickDiv set again before it
				// has any effect.
				trickDiv = -1;
			}
			return rtn;
		}

	}
}
