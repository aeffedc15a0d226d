/*
 * Passive skill that, when execActive is set, adds its power to its own division's CalcO002 total
 * during tactic timings. setInfo sets fixed metadata with power 0, and LoadSet replaces power,
 * count, dominion and index with saved values. execCalac therefore applies whatever power was
 * loaded.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_O002 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_O002():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="O002";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "戦術補助";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.戦術全タイミング;
            comment = "自師団戦術のフォース消費量が、スキル値の数だけ軽減される";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException when dat is not a SkillBase. Fields other than
            // the four copied here stay as setInfo left them.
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
				// Writes to divFrom, the owner's side, where O001 writes to divTo. Holders stack,
				// so power 2 and 4 give CalcO002 +6.
				divFrom.battle.CalcO002 += power;
            }
            // Returns null, never a list.
            return null;
        }
        //--------------------------------
    }
 
}
