/*
 * Display name, description and type for one passive skill id.
 */
using System;

namespace DataSet
{
	/// <summary>
	/// パッシブスキル定義（表示名・種別）
	/// </summary>
	[Serializable]
	public class PassiveDataSet
	{
		public string id = string.Empty;
		public string name = string.Empty;
		public string comment = string.Empty;
		public int type;
	}
}
