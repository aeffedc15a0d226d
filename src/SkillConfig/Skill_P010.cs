/*
 * Passive skill with count 1 that, when execActive is set at calculation time, sets the owning
 * unit's CalcP010 flag to 1. setInfo provides fixed metadata, and LoadSet restores power, count,
 * dominion and index from a saved SkillBase. execCalac never reads power, so the loaded value has
 * no effect on the result.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_P010 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_P010():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="P010";
            type = SkillBase.SkillType.InitPassive;
            mode = SkillBase.SkillMode.Skill;
            name = "挑発行為";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.計算時;
			comment = "ターゲットしている敵の専守防衛を無効化する。";
            count = 1;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException if dat is not a SkillBase. Only the four listed
            // fields come from it.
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
				// This is an assignment, not an addition, so repeated activations still leave
				// CalcP010 at 1.
				unitFrom.battle.CalcP010 = 1;
            }
            // Returns null in both branches.
            return null;
        }
        //--------------------------------
    }
 
}
