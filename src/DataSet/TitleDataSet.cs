/*
 * Master record for a title: required medal, slot side, four status skills and one attached skill.
 */
using System;

namespace DataSet
{
	/// <summary>
	/// 称号
	/// </summary>
	[Serializable]
	public class TitleDataSet
	{
		public int index;
		public string name = string.Empty;
		// [0] 勲章番号
		public int[] medal = new int[] { -1 };
		// 0 = どちらでも, 1 = 左, 2 = 右
		public int pos;
		public SkillData[] status = new SkillData[] { new SkillData(), new SkillData(), new SkillData(), new SkillData() };
		public string special = string.Empty;
		// -1 = 無し
		public int divine = -1;
		public SkillData attach = new SkillData();
	}
}
