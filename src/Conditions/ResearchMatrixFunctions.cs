/*
 * Raises a research cell by one level. First, the unit for the current level joins the default
 * barracks if it has not joined yet. Then the named function runs, and finally the level goes up.
 */
using DataSet;

namespace Conditions
{
	/// <summary>
	/// 研究開発のマスのレベルアップ処理
	/// </summary>
	public class ResearchMatrixFunctions : coreEventClassBase
	{
		/// <summary>
		/// arg[0] はマス。今のレベルのユニットを加え（兵舎は toBarrack）、name の関数があれば呼び（今は無い）、レベルを上げる
		/// </summary>
		public override int callFunction(string name, object[] arg, object[] option)
		{
			ResearchMatrixSet m = (ResearchMatrixSet)arg[0];

			// The unit is looked up with the level before the increment, so a cell at level 0 adds
			// its level-0 unit.
			UnitData u = m.GetUnit(m.level);
			// 未加入（-1）のユニットだけが加わり、すぐ使える（待機 0）
			if (u != null && u.barrack == -1)
			{
				u.barrack = _userData.defaultScreenSet.toBarrack;
				u.standby = 0;
				u.isResearch = true;
			}

			int ret = execFunction(name, option);

			m.level++;

			return ret;
		}
	}
}
