/*
 * Shows a stat as its current whole value (m_value1 minus aniCount, truncated) followed by the
 * difference to m_value2: a cyan up arrow when it is higher, a red down arrow when lower, and
 * empty text when both are zero. For example, 10 against 13 shows "10  ↑3", with the number
 * left-aligned in three characters.
 */
namespace CoreSystem
{
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// 変化させるステータス
	/// </summary>
	[DisallowMultipleComponent]
	public class valueSta2Control : valueControl
	{
		public string mode{
			get{return m_mode;}
			set{m_mode = value;}
		}
		[SerializeField]private string m_mode;
		
		public override void drawValue ()
		{
			double oa = m_value1 - aniCount;
			double ap = m_value2;

			if (m_TextTarget != null) {
				
				int ix = (int)oa;
				int ia = (int)ap - ix;
				string f = "{0,-3}";
				if(ia > 0){
					f = "{0,-3} <color=cyan>↑{1}</color>";
				}else if(ia < 0){
					f = "{0,-3} <color=red>↓{1}</color>";
				}else if(ix == 0 && ia == 0){
					f = string.Empty;
				}
				m_TextTarget.text = string.Format (f, ix, Mathf.Abs (ia));
			}
		}
	}
}
