/*
 * Title-mode passive skill that, when execActive is set, adds its power to the def value of every
 * unit in its to array. setInfo fixes metadata with power 0, and LoadSet copies saved power,
 * count, dominion and index, so execCalac uses the loaded power.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_R008 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_R008():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="R008";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Title;
            name = "防御増減";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.オール;
            comment = "称号/装備による防御値の増減を行う";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException if dat is not a SkillBase. Only four fields are
            // taken from it.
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
				// The cast requires to to be a UnitData[]. A null element inside it throws
				// NullReferenceException on access.
				foreach(DataSet.UnitData it in (DataSet.UnitData[])to) {
					// Power may be negative: power -5 on units with def 30 leaves each at 25.
					it.battle.def += power;
				}
            }
            // Returns null on every path.
            return null;
        }
        //--------------------------------
    }
 
}
