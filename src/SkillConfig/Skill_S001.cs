/*
 * Opening-timing passive skill record whose execCalac writes nothing and returns a new empty list
 * whether or not execActive is set. setInfo assigns id, name, timing, power 0 and count MAXCOUNT,
 * and LoadSet restores power, count, dominion and index from a saved SkillBase. The restored
 * values stay on the object but are not read here.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_S001 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_S001():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="S001";
            type = SkillBase.SkillType.Passive;
            mode = SkillBase.SkillMode.Skill;
            name = "火炎砲弾";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.開幕;
			comment = "敵師団に、火属性のダメージ。種族属性「炎」に対しては効果がない。障壁、結界、吸収、反射で効果が軽減される";
            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException when dat is not a SkillBase. Only the four
            // fields below are copied, so the remaining metadata comes from setInfo.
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
            // No battle data changes on the active path.
            if (execActive)
            {
            }
            // Always a non-null empty list.
            return rtc;
        }
        //--------------------------------
    }
 
}
