/*
 * Collects tags for one side: each Add appends the given strings and then empties the source list.
 */
using System.Collections.Generic;

namespace BattleSystem
{
	/// <summary>
	/// 陣営ごとのタグの溜め置き。Add は写して元のリストを空にする（bc.tags は使い回されるため）。
	/// </summary>
	public class LocalTag
	{
		public List<string> tags = new List<string>();

		public void Add(List<string> src)
		{
			tags.AddRange(src);
			src.Clear();
		}
	}
}
