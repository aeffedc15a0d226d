/*
 * Wraps one SkillBase object so a skill can be saved as it is.
 */
using System;
using SkillConfig;

namespace DataSet
{
	/// <summary>
	/// スキルのセーブ用データ（スキルをそのまま持つ）
	/// </summary>
	[Serializable]
	public class SkillSaveData
	{
		public SkillBase data;

		public void SetDataObject(SkillBase sb)
		{
			data = sb;
		}

		public object GetDataObject()
		{
			return data;
		}
	}
}
