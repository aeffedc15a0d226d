/*
 * Opening-timing passive skill that, when active, refreshes the owning division's trick data,
 * fetches the battle calculator and, if trickDiv indexes a valid trickAbility entry, calls
 * btlCalc.SkillExec20A with that entry's pow and hp, the flag false, and power plus the assist's
 * truncated WIS_T. setInfo seeds defaults, and LoadSet restores power, count, dominion and index.
 * trickDiv is cleared to -1 after every active run.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_T001 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_T001():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="T001";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "開幕砲弾Ｓ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.開幕;
			comment = "敵軍師団に開幕砲撃を行う。";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException if dat is not a SkillBase. Only four fields are
            // copied.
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
				// Called before btlCalc is used in the call below.
				GetBattleCalcObj();
				// The check guards the trickAbility index. A trickDiv of -1 or one past the end
				// skips the attack.
				if (trickDiv>-1 && trickDiv<divFrom.battle.trickAbility.Count) {
					// If WIS_T is fractional the cast drops the fraction: WIS_T 12.7 with power 5
					// passes 17.
					btlCalc.SkillExec20A(divTo,divFrom,unitFrom,timing,id,divFrom.battle.trickAbility[trickDiv].pow,divFrom.battle.trickAbility[trickDiv].hp,false,power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T,new string[]{});
				}
				// A later call does nothing unless trickDiv is assigned again first.
				trickDiv = -1;
            }
            return rtc;
        }
        //--------------------------------
    }
 
}
