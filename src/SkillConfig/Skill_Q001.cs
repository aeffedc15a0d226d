/*
 * Initialisation-time passive skill that, when execActive is set, adds its power to the target
 * division's CalcQ001 total. setInfo sets power 0 and count MAXCOUNT, and LoadSet replaces power,
 * count, dominion and index with saved values before execCalac reads power.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_Q001 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_Q001():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="Q001";
            type = SkillBase.SkillType.InitPassive;
            mode = SkillBase.SkillMode.Skill;
            name = "奇襲戦法";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.初期化;
            comment = "味方全員の奇襲戦法スキル値の合計÷１０の隊列ずらしを敵に発生させる";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException when dat is not a SkillBase. The id, name, type
            // and timing fields stay as setInfo set them.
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
				// Holders on the same side stack into divTo: three allies with power 10, 5 and 5
				// add 20 to CalcQ001.
				divTo.battle.CalcQ001 += power;
            }
            // Returns null rather than a list.
            return null;
        }
        //--------------------------------
    }
 
}
