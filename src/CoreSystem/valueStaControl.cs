/*
 * Draws a status line from two values: value1 minus the animation count, and value2, each kept
 * between its min and max, where a max of 0 means no limit. Both are written into m_fix with a
 * sign mark each, and when m_upd is set, an arrow chosen from the raw value2 is put in front.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace CoreSystem
{
    /// <summary>
    /// 値表示制御、マイナス記号、プラス記号の制御を行う
    /// </summary>
    [DisallowMultipleComponent]
    public class valueStaControl : valueControl{
        [SerializeField]
        private string m_mode;
        [SerializeField]
        private bool m_upd=false;

        /// <summary>
        /// モード
        /// </summary>
        public string mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        /// <summary>
        /// ステータスの設定を行う
        /// </summary>
        public override void drawValue()
        {
            // Example: value1 50, aniCount 10, max1 30 gives 40, which is then capped to 30.
            double tv1 = m_value1 - aniCount;
            if(m_max1 < tv1 && m_max1 != 0) tv1 = m_max1;
            if(m_min1 > tv1) tv1 = m_min1;
            double tv2 = m_value2;
            if(m_max2 < tv2 && m_max2 != 0) tv2 = m_max2;
            if(m_min2 > tv2) tv2 = m_min2;
            string mark1 = "+";
            if (tv1 < 0) mark1 = "-";
            string mark2 = "+";
            if (tv2 < 0) mark2 = "-";
            // tv2 is truncated and made positive, so its sign appears only through mark2: -3.7
            // becomes 3 with mark2 "-". tv1 keeps its own sign.
            tv2 = Mathf.Abs((int)tv2);
            if(m_TextTarget != null){
                string tx = string.Empty;
                // Format slots: {0} mark1, {1} tv1 as int, {2} mark2, {3} tv2 as a positive int.
                tx = string.Format(m_fix, mark1, (int)tv1, mark2, (int)tv2);
                string st = string.Empty;
                if (m_upd) {
                    // The arrow uses the unclamped m_value2, so it appears even when clamping made
                    // tv2 zero.
                    if (m_value2 > 0) st = "<color=cyan>↑</color>";
                    else if (m_value2 < 0) st = "<color=red>↓</color>";
                }
                m_TextTarget.text = st + tx;
            }
        }
    }
}
