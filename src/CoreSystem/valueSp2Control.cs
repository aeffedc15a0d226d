/*
 * Draws SP as a row of segments: slot i is visible while i < floor(max1), bar i is full when
 * m_value1 > i and empty otherwise, and then the bar at floor(m_value1) takes the fractional part.
 * For example, 2.5 gives bars 0 and 1 full, bar 2 at 0.5 and the rest empty.
 */
namespace CoreSystem
{
	using UnityEngine;
	using UnityEngine.UI;
	
	/// <summary>
	/// SP用
	/// </summary>
	[AddComponentMenu("Core/Value/valueSp2Control")]
	[DisallowMultipleComponent]
	public class valueSp2Control : valueControl
	{		
		[SerializeField]protected Image[] m_ImageTarget = null;
		[SerializeField]protected Image[] m_BarTarget = null;
		
		public override void drawValue ()
		{		
			double x = m_value1;
			if (m_max1 < x) {
				x = m_max1;
			}
			if (m_min1 > x) {
				x = m_min1;
			}
			int sz = (int)(Mathf.Floor((float)m_value1));

			// m_BarTarget needs an entry for every index that has a non-null image.
			for(int i = 0; i < m_ImageTarget.Length; ++ i){
				if(m_ImageTarget[i] != null){
					bool isz = (i < Mathf.Floor((float)m_max1));
					
					if(m_value1 > i){
						m_BarTarget[i].fillAmount = 1f;
					}else{
						m_BarTarget[i].fillAmount = 0f;
					}

					m_ImageTarget[i].gameObject.SetActive(isz);
				}
			}	
			if (sz >= 0 && sz < m_BarTarget.Length) {
				m_BarTarget[sz].fillAmount = (float)(m_value1 % 1);
			}
		}

	}
}
