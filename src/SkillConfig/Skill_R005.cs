/*
 * Reward-timing passive skill that, while active and with a living owner, adds its power to that
 * unit's CalcR005 value. setInfo sets power 0 and count MAXCOUNT, and LoadSet replaces power,
 * count, dominion and index with saved data. execCalac therefore applies the loaded power.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_R005 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_R005():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="R005";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "資源工面";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.報酬;
            comment = "戦闘終了後の各ユニットに支払う報酬量をスキル％分軽減する。（最大で75％）";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException when dat is not a SkillBase. The id, name and
            // timing fields keep their setInfo values.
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
            // Skips dead owners. Two activations on a living unit with power 25 give CalcR005 +50.
            if (execActive && !unitFrom.DEATH)
            {
				// Accumulates on the unit itself, not on its division.
				unitFrom.battle.CalcR005 += power;
            }
            // Returns null, not a list.
            return null;
        }
        //--------------------------------
    }
 
}
