/*
 * Initialisation-time passive skill that, when execActive is set, logs its id and count to the
 * Unity console and passes its power to gamedata.AddSubBattleRound. setInfo sets count 1 instead
 * of MAXCOUNT and power 0, and LoadSet copies the saved power, count, dominion and index over
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkillConfig
{
    [Serializable]
	[SkillClassSetup]
    public class Skill_P001 : SkillBase
    {
        // 獲得時の処理、入力代入 ------------------------------------
		public Skill_P001():
        base(){}

        public override void setInfo()
        {
            //Bitflag=10001000000000000,スキル性能値, 備考, 発動タイミング, カウント数, 所属, 所持ユニット
            //プロパティのセットは、この中で行う。
            id   ="P001";
            type = SkillBase.SkillType.InitPassive;
            mode = SkillBase.SkillMode.Skill;
            name = "行動増加";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillBase.SkillTiming.初期化;
			comment = "戦闘ラウンド数を、スキル値分増加させる。最大10ラウンド";
            count = 1;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException if dat is not a SkillBase. Only power, count,
            // dominion and index are restored.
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
				// Prints with rich-text colour and bold tags, e.g. P001.count=1 in red bold, so
				// the count at activation is visible in the console.
				Debug.Log("<color=red><b>"+id+".count="+count+"</b></color>");
				// The delta is power unchanged, where P002 passes -power. With power 2 the call is
				// AddSubBattleRound(2).
				gamedata.AddSubBattleRound(power);
            }
            return null;
        }
        //--------------------------------
    }
 
}
