/*
 * Holds a cut's sound: one ValueData each for BGM, voice and ambient sound, plus a list of further
 * sounds. Each ValueData carries a file name, a delay and a carry-over flag, and its two checks
 * tell the name "Stop" apart from an empty name.
 */
using System;
using System.Collections.Generic;

namespace AvgSystem
{
    /// <summary>
    /// カットの音声データ
    /// </summary>
    [Serializable]
    public class avgViewAudioData
    {
        [Serializable]
        public class ValueData
        {
            public string file = string.Empty;
            public float delay = 0f;
            /// <summary>
            /// 次のカットへ持ち越す
            /// </summary>
            public bool next = false;

            /// <summary>
            /// Returns a slot to the state of a new one, so afterwards isEmpty is true and
            /// CheckStop is false.
            /// </summary>
            public void Clear()
            {
                file = string.Empty;
                delay = 0f;
                next = false;
            }

            /// <summary>
            /// ファイル名 "Stop" は停止
            /// </summary>
            public bool CheckStop()
            {
                return file == "Stop";
            }

            /// <summary>
            /// ファイル指定なし
            /// </summary>
            public bool isEmpty()
            {
                return string.IsNullOrEmpty(file);
            }
        }

        public ValueData bgm = new ValueData();
        public ValueData voice = new ValueData();
        /// <summary>
        /// 環境音
        /// </summary>
        public ValueData atoms = new ValueData();
        public List<ValueData> sound = new List<ValueData>();
    }
}
