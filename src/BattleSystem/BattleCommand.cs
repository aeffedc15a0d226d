namespace BattleSystem
{
	/// <summary>
	/// 戦闘コマンド（BattleCalc.btlCmd の要素）。
	/// </summary>
	[System.Serializable]
	public class BattleCommand
	{
	}
}
