/*
 * Passive skill that, when execActive is set, adds its power to the owning unit's own CalcO003
 * value during tactic timings. setInfo sets fixed metadata with power 0 and count MAXCOUNT, and
 * LoadSet overwrites power, count, dominion and index from a saved SkillBase. execCalac then uses
 * the loaded power.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_O003 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_O003():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="O003";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "戦術障壁";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.戦術全タイミング;
			comment = "自分への戦術スキルの被害を軽減する。戦術結界との累積は可能";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException if dat is not a SkillBase. Identity fields are
            // not copied and come only from setInfo.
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
				// Only unitFrom's battle data changes, not the division's. Two activations with
				// power 4 raise CalcO003 by 8.
				unitFrom.battle.CalcO003 += power;
            }
            // Callers receive null here, not an empty list.
            return null;
        }
        //--------------------------------
    }
 
}
