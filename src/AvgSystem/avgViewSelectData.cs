/*
 * One choice in a cut: its id, whether it is enabled, its text and the label it jumps to.
 */
using System;

namespace AvgSystem
{
    /// <summary>
    /// 選択肢1つ
    /// </summary>
    [Serializable]
    public class avgViewSelectData
    {
        public int id = 0;
        public bool enable = true;
        public string text = string.Empty;
        public string jumplabel = string.Empty;
    }
}
