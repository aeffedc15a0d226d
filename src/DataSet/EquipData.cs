using System;

namespace DataSet
{
	/// <summary>
	/// ユニットの装備枠
	/// </summary>
	[Serializable]
	public class EquipData
	{
		/// <summary>
		/// 装備種別（ItemDataSet.equipType.id と同じ番号）
		/// </summary>
		public enum CATEGORY2
		{
			ingot = 11,
			useitem = 12,
			medal = 13,
		}

		/// <summary>
		/// 枠の装備種別（-1 枠なし）
		/// </summary>
		public int equipID = -1;
		/// <summary>
		/// 付けている品（空なら未装備）
		/// </summary>
		public int index = -1;
		public string id = string.Empty;
		public string name = string.Empty;

		public EquipData()
		{
		}

		public EquipData(int type)
		{
			equipID = type;
		}

		public void Clear()
		{
			index = -1;
			id = string.Empty;
			name = string.Empty;
		}
	}
}
