/*
 * Fills a bar image and writes "value/max" text: drawValue clamps the animated value (m_value1
 * minus aniCount) to min1..max1, then sets fillAmount to that value over max1, e.g. 25 of 100
 * gives 0.25.
 */
namespace CoreSystem
{
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// バー用
	/// </summary>
	[AddComponentMenu("Core/Value/valueBarControl")]
	[DisallowMultipleComponent]
	public class valueBarControl : valueControl
	{
		/// <summary>
		/// バー
		/// </summary>
		[SerializeField]protected Image m_ImageTarget;
		
		public Image ImageTarget{
			get {return m_ImageTarget;}
		}
		
		public override void drawValue()
		{
			double x = GetClamp (m_value1 - aniCount, m_min1, m_max1);
			
			if (m_TextTarget != null) {
				m_TextTarget.text = GetString (m_fix, GetInt (x), GetInt (m_max1));
			}
			if (m_ImageTarget != null) {
				m_ImageTarget.fillAmount = (float)(x / m_max1);
			}
		}
	}
}
