using System.Collections.Generic;

namespace BattleSystem
{
	/// <summary>
	/// カットイン画像ごとの縦オフセット。表に無い画像は 0（中央）。
	/// </summary>
	public static class CutinOffset
	{
		static readonly Dictionary<string, int> offsets = new Dictionary<string, int>();

		public static int GetY(string file)
		{
			int y;
			return offsets.TryGetValue(file, out y) ? y : 0;
		}
	}
}
