/*
 * Writes one or two clamped values and their maxima through the m_fix format, or m_zeroText when
 * zero display is suppressed. The optional m_targetImage is hidden while the zero text shows and
 * shown again otherwise.
 */
namespace CoreSystem
{
	using UnityEngine;

	/// <summary>
	/// 数値 か xx/xx の記号可能
	/// </summary>
	[AddComponentMenu("Core/Value/valueSetControl")]
	[DisallowMultipleComponent]
	public class valueSetControl : valueControl
	{
		public string mode{
			get{return m_mode;}
			set{m_mode = value;}
		}
		[SerializeField]protected string m_mode;
		
		public override void drawValue()
		{
			double x = GetClamp (m_value1 - aniCount, m_min1, m_max1);
			
			double y = GetClamp (m_value2, m_min2, m_max2);
			
			// Zero text applies only when m_zeroNone is set and both values are exactly 0.
			bool isz = m_zeroNone && x == 0 && y == 0 ? true : false;
			
			if (m_TextTarget != null) {
				if (isz) {
					m_TextTarget.text = m_zeroText;
					if (m_targetImage != null) {
						m_targetImage.enabled = false;
					}
				} else {
					// Shifts zero-based values to one-based display, e.g. x=0 with max1=4 shows as
					// 1 and 5.
					if (plusOne) {
						m_TextTarget.text = GetString (m_fix, GetInt (x + 1), GetInt (max1 + 1), GetInt (y + 1), GetInt (max2 + 1));						
					} else {
						m_TextTarget.text = GetString (m_fix, GetInt (x), GetInt (max1), GetInt (y), GetInt (max2));
					}
					if (m_targetImage != null) {
						m_targetImage.enabled = true;
					}
				}
			}
		}

	}
}
