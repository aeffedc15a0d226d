/*
 * Passive skill whose execCalac, while execActive is set and trickDiv is in range, gives the skill
 * id G003 to each living unit of divFrom through AddSkillsId. Power and WIS_T are not used.
 * SetAbility and GetBattleCalcObj run first, and the list returned is always empty.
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
	/// 麻痺治療Ｐ：前軍
	/// </summary>
	public class Skill_T046 : SkillBase
	{
		public Skill_T046()
		{
		}
		/// <summary>
		/// 継承先でこのメソッドを実装しないと正常に動作しません
		/// </summary>
		public override void setInfo()
		{
			this.id = "T046";
			this.type = SkillType.Passive;
			this.mode = SkillMode.Skill;
			this.name = "麻痺治療Ｐ";
			this.power = 0;
			this.hierarchy = Hierarchy;
			this.timing = SkillTiming.初期化;
			this.comment = "攻撃師団に麻痺治療を追加する";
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
			// Throws InvalidCastException when dat is not a SkillBase; id, name and timing are not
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
				// The range check acts only as a gate here, because nothing is read from the
				// assist entry.
				if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
				{
					for (int i = 0; i < divFrom.divs.Length; i++)
					{
						// Only units alive at this call get G003, and dead slots are skipped.
						if (divFrom.CheckAlive(i))
						{
							divFrom.unit[i].skills.AddSkillsId("G003");
						}
					}
				}
				// Reset so that a later call needs a fresh in-range trickDiv before it grants
				// anything.
				trickDiv = -1;
			}
			return rtn;
		}

	}
}
