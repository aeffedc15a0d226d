/*
 * Opening-timing passive skill that, when active, refreshes its division's trick data, fetches the
 * battle calculator and, for a valid trickDiv, calls btlCalc.SkillExec20A using the entry's pow
 * and hp. The call passes the flag true, power plus the truncated WIS_T assist, and three tag
 * strings. LoadSet restores power, count, dominion and index over the setInfo defaults, and
 * trickDiv returns to -1 after every active call.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_T002 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_T002():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="T002";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "開幕毒気Ｓ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.開幕;
			comment = "敵軍師団に毒属性の開幕砲撃を行う。";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException when dat is not a SkillBase. Identity fields
            // are not copied.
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
				// Runs before btlCalc is dereferenced.
				GetBattleCalcObj();
				// Both bounds are checked against trickAbility.Count, so -1 or an index equal to
				// Count skips the call.
				if (trickDiv>-1 && trickDiv<divFrom.battle.trickAbility.Count) {
					// Differs from T001 only in the true flag and the tag array. Power 3 with
					// WIS_T 8.9 passes 11.
					btlCalc.SkillExec20A(divTo,divFrom,unitFrom,timing,id,divFrom.battle.trickAbility[trickDiv].pow,divFrom.battle.trickAbility[trickDiv].hp,true,power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T,new string[]{"毒","死","器"});
				}
				// Clearing trickDiv means a repeat call with no fresh index leaves the target
				// untouched.
				trickDiv = -1;
            }
            return rtc;
        }
        //--------------------------------
    }
 
}
