/*
 * Passive skill that, while execActive is set, walks the target division's units and adds its
 * power to each unit's CalcN1 battle value, once for every entry in that unit's divine list equal
 * to 5. setInfo seeds fixed metadata with power 0, and LoadSet then copies the saved power, count,
 * dominion and index over those defaults before execCalac applies the effect.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_N045 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_N045():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="N045";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "闇属弱体";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.オール;
            comment = "加護「闇」を持つ敵の各能力値を弱体化させる";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException when dat is not a SkillBase. Only the four
            // fields below are taken from it, so id, name, type and timing keep their setInfo
            // values.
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
				foreach(DataSet.UnitData it in divTo.unit) {
					// Null slots in divTo.unit are skipped rather than dereferenced.
					if (it == null) continue;
					// Each matching entry adds again: a unit with two entries of 5 and power 3
					// gains 6 in CalcN1.
					foreach(int nn in it.divine) {
						if (nn == 5) {
							it.battle.CalcN1 += power;
						}
					}
				}
            }
            // An empty list is returned, never null, whether or not the skill ran.
            return rtc;
        }
        //--------------------------------
    }
 
}
