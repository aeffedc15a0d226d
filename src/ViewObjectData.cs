/*
 * Records the element's anchoredPosition once, at Awake or at the first read of startPos, then
 * places the element at offsets from that point or back on it. It also sets or tweens the canvas
 * group's alpha.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// ビューの部品。初期位置(startPos)を覚えて、そこからの移動・フェードを行う。
/// </summary>
public class ViewObjectData : ComponentsBase {
	private Vector2 m_startPos;
	private bool m_isStartPos;

	// 初期位置(最初に参照された時のanchoredPosition)
	public Vector2 startPos {
		get {
			CaptureStartPos();
			return m_startPos;
		}
	}

	public float alpha {
		set { canvasGroup.alpha = value; }
	}

	void Awake() {
		CaptureStartPos();
	}

	/// <summary>
	/// The flag makes the first capture final, so later moves never change startPos.
	/// </summary>
	private void CaptureStartPos() {
		if (!m_isStartPos) {
			m_startPos = rectTransform.anchoredPosition;
			m_isStartPos = true;
		}
	}

	public void SetActive(bool b) {
		gameObject.SetActive(b);
	}

	// 初期位置からのずらし
	public void SetAnchoredPosition(float x, float y) {
		// For example, if the start is (-200, 0), then SetAnchoredPosition(100, 0) places the
		// element at (-100, 0).
		rectTransform.anchoredPosition = startPos + new Vector2(x, y);
	}

	public void SetAnchoredPositionZero() {
		// Capturing before zeroing means a call made ahead of Awake still records the real start
		// rather than zero.
		CaptureStartPos();
		rectTransform.anchoredPosition = Vector2.zero;
	}

	// 初期位置へ戻す
	public void ResetAnchoredPosition() {
		rectTransform.anchoredPosition = startPos;
	}

	// 表示(→1)
	public void FadeIn(float t) {
		canvasGroup.DOFade(1f, t);
	}

	// 非表示(→0)
	public void FadeOut(float t) {
		canvasGroup.DOFade(0f, t);
	}

	// 前面(幕)が消えて画面が見える(→0)
	public void FrontFadeIn(float t) {
		FrontFadeIn(t, 0f);
	}

	public void FrontFadeIn(float t, float delay) {
		canvasGroup.DOFade(0f, t).SetDelay(delay);
	}

	// 前面(幕)で画面を覆う(→1)
	public void FrontFadeOut(float t) {
		FrontFadeOut(t, 0f);
	}

	public void FrontFadeOut(float t, float delay) {
		canvasGroup.DOFade(1f, t).SetDelay(delay);
	}
}
