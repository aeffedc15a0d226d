/*
 * Carries a cut's screen transition (on/off, a duration defaulting to 0.5, an effect name) and a
 * camera-effect switch with blur, gray, sepia and glow flags.
 */
using System;

namespace AvgSystem
{
    /// <summary>
    /// 画面切り替えとカメラエフェクト
    /// </summary>
    [Serializable]
    public class avgViewEffectsData
    {
        public bool fixdis_enabled = false;
        public float fixdis_time = 0.5f;
        public string fixeffect = string.Empty;
        public bool cam_efx_enable = false;
        public bool cam_efx_blur = false;
        public bool cam_efx_gray = false;
        public bool cam_efx_sepia = false;
        public bool cam_efx_glow = false;
    }
}
