/*
 * Passive skill whose execCalac, while execActive is set, raises divFrom.battle.CalcR003 to the
 * result of the assist entry's BTL_CalcTrickSkillPower(HDDataSetDef.STRT038, 1) when that result
 * is higher. The change is made on the division's battle object, not per unit. Both values are
 * logged before the update, and the returned list is always empty.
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
	/// トレハンＲ：前線
	/// </summary>
	public class Skill_T038 : SkillBase
	{
		public Skill_T038()
		{
		}
		/// <summary>
		/// 継承先でこのメソッドを実装しないと正常に動作しません
		/// </summary>
		public override void setInfo()
		{
			this.id = "T038";
			this.type = SkillType.Passive;
			this.mode = SkillMode.Skill;
			this.name = "トレハンＲ";
			this.power = 0;
			this.hierarchy = Hierarchy;
			this.timing = SkillTiming.報酬;
			this.comment = "敵軍撃破時にトレハン支援を行う。";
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
				if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
				{
					int addTrickPercent = this.divFrom.battle.trick.assist[trickDiv].BTL_CalcTrickSkillPower(HDDataSetDef.STRT038, 1);
					// Logs the new value next to the current CalcR003, before Math.Max is applied.
					Debug.Log("トレハンR：" + addTrickPercent + " トレハン：" + this.divFrom.battle.CalcR003);

					// Math.Max keeps the larger value, so repeated calls or several such skills
					// never lower it or add up. A current 5 and a new 8 give 8; a new 3 leaves 5.
					this.divFrom.battle.CalcR003 = Math.Max(this.divFrom.battle.CalcR003 , addTrickPercent);

				}
				// Reset on each active call, so a repeat call changes nothing unless trickDiv is
				// set again.
				trickDiv = -1;
			}
			return rtn;
		}

	}
}
