/*
 * Continuous-timing passive skill that, when active, refreshes its division's trick data, fetches
 * the battle calculator and, for a valid trickDiv, calls btlCalc.SkillExec20A. The call takes the
 * entry's wis and hp, the flag true, power plus the truncated WIS_T assist, and three tag strings.
 * LoadSet overwrites power, count, dominion and index from saved data, and trickDiv is set back to
 * -1 after each active run.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_T006 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_T006():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="T006";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "大毒気陣Ｅ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.継続;
			comment = "敵軍師団に毒属性の継続法撃を行う。";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException when dat is not a SkillBase. Only four fields
            // are restored.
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
				// Called before btlCalc is dereferenced.
				GetBattleCalcObj();
				// A trickDiv outside zero to Count-1 skips the attack.
				if (trickDiv>-1 && trickDiv<divFrom.battle.trickAbility.Count) {
					// Same as T005 apart from the true flag and the tag array. Power 1 with WIS_T
					// 9.9 passes 10.
					btlCalc.SkillExec20A(divTo,divFrom,unitFrom,timing,id,divFrom.battle.trickAbility[trickDiv].wis,divFrom.battle.trickAbility[trickDiv].hp,true,power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T,new string[]{"毒","死","器"});
				}
				// Later calls attack only after trickDiv is assigned again.
				trickDiv = -1;
            }
            return rtc;
        }
        //--------------------------------
    }
 
}
