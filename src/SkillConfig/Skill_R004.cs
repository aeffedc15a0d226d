/*
 * Reward-timing passive skill that, while active and with a living owner, increments one counter
 * slot in its division's CalcR004 array chosen by power. setInfo sets power 0, and LoadSet
 * restores power, count, dominion and index, so a power left at 0 takes the early exit. execCalac
 * returns null on every path.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_R004 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_R004():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="R004";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "撃破金運";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.報酬;
            comment = "敵を撃破した際に、追加でスキル値レベルの素材を確率で入手する";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException if dat is not a SkillBase. Only four fields are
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
            if (execActive)
            {
				// Power 0 would map to index -1, so it exits before indexing.
				if (power == 0) {
					return null;
				}
				if (!unitFrom.DEATH) {
					// The slot index is power-1, so power 3 increments CalcR004[2]. Power must lie
					// between 1 and the array's length, or the access throws
					// IndexOutOfRangeException.
					divFrom.battle.CalcR004[power-1]++;
				}
            }
            return null;
        }
        //--------------------------------
    }
 
}
