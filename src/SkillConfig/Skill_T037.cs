/*
 * Passive skill whose execCalac, while execActive is set, adds power plus the whole-number part of
 * divFrom's assist WIS_T to CalcN034 on every living unit of divTo. The source is divFrom and the
 * target is divTo. SetAbility and GetBattleCalcObj run before the range check, and the list
 * returned is always empty.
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
	/// 知力弱体Ｊ：前軍
	/// </summary>
	public class Skill_T037 : SkillBase
	{
		public Skill_T037()
		{
		}
		/// <summary>
		/// 継承先でこのメソッドを実装しないと正常に動作しません
		/// </summary>
		public override void setInfo()
		{
			this.id = "T037";
			this.type = SkillType.Passive;
			this.mode = SkillMode.Skill;
			this.name = "知力弱体Ｊ";
			this.power = 0;
			this.hierarchy = Hierarchy;
			this.timing = SkillTiming.オール;
			this.comment = "敵軍師団に知力弱体の能力妨害を行う";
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
					// With power 0 and WIS_T 6.6, calcpower is 6.
					int calcpower = this.power + (int)(this.divFrom.battle.trick.assist[trickDiv].WIS_T);
					for (int i = 0; i < this.divTo.divs.Length; i++)
					{
						// Units in divTo that fail CheckAlive get nothing.
						if (this.divTo.CheckAlive(i))
						{
							this.divTo.unit[i].battle.CalcN034 += calcpower;
						}
					}
				}
				// Reset so that later calls do nothing unless trickDiv is set to a fresh in-range
				// index.
				trickDiv = -1;
			}
			return rtn;
		}

	}
}
