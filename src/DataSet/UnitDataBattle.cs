/*
 * Holds one unit's values for a battle: HP before acting, damage and recovery totals, status
 * flags, the base and working stats, and the CalcXnnn skill tallies. Skill code adds into the
 * tallies, and each Clear method zeroes one group so that the group can be added again at its own
 * timing without counting twice. Init clears only pow, def, spd and wis, so baseStatus, CalcK1 and
 * every tally keep their values until one of the Clear methods runs.
 */
using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// ユニットの戦闘中の値（CalcXnnn はスキル Xnnn の集計値）
	/// </summary>
	[Serializable]
	public class UnitDataBattle
	{
		/// <summary>
		/// 行動前のHP（表示・割合ダメージ用）
		/// </summary>
		public int HP;
		public int BattleDamages;
		public int Recoverys;
		public int Resuscitation;
		public bool Death;
		public bool Ailment;
		public bool cure;
		public bool friendly;
		public int initiative;
		public int criticalDamageUP;
		/// <summary>
		/// Starts at 1, so a value multiplied by it is unchanged until something sets it.
		/// </summary>
		public float encMag = 1f;
		/// <summary>
		/// 攻撃スキルの有無（8種）
		/// </summary>
		public bool[] CheckAttackSkill = new bool[8];
		/// <summary>
		/// 能力計算で確定した値 [pow, def, spd, wis]
		/// </summary>
		public List<int> baseStatus = HDDataSetDef.SetInitialize<int>(4, 0);
		/// <summary>
		/// 種族ごとの特攻数（STRTRIBE 順）
		/// </summary>
		public List<int> CalcK1 = HDDataSetDef.SetInitialize<int>(HDDataSetDef.STRTRIBE.Count, 0);
		/// <summary>
		/// 称号・装備スキルによる作業用の能力値
		/// </summary>
		public int pow;
		public int def;
		public int spd;
		public int wis;

		public int CalcC001;
		public int CalcE001;
		public int CalcE002;
		public int CalcE003;
		public int CalcE004;
		public int CalcE005;
		public int CalcE006;
		public int CalcG006;
		public int CalcH003;
		public int CalcH004;
		public int CalcH005;
		public int CalcH006;
		public int CalcH007;
		public int CalcH008;
		public int CalcH009;
		public int CalcH010;
		public int CalcH011;
		public int CalcH012;
		public int CalcH013;
		public int CalcH014;
		public int CalcH015;
		public int CalcH016;
		public int CalcH103;
		public int CalcH104;
		public int CalcH105;
		public int CalcH106;
		public int CalcH107;
		public int CalcH108;
		public int CalcH109;
		public int CalcH110;
		public int CalcH111;
		public int CalcH112;
		public int CalcI005;
		public int CalcI008;
		public int CalcI009;
		public int CalcI010;
		public int CalcI011;
		public int CalcI012;
		public int CalcI013;
		public int CalcI014;
		public int CalcI015;
		public int CalcI016;
		public int CalcI017;
		public int CalcI018;
		public int CalcJ008;
		public int CalcJ009;
		public int CalcJ010;
		public int CalcJ011;
		public int CalcJ014;
		public int CalcJ015;
		public int CalcJ017;
		public int CalcJ018;
		public int CalcJ021;
		public int CalcJ022;
		public int CalcJ023;
		public int CalcJ024;
		public int CalcJ025;
		public int CalcL1;
		public int CalcL031;
		public int CalcL032;
		public int CalcL033;
		public int CalcL034;
		public int CalcM1;
		public int CalcM031;
		public int CalcM032;
		public int CalcM033;
		public int CalcM034;
		public int CalcM050;
		public int CalcM051;
		public int CalcM052;
		public int CalcM060;
		public int CalcM061;
		public int CalcM062;
		public int CalcM063;
		public int CalcN1;
		public int CalcN031;
		public int CalcN032;
		public int CalcN033;
		public int CalcN034;
		public int CalcO003;
		public int CalcO003_2;
		public int CalcO004;
		public int CalcP001;
		public int CalcP002;
		public int CalcP010;
		public int CalcR005;

		/// <summary>
		/// These tallies are doubles, unlike the int tallies above, so fractional sums are kept
		/// rather than truncated.
		/// </summary>
		public double CalcC001_2;
		public double CalcE001_2;
		public double CalcE003_2;
		public double CalcE004_2;
		public double CalcE005_2;
		public double CalcJ023_2;

		/// <summary>
		/// 能力計算の前に作業用の値を消す
		/// </summary>
		public void Init()
		{
			// Init touches no Calc tally, so callers that need them reset must also call the
			// matching Clear method.
			WkStatusClear();
		}

		public void WkStatusClear()
		{
			pow = 0;
			def = 0;
			spd = 0;
			wis = 0;
		}

		public void ClearO()
		{
			// CalcO003_2 is left as it is here; only these two ints are reset.
			CalcO003 = 0;
			CalcO004 = 0;
		}

		public void ClearH104()
		{
			CalcH104 = 0;
		}

		/// <summary>
		/// 計算時スキル（と計算時の特技）が足し直す集計値を消す
		/// </summary>
		public void ClearCalcTiming()
		{
			// Calc-timing skills add into these fields each time stats are recalculated, so
			// without this reset every pass would stack on the last one.
			CalcH003 = CalcH004 = CalcH006 = CalcH009 = CalcH010 = CalcH011 = CalcH012 = CalcH013 = CalcH016 = 0;
			// This also resets CalcH104, so ClearH104 is only needed when the other calc tallies
			// must survive.
			CalcH104 = CalcH106 = CalcH109 = CalcH110 = CalcH111 = CalcH112 = 0;
			CalcI008 = CalcI009 = CalcI010 = CalcI011 = CalcI013 = 0;
			CalcJ008 = CalcJ009 = CalcJ010 = CalcJ014 = CalcJ017 = CalcJ021 = CalcJ022 = CalcJ023 = 0;
			// CalcK1 is zeroed in place rather than replaced, so its length stays STRTRIBE.Count
			// and lookups by tribe index stay in range.
			for (int i = 0; i < CalcK1.Count; i++) CalcK1[i] = 0;
			// 1 を立てるだけのスキルも、スキルが無くなれば落ちるように
			CalcG006 = CalcH005 = CalcH007 = CalcH008 = CalcH015 = CalcH107 = CalcH108 = 0;
		}

		/// <summary>
		/// 継続スキルが足し直す状態異常の集計値（毒）を消す
		/// </summary>
		public void ClearContinue()
		{
			// Only the poison tally is cleared, so continuous skills can add it again without the
			// calc- or round-timing tallies being affected.
			CalcH103 = 0;
		}

		/// <summary>
		/// ラウンドスキル（とラウンドの特技）が行動毎に足し直す集計値を消す
		/// </summary>
		public void ClearRoundTiming()
		{
			// These are cleared before each action, so round skills count only for the current
			// action. CalcH014 is cleared here and not in ClearCalcTiming.
			CalcI005 = CalcI012 = CalcI014 = CalcI015 = CalcI016 = CalcI017 = CalcI018 = 0;
			CalcH014 = 0;
		}
	}
}
