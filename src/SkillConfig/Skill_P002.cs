/*
 * Initialisation-time passive skill that, when execActive is set, calls gamedata.AddSubBattleRound
 * with its power negated. setInfo sets power 0 and count 1, and LoadSet overwrites power, count,
 * dominion and index from saved data. A loaded power of 0 therefore passes a delta of 0.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_P002 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_P002():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="P002";
            type = SkillBase.SkillType.InitPassive;
            mode = SkillBase.SkillMode.Skill;
            name = "行動阻害";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.初期化;
			comment = "戦闘ラウンド数を、スキル値分減少させる。最低１ラウンド";
            count = 1;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException when dat is not a SkillBase. Metadata such as
            // id and timing is not copied.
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
				// Negation turns the stored power into a reduction: power 2 calls
				// AddSubBattleRound(-2), mirroring P001's positive call.
				gamedata.AddSubBattleRound(-power);
            }
            // Returns null, not a list.
            return null;
        }
        //--------------------------------
    }
 
}
