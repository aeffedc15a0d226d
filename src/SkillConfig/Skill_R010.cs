/*
 * Title-mode passive skill that, when execActive is set, adds its power to the wis value of every
 * unit in its to array. setInfo gives power 0 and count MAXCOUNT, and LoadSet overwrites power,
 * count, dominion and index from saved data. execCalac then adds the loaded power.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_R010 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_R010():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="R010";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Title;
            name = "知力増減";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.オール;
            comment = "称号/装備による知力値の増減を行う";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException if dat is not a SkillBase. Metadata keeps its
            // setInfo values.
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
				// The cast demands a UnitData[], and a null entry would throw when its battle
				// field is read.
				foreach(DataSet.UnitData it in (DataSet.UnitData[])to) {
					// A negative power subtracts: power -4 on wis 15 gives 11.
					it.battle.wis += power;
				}
            }
            // Returns null in both branches.
            return null;
        }
        //--------------------------------
    }
 
}
