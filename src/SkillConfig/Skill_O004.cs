/*
 * Passive skill that, when execActive is set, adds its power to the owning unit's CalcO004 value
 * during tactic timings. setInfo supplies fixed metadata with power 0, and LoadSet replaces power,
 * count, dominion and index with stored values. execCalac then adds that stored power.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_O004 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_O004():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="O004";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "戦術結界";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.戦術全タイミング;
			comment = "師団への戦術スキルの被害を軽減する。戦術障壁との累積は可能";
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
            if (execActive)
            {
				// The value accumulates on unitFrom rather than on a division. Power 3 applied
				// twice gives CalcO004 +6.
				unitFrom.battle.CalcO004 += power;
            }
            // Returns null in both branches.
            return null;
        }
        //--------------------------------
    }
 
}
