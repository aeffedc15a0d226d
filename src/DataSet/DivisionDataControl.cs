using System;
using System.Collections.Generic;

namespace DataSet
{
	[Serializable]
	public class DivisionDataControl
	{
		public List<DivisionData> player = new List<DivisionData>();
		public List<DivisionData> enemy = new List<DivisionData>();
	}
}
