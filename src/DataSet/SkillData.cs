/*
 * Refers to a skill by id, with its display name and power.
 */
using System;

namespace DataSet
{
	/// <summary>
	/// データ上のスキル指定（id・名称・威力）
	/// </summary>
	[Serializable]
	public class SkillData
	{
		public string id = string.Empty;
		public string name = string.Empty;
		public int power;
	}
}
