/*
 * Passive skill whose execCalac, while execActive is set, adds the first 14 values returned by the
 * assist entry's BTL_CalcTrickSkillT039 element by element into divFrom.battle.CalcR004. Unlike a
 * maximum, the amounts add up on every call. SetAbility and GetBattleCalcObj run first, and the
 * returned list is always empty.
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
	/// 撃破金運Ｒ：前線
	/// </summary>
	public class Skill_T039 : SkillBase
	{
		public Skill_T039()
		{
		}
		/// <summary>
		/// 継承先でこのメソッドを実装しないと正常に動作しません
		/// </summary>
		public override void setInfo()
		{
			this.id = "T039";
			this.type = SkillType.Passive;
			this.mode = SkillMode.Skill;
			this.name = "撃破金運Ｒ";
			this.power = 0;
			this.hierarchy = Hierarchy;
			this.timing = SkillTiming.報酬;
			this.comment = "敵軍撃破時に撃破金運支援を行う。";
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
			// Throws InvalidCastException if dat is not a SkillBase; the copy covers only the four
			// numeric fields.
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
					List<int> addgold = this.divFrom.battle.trick.assist[trickDiv].BTL_CalcTrickSkillT039();
					// The count is fixed at 14: addgold and CalcR004 each need at least 14 entries
					// or indexing throws, and any entries past 14 are ignored.
					for (int i = 0; i < 14; i++)
					{
						// Example: CalcR004[0] of 100 plus addgold[0] of 25 gives 125, and a
						// second active call would add 25 again.
						this.divFrom.battle.CalcR004[i] += addgold[i];
					}

				}
				// Reset so that the next call adds nothing unless trickDiv is set again.
				trickDiv = -1;
			}
			return rtn;
		}

	}
}
