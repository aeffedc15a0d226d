using System;

namespace AvgSystem
{
    /// <summary>
    /// 画像の移動1段分。transform と color は移動開始時の状態
    /// </summary>
    [Serializable]
    public class avgViewImageMoveData
    {
        /// <summary>
        /// AvgMoveHandler.typeString の値
        /// </summary>
        public int moveMode = (int)AvgMoveHandler.typeString.easeOutQuad;
        public TransformSerializer transform = new TransformSerializer();
        public ColorSerializer color = new ColorSerializer();
        public float moveTime = 0f;
        public float moveDelay = 0f;
        /// <summary>
        /// 0 一回、1 リスタート、2 ヨーヨー
        /// </summary>
        public int moveLoop = 0;
        /// <summary>
        /// 次のカットへ進んでも移動を続ける
        /// </summary>
        public bool moveNext = false;

        /// <summary>
        /// 移動開始時の状態
        /// </summary>
        public avgViewImageData getAvgViewImageData()
        {
            avgViewImageData d = new avgViewImageData();
            d.transform = transform;
            d.color = color;
            return d;
        }
    }
}
