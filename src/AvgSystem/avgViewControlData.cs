/*
 * Gathers everything one cut of a scenario needs: flags, tags, label and jump targets, waits,
 * background, character and camera images, and the text, audio, choice, event, effect, light and
 * animation data. Every member starts non-null, as empty strings, empty lists or new objects, so
 * code reading a fresh cut can follow nested fields without null checks.
 */
using System;
using System.Collections.Generic;

namespace AvgSystem
{
    /// <summary>
    /// 1カット分の制御データ
    /// </summary>
    [Serializable]
    public class avgViewControlData
    {
        public bool controlCut = false;
        public bool select_enable = false;
        public bool window_enable = false;
        public bool anime_enable = false;

        public string cutTag = string.Empty;
        public string fileTag = string.Empty;
        public string subTitle = string.Empty;

        /// <summary>
        /// jumplabel and jumpfile name a destination by label and file, and are read together with
        /// controlCall.
        /// </summary>
        public string labelname = string.Empty;
        public string jumplabel = string.Empty;
        public string jumpfile = string.Empty;
        public string jumpOtption = string.Empty;

        public int cutLine = 0;
        /// <summary>
        /// 0 なし、1 GOSUB、2 RETURN
        /// </summary>
        public int controlCall = 0;
        public int followCamera = 0;

        public float preWait = 0f;
        public float postWait = 0f;

        /// <summary>
        /// Backgrounds and main and sub characters are lists, so a cut can show several of each;
        /// the 3D background and the camera position are single entries.
        /// </summary>
        public List<avgViewImageData> bgimage = new List<avgViewImageData>();
        public List<avgViewImageData> mainimage = new List<avgViewImageData>();
        public List<avgViewImageData> subimage = new List<avgViewImageData>();
        public avgViewImageData bg3dimage = new avgViewImageData();
        public avgViewImageData camrrapos = new avgViewImageData();

        public avgViewTextData window = new avgViewTextData();
        public avgViewAudioData audio = new avgViewAudioData();
        public List<avgViewSelectData> select = new List<avgViewSelectData>();
        public avgViewCallbackEventData preEvent = new avgViewCallbackEventData();
        public avgViewEffectsData effect = new avgViewEffectsData();
        public avgViewLightData lights = new avgViewLightData();
        public avgViewAnimeData anime = new avgViewAnimeData();
    }
}
