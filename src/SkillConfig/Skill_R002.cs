/*
 * Reward-timing passive skill record whose execCalac returns a new empty list and writes nothing,
 * active or not. setInfo assigns its identity with power 0 and count MAXCOUNT, and LoadSet copies
 * saved power, count, dominion and index onto it. The loaded values therefore stay on the object
 * without being read here.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_R002 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_R002():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="R002";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "サボリ癖";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.報酬;
            comment = "戦闘終了時の取得経験値と支払報酬量が半減する";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException if dat is not a SkillBase. Only power, count,
            // dominion and index are restored from it.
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
            // The active branch performs no work.
            if (execActive)
            {
            }
            // The result is always an empty list, never null.
            return rtc;
        }
        //--------------------------------
    }
 
}
