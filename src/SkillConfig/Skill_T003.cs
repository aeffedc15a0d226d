/*
 * Continuous-timing passive skill that, when active, refreshes its division's trick data, fetches
 * the battle calculator and, for a valid trickDiv, calls btlCalc.SkillExec20B. The call takes the
 * entry's wis and hp, the flag false, power plus the truncated WIS_T assist, and an empty tag
 * array. setInfo seeds defaults, LoadSet restores power, count, dominion and index, and trickDiv
 * is reset to -1 after each active run.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_T003 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_T003():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="T003";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "術撃放射Ｅ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.継続;
			comment = "敵軍師団に継続放撃を行う。";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException if dat is not a SkillBase. The id and timing
            // fields come only from setInfo.
            SkillBase cSkill = ((SkillBase)dat);             //ロードプロパティのダウンキャスト
            //固有の追加データをロードプロパティにセット
            //セーブ　はクラスアップキャストした要素を単純に保存すれば良い
            //セーブ　は各スキルクラスで上書きしていることから、アクセス要素の型が違えば無視していい
            power = cSkill.power;
            count = cSkill.count;
            dominion = cSkill.dominion;
            index = cSkill.index;
        }

        public override string GetTypeName()
        {
            return GetType().FullName;
        }
        //--------------------------------

        //--------------------------------
        //---- アビリティ計算処理 --------
        public override List<string> execCalac()
        {
            List<string> rtc = new List<string>();
            if (execActive)
            {
				//発動元編成の戦術相当データを取得する
				divFrom.battle.trick.SetAbility(divFrom);
				// Called ahead of any use of btlCalc.
				GetBattleCalcObj();
				// An out-of-range trickDiv, such as -1 or Count, skips the attack.
				if (trickDiv>-1 && trickDiv<divFrom.battle.trickAbility.Count) {
					// Uses SkillExec20B and wis where T001 uses SkillExec20A and pow. WIS_T 10.4
					// with power 6 passes 16.
					btlCalc.SkillExec20B(divTo,divFrom,unitFrom,timing,id,divFrom.battle.trickAbility[trickDiv].wis,divFrom.battle.trickAbility[trickDiv].hp,false,power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T,new string[]{});
				}
				// The next call attacks only if trickDiv has been assigned again.
				trickDiv = -1;
			}
            return rtc;
        }
        //--------------------------------
    }
 
}
