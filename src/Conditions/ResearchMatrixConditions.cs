namespace Conditions
{
	/// <summary>
	/// 研究開発のページを選べるか
	/// </summary>
	public class ResearchMatrixConditions : ConditionsBase
	{
		/// <summary>
		/// ページ id にマスがあれば選べる
		/// </summary>
		public override bool GetConditions(int id)
		{
			return _userData.ResearchMatrixData.Exists(a => a.page == id);
		}
	}
}
