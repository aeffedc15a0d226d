/*
 * Holds one decoded scenario file: its cuts in order, a count, the file name, an event name called
 * on load, and a map from label to cut index.
 */
using System;
using System.Collections.Generic;

namespace AvgSystem
{
    /// <summary>
    /// シナリオ1ファイル分のデータ（.bytes に保存される最上位要素）
    /// </summary>
    [Serializable]
    public class avgViewControlRoot
    {
        public List<avgViewControlData> cuts = new List<avgViewControlData>();
        public int count = 0;
        public string fileName = string.Empty;
        /// <summary>
        /// ロード時に呼ぶイベント関数名
        /// </summary>
        public string fileEvent = string.Empty;
        /// <summary>
        /// ラベル名 → カット番号
        /// </summary>
        public Dictionary<string, int> labels = new Dictionary<string, int>();

        /// <summary>
        /// A repeated label overwrites the earlier index, so the last cut given that label wins.
        /// </summary>
        public void setLabel(int idx, string label)
        {
            labels[label] = idx;
        }
    }
}
