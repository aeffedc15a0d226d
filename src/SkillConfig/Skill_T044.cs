/*
 * Passive skill whose execCalac, while execActive is set and trickDiv is in range, gives the skill
 * id G001 to every living unit of divFrom through AddSkillsId. No power or assist value is read,
 * so power and WIS_T have no effect on it. SetAbility and GetBattleCalcObj still run first, and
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
	/// 解毒治療Ｐ：前軍
	/// </summary>
	public class Skill_T044 : SkillBase
	{
		public Skill_T044()
		{
		}
		/// <summary>
		/// 継承先でこのメソッドを実装しないと正常に動作しません
		/// </summary>
		public override void setInfo()
		{
			this.id = "T044";
			this.type = SkillType.Passive;
			this.mode = SkillMode.Skill;
			this.name = "解毒治療Ｐ";
			this.power = 0;
			this.hierarchy = Hierarchy;
			this.timing = SkillTiming.初期化;
			this.comment = "攻撃師団に解毒治療を追加する";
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
				// Here trickDiv is only a gate: no assist entry is read, but an out-of-range index
				// still stops the skill from being granted.
				if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
				{
					for (int i = 0; i < divFrom.divs.Length; i++)
					{
						// Dead slots are skipped, so a unit that is not alive at this call does
						// not get G001.
						if (divFrom.CheckAlive(i))
						{
							divFrom.unit[i].skills.AddSkillsId("G001");
						}
					}
				}
				// Reset so that a later call grants nothing unless trickDiv is set again.
				trickDiv = -1;
			}
			return rtn;
		}

	}
}
