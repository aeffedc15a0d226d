namespace Conditions
{
	/// <summary>
	/// UnitData.barrack の値（-1 未加入, 1 予備, 2 離脱）
	/// </summary>
	public enum UNIT_BARRACKS
	{
		BASE = 0,
	}
}
