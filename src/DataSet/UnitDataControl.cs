using System;
using System.Collections.Generic;

namespace DataSet
{
	[Serializable]
	public class UnitDataControl
	{
		public List<UnitData> player = new List<UnitData>();
		public List<UnitData> enemy = new List<UnitData>();
	}
}
