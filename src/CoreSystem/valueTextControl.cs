/*
 * Shows m_text in the target Text, optionally splitting it into lines at each ';', and wraps it in
 * m_fix when that contains "{0}".
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace CoreSystem
{
    /// <summary>
    /// テキスト内容の設定を行う
    /// </summary>
    [AddComponentMenu("Core/Value/valueTextControl")]
    [DisallowMultipleComponent]
    public class valueTextControl : valueControl{
        [SerializeField]
        protected bool m_split = false;

        /// <summary>
        /// テキストの設定を行う
        /// </summary>
        public override void drawValue()
        {
            string tx = m_text;
            if (m_split) {
                // Example: "a;b;" becomes "a;b" and then "a\nb" on the next line.
                tx = tx.EndsWith(";") ? tx.TrimEnd(';') : tx;//最後の「;」を消す。
                tx = tx.Replace(';', '\n');
            }

            if (m_TextTarget != null) {
                // m_fix is used only when it contains "{0}"; otherwise the text is shown as it is.
                if (!string.IsNullOrEmpty(m_fix) && m_fix.IndexOf("{0}") != -1) {
                    m_TextTarget.text = string.Format(m_fix, tx);
                } else {
                    m_TextTarget.text = tx;
                }
            }
        }

    }
}
