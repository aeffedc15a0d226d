/*
 * Passive skill whose execCalac, while execActive is set, adds (average assist level + 50) times
 * calcpower to divFrom.battle.CalcD003. calcpower is power plus the whole-number part of the
 * assist entry's WIS_T, and the average comes from the levels of that assist entry's units.
 * SetAbility and GetBattleCalcObj run first, and the returned list is always empty.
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
	/// バリアーＦ：前軍
	/// </summary>
	public class Skill_T042 : SkillBase
	{
		public Skill_T042()
		{
		}
		/// <summary>
		/// 継承先でこのメソッドを実装しないと正常に動作しません
		/// </summary>
		public override void setInfo()
		{
			this.id = "T042";
			this.type = SkillType.Passive;
			this.mode = SkillMode.Skill;
			this.name = "バリアーＦ";
			this.power = 0;
			this.hierarchy = Hierarchy;
			this.timing = SkillTiming.初期化;
			this.comment = "攻撃師団にバリアーを追加する";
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
			// Throws InvalidCastException when dat is not a SkillBase; only the four numeric
			// fields are copied.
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
					int calcpower = this.power + (int)(this.divFrom.battle.trick.assist[trickDiv].WIS_T);
					Debug.Log("trickDiv="+ trickDiv);
					int averageLevel = 0;
					int total = 0;
					for (int i = 0; i < this.divFrom.battle.trick.assist[trickDiv].divs.Length; i++)
					{
						// Only slots that pass CheckUnit add their level, and the levels come from
						// the assist entry's units rather than divFrom's.
						if (this.divFrom.battle.trick.assist[trickDiv].CheckUnit(i))	total += divFrom.battle.trick.assist[trickDiv].unit[i].level;
					}
					// The divisor is a fixed 6, not the number of units counted, so fewer units
					// lower the result. Integer division drops the remainder: a total of 130 gives
					// 21.
					averageLevel = total / 6;
					// With averageLevel 21 and calcpower 40, CalcD003 grows by (21 + 50) * 40 =
					// 2840. A calcpower of 0 adds nothing, whatever the levels are.
					this.divFrom.battle.CalcD003 += (averageLevel + 50) * calcpower;
				}
				// Reset so that a repeat call adds nothing unless trickDiv is set again.
				trickDiv = -1;
			}
			return rtn;
		}

	}
}
