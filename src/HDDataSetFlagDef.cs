/// <summary>
/// userData.Flags の番号
/// </summary>
public static class HDDataSetFlagDef
{
	public enum FLAG
	{
		/// <summary>
		/// 各ユニットの最大HP（+1～+8、リーダー枠は +19）
		/// </summary>
		UNIT0MAXLIFEP = 20,
		/// <summary>
		/// 各ユニットの第2値（+1～+9）
		/// </summary>
		UNIT0R1 = 40,
		GATE = 100,
		UNIT0UNITMASK = 101,
		UNIT1UNITMASK = 102,
		UNIT2UNITMASK = 103,
		UNIT3UNITMASK = 104,
		UNIT4UNITMASK = 105,
		UNITLEUNITMASK = 106,
	}
}
