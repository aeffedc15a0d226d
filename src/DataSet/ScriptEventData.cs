using System;

namespace DataSet
{
	/// <summary>
	/// 戦闘前後の会話 (ScriptEventDataSet.bytes)
	/// </summary>
	[Serializable]
	public class ScriptEventData
	{
		// gameData.scriptEvents の番号
		public int id;
		// 0 = 戦闘前, 1 = 勝利後, 2 = 敗北後
		public int type;
		public int side;
		public string name = string.Empty;
		public string image = string.Empty;
		public string voice = string.Empty;
		public string text = string.Empty;
	}
}
