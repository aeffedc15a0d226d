/*
 * Gives derived screens shared open and close coroutines. Opening centers _Target, offsets every
 * _Datas element and tweens it back to its start while _Front fades clear. Closing fades _Front to
 * opaque. Each coroutine sets isShow first and calls EndSynchronized after its wait.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 標準的な画面のビュー。_Target(画面全体)、_Datas(スライドする部品)、_Front(前面のフェード用)を持つ。
/// </summary>
public abstract class ViewStandardBase : ViewBase {
	[SerializeField]
	protected ViewObjectData[] _Datas;
	[SerializeField]
	protected Image _Front;
	[SerializeField]
	protected ViewObjectData _Target;

	public override void SetInitialize(object obj) {
	}

	public override void DrawUpdate() {
	}

	public void SetActive(bool b) {
		gameObject.SetActive(b);
	}

	// 画面全体を表示位置(0)へ
	public void SetAnchoredPositionZero() {
		SetTargetPositionZero();
	}

	public void SetTargetPositionZero() {
		_Target.SetAnchoredPositionZero();
	}

	// 各部品を初期位置+x へ移動する
	public void DOAnchorPosXViewObject(float time, float x) {
		foreach (ViewObjectData d in _Datas) {
			d.rectTransform.DOAnchorPosX(d.startPos.x + x, time).SetEase(Ease.OutQuint);
		}
	}

	// 標準の開く演出: 部品を左右(初期位置の側)に100ずらしてから戻し、前面をフェードアウト
	protected IEnumerator ShowSlideMotionStandard() {
		isShow = true;
		SetAnchoredPositionZero();

		foreach (ViewObjectData d in _Datas) {
			// The side follows the sign of start x, and a start of 0 counts as the right side. For
			// example, start x -300 jumps to -400 and then eases back to -300.
			d.SetAnchoredPosition((d.startPos.x < 0) ? -100f : 100f, 0f);
		}
		DOAnchorPosXViewObject(0.3f, 0f);
		_Front.DOFade(0f, 0.2f).SetEase(Ease.Linear);

		yield return new WaitForSeconds(0.3f);
		EndSynchronized();
	}

	// 標準の閉じる演出: 前面をフェードイン
	protected IEnumerator CloseSlideMotionStandard() {
		isShow = false;
		_Front.DOFade(1f, 0.2f).SetEase(Ease.Linear);

		// Waiting the fade's full 0.2 s means EndSynchronized runs only once the front has turned
		// opaque.
		yield return new WaitForSeconds(0.2f);
		EndSynchronized();
	}
}
