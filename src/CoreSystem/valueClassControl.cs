/*
 * Shows a rank label by comparing m_value1, clamped to min1 and to max1 unless max1 is 0, against
 * the threshold list m_ClassNum, then writes the matching name and colour from the parallel lists
 * to the text target.
 */
namespace CoreSystem
{
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	using UnityEngine.UI;
	
	/// <summary>
	/// ランク数値用
	/// </summary>
	[AddComponentMenu("Core/Value/valueClassControl")]
	[DisallowMultipleComponent]
	public class valueClassControl : valueControl
	{
		[SerializeField]private List<string> m_ClassName;
		[SerializeField]private List<int> m_ClassNum;
		[SerializeField]private List<Color> m_ClassColor;
		
		public override void drawValue ()
		{
			double x = m_value1;
			if (m_max1 < x && m_max1 != 0) {
				x = m_max1;
			}
			if (m_min1 > x) {
				x = m_min1;
			}
			double y = m_value2;
			if (m_max2 < y && m_max2 != 0) {
				y = m_max2;
			}
			if (m_min2 > y) {
				y = m_min2;
			}
			
			if (m_TextTarget != null) {
				
				Color col = Color.white;
				string cla = string.Empty;
				// Every index whose threshold exceeds x overwrites the result, so the last one
				// wins: thresholds {10,20,30} with x=15 match indexes 1 and 2 and give index 2.
				// When nothing matches, the text is empty and white. m_ClassNum must be at least
				// as long as m_ClassName.
				for(int i = 0; i < m_ClassName.Count; ++i) {
					if(x < m_ClassNum[i]){
						if(i < m_ClassName.Count) cla = m_ClassName[i];
						if(i < m_ClassColor.Count) col = m_ClassColor[i];
					}
				}
				
				m_TextTarget.text = cla;
				m_TextTarget.color = col;
			}
		}

	}
}
