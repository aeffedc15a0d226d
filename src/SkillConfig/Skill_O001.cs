/*
 * Passive skill that, when execActive is set, adds its power to the target division's CalcO001
 * total during tactic timings. setInfo fixes its identity with power 0 and count MAXCOUNT, and
 * LoadSet restores the saved power, count, dominion and index. execCalac then reads that restored
 * power.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_O001 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_O001():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="O001";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "戦術妨害";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.戦術全タイミング;
            comment = "敵師団戦術のフォース消費量が、スキル値の数だけ増加される";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException if dat is not a SkillBase. The id, name, type
            // and timing fields are not copied and keep their setInfo values.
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
				// The addition stacks across holders: two copies with power 2 and 3 raise CalcO001
				// by 5.
				divTo.battle.CalcO001 += power;
            }
            // Returns null rather than a list, so callers must accept a null result.
            return null;
        }
        //--------------------------------
    }
 
}
