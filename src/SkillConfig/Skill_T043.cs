/*
 * Passive skill whose execCalac, while execActive is set, adds power plus the whole-number part of
 * the assist entry's WIS_T once to divFrom.battle.CalcD004. The value goes on the owner's own
 * division as a whole. SetAbility and GetBattleCalcObj run before trickDiv is range-checked, and
 * the returned list is always empty.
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
	/// 戦意高揚Ｆ：前軍
	/// </summary>
	public class Skill_T043 : SkillBase
	{
		public Skill_T043()
		{
		}
		/// <summary>
		/// 継承先でこのメソッドを実装しないと正常に動作しません
		/// </summary>
		public override void setInfo()
		{
			this.id = "T043";
			this.type = SkillType.Passive;
			this.mode = SkillMode.Skill;
			this.name = "戦意高揚Ｆ";
			this.power = 0;
			this.hierarchy = Hierarchy;
			this.timing = SkillTiming.初期化;
			this.comment = "攻撃師団に士気高揚を追加する";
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
			// Throws InvalidCastException if dat is not a SkillBase; id, name and timing are not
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
					// Example: power 0 and WIS_T 11.9 give calcpower 11, added once to CalcD004.
					int calcpower = this.power + (int)(this.divFrom.battle.trick.assist[trickDiv].WIS_T);
					// Each active call with an in-range trickDiv adds again; nothing caps the
					// total here.
					divFrom.battle.CalcD004 += calcpower;
				}
				// Reset after each active call, so a repeat call needs trickDiv set again.
				trickDiv = -1;
			}
			return rtn;

		}

	}
}
