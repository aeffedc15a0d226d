/*
 * Describes the event call a cut makes: a function name with string arguments, and labels that the
 * returned value chooses among when returnType is set; testMode can stand in for the call.
 */
using System;
using System.Collections.Generic;

namespace AvgSystem
{
    /// <summary>
    /// カットのイベント関数呼び出し（AvgEventUser の関数名と引数、戻り値で選ぶラベル）
    /// </summary>
    [Serializable]
    public class avgViewCallbackEventData
    {
        public string func = string.Empty;
        public List<string> option = new List<string>();
        public List<string> label = new List<string>();
        /// <summary>
        /// 戻り値でラベルへ飛ぶ
        /// </summary>
        public bool returnType = false;
        /// <summary>
        /// 0 以上なら関数を呼ばずにこの値を返す（Select では選択番号を置き換える）
        /// </summary>
        public int testMode = -1;
    }
}
