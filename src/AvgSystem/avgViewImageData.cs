/*
 * Describes one shown image, whether background, character or camera, with its placement, look and
 * draw order, plus the list of move steps that animate it.
 */
using System;
using System.Collections.Generic;

namespace AvgSystem
{
    /// <summary>
    /// 画像1枚（背景・キャラ・カメラ）の表示データ
    /// </summary>
    [Serializable]
    public class avgViewImageData
    {
        /// <summary>
        /// レイヤー番号
        /// </summary>
        public int id = 0;
        public string image = string.Empty;
        public bool enable = false;
        public TransformSerializer transform = new TransformSerializer();
        public ColorSerializer color = new ColorSerializer();
        /// <summary>
        /// ビルボード
        /// </summary>
        public bool bill = false;
        /// <summary>
        /// 追加テクスチャ _AddTex1, _AddTex2
        /// </summary>
        public string[] addimage = new string[] { string.Empty, string.Empty };
        /// <summary>
        /// sortingOrder
        /// </summary>
        public int abs = 0;
        /// <summary>
        /// The pivot defaults to the centre of the image, (0.5, 0.5).
        /// </summary>
        public Vector2Serializer pivot = new Vector2Serializer { x = 0.5f, y = 0.5f };
        public bool flip = false;
        /// <summary>
        /// clearMove in avgViewControlDataLoad empties this list without touching the other fields.
        /// </summary>
        public List<avgViewImageMoveData> moveData = new List<avgViewImageMoveData>();

    }
}
