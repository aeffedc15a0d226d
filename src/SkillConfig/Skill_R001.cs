/*
 * Reward-timing passive skill record whose execCalac changes no battle state. It builds a new
 * empty list and returns it whether or not execActive is set. setInfo still supplies id, name,
 * timing and count MAXCOUNT, and LoadSet restores power, count, dominion and index so the loaded
 * values persist on the object.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_R001 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_R001():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="R001";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "エリート";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.報酬;
            comment = "戦闘終了時の取得経験値が２倍になる";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException when dat is not a SkillBase. Only the four
            // fields below are copied, and id, name and type stay as setInfo set them.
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
            // Neither branch touches any battle field.
            if (execActive)
            {
            }
            // Always a non-null empty list.
            return rtc;
        }
        //--------------------------------
    }
 
}
