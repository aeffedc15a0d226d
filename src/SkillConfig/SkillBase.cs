/*
 * Abstract base for skills. It holds serializable descriptive data plus battle references that are
 * set for each use and are not serialized. The constructor calls the abstract setInfo, so a
 * subclass's setInfo runs before that subclass's constructor body. Callers fill in the source and
 * targets through a setBase overload, then a subclass's execCalac returns a list of strings.
 * Hierarchy turns type into the SkillHierarchy value.
 */
using System;
using System.Collections.Generic;
using DataSet;

namespace SkillConfig
{
	/// <summary>
	/// スキル基底クラス
	/// 各スキルは setInfo / LoadSet / GetTypeName / execCalac を実装する
	/// </summary>
	[Serializable]
	public abstract class SkillBase
	{
		#region enum

		public enum SkillType
		{
			Passive,
			Passive1,
			Passive2,
			Passive9,
			InitPassive,
			Active,
		}

		public enum SkillMode
		{
			Skill,
			Title,
			Item,
			ItemSkill,
			enemy,
		}

		public enum SkillTiming
		{
			オール,
			計算時,
			初期化,
			開幕,
			開幕継続,
			継続,
			ラウンド,
			ラウンド継続,
			ラウンド開始時のみ,
			ラウンド終了時のみ,
			戦術全タイミング,
			チャージ後即発動,
			報酬,
		}

		// 個人スキル階級（昇順に実行）
		public enum SkillHierarchy
		{
			Passive,
			Passive1,
			Passive2,
			Passive3,
			Passive9,
			InitPassive,
			Active,
		}

		#endregion

		#region count

		// 効果持続回数：MAXCOUNT は無期限。ラウンド終了毎に減り、CHECKCOUNT 以上は MAXCOUNT に戻し、MINCOUNT 以下で消える
		public const int MAXCOUNT = 9999;
		public const int CHECKCOUNT = 9000;
		public const int MINCOUNT = 0;

		#endregion

		#region data

		public string id;
		public string name;
		public string comment;
		public SkillType type;
		public SkillMode mode;
		public SkillTiming timing;
		public SkillHierarchy hierarchy;
		public int power;
		public int count;
		// スキル発動支配条件
		public int dominion;
		// スキル対象の番号
		public int index;
		// 戦術の対象・属性
		public string target;
		public string attribute;
		// トリック支援の枠（未設定は -1）
		public int trickDiv = -1;
		public bool execActive = true;

		#endregion

		#region battle

		/// <summary>
		/// These battle references are not saved. After deserialization they are null until setBase
		/// and GetBattleCalcObj run again.
		/// </summary>
		[NonSerialized]
		public DivisionData divFrom;
		[NonSerialized]
		public DivisionData divTo;
		[NonSerialized]
		public UnitData unitFrom;
		[NonSerialized]
		public UnitData[] unitTo;
		[NonSerialized]
		public object[] to;
		[NonSerialized]
		public BattleSystem.BattleCalc btlCalc;

		#endregion

		public SkillBase()
		{
			// This is a virtual call from a base constructor, so setInfo must not rely on anything
			// the subclass's constructor body sets.
			setInfo();
		}

		/// <summary>
		/// 継承先でこのメソッドを実装しないと正常に動作しません
		/// </summary>
		public abstract void setInfo();

		public abstract void LoadSet(object dat);

		public abstract string GetTypeName();

		public abstract List<string> execCalac();

		public int Power { get { return power; } }

		public int Count { get { return count; } }

		public SkillHierarchy Hierarchy
		{
			get
			{
				// A switch is used because the two enums' numbers differ: Passive9 is 3 in
				// SkillType but 4 in SkillHierarchy. This never returns SkillHierarchy.Passive3.
				switch (type)
				{
					case SkillType.Passive1: return SkillHierarchy.Passive1;
					case SkillType.Passive2: return SkillHierarchy.Passive2;
					case SkillType.Passive9: return SkillHierarchy.Passive9;
					case SkillType.InitPassive: return SkillHierarchy.InitPassive;
					case SkillType.Active: return SkillHierarchy.Active;
					default: return SkillHierarchy.Passive;
				}
			}
		}

		public GameData gamedata
		{
			get
			{
				// Reads GameDatas.Instance with no null check, so it needs GameDatas.GetInstance
				// to have run first.
				return GameDatas.Instance.userData.gameData;
			}
		}

		/// <summary>
		/// 発動元・対象をセットする。所持ユニット未指定なら師団と番号から引く
		/// </summary>
		public void setBase(object fd, object td, object f, object[] d)
		{
			// Direct casts throw InvalidCastException on the wrong type, while null passes through
			// unchanged.
			divFrom = (DivisionData)fd;
			divTo = (DivisionData)td;
			unitFrom = (UnitData)f;
			// d must really be a UnitData[] at runtime, because a plain object[] fails this cast.
			unitTo = (UnitData[])d;
			to = d;
			if (unitFrom == null && divFrom != null)
			{
				// When no unit is given, the skill's own index is looked up in the source
				// division, and a result of -1 leaves unitFrom null.
				int loc = divFrom.GetDivsIndex(index);
				if (loc > -1)
				{
					unitFrom = divFrom.unit[loc];
				}
			}
		}

		public void setBase(object fd, object td, object f, object[] d, int c)
		{
			setBase(fd, td, f, d);
			// The count is set after the base call, so it wins over anything the four-argument
			// version does. The next overload then sets power the same way.
			count = c;
		}

		public void setBase(object fd, object td, object f, object[] d, int c, int p)
		{
			setBase(fd, td, f, d, c);
			power = p;
		}

		/// <summary>
		/// 戦闘中の計算クラスを取得
		/// </summary>
		public void GetBattleCalcObj()
		{
			// Searches the loaded scenes on every call, and leaves btlCalc null when no BattleCalc
			// is found.
			btlCalc = UnityEngine.Object.FindObjectOfType<BattleSystem.BattleCalc>();
		}

		public void SetExecActive()
		{
			execActive = true;
		}

		public void LoadSet2(SkillSaveData dat)
		{
			LoadSet(dat.GetDataObject());
		}

		public object Clone()
		{
			// This is a shallow copy, so the clone shares the battle references and the unitTo
			// array with the original.
			return MemberwiseClone();
		}

		public T CloneObject<T>()
		{
			return CloneObj.CloneObject<T>((T)(object)this);
		}
	}
}
