namespace BattleSystem
{
	/// <summary>
	/// カットイン画像ごとの縦オフセット。画像ごとの値は無く、どの画像も 0（中央）。
	/// </summary>
	public static class CutinOffset
	{
		public static int GetY(string file)
		{
			return 0;
		}
	}
}
