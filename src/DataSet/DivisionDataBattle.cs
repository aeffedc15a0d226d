/*
 * Holds one division's running battle values: skill totals, special effect slots, tactics
 * modifiers and its trick data. Tactics modifiers are kept in two layers: plus and minus amounts
 * are gathered separately, and TacticsStatusCalc folds them into tacticsStatus around the base of
 * 100. The Init methods clear the gathered amounts, the force value and the barrier and wall
 * strings, but leave tacticsStatus as it is, so TacticsStatusCalc or TacticsStatusInit must follow
 * to bring it back to 100.
 */
using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// 師団の戦闘中の値（CalcXnnn はスキル Xnnn の集計値）
	/// </summary>
	[Serializable]
	public class DivisionDataBattle
	{
		public int CalcD001;
		public int CalcD002;
		public int CalcD003;
		public int CalcD004;
		public int CalcE004;
		public int CalcG001;
		public int CalcG002;
		public int CalcG003;
		public int CalcG004;
		public int CalcG005;
		public int CalcO001;
		public int CalcO002;
		public int CalcP001;
		public int CalcP002;
		public int CalcQ001;
		public int CalcQ002;
		public int CalcR003;
		public int CalcR005;
		/// <summary>
		/// 報酬の種類ごとの数
		/// </summary>
		public List<int> CalcR004 = HDDataSetDef.SetInitialize<int>(14, 0);
		/// <summary>
		/// 特殊効果（100 で無し）
		/// </summary>
		public List<int> CalcK = HDDataSetDef.SetInitialize<int>(21, 100);

		/// <summary>
		/// 戦術による能力補正 [pow, def, spd, wis]（100 で等倍）と、その増減
		/// </summary>
		public List<int> tacticsStatus = HDDataSetDef.SetInitialize<int>(4, 100);
		/// <summary>
		/// Per-stat amounts added to and taken from the base of 100, kept apart and only combined
		/// in TacticsStatusCalc.
		/// </summary>
		public List<int> tacticsStatusPlus = HDDataSetDef.SetInitialize<int>(4, 0);
		public List<int> tacticsStatusMinus = HDDataSetDef.SetInitialize<int>(4, 0);
		public int cure;
		public bool tacticsFlg;
		public int tacticsForce;
		public string tacticsBarrier = string.Empty;
		public string tacticsWall = string.Empty;
		/// <summary>
		/// 庇う対象と庇い方
		/// </summary>
		public int targetBackUp = -1;
		public int changeTargetSkill = -1;

		public TrickData trick = new TrickData();
		public List<TrickAbility> trickAbility = new List<TrickAbility>();

		public void InitTacticsData()
		{
			tacticsFlg = false;
			InitTacticsField();
			InitTacticsForce();
		}

		public void InitTacticsField()
		{
			for (int i = 0; i < 4; i++)
			{
				tacticsStatusPlus[i] = 0;
				tacticsStatusMinus[i] = 0;
			}
			tacticsBarrier = string.Empty;
			tacticsWall = string.Empty;
		}

		public void InitTacticsForce()
		{
			tacticsForce = 0;
		}

		public void InitO()
		{
			CalcO001 = 0;
			CalcO002 = 0;
		}

		public void TacticsStatusCalc()
		{
			for (int i = 0; i < 4; i++)
			{
				// For example plus 20 and minus 5 gives 115; with both lists at 0 the value is
				// back to 100.
				tacticsStatus[i] = 100 + tacticsStatusPlus[i] - tacticsStatusMinus[i];
			}
		}

		public void TacticsStatusInit()
		{
			for (int i = 0; i < 4; i++)
			{
				// Resets to the base without touching the plus and minus lists, so a later
				// TacticsStatusCalc brings the old modifiers back.
				tacticsStatus[i] = 100;
			}
		}
	}
}
