/*
 * Serves as the decoder's working cut: it starts empty or from a copy of an existing cut, is
 * trimmed with clearJump and clearMove, and each finished cut is taken out with Optimization. Both
 * the copying constructor and Optimization first pass the source through CloneObj.CloneObject and
 * then call setData, which copies each field and hands over the clone's list and object references
 * rather than building new ones.
 */
using System;

namespace AvgSystem
{
    /// <summary>
    /// デコーダーの作業用カットデータ
    /// </summary>
    [Serializable]
    public class avgViewControlDataLoad : avgViewControlData
    {
        public avgViewControlDataLoad()
        {
        }

        /// <summary>
        /// d の複製から作る（d が null なら初期値）
        /// </summary>
        public avgViewControlDataLoad(avgViewControlData d)
        {
            if (d != null)
            {
                setData(CloneObj.CloneObject<avgViewControlData>(d), this);
            }
        }

        /// <summary>
        /// ラベル・ジャンプ・イベントの消去
        /// </summary>
        public void clearJump()
        {
            // clearJump leaves controlCall and the choices untouched; only the label, destination,
            // option string and event call are reset.
            labelname = string.Empty;
            jumplabel = string.Empty;
            jumpfile = string.Empty;
            jumpOtption = string.Empty;
            preEvent = new avgViewCallbackEventData();
        }

        /// <summary>
        /// 移動データの消去
        /// </summary>
        public void clearMove()
        {
            // Keeps the images themselves and only empties each one's list of move steps,
            // including those of the single 3D background and camera entries.
            foreach (avgViewImageData d in bgimage) d.moveData.Clear();
            foreach (avgViewImageData d in mainimage) d.moveData.Clear();
            foreach (avgViewImageData d in subimage) d.moveData.Clear();
            bg3dimage.moveData.Clear();
            camrrapos.moveData.Clear();
        }

        /// <summary>
        /// 保存用の複製を返す。作業用データを後で変えても保存済みのカットは変わらない
        /// </summary>
        public avgViewControlData Optimization()
        {
            avgViewControlData ret = new avgViewControlData();
            setData(CloneObj.CloneObject<avgViewControlData>(this), ret);
            return ret;
        }

        /// <summary>
        /// Assigns every field of avgViewControlData one by one, so a field added to that class
        /// must be added here too, or copies keep its default value.
        /// </summary>
        static void setData(avgViewControlData s, avgViewControlData d)
        {
            d.controlCut = s.controlCut;
            d.select_enable = s.select_enable;
            d.window_enable = s.window_enable;
            d.anime_enable = s.anime_enable;
            d.cutTag = s.cutTag;
            d.fileTag = s.fileTag;
            d.subTitle = s.subTitle;
            d.labelname = s.labelname;
            d.jumplabel = s.jumplabel;
            d.jumpfile = s.jumpfile;
            d.jumpOtption = s.jumpOtption;
            d.cutLine = s.cutLine;
            d.controlCall = s.controlCall;
            d.followCamera = s.followCamera;
            d.preWait = s.preWait;
            d.postWait = s.postWait;
            d.bgimage = s.bgimage;
            d.mainimage = s.mainimage;
            d.subimage = s.subimage;
            d.bg3dimage = s.bg3dimage;
            d.camrrapos = s.camrrapos;
            d.window = s.window;
            d.audio = s.audio;
            d.select = s.select;
            d.preEvent = s.preEvent;
            d.effect = s.effect;
            d.lights = s.lights;
            d.anime = s.anime;
        }
    }
}
