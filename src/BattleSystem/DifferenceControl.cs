/*
 * Shows a percentage gauge that tweens from a code's start value to its end value in half a
 * second. At 100 the gauge is full, and the text shows the same value rounded.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace BattleSystem
{
	/// <summary>
	/// 戦力差（100 で完勝）のゲージと数値。
	/// </summary>
	public class DifferenceControl : MonoBehaviour
	{
		public Image gauge;
		public Text text;

		float now;

		/// <summary>
		/// value[0] から value[1] へ動かす。
		/// </summary>
		public void Set(DifferenceCode code)
		{
			now = code.value[0];
			Draw();
			DOTween.To(() => now, v => { now = v; Draw(); }, code.value[1], 0.5f).SetEase(Ease.OutCubic);
		}

		void Draw()
		{
			// The clamp keeps the fill between 0 and 1, while the text still shows the raw value,
			// for example 120%.
			gauge.fillAmount = Mathf.Clamp01(now / 100f);
			text.text = now.ToString("0") + "%";
		}
	}
}
