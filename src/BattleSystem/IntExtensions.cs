using CoreSystem;

namespace BattleSystem
{
	public static class IntExtensions
	{
		/// <summary>
		/// 言語ごとの番号：n + s × 言語番号（TextResource.iMode と同じ）。
		/// </summary>
		public static int iMode(this int n, int s)
		{
			return TextResource.iMode(n, s);
		}
	}
}
