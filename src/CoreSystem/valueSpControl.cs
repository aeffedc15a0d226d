/*
 * Sets two fill images as fractions of m_SpMax: the first shows floor(max1) as capacity, the
 * second the floor of the clamped value, e.g. max1 3.7, value 2.2 and SpMax 5 give 0.6 and 0.4.
 */
namespace CoreSystem
{
	using UnityEngine;
	using UnityEngine.UI;
	using System;

	/// <summary>
	/// SP用
	/// </summary>
	[DisallowMultipleComponent]
	public class valueSpControl : valueControl
	{
		[SerializeField]protected Image m_ImageTarget1 = null;
		[SerializeField]protected Image m_ImageTarget2 = null;
		[SerializeField]protected int m_SpMax;
		
		public override void drawValue()
		{
			double x = m_value1;
			if (m_max1 < x) {
				x = m_max1;
			}
			if (m_min1 > x) {
				x = m_min1;
			}
			
			if (m_ImageTarget1 != null) {
				m_ImageTarget1.fillAmount = (float)(Math.Floor (m_max1) / m_SpMax );
			}
			if (m_ImageTarget2 != null) {
				m_ImageTarget2.fillAmount = (float)(Math.Floor (x) / m_SpMax);
			}
		}
	}
}
