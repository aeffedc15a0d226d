namespace BattleSystem
{
	/// <summary>
	/// 戦闘の陣営：battleDivision の番号。
	/// </summary>
	public enum ENUMDOMINIONS
	{
		攻撃側,
		防御側,
	}

	/// <summary>
	/// UnitControl.divi の陣営（0 自軍、1 敵軍）。
	/// </summary>
	public enum DIVI
	{
		PLAYER,
		ENEMY,
	}

	/// <summary>
	/// 戦闘結果。
	/// </summary>
	public enum PLAYER
	{
		WIN,
	}

	/// <summary>
	/// 状態異常のエフェクト番号（異常の番号と同じ並び）。
	/// </summary>
	public enum EFFECT
	{
		CONFUSION = 1,
		SLEEP,
		BLEEDING,
		BERSERKER,
		FATE4,
		PARALYSIS,
		LOWER_RESISTANCE,
	}
}
