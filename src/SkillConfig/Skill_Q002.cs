/*
 * Initialisation-time passive skill that, when execActive is set, adds its power to its own
 * division's CalcQ002 total. setInfo fixes metadata with power 0 and count MAXCOUNT, and LoadSet
 * copies saved power, count, dominion and index. execCalac uses that copied power.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_Q002 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_Q002():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="Q002";
            type = SkillBase.SkillType.InitPassive;
            mode = SkillBase.SkillMode.Skill;
            name = "奇襲警戒";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.初期化;
            comment = "敵から受けた奇襲戦法のスキル達成値を、奇襲警戒の性能値だけ差し引く";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException if dat is not a SkillBase. Identity fields are
            // not taken from it.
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
            if (execActive)
            {
				// Accumulates on divFrom, the owner's side, where Q001 writes to divTo. Power 4
				// and 6 on two units add 10 to CalcQ002.
				divFrom.battle.CalcQ002 += power;
            }
            // Returns null in both branches.
            return null;
        }
        //--------------------------------
    }
 
}
