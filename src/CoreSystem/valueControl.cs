/*
 * Base component that shows numbers and text in a UI Text. It holds two value sets (value, max,
 * min), an animation offset, a format string, a second text target and an image. The text, value1
 * and max1 setters, and the SetValue and Set overloads, store their input and then call the
 * virtual drawValue, which does nothing here; subclasses override it to format the stored state.
 * The fix, min1, value2, max2, min2 and Count setters only store, so their effect shows at the
 * next redraw. OnEnable redraws each time the component is enabled, and GetClamp, GetInt and
 * GetString are helpers for subclasses.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace CoreSystem
{
    /// <summary>
    /// UIテキストに値の表示を行う
    /// </summary>
    [DisallowMultipleComponent]
    public class valueControl : MonoBehaviour {

        [SerializeField]
        protected bool m_movement = false;
        
        [SerializeField]
        protected string m_text = string.Empty;
        /// <summary>
        /// Format string read by subclasses in drawValue.
        /// </summary>
        [SerializeField]
        protected string m_fix = string.Empty;

        [SerializeField]
        protected double m_value1;
        [SerializeField]
        protected double m_max1;
        [SerializeField]
        protected double m_min1;

        [SerializeField]
        protected double m_value2;
        [SerializeField]
        protected double m_max2;
        [SerializeField]
        protected double m_min2;

        /// <summary>
        /// Offset that valueStaControl subtracts from value1 before drawing.
        /// </summary>
        [SerializeField]
        protected float aniCount;

        [SerializeField]
        protected Text m_TextTarget;

        [SerializeField]
        protected string m_text2 = string.Empty;
        [SerializeField]
        protected Text m_TextTarget2;
        [SerializeField]
        protected Image m_targetImage;

        /// <summary>
        /// 値が全部0なら m_zeroText を表示する
        /// </summary>
        [SerializeField]
        protected bool m_zeroNone = false;
        [SerializeField]
        protected string m_zeroText = string.Empty;
        /// <summary>
        /// 1始まりで表示する
        /// </summary>
        [SerializeField]
        protected bool plusOne = false;
	    
        private void OnEnable(){
            // Redraws on every enable, so values set while disabled show when the object comes
            // back.
            drawValue();
        }

        /// <summary>
        /// 表示文の置き換え文字列(初期化)
        /// </summary>
        public string fix
        {
            get { return m_fix; }
            // Does not redraw; the new format shows at the next drawValue.
            set { m_fix = value; }
        }


        /// <summary>
        /// 内部テキスト
        /// </summary>
        public string text
        {
            get { return m_text; }
            set { m_text = value; drawValue(); }
        }

        /// <summary>
        /// 2つ目のテキスト(TextTarget2 に表示)
        /// </summary>
        public string text2
        {
            get { return m_text2; }
            set {
                m_text2 = value;
                // Written straight to the second Text without drawValue; a null target only stores
                // the value.
                if (m_TextTarget2 != null) m_TextTarget2.text = value;
            }
        }

        public Text TextTarget
        {
            get { return m_TextTarget; }
        }

        public Text TextTarget2
        {
            get { return m_TextTarget2; }
        }

        public Image targetImage
        {
            get { return m_targetImage; }
        }

        /// <summary>
        /// テキストの色
        /// </summary>
        public Color color
        {
            get { return m_TextTarget.color; }
            // Reads and writes m_TextTarget directly, so a text target must be assigned.
            set { m_TextTarget.color = value; }
        }

        /// <summary>
        /// 描画値
        /// </summary>
        public double value1
        {
            get { return m_value1; }
            set { m_value1 = value; drawValue(); }
        }

        /// <summary>
        /// 描画値の最大値
        /// </summary>
        public double max1
        {
            get { return m_max1; }
            set { m_max1 = value; drawValue(); }
        }

        /// <summary>
        /// 描画値の最小値
        /// </summary>
        public double min1
        {
            get { return m_min1; }
            // Store only, with no redraw, as with the value2, max2, min2 and Count setters below.
            set { m_min1 = value; }
        }

        /// <summary>
        /// 描画差分値
        /// </summary>
        public double value2
        {
            get { return m_value2; }
            set { m_value2 = value; }
        }

        /// <summary>
        /// 描画差分値の最大値
        /// </summary>
        public double max2
        {
            get { return m_max2; }
            set { m_max2 = value; }
        }

        /// <summary>
        /// 描画差分値の最小値
        /// </summary>
        public double min2
        {
            get { return m_min2; }
            set { m_min2 = value; }
        }

        /// <summary>
        /// 描画カウンター
        /// </summary>
        public float Count
        {
            get { return aniCount; }
            set { aniCount = value; }
        }

        /// <summary>
        /// 値の設定。
        /// </summary>
        /// <param name="text">テキスト</param>
        /// <param name="value">設定値１</param>
        /// <param name="max">最大値１</param>
        /// <param name="min">最少値１</param>
        /// <param name="value2">設定値２</param>
        /// <param name="max2">最大値２</param>
        /// <param name="min2">最少値２</param>
        public void SetValue(string text, double value, double max, double min, double value2, double max2, double min2){
            m_text = text;
            m_value1 = value;
            m_max1 = max;
            m_min1 = min;
            m_value2 = value2;
            m_max2 = max2;
            m_min2 = min2;

            // Stores all seven values first and draws once.
            drawValue();
        }

        /// <summary>
        /// 値を設定して描画。
        /// </summary>
        public void Set(double value)
        {
            // Goes through the value1 property, which redraws.
            value1 = value;
        }

        /// <summary>
        /// 値と最大値を設定して描画。
        /// </summary>
        public void Set(double value, double max)
        {
            m_value1 = value;
            m_max1 = max;
            // Sets both fields directly and draws once.
            drawValue();
        }

        /// <summary>
        /// テキストを設定して描画。
        /// </summary>
        public void Set(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// 値が変わったときだけ設定して描画。
        /// </summary>
        public void Check(double value)
        {
            // Exact double comparison; the same value skips the redraw.
            if (m_value1 != value)
            {
                Set(value);
            }
        }

        /// <summary>
        /// 画像の設定(Resources のパス)。
        /// </summary>
        public void SetImage(string fn)
        {
            m_targetImage.sprite = BinaryLoad.Load<Sprite>(fn);
        }

        /// <summary>
        /// 画像の設定(複数スプライトの画像から名前で)。
        /// </summary>
        public void SetImage(string fp, string fn)
        {
            m_targetImage.sprite = BinaryLoad.LoadSpriteMultiple(fp, fn);
        }

        public void ResetImage()
        {
            m_targetImage.sprite = null;
        }

        public void enableImage(bool b)
        {
            m_targetImage.enabled = b;
        }

        public void SetActive(bool b)
        {
            gameObject.SetActive(b);
        }

        /// <summary>
        /// min から max の間に収める。max が0なら上限なし。
        /// </summary>
        protected double GetClamp(double v, double min, double max)
        {
            // max 0 means no upper limit, and min is checked last, so min wins when it is above
            // max. Example: v 12, min 0, max 10 gives 10; with max 0 it gives 12; v -3 gives 0.
            if (max != 0 && v > max) v = max;
            if (v < min) v = min;
            return v;
        }

        protected int GetInt(double v)
        {
            // Truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
            return (int)v;
        }

        /// <summary>
        /// 書式で文字列にする。書式が空なら最初の値だけ。
        /// </summary>
        protected string GetString(string fmt, params object[] args)
        {
            // With an empty format only args[0] is used, so at least one argument is needed.
            if (string.IsNullOrEmpty(fmt))
            {
                return args[0].ToString();
            }
            return string.Format(fmt, args);
        }

        /// <summary>
        /// 設定値の描画。
        /// 下位クラスでオーバーライドして使用を想定しています。
        /// </summary>
        public virtual void drawValue()
        {
        }

    }
}
