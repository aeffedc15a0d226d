/*
 * Holds what a cut's text window shows: speaker name and text, optional fixed and face images with
 * their switches, the window image, text size, speed and colors, and three replacement strings.
 */
using System;

namespace AvgSystem
{
    /// <summary>
    /// テキストウィンドウの表示データ
    /// </summary>
    [Serializable]
    public class avgViewTextData
    {
        public string name = string.Empty;
        public string text = string.Empty;
        public string fiximage = string.Empty;
        public bool fiximage_enable = false;
        public string faceimage = string.Empty;
        public bool faceimage_enable = false;
        public string windowimage = string.Empty;
        /// <summary>
        /// Defaults are a size of 24 and a speed of 1.03.
        /// </summary>
        public int textsize = 24;
        public float textspeed = 1.03f;
        public ColorSerializer textcolor = new ColorSerializer();
        public ColorSerializer namecolor = new ColorSerializer();
        /// <summary>
        /// 差し替え用の文字列 String0..2
        /// </summary>
        public string[] str = new string[] { string.Empty, string.Empty, string.Empty };
    }
}
