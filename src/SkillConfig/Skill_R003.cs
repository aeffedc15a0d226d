/*
 * Reward-timing passive skill that, while execActive is set and the owning unit is not dead, adds
 * its power to its own division's CalcR003 total. setInfo sets power 0 and count MAXCOUNT, and
 * LoadSet restores the saved power, count, dominion and index. execCalac then adds that restored
 * power.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_R003 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_R003():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="R003";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "トレハン";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.報酬;
            comment = "敵を撃破した際の、獲得ドロップレートがスキル性能値分だけボーナスがかかる";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException when dat is not a SkillBase. Metadata is not
            // copied from it.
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
            // A dead owner contributes nothing. With living holders of power 5 and 10 and a dead
            // one of 20, CalcR003 grows by 15.
            if (execActive && !unitFrom.DEATH)
            {
				divFrom.battle.CalcR003 += power;
            }
            // Returns null on every path.
            return null;
        }
        //--------------------------------
    }
 
}
