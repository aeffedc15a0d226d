/*
 * Names the camera, background and sprite animations a cut plays, each with its own loop flag, and
 * anime_wait picks which clip length, if any, the cut waits for.
 */
using System;

namespace AvgSystem
{
    /// <summary>
    /// カット内で再生するアニメーション名
    /// </summary>
    [Serializable]
    public class avgViewAnimeData
    {
        public string camera_anime = string.Empty;
        public bool camera_anime_loop = false;
        public string bg_anime = string.Empty;
        public bool bg_anime_loop = false;
        public string sprite_anime = string.Empty;
        public bool sprite_anime_loop = false;
        /// <summary>
        /// 0 待たない、1 カメラ、2 背景、3 キャラのクリップ長だけ待つ
        /// </summary>
        public int anime_wait = 0;
    }
}
